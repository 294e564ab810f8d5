using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A number drawn in big art digits.
/// </summary>
public class ArtBigNumController : pvz_monobase
{
	public void ShowBigNumber(string number)
	{
		throw new NotImplementedException();
	}
}
