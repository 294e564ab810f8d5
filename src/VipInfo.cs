/*
 * Holds one VIP level's number, experience range, reward tools and description, all set once by
 * the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipInfo {

	int vipLevel;
	int minExperience;
	int maxExperience;
	public List<RewardToolInfo> RewardToolList;
	string vipInfoDes;

	public VipInfo(int vipLevel, int minExp, int maxExp, List<RewardToolInfo> toolInfoList, string vipDes){
		this.vipLevel = vipLevel;
		this.minExperience = minExp;
		this.maxExperience = maxExp;
		// Fills a fresh list from the argument, so later changes to the caller's list leave this
		// one untouched; a null argument throws in the foreach.
		this.RewardToolList = new List<RewardToolInfo>();
		foreach(RewardToolInfo rti in toolInfoList){
			this.RewardToolList.Add(rti);
		}
		this.vipInfoDes = vipDes;
	}

	public int VipLevel{
		get{
			return this.vipLevel;
		}
	}

	public int MinExperience{
		get{
			return this.minExperience;
		}
	}

	public int MaxExperience{
		get{
			return maxExperience;
		}
	}

	public string VipInfoDes{
		get{
			return vipInfoDes;
		}
	}
		
}
