/// <summary>
/// Callback types for player info events, parse completion returning bool, and string-to-string
/// warehouse data replacement.
/// </summary>
public delegate void OnPlayerInfoChangeDelegate(PlayerDataClass.PlayerInfo playerInfo, PlayerEventEnum playerEvent);//玩家事件委托
public delegate bool OnTaskInforparseComplete(object obj);
public delegate string OnWareHouseReplaceDataDelegate(string wareHouseData);
