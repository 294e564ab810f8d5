/*
 * Wraps a VipInfoConfig that Initialize creates and loads; the lookups go straight to it, so
 * Initialize must run before either lookup.
 */
using UnityEngine;

public class VipInfoManager : System.IDisposable, ManagerInterface {

	VipInfoConfig vipInfoConfig;
	public VipInfoManager(){}

	public void Initialize()
	{
		LoadVipInfoConifg();
	}
 
	void LoadVipInfoConifg(){
		if (vipInfoConfig == null) {
			vipInfoConfig = new VipInfoConfig ();
		}	
		vipInfoConfig.LoadConfig ();
	}

	public void Dispose()
	{
		if (vipInfoConfig != null) {
			vipInfoConfig.Dispose ();
		}
	}

	public VipInfo GetVipInfoByLevel(int level){
		// Level 0 is looked up as level 1; every other value is passed through unchanged.
		if (level == 0) {
			level = 1;
		}
		return vipInfoConfig.GetVipInfoByLevel (level);
	}

	public VipInfo GetMaxVipLevel(){
		return vipInfoConfig.GetMaxVipLevel();
	}


}
