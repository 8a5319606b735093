/*
 * Shows the gift chosen through the static currentGiftID and sells it through in-app purchase.
 * OnEnable fills the title, character, equipment, coin and value labels from the gift's config
 * row. OnBuyClick warns when the player already owns the gift's cloth or equipment, and
 * PurchaseBegin places the order. PurchaseDone grants the cloth, equipment and coins of the gift
 * named in the order result and records the payment.
 */
using UnityEngine;
using JaldeLio.Table;

public class GiftController : BaseController <MainLogic>{
	
	public UISprite GiftTitle;
	public UILabel CharName;
	public UITexture CharIcon;
	public UILabel EquipName;
	public UITexture EquipIcon;
	public UILabel CoinName;
	public UILabel WealthTip;

	/// <summary>
	/// Static and shared by every instance, and set before the window opens; at -1, OnEnable,
	/// OnBuyClick and PurchaseBegin do nothing.
	/// </summary>
	public static int currentGiftID = -1;

	public static string sRedColorPrefix = "[ee0000]";
	public static string sColorEnd = "[-]";

	/// <summary>
	/// Every gift is sold under this one goods ID; the gift itself travels in PurchaseInfo.dataID.
	/// </summary>
	private const int giftGoodsID = 8009;
	private const int giftPrice = 8;
	
	// Use this for initialization
	public override void InitController ()
	{
		base.InitController ();
	}

	void OnEnable()
	{
		if(currentGiftID != -1)
		{
			Tab_GiftConfig gift_conf = JaldeLio.Table.TableManager.GetGiftConfigByID(currentGiftID);
			// A DisType outside the three gift types leaves the title sprite as it was.
			switch ((GiftType)gift_conf.DisType) {
			case GiftType.DUTY_GIFT:
				GiftTitle.spriteName = "meirilibao";
				break;
			case GiftType.ACTIVITY_GIFT:
				GiftTitle.spriteName = "huodonglibao";
				break;
			case GiftType.LIMIT_GIFT:
				GiftTitle.spriteName = "xianshimianfei";
				break;
			}

			Tab_RoleConfig role_conf = JaldeLio.Table.TableManager.GetRoleConfigByID(gift_conf.CharID);			
			Tab_ClothesConfig cloth_conf = JaldeLio.Table.TableManager.GetClothesConfigByID(gift_conf.ClothID);			
			// A gift without a cloth (id -1) names the role alone.
			CharName.text = Game.BaseModule.LanguageManager.GetWords(role_conf.NameId)+(cloth_conf != null ? "-"+Game.BaseModule.LanguageManager.GetWords(cloth_conf.NameId) : string.Empty);
			ResourceManager.Instance.LoadUITexture(CharIcon, ResourceManager.ResourcePath.GiftChar, gift_conf.ClothPic, true);

			Tab_EquipConfig equip_conf = TableManager.GetEquipConfigByID(gift_conf.EquipID);
			// A gift without equipment (id -1) shows none.
			EquipIcon.gameObject.SetActive(equip_conf != null);
			EquipName.gameObject.SetActive(equip_conf != null);
			if(equip_conf != null)
			{
				ResourceManager.Instance.LoadUITexture(EquipIcon, ResourceManager.ResourcePath.Equip, equip_conf.Icon2d, true);
				// The icon is set to 100x84 after its texture is loaded.
				EquipIcon.SetDimensions(100,84);
				EquipName.text = Game.BaseModule.LanguageManager.GetWords(equip_conf.NameId);
			}

			CoinName.text = gift_conf.CoinNum.ToString();

			WealthTip.text = "总价值：[ee0000]"+gift_conf.WealthTip+"[-] 元";
		}
	}
	
	//InformControllerMessage
	public void OnReturnClick()
	{
		mainLogic.OpenMainWindow ();
	}
	public void OnStoreClick()
	{
		mainLogic.OpenStoreWindow ();
	}
	public void OnBuyClick()
	{
		if (currentGiftID != -1) {
			Tab_GiftConfig gift_conf = JaldeLio.Table.TableManager.GetGiftConfigByID(currentGiftID);
			if(gift_conf==null)
				return;

			Tab_RoleConfig roleConfig = TableManager.GetRoleConfigByID(gift_conf.CharID);
			if(roleConfig==null)
				return;
			
			int clothIndex = -1;
			
			// Finds which of the role's cloth slots, from 0 up to but excluding
			// ClothPosIndex.DEFAULT, holds the gift's cloth; ownership is checked by slot index,
			// not by cloth ID.
			for(int i=0;i!=(int)ClothPosIndex.DEFAULT;i++)
			{
				if(roleConfig.GetClothbyIndex(i)==gift_conf.ClothID)
				{
					clothIndex = i;
					break;
				}
			}
			// A gift without a cloth (id -1) has none to look up.
			if(clothIndex==-1 && gift_conf.ClothID != -1)
			{
				Debug.LogException(new System.Exception("Config ERROR, This character has not this cloth!!!"));
				return;
			}
			
			bool  bOwnCloth= false;
			if(PlayerMyself.GetMe().IsClothOwner(gift_conf.CharID, clothIndex))
			{
				bOwnCloth = true;
			}
			
			bool bOwnEquip = false;
			if(PlayerMyself.GetMe().IsEquipOwner(gift_conf.EquipID))
			{
				bOwnEquip = true;
			}
			// If anything in the gift is already owned, tip 2 is shown with the owned names in red
			// and PurchaseBegin as its click callback; otherwise the purchase starts at once.
			if(bOwnCloth || bOwnEquip)
			{					
				Tab_ClothesConfig cloth_conf = JaldeLio.Table.TableManager.GetClothesConfigByID(gift_conf.ClothID);
				// Only what is owned is named; a gift may have no cloth or no equipment (id -1).
				string cloth_name = bOwnCloth ? sRedColorPrefix + Game.BaseModule.LanguageManager.GetWords(cloth_conf.NameId) + sColorEnd : string.Empty;

				Tab_EquipConfig equip_conf = JaldeLio.Table.TableManager.GetEquipConfigByID(gift_conf.EquipID);
				string equip_name = bOwnEquip ? sRedColorPrefix + Game.BaseModule.LanguageManager.GetWords(equip_conf.NameId) + sColorEnd : string.Empty;


				if(bOwnCloth && !bOwnEquip)
				{
					// The full-width colon opens the list of owned names and the full-width comma
					// joins the second, so owning both gives colon plus cloth and comma plus
					// equipment.
					cloth_name = "："+cloth_name;
					TipsManager.ShowMessageTipsByID(2, new TipsManager.OnClickCallBack(PurchaseBegin), null, new object[]{cloth_name, string.Empty});
				}
				else if(!bOwnCloth && bOwnEquip)
				{
					equip_name = "："+equip_name;
					TipsManager.ShowMessageTipsByID(2, new TipsManager.OnClickCallBack(PurchaseBegin), null, new object[]{equip_name, string.Empty});
				}
				else if(bOwnCloth && bOwnEquip)
				{
					cloth_name = "："+cloth_name;
					equip_name = "，"+equip_name;
					TipsManager.ShowMessageTipsByID(2, new TipsManager.OnClickCallBack(PurchaseBegin), null, new object[]{cloth_name, equip_name});
				}
			}
			else
			{
				PurchaseBegin();
			}
		}
	}
	public void PurchaseBegin()
	{
		if (currentGiftID != -1) {
			PurchaseInfo info = new PurchaseInfo();
			info.goodsID = giftGoodsID;
			info.goodsDis = "Gift";
			info.goodsType = PurchaseInfo.GoodsType.GIFT;
			info.dataID = currentGiftID;
			IAPHelper.Instance.MakePurchase (info, new IAPHelper.OnOrderFinish(PurchaseDone));
		}
	}
	
	/// <summary>
	/// Rewards come from the gift ID in result[3], not from currentGiftID, so the grant follows the
	/// order's own data.
	/// </summary>
	public void PurchaseDone(bool bSuccess,params object[] result)
	{
		if(bSuccess && result.Length >3)
		{
			if (((int)result[1]) != -1 && ((int)result[2]) != -1 && ((int)result[3]) != -1&&(int)result[2] == 3003) {
				Tab_GiftConfig gift_conf = JaldeLio.Table.TableManager.GetGiftConfigByID((int)result[3]);
				if(gift_conf!=null)
				{
					if(gift_conf.ClothID != -1 && gift_conf.CharID != -1)
					{
						Tab_RoleConfig role_conf = TableManager.GetRoleConfigByID(gift_conf.CharID);
						// The cloth is granted by the slot index where the role holds it, and the
						// bought role and cloth become the current ones; a cloth found in no slot
						// grants nothing.
						for(int i =0; i!= (int)ClothPosIndex.DEFAULT;i++)
						{
							if(role_conf.GetClothbyIndex(i) == gift_conf.ClothID)
							{
								PlayerMyself.GetMe().BuyCloth(gift_conf.CharID,i);
								PlayerMyself.GetMe().currentRoleID = gift_conf.CharID;
								PlayerMyself.GetMe().currentClothID = i;
								break;
							}
						}	
					}
					if(gift_conf.EquipID != -1)
					{
						PlayerMyself.GetMe().BuyEquip(gift_conf.EquipID);
						PlayerMyself.GetMe().currentEquipID = gift_conf.EquipID;
					}
					if(gift_conf.CoinNum != 0)
					{
						PlayerMyself.GetMe().EarnMoney(gift_conf.CoinNum);
					}
					// For any gift that is found, the payment record grows by the fixed giftPrice
					// of 8.
					PlayerMyself.GetMe().IncreasePayInfo(giftPrice);
				}
			}
		}
	}
}
