/// <summary>
/// Data for one purchasable item; GoodsType values count up from 3000.
/// </summary>
public class PurchaseInfo
{
	public enum GoodsType
	{
		COIN = 3000,
		CLOTH,
		EQUIP,
		GIFT,
		REVIVE
	}
	public int goodsID;
	public string goodsDis;
	public PurchaseInfo.GoodsType goodsType;
	public int dataID;
}
