/*
 * Runs one battle from report to settlement. The report text comes from a network reply matched by
 * id 1000, or is passed in directly. FormatJsonData parses it, and GeneralBattleData keeps the
 * shared fight log that playback reads. BattleHandle opens the window and plays the start
 * animation. Its callback, StartProcessBattleEvent, plays one step at a time: each attack calls
 * back for the next step until GetNextBattleProcess returns null. BattleEndHandle then refreshes
 * the player's organisms, may request rewards (id 1001) and passes the results to the window
 * controller. CleanAllBattleData resets the shared state between battles.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;
using LitJson;

public class OpenBattleGridCondition  {
    public int needlevel;
    public int needgold;
    public int grid;  
}


public class BattleManager : System.IDisposable, ManagerInterface
{
	
	
	
	/// <summary>
	/// The common fight log that playback, round counting and settlement read. For territory, Bijou
	/// and final cross-server battles it points at the log inside the wrapper fields below.
	/// </summary>
	private BattleFightReport GeneralBattleData;
	private BattleFightReportInTerritory TerritoryBattleData;
	private StoneDungeonsCaveFightLog BijouFuBenBattleData;
    private finalFightLog SpanServerBattleData;
  
	public bool IsBossFight=false;
    private string battleClasseName;
    public BattleTitle battleTitle=null;
    private BattleType battletype;
    /// <summary>
    /// Assailant type string of the previous step. When it changes, huihe is incremented.
    /// </summary>
    private string lastSide;
    /// <summary>
    /// Set once the last report step is fetched, and passed to every later attack until reset.
    /// </summary>
    private bool isLastTurn = false;
    public bool battleStart = false;

    /// <summary>
    /// Round total from CalculateTotalCount, shown beside huihe, the current round.
    /// </summary>
    public int totalCount = 0;
    public int huihe = 0;
    
    /// <summary>
    /// Filled by CalculateTotalCount with the first step's assailant id.
    /// </summary>
    private int PlantID;//存第一个战斗组织ID
	
	public bool IsPVE=true;
    public bool IsDeadMoreThanTwoPlants;
    public int PveBattleFailTimes;
    public List<BattleReportInfo> thisTurnList = null;
    public List<levelupObj> levelUpOrgList=null;
    
    public List<OrganismsInfo> afterBattleOrgList=null;

    public Action BattleClearEventHandle = null;
    public System.Action OnBattleOverEvent=null;

    public System.Action<object> OnQuitBattleEvent=null;
    public System.Action<object> OnCancelChoosePlantlEvent=null;

    /// <summary>
    /// 当开始战斗时的事件响应
    /// </summary>
    public System.Action<object> OnStartBattleEvent = null;

    private Dictionary<int, PVZ_organisms_ctrl> assailantsListDict;
    private Dictionary<int, PVZ_organisms_ctrl> defendersListDict;

    public PVZ_organisms_ctrl firstattackplantctrl;
    public List<PVZ_organisms_ctrl> hitplantctrl;
    public List<BattleSkill> attackerskillList;
    public List<BattleTalentSkill> talentskillList;
    public float BossSize=1f;
    private BattleCtrl battleContrl = null;
    /// <summary>
    /// Comma-separated ids of the player's battle organisms, e.g. "12,34,". BattleEndHandle trims
    /// the trailing comma and sends the list for the organism refresh.
    /// </summary>
    private string myBattlePlantIds;

    /// <summary>
    /// Starts at -1, so the first increment in GetNextBattleProcess reads step 0.
    /// </summary>
    private int currentProcessIndex = -1;

    /// <summary>
    /// 是否已经结束
    /// </summary>
    private bool _isOver = false;
    private bool isbattleOver { get { return _isOver; } set { _isOver = value; } }

    public ChoosePlantCtrl ChoosePlantControl {
        get {
            return GameManager.GetInstance().UIControlManager.GetControl<ChoosePlantCtrl>() as ChoosePlantCtrl;
        }
    }
    
	private PVZ_organisms_ctrl firstorgControl;
	public  GameObject BattlewindowRoot {
		get{
		    if(battleContrl!=null)
			 return	battleContrl.GetBattleRoot();
             return null;
		}
	}

	public PVZ_organisms_ctrl GetAssailantsOrganismControlByOrgId(int orgId)
	{
        if (assailantsListDict != null && assailantsListDict.ContainsKey(orgId))
            return assailantsListDict[orgId];
		return null;
	}
	public void AddAssailantsOrganismControl(PVZ_organisms_ctrl myplant)
    {
        if (assailantsListDict == null)
            assailantsListDict = new Dictionary<int, PVZ_organisms_ctrl>();
        // Keyed by organism id, so registering the same id replaces the earlier controller. The id
        // is still appended to myBattlePlantIds again.
        assailantsListDict[myplant.GetOrgInfo().Id] = myplant;
        if(!isVisitMode)
        {
            myBattlePlantIds = myBattlePlantIds + myplant.GetOrgInfo().Id + ",";
            Debug.LogError("the myBattlePlantIds::::::::::::" + myBattlePlantIds);
        }
    }
	public void AddDefendersOrganismControl(PVZ_organisms_ctrl enemyplant)
	{
		  if (defendersListDict == null)
			defendersListDict = new Dictionary<int,PVZ_organisms_ctrl>();
		  defendersListDict[enemyplant.GetOrgInfo().Id] = enemyplant;
    }
	public PVZ_organisms_ctrl GetDefendersOrganismControlByOrgId(int orgId)
    {
        // A missing id is logged and returns null. StartProcessBattleEvent then starts no attack
        // for that step.
        if (defendersListDict != null && defendersListDict.ContainsKey(orgId))
            return defendersListDict[orgId];
        {
            Debug.LogError("战斗敌方中没有id为" + orgId + "的植物。");
            return null;
        }
    }



    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Initialize()
    {
        // Dispose removes this same handler, so each Initialize needs a matching Dispose.
        GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }



    /// <summary>
    /// 释放占用资源
    /// </summary>
    public void Dispose()
    {
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent(ReceiveNetMessageHandle);
    }
    /// <summary>
    /// 初始化战斗数据
    /// </summary>
    /// <param name="battleType"></param>
    /// <param name="url"></param>
    /// <param name="hash"></param>
    /// <param name="monsterInfo"></param>
    /// <param name="storefubeninfo"></param>
	public void InitBattle(BattleType battleType, string url, Hashtable hash,List<MonsterInfo> monsterInfo,StoneFuBenInfo storefubeninfo) {
       
        battletype = battleType; 
        // No request is sent here. The url and post data are handed to the choose-plant window
        // along with the monster and stone dungeon info.
        ChoosePlantControl.OpenWindow();
        ChoosePlantControl.InitChoosePlantWindowForBattle(battletype, monsterInfo, storefubeninfo, url, hash);
    }

    /// <summary>
    /// 原接口
    /// </summary>
    /// <param name="battleType">战斗类型</param>
    /// <param name="url">请求地址</param>
    /// <param name="hash">post的数据</param>
    public void StartBattleDirect(BattleType battleType, string url, Hashtable hash)
    {
        battletype = battleType; 
        // The report arrives later through ReceiveNetMessageHandle as node id 1000.
        RequestBattleReport(url, hash);

    }

    /// <summary>
    /// 战斗接口
    /// </summary>
    /// <param name="battleType">战斗类型</param>
    /// <param name="battleDataStr">战斗数据字符串</param>
    public void StartBattleDirect(BattleType battleType, string battleDataStr) {
        battletype = battleType;
        // Parses and starts the battle at once, with no network round trip.
        BattleNetDataHandle(battleDataStr);
    }

    /// <summary>
    /// 请求战报数据
    /// </summary>
    /// <param name="url"></param>
    /// <param name="hash"></param>
    public void RequestBattleReport(string url, Hashtable hash)
    {
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(true);
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        // The id 1000 and the "BattleStart" description are exactly what ReceiveNetMessageHandle
        // matches to route the reply.
        GameManager.GetInstance().NetWorkManager.CreateNetNode("BattleStart", 1000, url, hash);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// 请求战斗奖励
    /// </summary>
    public void RequestBattleReward(System.Action<object> OnGetBattleRewardSucessEvent
                                    ,System.Action<object> OnGetBattleRewardFailEvent)
	{
		GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
		GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
		
		string url = GameManager.GetInstance().NetWorkManager.ServerPath+"/pvz/index.php/reward/Lottery";
		Hashtable hash = new Hashtable();
		hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);

        NetRequestNode node = GameManager.GetInstance().NetWorkManager.CreateNetNode("BattleGetReward", 1001, url, hash);
		// These callbacks are stored on the node and later called from the id 1001 branch of
		// ReceiveNetMessageHandle.
		node.onLoadRequestError = OnGetBattleRewardFailEvent;
		node.onLoadRequestFinish = OnGetBattleRewardSucessEvent;
		GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
	}

 
	/// <summary>
	/// 调用JSONMapper格式化战斗数据
	/// </summary>
	/// <param name="text"></param>
	/// <returns></returns>
    private bool PraseBattleReport(string text)
    {
        try
        {
            // FormatJsonData logs and rethrows on a parse error. Turning that into false makes
            // BattleNetDataHandle skip the battle entirely.
            FormatJsonData(text);
			return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + " mess:::" + text);
			return false;
        }
    }

    /// <summary>
	/// 根据类型区分战斗数据
    /// </summary>
    private void GetBattleData()
    {
        // Points GeneralBattleData at the log inside the wrapper for the wrapper types. The plain
        // report types only log when their report is missing.
        switch (battletype)
        {
            case BattleType.Myhunt:
            case BattleType.Frihunt:
            case BattleType.Darkhunt:
            case BattleType.World:
            case BattleType.DouJiground:
			case BattleType.SpanServerPreliminary:
					if (GeneralBattleData==null)
                    Debug.LogError(" 战报为空，请检查!");
                break;
            case BattleType.LingDi:
                if (TerritoryBattleData != null)
                    GeneralBattleData = TerritoryBattleData.fight;
                break;
            case BattleType.Bijou:
                if (BijouFuBenBattleData != null)
                    GeneralBattleData = BijouFuBenBattleData.fightLog;
                break;
        case BattleType.SpanServerFinal:
                if (SpanServerBattleData != null)
                {
                    GeneralBattleData = SpanServerBattleData.fightLog;
                }
                else
                {
                    Debug.LogError("SpanServerBattleData is null!");
                }
                break;
        }
    }

    private void CaculateDeadPlantsCount()
    {
        foreach (BattleReportInfo process in GeneralBattleData.proceses)
        {
        }
    }
    /// <summary>
    /// 正式处理战斗数据
    /// </summary>
    private void BattleHandle()
    {
        // The window is set up with GeneralBattleData before the start animation. The animation
        // then counts rounds and looks up the first assailant's controller.
        GetBattleData();
        OpenBattleWindow();
        PlayBattleStartAnimation();
    }

    private void PlayBattleStartAnimation(){
        // Recounted before every start, including replays.
        CalculateTotalCount();
        battleContrl.PlayBattleStartAnimation(StartProcessBattleEvent);
    }
    /// <summary>
    /// 外部调用重播
    /// </summary>
    public void ReStartPlayBattle() {
        isbattleOver = false;
        IsSkipBattleOver = false;
        currentProcessIndex = -1;
        huihe = 0;
        lastSide = null;
        isLastTurn = false;
        // Must be zeroed here because CalculateTotalCount only adds to totalCount. Without this, a
        // replay would start from the previous total.
        totalCount = 0;
        myBattlePlantIds = null;
        // GeneralBattleData is kept, so the same report replays from step 0.
        battleContrl.ResetBattleWindow(GeneralBattleData, battletype, IsBossFight, BossSize);
	    PlayBattleStartAnimation();
    }
    /// <summary>
    /// 打开战斗窗口
    /// </summary>
    private void OpenBattleWindow() {
        battleContrl = GameManager.GetInstance().UIControlManager.GetControl<BattleCtrl>() as BattleCtrl ;
        battleContrl.InitBattleWindow(GeneralBattleData, battletype, IsBossFight, BossSize);
        // Only friend hunts dispatch this window message.
        if (battletype == BattleType.Frihunt)
        {
            NGUIMessage message = new NGUIMessage();
            message.ExtralMessage = "New War is ing";
            GameManager.GetInstance().WindowEventManager.DispatchMessage(message);
        }
    }



    /// <summary>
    /// 开始播放战斗数据的回调方法
    /// </summary>
    private   void StartProcessBattleEvent() {
        // Stops the step chain once the battle has ended or been skipped.
        if(isbattleOver)
        {
            Debug.LogError("the isbattle                 Over");
            return ;
		   }
        BattleReportInfo process = GetNextBattleProcess();
        if (process != null)
        {
            PVZ_organisms_ctrl currOrg=null;
            // Only the type "assailant" looks in the attacker dictionary. Any other value looks in
            // the defenders.
            if (process.assailant.type == "assailant")
            {
                currOrg  = GetAssailantsOrganismControlByOrgId(process.assailant.id); 
            }
            else 
            {
                currOrg  = GetDefendersOrganismControlByOrgId(process.assailant.id); 
            }
            if (currOrg != null)
            {
                // Round counting: huihe goes up when the acting side changes. Sides A, A, D, A
                // give huihe 0, 0, 1, 2.
                if (lastSide == null)
                {
                    lastSide = process.assailant.type;  
                }
                else if (process.assailant.type != lastSide)
                {
                    huihe++;
                    lastSide = process.assailant.type;  
                }
                battleContrl.battleTitleWin.UpdateHuiHe(huihe, totalCount);
                // The completion callback re-enters this method, so each finished attack advances
                // exactly one step.
                currOrg.StartAttack(isLastTurn, plant_state.Attacking, process, () => StartProcessBattleEvent()); 
            }
        }
        else
        {
            Debug.LogError("========battle is over..........====");
            // Set before settlement so SkipBattle and any late callback return early.
            isbattleOver = true;
			BattleEndHandle(false,OnBattleOverEvent);
    }

        
    }

	/// <summary>
    /// 战斗结束后的结算方法
	/// </summary>
	private void BattleEndHandle(bool isSkipBattle,System.Action battleOverHandle){
		// In visit mode there is no organism refresh and no reward request. The fail counter is
		// reset and settlement gets null data.
		if (isVisitMode==false) {

            if (!string.IsNullOrEmpty(myBattlePlantIds)) {
                 // "12,34," becomes "12,34".
                 if (myBattlePlantIds.EndsWith(",")) {
                    myBattlePlantIds = myBattlePlantIds.Substring(0, myBattlePlantIds.Length - 1);
                 }
            }

            GameManager.GetInstance().WareHouseManager.RequestUpdateBattleOrgInfo(myBattlePlantIds, 
                                                (obj) => { 
	OrganismInfoListNetData battleOrgsInfo=obj as  OrganismInfoListNetData;
	
				// A win resets the fail counter. Territory wins settle without a reward request.
				// Other wins request rewards, and if that fails they settle with null rewards.
				if (GeneralBattleData.is_winning == 1) {//胜利
						PveBattleFailTimes=0;
	                    if (battletype == BattleType.LingDi) {
	                        battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, null, battleOverHandle);
	                    }
	                    else {
	                        RequestBattleReward((rewardObj) => {
	                              BattleRewardData battleRewards=rewardObj as  BattleRewardData;
	                            // 战斗结束后的处理方法 
	                            battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, battleRewards, battleOverHandle);
	                        }, (ob) => {
	                            battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, null, battleOverHandle);
	                            Debug.LogError("load reward fail...............");
	                        });
	                    }
	                } else if (battletype == BattleType.DouJiground || battletype == BattleType.SpanServerPreliminary) {//斗技神败
	                  PveBattleFailTimes=0;
                    RequestBattleReward(
	                        (rewardObj) => {
                                 BattleRewardData battleRewards=rewardObj as  BattleRewardData;
							  
	                            battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, battleRewards, battleOverHandle);
	                        }, (failReward) =>{
                                BattleRewardData battleRewards=failReward as  BattleRewardData;  
                            battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, battleRewards, battleOverHandle);
	                        });
	                } else {
	
	                    // For other losses, the fail counter grows only in PvE for players whose
	                    // is_new is 0. Any other case resets it.
	                    if (IsPVE&&GameManager.GetInstance().PlayerManager.playerInfo.is_new == 0) {
	                      PveBattleFailTimes++;  
	                    } else {
	                      PveBattleFailTimes=0;  
	                    }
	                    battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, battleOrgsInfo, null, battleOverHandle);
	                }
	                        }, null);
		   } else {
		      PveBattleFailTimes=0;  
		      battleContrl.BattleEndHandle(isSkipBattle, isVisitMode, GetCurrentBattleReportData(), battletype, null, null, battleOverHandle);
		   }
	}
    /// <summary>
    /// 战报数据的处理方法
    /// </summary>
    /// <param name="text">传入的未经解析的文本数据</param>
    private void BattleNetDataHandle(string text)
    {
		// Reset before parsing. CalculateTotalCount may set it again.
		IsDeadMoreThanTwoPlants=false;
        if (PraseBattleReport(text))
        {
            // Fired only after a successful parse, before the window opens.
            if (OnStartBattleEvent != null)
                OnStartBattleEvent(null);

            BattleHandle();  
        }
    }

    private void ReceiveNetMessageHandle(NetRequestNode node, net_state state)
    {
        // Both the id and the description must match the values set when the node was created.
        if (node.ID == 1000 && node.description == "BattleStart")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                BattleNetDataHandle(node.FormatResultText);
            }
        }
        else if (node.ID == 1001 && node.description == "BattleGetReward")
        {
            if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
            {
                try
                {
                    BattleRewardData battleRewards = JsonMapper.ToObject<BattleRewardData>(node.FormatResultText);
                        // A null parse result only logs, so neither the success nor the error
                        // callback runs.
                        if (battleRewards != null)
                        node.onLoadRequestFinish(battleRewards);
                        else
                            Debug.LogError("reward is nul........");
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + "   " +  node.FormatResultText);
                    node.onLoadRequestError(null);
                }
            }
            else
            {
                 // If the network data check fails, the error callback is called with null.
                 node.onLoadRequestError(null);
            }
        }
    }

    /// <summary>
    /// 根据当前回合数获取战报数据
    /// </summary>
    /// <returns></returns>
    public BattleReportInfo GetNextBattleProcess()
    {
        // The index moves forward before any check, so even a call that returns null advances it.
        currentProcessIndex++;
        // In PvE, a report with 20 or more counted rounds yields no steps, and playback goes
        // straight to settlement.
        if(GameManager.GetInstance().BattleManager.IsPVE && totalCount >= 20)
            return null;
        if (GeneralBattleData != null)
        {
            if (GeneralBattleData.proceses != null)
            {
                if (GeneralBattleData.proceses.Count > currentProcessIndex)
                {
                    // Reaching the final index sets isLastTurn. It stays true until it is reset.
                    if (currentProcessIndex == GeneralBattleData.proceses.Count - 1)
                    {
                        isLastTurn = true;
                        
                    }
                    return GeneralBattleData.proceses[currentProcessIndex];
                }
            }
        }
        return null;
    }

    public int GetPlantID()
    {
        return PlantID;
    }
	public void SetPlantID(int orgid)
    {
        PlantID=orgid;
    }

	
    /// <summary>
    /// 计算回合数
    /// </summary>
    private void CalculateTotalCount() {
        if (GeneralBattleData == null) {
            totalCount = 0;
        } else {
             List<int> attackerID = new List<int>();
            for (int i = 0; i < GeneralBattleData.assailants.Count; i++) {
                attackerID.Add(GeneralBattleData.assailants[i].id);
            }
            // Reads proceses[0] and assailants[0], so the report needs at least one step and one
            // assailant.
            SetPlantID(GeneralBattleData.proceses[0].assailant.id);
            firstorgControl = GetAssailantsOrganismControlByOrgId(GeneralBattleData.assailants[0].id);
            List<int> defenderID = new List<int>();
            for (int i = 0; i < GeneralBattleData.defenders.Count; i++) {
                defenderID.Add(GeneralBattleData.defenders[i].id);
            }
            int deadOrgCount = 0;
			// Walks every step for its deaths and each step with the next one for a side change
			// (the last step is paired with itself), so a report of n steps checks n-1 transitions.
			for (int i = 0; i < GeneralBattleData.proceses.Count; i++) {
                int orgId = GeneralBattleData.proceses[i].assailant.id;
                int nextOrgId = GeneralBattleData.proceses[Math.Min(i + 1, GeneralBattleData.proceses.Count - 1)].assailant.id;
				// Deaths are counted only in steps where the non-"assailant" side acts, and a
				// defender counts when its hp string is "0".
				if(GeneralBattleData.proceses[i].assailant.type!="assailant")
				{
				for (int j = 0; j < GeneralBattleData.proceses[i].defenders.Count; j++) {
							 
						if(GeneralBattleData.proceses[i].defenders[j].hp=="0")
						{
							deadOrgCount++;
						}
                    }
					}
               
                // A transition counts when consecutive assailant ids belong to opposite sides. The
                // last step, paired with itself, never counts.
                if ((attackerID.Contains(orgId) && defenderID.Contains(nextOrgId)) || 
                    (defenderID.Contains(orgId) && attackerID.Contains(nextOrgId)))
                    totalCount++;
            }
            // The two-death flag is set only in PvE for players whose is_new is 0. Otherwise it
            // keeps the false set in BattleNetDataHandle.
            if (IsPVE&&GameManager.GetInstance().PlayerManager.playerInfo.is_new == 0)
            	IsDeadMoreThanTwoPlants=deadOrgCount>=2;
            // Integer division: 3 transitions give 3/2+1 = 2 rounds, and 0 transitions give 1.
            totalCount = totalCount / 2 + 1;
            Debug.Log("回合数:" + totalCount);
        }
    }

    /// <summary>
    /// 是否结束
    /// </summary>
    public bool GetBattleIsOver()
    {
        return isbattleOver;
    }
    
    /// <summary>
    /// 战斗结束，可将临时数据清空
    /// </summary>
	public  void CleanAllBattleData() {
	    BattleOpponentInfo=null;       
	    IsSkipBattleOver = false;
        battleTitle = null;
        isLastTurn = false;
        battleStart = false;
        thisTurnList = null;
        GeneralBattleData = null;
        levelUpOrgList = null;
        defendersListDict = null;
        assailantsListDict = null;
        afterBattleOrgList = null;
        IsBossFight = false;
        BossSize = 1f;
        isbattleOver = false;
        currentProcessIndex = -1;
        IsPVE = true;
		totalCount = 0 ;
        huihe = 0 ;
        lastSide = null;
        PlantID=0;
        myBattlePlantIds = null;
        // Ending a battle always restarts the default background track.
        GameManager.GetInstance().AudioManager.CreateBackMusic("bgm_music");
    }

	/// <summary>
	/// 对原始数据进行分类处理
	/// </summary>
	/// <param name="BattleDataText"></param>
	private  void FormatJsonData(string BattleDataText)
	{
		try{
			
		// Arena, territory and Spanserver count as PvP. Every other type counts as PvE.
		if(battletype==BattleType.DouJiground||battletype==BattleType.LingDi||battletype==BattleType.Spanserver)
         IsPVE=false;
        else 
         IsPVE=true;
	
        // Wrapper types deserialize the whole object and point GeneralBattleData at its inner log.
        // All remaining types deserialize straight into BattleFightReport.
        if (GetCurrentBattleType() == BattleType.LingDi) { 
				this.TerritoryBattleData = JsonMapper.ToObject<BattleFightReportInTerritory>(BattleDataText);
				GeneralBattleData=this.TerritoryBattleData.fight;

        }else if(GetCurrentBattleType() == BattleType.SpanServerFinal) {
            SpanServerBattleData = JsonMapper.ToObject<finalFightLog>(BattleDataText);
            this.GeneralBattleData = SpanServerBattleData.fightLog;
        } else if (GetCurrentBattleType() == BattleType.Bijou) {
				this.BijouFuBenBattleData = JsonMapper.ToObject<StoneDungeonsCaveFightLog>(BattleDataText);
				this.GeneralBattleData = BijouFuBenBattleData.fightLog;

        } else if (GetCurrentBattleType() == BattleType.Myhunt || GetCurrentBattleType() == BattleType.SpanServerPreliminary
                             || GetCurrentBattleType() == BattleType.Frihunt || GetCurrentBattleType() == BattleType.Darkhunt || GetCurrentBattleType() == BattleType.World) { 
                this.GeneralBattleData = JsonMapper.ToObject<BattleFightReport>(BattleDataText);

        }else {
                this.GeneralBattleData = JsonMapper.ToObject<BattleFightReport>(BattleDataText); 
        }
			}catch(Exception exception)
			{
				Debug.Log(exception.Message+"   BattleDataText::: "+BattleDataText);
				// Rethrown so PraseBattleReport returns false.
				throw;
			}
	}

    public BattleType GetCurrentBattleType() {
        return battletype;
    }

    /// <summary>
    /// 根据不同种类的战斗数据，获取战斗数据
    /// </summary>
    /// <returns></returns>
    public object GetCurrentBattleReportData()
    {
        // Gives settlement the object for the current type: the wrapper for territory, Bijou and
        // final cross-server battles, GeneralBattleData for the listed types, and null for any
        // unlisted type.
        switch (battletype)
        {
            case BattleType.LingDi:
                return TerritoryBattleData;
            case BattleType.Myhunt:
            case BattleType.Frihunt:
            case BattleType.Darkhunt:
            case BattleType.World:
            case BattleType.DouJiground:
            case BattleType.SpanServerPreliminary:
                return GeneralBattleData;
            case BattleType.Bijou:
                return BijouFuBenBattleData;
            case BattleType.SpanServerFinal:
                return SpanServerBattleData;
        }
        return null;
    }

    /// <summary>
    /// 创建战斗特效
    /// </summary>
    /// <param name="EffectName"></param>
    /// <returns></returns>
    public GameObject CreateBattleEffect(string EffectName)
    {
        return ResourceManager.LoadResource("PVZ/Effect/" + EffectName) as GameObject;
    }

    private bool isVisitMode {
    	get {
        // Visit mode covers cross-server finals always, and Myhunt only when is_new is 1.
        if (GetCurrentBattleType() == BattleType.SpanServerFinal) { 
                return true;
            }
            else if (GetCurrentBattleType() == BattleType.Myhunt) {
                if (GameManager.GetInstance().PlayerManager.playerInfo.is_new == 1)
                    return true;
            }
            return false;
        }
    }

    public bool IsSkipBattleOver { get; private set; }
    /// <summary>
    /// 跳过战斗
    /// </summary>
    public void SkipBattle() {
        if (isbattleOver)//防止跳过后发点击事件走这里
            return;
        isbattleOver = true;
        IsSkipBattleOver = true;
        // The window's child objects are destroyed before settlement.
        foreach (Transform child in BattlewindowRoot.transform) {
            GameObject.Destroy(child.gameObject);
        }
        // A null handler is passed, so OnBattleOverEvent is not run for skipped battles.
        BattleEndHandle(true, null);
    }


    /// <summary>
    /// 返回是否为PVE战斗
    /// </summary>
    /// <returns></returns>
    bool IsPVEBattle() {
        // Arena, territory and Spanserver also set IsPVE to false before returning it. The default
        // branch returns true without touching IsPVE.
        switch (battletype) {
            case BattleType.Spanserver:
            case BattleType.DouJiground:
            case BattleType.LingDi:
                return IsPVE = false;
            default:
                return true;
        }
    }
    public PlayerDataClass.PlayerInfo BattleOpponentInfo = null;


    /// <summary>
    /// 根据ID筛选防守者，因为单元格数据是乱序的，所以需要调整以供后续战斗。
    /// </summary>
    /// <param name="foundList"></param>
    /// <param name="defenders"></param>
    /// <returns></returns>
    List<OrganismsInfo> chooseTargetOrgByID(List<OrganismsInfo> foundList, List<DefenderInfoData> defenders) {
        // Result order follows foundList. An organism that matches two defender entries is added
        // twice.
        List<OrganismsInfo> retList = new List<OrganismsInfo>();
        foreach (OrganismsInfo org in foundList) {
            foreach (DefenderInfoData defender in defenders) {
                if (defender.id == org.Id) {
                    retList.Add(org);
                }
            }
        }
        return retList;
    }




    /// <summary>
    /// 清除战场，销毁所有植物
    /// </summary>
    public void CleanBattleField()
    {
        // Only the GameObjects are destroyed. The dictionary entries remain until
        // CleanAllBattleData.
        foreach (PVZ_organisms_ctrl item in assailantsListDict.Values)
        {
            if(item != null)
                GameObject.Destroy(item.gameObject);

        }
        foreach (PVZ_organisms_ctrl item in defendersListDict.Values)
        {
            if(item != null)
                GameObject.Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// 创建品质特效
    /// </summary>
    /// <param name="orgModelRoot"></param>
    /// <param name="Orginfo"></param>
    public void CreateQualityEffect(GameObject orgModelRoot, OrganismsInfo Orginfo) {
        CreateQualityEffect(orgModelRoot, Orginfo.QualityId, Orginfo.GetOrganismBaseInfo());
    }

    public void CreateQualityEffect(GameObject orgModelRoot, int qualityID, OrganismsBaseInfo orgBaseInfo) {
        
		GameObject prefab=null;
		// Quality tiers: below 3 gets no effect, 3–4 tier 1, 5–7 tier 2, 8–10 tier 3, 11–12 tier
		// 4, and 13 and up tier 5. For example, quality 6 loads "quality/2/2".
		if(qualityID<3)
			{
			}
		else if(qualityID<5)
		{
		   prefab=ResourceManager.LoadResource("PVZ/Effect/quality/1/1")as GameObject;
		}
		else if(qualityID<8)
		{
			    prefab=ResourceManager.LoadResource("PVZ/Effect/quality/2/2") as GameObject;
		}
		else if(qualityID<11)
		{
				prefab=ResourceManager.LoadResource("PVZ/Effect/quality/3/3")as GameObject ;
		}
		else if(qualityID<13)
		{
				prefab=ResourceManager.LoadResource("PVZ/Effect/quality/4/4") as GameObject;
		}
		else	{
				prefab=ResourceManager.LoadResource("PVZ/Effect/quality/5/5")as GameObject ;
					}
		if(prefab!=null)
		{
	    // Whatever LoadResource returns is parented under the model root at z -50. Height 1 keeps
	    // scale 1, and any other height scales x and y by 1.5.
	    prefab.transform.parent = orgModelRoot.transform;
        prefab.transform.localPosition = new Vector3(0, 0, -50);
        if (orgBaseInfo.OrgHeight == 1)
            prefab.transform.localScale = new Vector3(1, 1, 1);
        else
            prefab.transform.localScale = new Vector3(1.5f, 1.5f, 1);
		}
       
    }
	public PVZ_hitTextCtrl CreateHitText(PVZ_organisms_ctrl OrgCtrl, string text, bool isFear) {
	    // Needs battleContrl, which OpenBattleWindow sets.
	    return battleContrl.CreateHitText(OrgCtrl,text,isFear);
        }
}
