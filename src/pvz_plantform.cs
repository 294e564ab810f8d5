/// <summary>
/// No member has an explicit value, so each takes its position: general is 0 and lorbebex_store,
/// the last, is 30.
/// </summary>
public enum pvz_plantform
{
    general,
    sina,
    s91,
    s91Android,
    huawei,
    s360,
    youkia,
    UC,
    pps,
    pps_store,
    ids,
    kaixin,
    xiaomi,
    jule,
    gphone,
    ppzs,
    duoku,
    mumayi,
    yingyonghui,
    uuc,
	DANGLE,
	wandoujia,
	XIN_MA_BAN,
	youkia_store,
	pingan,
	TONGBU,
    sohugame,
	oppo,
	yidongMM,
	PingGuoYuan,
	lorbebex_store,
}
