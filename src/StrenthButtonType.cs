/// <summary>
/// Three button and menu enums, each numbered implicitly from zero by position.
/// </summary>
public enum StrenthButtonType
{
	Org,
	UseForStrTool,
	ExchangeTool,
	FiveTool,
}
/// <summary>
/// Counting from evolveBtn1 at 0, plantcompoundButton ends the list at 15.
/// </summary>
public enum StrenthFactotyBtn
{
	evolveBtn1,
	evolveBtn2,
	oneKeyCost1,
	oneKeyCost2,
	oneKeyBtn1,
	oneKeyBtn2,
	compoundBtn,   //合成
	plantAddHp, //植物生命
	qualityAdd,  //资质
	grouthAdd,  //成长
	learnSkill, //学习技能
	removeSkill, //移除技能
	attrStrenth,//属性强化
	exchangeTool1, //兑换工具
	exchangeTool2, 
	plantcompoundButton, 
}
public enum StrentthMenuBtnType
{
	evolve,
	strenth,
	exchange,
	compound,
}
