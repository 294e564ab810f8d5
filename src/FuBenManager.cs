using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// World dungeon state and rewards.
/// </summary>
public class FuBenManager : IDisposable, ManagerInterface
{
	public void Initialize()
	{
	}

	public void Dispose()
	{
	}

	public int GetsenceID()
	{
		throw new NotImplementedException();
	}

	public Dictionary<int, FinishAward> GetWorldFuBenFinishAwardDict()
	{
		throw new NotImplementedException();
	}

	public Dictionary<int, FinishAward> GetWorldFuBenMedalAwardDict()
	{
		throw new NotImplementedException();
	}

	public void SendGetAward(int type, int senceId)
	{
		throw new NotImplementedException();
	}
}
