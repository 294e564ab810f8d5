/// <summary>
/// Numbering starts at 1, so Materia is 2 and All is 6.
/// </summary>
public enum ShopGoodsType
{
	GiftBag = 1, 
	Materia,
 	Books,
	Gem, 
	Plant,
	All, 
}
