/*
 * Decides whether the game is treated as under Apple review and picks the localized game name for
 * the current platform. AppleGenuineManager keeps two static flags behind properties, and
 * isReviewingByApple combines them with the runtime platform and GameManager's store platform.
 * GameNameManager reads GameManager's PlateForm and returns a language string key.
 */
using UnityEngine;

public class AppleGenuineManager{

	private static bool misAppleGenuine = false;
	private static bool misShowVIP = true;

	public static bool isShowVIP {
		get {
			return AppleGenuineManager.misShowVIP;
		}
		set {
			AppleGenuineManager.misShowVIP = value;
		}
	}

	public static bool isAppleGenuine {
		get {
			return AppleGenuineManager.misAppleGenuine;
		}
		set {
			AppleGenuineManager.misAppleGenuine = value;
		}
	}

	public static bool isReviewingByApple(){
		Debug.LogWarning ("isAppleGenuine::" + isAppleGenuine + " isShowVIP:: " +isShowVIP);
		// Review mode needs the genuine flag set and VIP display off. It also needs an iPhone
		// player or the Windows editor, and one of three store platforms. Every other combination
		// returns false.
		if (isAppleGenuine && !isShowVIP) {
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
					Application.platform == RuntimePlatform.WindowsEditor) {
				if(GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex_store || GameManager.GetInstance().PlateForm == pvz_plantform.pps_store || GameManager.GetInstance().PlateForm == pvz_plantform.XIN_MA_BAN)
				{
					Debug.LogWarning ("isReviewingByApple------------------------");
					return true;
				}

				return false;
			}
		}
		return false;
	}
}

public class GameNameManager{

	public static string GetGameName(){

		if(GameManager.GetInstance().PlateForm == pvz_plantform.sina)
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_sina");
		
		if(GameManager.GetInstance().PlateForm == pvz_plantform.ids) 
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_ids");
		
		if(GameManager.GetInstance().PlateForm == pvz_plantform.kaixin) 
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_kaixin");

		if(GameManager.GetInstance().PlateForm == pvz_plantform.pps_store
			|| GameManager.GetInstance().PlateForm == pvz_plantform.pps) 
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_pps_store");

		if(IsCrazyZombieName()){

			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_crazyZombie");
		}
		if(IsPlantOnlineName()){

			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_plantOnline");
		}
		if(IsBackyardZombieName()){
			
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_houyuanZombie");
		}
		else
			return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_ol");
	}

	public static bool IsCrazyZombieName(){
		// Only these eight platforms report true; every other value falls to the default branch.
		switch (GameManager.GetInstance().PlateForm) {
		case pvz_plantform.s91:
		case pvz_plantform.s91Android:
		case pvz_plantform.s360:
		case pvz_plantform.UC:
		case pvz_plantform.oppo:
		case pvz_plantform.yidongMM:
		case pvz_plantform.xiaomi:
		case pvz_plantform.wandoujia:
			return true;
		default:
			return false;
		}
	}

	public static bool IsPlantOnlineName(){

		if(GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex_store) 
			return true;
		return false;
	}
	public static bool IsBackyardZombieName(){
		
		if(GameManager.GetInstance().PlateForm == pvz_plantform.XIN_MA_BAN) 
			return true;
		return false;
	}

    public static bool Is91Platform(){
        if (GameManager.GetInstance().PlateForm == pvz_plantform.s91 || GameManager.GetInstance().PlateForm == pvz_plantform.s91Android) {
            return true;
        }
        else
            return false;
    }
	
		
}
