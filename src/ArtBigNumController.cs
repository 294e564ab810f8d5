using UnityEngine;

/// <summary>
/// A number drawn with the art digits: below 10^8 as it is, from 10^8 in units of 10^8 and from
/// 10^13 with an exponent, as UnityUtilty.FormatBigNum writes it.
/// </summary>
public class ArtBigNumController : pvz_monobase
{
	public UILabel BaseNum;
	public UILabel IndexNum;
	public UILabel Unit;

	public void ShowBigNumber(string number)
	{
		UnityUtilty.FormatBigNum(BaseNum, IndexNum, Unit, number, true);
	}
}
