using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plant tables, icons and models, and the plant ranking request.
/// </summary>
public class OrganismManager : IDisposable, ManagerInterface
{
	public enum IconType
	{
		OrganismInGraden,
		OrganismInArena,
		OrganismInTerritory,
		OrganismInServerBattle,
	}

	public void Initialize()
	{
	}

	public void Dispose()
	{
	}

	public GameObject CreatePlantIcon(IconType type, GameObject parent)
	{
		throw new NotImplementedException();
	}

	public OrganismsInfo CreateTempOrganism(int prototypeId)
	{
		throw new NotImplementedException();
	}

	public void GetOrgFightRank(int rankInterval, Action<object> onSuccess, Action<object> onFail)
	{
		throw new NotImplementedException();
	}

	public OrganismsBaseInfo GetOrganismBaseInfoById(int prototypeId)
	{
		throw new NotImplementedException();
	}

	public OrganismQualityInfo GetOrganismQualityById(int qualityId)
	{
		throw new NotImplementedException();
	}

	public SkillInfo GetOrganismSkillById(int skillId)
	{
		throw new NotImplementedException();
	}

	public Texture2D GetOrginsmIcon(int prototypeId)
	{
		throw new NotImplementedException();
	}

	public Color GetQulityColorByQualityId(int qualityId)
	{
		throw new NotImplementedException();
	}

	public GameObject LoadOrganismModelByOrgPid(int prototypeId, bool isUI)
	{
		throw new NotImplementedException();
	}
}
