/*
 * Shared enums for battle kinds, currencies, shop tabs, tutorial steps and other game options,
 * plus a parameterless delegate for a finished bone animation. Most enums take implicit values,
 * counting up from 0 in declaration order, so any number that is stored or compared shifts if
 * members are inserted or reordered. Other enums pin their numbers explicitly, some with gaps or
 * negatives, and those numbers stay fixed whatever the member order.
 */
using System;

public enum ActivityType
{
    Current,
    Last
}
public enum Agree_RefuseType
{
    Nothing,
    Agree,
    AllAgree,
    Refuse,
    AllRefuse,
    Add,
    AllAdd
}
public enum ArrowDerection
{
    ToawardsRight = 0,
    ToawardsLeft = 1,
    ToawardsUp = 2,
    ToawardsDown = 3
}
public enum BackGroundFileType
{
    FillHeight,
    FillWidth,
    FillBoth
}
public enum BattleType
{
    Nothing,
    Myhunt,//自己挂机
    Frihunt,//好友挂机
    Darkhunt,//别人打自己
    Spanserver,//跨服竞技
    Bijou,//成员副本,
    World,
    Activity,
    DouJiground,//斗技场战斗
    LingDi,//领地战斗
    SpanServerSignUp,//跨服竞技-战斗-报名赛 战斗
    SpanServerPreliminary,//跨服竞技-战斗-预赛 战斗
    SpanServerFinal,//跨服竞技-战斗-决赛 战斗
}
public enum Bullet_Type
{
    line = 0,
    vertical = 1,
    parabolic = 2,
    combat = 3
}
public enum ChallengeTimesType
{
    /// <summary>
    /// Values are explicit and sparse, so a member cannot be found from its position in the list.
    /// </summary>
    HuntingGrounds=6,//狩魔场
    Arena=8,//斗技场
    Territory=507,//领地
    WorldCopy=612,//世界副本
    /// <summary>
    /// Garden is the only negative value here.
    /// </summary>
    Garden =-1,//花园
}
public enum ForgetSkillType
{
    Main,//主技能
    Assit//副技能

}
public enum GemType
{
    All,
    Ruby,//红玉
    Emerald,//翠玉
    SmokyQuartz,//紫玉
    Sapphire,//蓝玉
    WhiteGem,//白金
    SunStone,//黄钻
    BlackGem,//黑曜
    PurpleGem,//紫金
    TianheGem//天河
};
public enum GetBackOrgType
{
    improveChangeOrganismNetData,
    strengthenOrgNetData,
    synthesisOrgNetData
}

public enum HardType
{
    nothing,
    easy,
    General,
    Difficulty
}

public enum InputChannel
{
    world, personal
}

public enum ImageType
{
    JPG,
    PNG
}

public enum JSONValueType
{
    String,
    Number,
    Object,
    Array,
    Boolean,
    Null
}

public enum LogLevel
{
    /// <summary>
    /// The first four are bit masks built from the single-bit *_level values: debug 15 is 8|4|2|1,
    /// info 7 is 4|2|1, warning 3 is 2|1 and error 1 is the lowest bit alone.
    /// </summary>
    debug = 15,
    info = 7,
    warning = 3,
    error = 1,
    debug_level = 8,
    info_level = 4,
    warning_level = 2,
    /// <summary>
    /// error and error_level share the value 1, so they compare equal, and turning 1 back into a
    /// name can give either one.
    /// </summary>
    error_level = 1
}

public enum ListType
{
    Nothing,
    friendList,
    applyList,
    addList

}

public enum PropType
{
    MengGong =0,//猛攻
    QiangZhuang = 1,//强壮
    JiZhong = 2,//集中
    HuanYin = 3,//幻印
    JiFeng = 4,//急风
    GuangDun = 5,//光盾
    PoJi = 6,//破击
    DuWu = 7,//毒雾
    JingHua =8,//精华
}

public enum PlayerEventEnum
{
    RMBChange,
    MoneyChange,
    HuntChange,
    LevelChange,
    HonourChange,
    ExpProcessBarChange,
    ChallengeBarChange,
    VipInfoChange
}
public enum MoneyType
{
    GoldCoin, GoldRoll, GiftToken, Honor, Exploit
}
public enum MoveInOut
{
    moveIn, moveOut
}
public enum OptionDialogWindowUseType
{
    UseForBuying,
    UseForSelling,
    UseForUsing,
    UseForExchange,
    UseForBuyingAndUsing,
    UseForStoreFuBenBuying,//商店副本
    UseForCaveUsing,//洞穴
    UseForCaveBuying,
    UseForWorldFuBenBossBuying

}

//单人引导
public enum NewPlayerStep
{
    /// <summary>
    /// Tutorial steps number from 0 in declaration order; a step inserted here renumbers every
    /// later step.
    /// </summary>
    MainWinW1,
    MainWinW2,
    MainWinInBattle,//战斗中的第二步
    MainWinW3,
    MainWinW4,
    MainWinChip,
    MainWinW5,
    MainWinClickG,//点击进入花园

    GardenWinW1,
    GardenWinPot,
    GardenOpenPot,
    GardenWinPot_1,
    GardenWinPot_2,
    GardenWinPot_3,

    GardenWinWater,

    GardenWinWater_1,
    GardenWinRecycle,
    GardenWinRecycle_1,
    GardenWinExit,
    EnterMainWindow,

    MainWinClickS,
    MainWinClickS_1,

    StrWinChooseOrg,
    StrWinOneEvolve,
    StrWinEvolveCostMoney,
    StrWinEvoSureBtn,
    StrWinExit,

    MainWinHunting,
    MainWinHunting_1,

    FriendHuntingChoose,
    FriendHunWinClickCave,

    ConfigurTeam_1,
    ConfigurTeam_2,
    ConfigurTeam_BatterStart,

    BattleFighting,
    FriendHuntingExit,
    MainWinW6,
    SettlementReward
};
public enum QianDaoClickType
{
    Noting,
    GetAward,
    ShowTip
};
public enum ShopBuyType
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 is not a named member.
    /// </summary>
    GoldCoin = 1,
    GiftToken = 2,
    GoldRoll = 3,
    Exchange = 4,
    Honor = 5,
    VIP = 6,
    Hot = 7,
    Exploit = 8
};
public enum GrowUpStoreEventType
{
    /// <summary>
    /// This enum also starts at 1, so 0 names no event.
    /// </summary>
    WithOutTimeSand = 1, //无时光沙
    TwoDeadPlant = 2, //已经额度盆栽达到最大量
    WithOutCopyChallengeBook = 3, //没有副本挑战书
    WithOutHuntChallengeBook = 4,//没有狩魔挑战书
    BattleBackTerritory = 5,//领地战败时
    BattleBackFailTwoTimes = 6,//多次战败后
    OpenCaveWithOutGold =7,//开启洞穴时
    VipTimeOut = 8,//VIP到期
    WithOutTalentGem = 9,//没有天赋宝石
    ChallengeCaveFirst =10//第一次挑战洞穴
}

/// <summary>
/// Parameterless callback raised when a bone animation ends.
/// </summary>
public delegate void BoneAnimationFinishEvent();
