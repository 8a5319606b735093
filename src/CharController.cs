/*
 * Runs a character shop screen with three tabs: roles with their cloths, equipment, and run
 * records. InitController builds role and equipment lists from the config tables. When a tab panel
 * reports it is active, OnTabButtonClick rebuilds that tab's grid, finds the player's current
 * entry and selects it. Selecting an entry switches children under "ailun" on the Role model on or
 * off, fills the shared name and description labels, and sets up the shared SelectionButton
 * through SetSelectionState. The button's click handler then becomes OnSelectionPurchase, which
 * equips an owned item, or OnSelectionComfirm, which spends coins or starts an in-app purchase
 * that ends in PurchaseDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.DataModule;
using JaldeLio.Table;

public class CharController: BaseController<MainLogic>
{
    /// <summary>
    /// Prefab name that CreateRoleItem loads once for each role slot in GridRole.
    /// </summary>
    private string RoleItem = "RoleItem";

    /// <summary>
    /// Index into currentRole.clothList of the cloth that ChangeCloth last showed. It stays -1
    /// until a cloth checkbox has been handled, and RefreshSelectionButton and the buy and equip
    /// handlers read it.
    /// </summary>
    private int currentClothIndex = -1;

    /// <summary>
    /// Character model whose children under "ailun" are switched on and off to show the chosen
    /// avatar, extra wearing and equipment.
    /// </summary>
    public GameObject Role;

    /// <summary>
    /// OnTabButtonClick tells these panels apart by their GameObject names, so the names in the
    /// scene must stay "RoleContent", "EquipContent" and "RankContent".
    /// </summary>
    public GameObject RoleContent;
    public GameObject EquipContent;
    public GameObject RankContent;

    public UIToggle RoleToggle;
    public UIToggle EquipToggle;
    public UIToggle RankToggle;

    public UILabel RoleName;
    public GameObject GridRole;
    /// <summary>
    /// Each entry's listOrder is both its index in this list and the name of its grid slot, which
    /// lets a slot be mapped back to its data.
    /// </summary>
    List<RoleData> RoleDataList;
    RoleData currentRole;
    /// <summary>
    /// Mesh whose material texture ChangeCloth replaces to preview a cloth. Start looks it up once
    /// by a fixed path.
    /// </summary>
    GameObject ClothObject;
    /// <summary>
    /// One checkbox per cloth option, at most three. ChangeCloth reads the last character of each
    /// name as a 1-based cloth index.
    /// </summary>
    public GameObject[] ClothCheckBoxGroup;

    private string EquipItem = "EquipItem";
    public GameObject GridEquip;
    List<EquipData> EquipDataList;
    EquipData currentEquip;

    public GameObject[] RankGroup;

    /// <summary>
    /// These point at the widgets of whichever tab opened last. OnTabButtonClick assigns them, so
    /// they are null until the role or equip tab has been opened.
    /// </summary>
    UILabel ItemName;
    UILabel ItemDescription;
    GameObject SelectionButton;

    public UILabel playerCoin;

    /// <summary>
    /// The lists must be created before the Init methods fill them. Their contents stay the same
    /// for the controller's lifetime, while listOrder is rewritten each time a grid is rebuilt.
    /// </summary>
    public override void InitController()
    {
        base.InitController();
        RoleDataList = new List<RoleData>();
        EquipDataList = new List<EquipData>();
        InitRoleDataList();
        InitEquipDataList();
    }

    /// <summary>
    /// All listeners are added here, so each handler is attached once. RoleToggle is switched on
    /// only after the three tab callbacks are registered.
    /// </summary>
    void Start()
    {
        ClothObject = Role.transform.FindChild("ailun/R001").gameObject;
        FreshCoinNum();
        // Every cloth checkbox routes its click to ChangeCloth, which works out the cloth index
        // from the clicked object's name.
        foreach (GameObject obj in ClothCheckBoxGroup)
        {
            UIEventListener.Get(obj).onClick += ChangeCloth;
        }
        ActiveContent.Get(RoleContent).contentCallback += OnTabButtonClick;
        ActiveContent.Get(EquipContent).contentCallback += OnTabButtonClick;
        ActiveContent.Get(RankContent).contentCallback += OnTabButtonClick;

        RoleToggle.value = true;
    }

    /// <summary>
    /// Updates the coin label each time the screen becomes enabled again, because Money may have
    /// changed while it was hidden.
    /// </summary>
    void OnEnable()
    {
        FreshCoinNum();
    }

    /// <summary>
    /// Works on the panel's name. The role and equip cases rebuild their grid, find the player's
    /// current entry, re-point ItemName, ItemDescription and SelectionButton at that panel's
    /// widgets, and select the entry's slot. The rank case hides the model while records are shown.
    /// </summary>
    public void OnTabButtonClick(GameObject go, bool isActive)
    {
        switch (go.name)
        {
            case "RoleContent":
                if (isActive)
                {
                    CreateRoleItem();
                    // If no role matches the player's ID, currentRole keeps whatever value it had
                    // before.
                    int roleId = PlayerMyself.GetMe().currentRoleID;
                    foreach (RoleData data in RoleDataList)
                    {
                        if (data.roleID == roleId)
                        {
                            currentRole = data;
                            break;
                        }
                    }
                    ItemName = RoleContent.transform.FindChild("ClothName").GetComponent<UILabel>();
                    ItemDescription = RoleContent.transform.FindChild("Description").GetComponent<UILabel>();
                    SelectionButton = RoleContent.transform.FindChild("Selection").gameObject;
                    // listOrder is also the slot's name, so the third role, with listOrder 2, is
                    // found as child "2" of GridRole.
                    int listIndex = currentRole.listOrder;
                    GameObject roleSlot = GridRole.transform.FindChild(listIndex.ToString()).gameObject;
                    if (roleSlot != null)
                    {
                        OnRoleSelect(roleSlot);
                    }
                }
                break;

            case "EquipContent":
                if (isActive)
                {
                    CreateEquipItem();
                    // Same lookup as for roles: currentEquip keeps its earlier value when no entry
                    // has the player's current equip ID.
                    int equipid = PlayerMyself.GetMe().currentEquipID;
                    foreach (EquipData data in EquipDataList)
                    {
                        if (data.equipID == equipid)
                        {
                            currentEquip = data;
                            break;
                        }
                    }
                    // Shows the name of the role picked in the role tab, so currentRole must
                    // already be set.
                    EquipContent.transform.FindChild("Name").GetComponent<UILabel>().text = currentRole.roleName;
                    ItemName = EquipContent.transform.FindChild("EquipName").GetComponent<UILabel>();
                    ItemDescription = EquipContent.transform.FindChild("Description").GetComponent<UILabel>();
                    SelectionButton = EquipContent.transform.FindChild("Selection").gameObject;
                    int listIndex = currentEquip.listOrder;
                    GameObject equipSlot = GridEquip.transform.FindChild(listIndex.ToString()).gameObject;
                    if (equipSlot != null)
                    {
                        OnEquipSelect(equipSlot);
                    }
                }
                break;

            case "RankContent":
                if (isActive)
                {
                    // The 3D model is hidden while records are shown and turned back on when the
                    // rank panel goes inactive.
                    Role.SetActive(false);
                    LoadUserRecord();
                }
                else
                {
                    Role.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// One RoleData per key of the role config table. Each key is cast to int, and the list order
    /// follows the Hashtable's enumeration order, which is not sorted.
    /// </summary>
    void InitRoleDataList()
    {
        System.Collections.Hashtable roleTable = JaldeLio.Table.TableManager.GetRoleConfig();

        foreach (System.Collections.DictionaryEntry entry in roleTable)
        {
            RoleData data = new RoleData((int)entry.Key);
            RoleDataList.Add(data);
        }
    }

    /// <summary>
    /// Clears and refills GridRole. Unity's Destroy takes effect only at the end of the frame, so
    /// DetachChildren removes the old slots at once. Without it, childCount and lookups by name
    /// would still find the old slots, which share the new slots' names.
    /// </summary>
    void CreateRoleItem()
    {
        if (GridRole == null)
        {
            return;
        }

        int childCount = GridRole.transform.childCount;

        for (int i = childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(GridRole.transform.GetChild(i).gameObject);
        }
        GridRole.transform.DetachChildren();
        GridRole.GetComponent<UIGrid>().repositionNow = true;

        for (int i = 0; i != RoleDataList.Count; ++i)
        {
            // The index is stored as listOrder and used as the slot name. OnRoleSelect and
            // OnTabButtonClick depend on this match.
            RoleDataList[i].listOrder = i;
            // Add Item
            GameObject inventoryItem = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Widget,RoleItem);
            inventoryItem.transform.parent = GridRole.transform;
            inventoryItem.transform.localPosition = Vector3.zero;
            inventoryItem.transform.localScale = Vector3.one;
            inventoryItem.transform.name = RoleDataList[i].listOrder.ToString();

            UITexture roleTexture = inventoryItem.transform.FindChild("RoleIcon").GetComponent<UITexture>();
            Tab_RoleConfig roleConfig = TableManager.GetRoleConfigByID(RoleDataList[i].roleID);
            if (roleConfig != null)
            {
                ResourceManager.Instance.LoadUITexture(roleTexture, ResourceManager.ResourcePath.Role, roleConfig.Avatar2d, false);   

                // A NameId of -1 hides the badge and skips adding the click listener, so this slot
                // cannot be selected by clicking.
                if (roleConfig.NameId == -1)
                {
                    inventoryItem.transform.FindChild("Payed").gameObject.SetActive(false);
                    continue;
                }
            }

            // The "Payed" badge marks the slot of the role the player is using now.
            if (PlayerMyself.GetMe().currentRoleID == RoleDataList[i].roleID)
            {
                inventoryItem.transform.FindChild("Payed").gameObject.SetActive(true);
            }
            else
            {
                inventoryItem.transform.FindChild("Payed").gameObject.SetActive(false);
            }


            UIEventListener.Get(inventoryItem).onClick += OnRoleSelect;
        }
    }

    /// <summary>
    /// Child i is matched with RoleDataList[i]. This holds because CreateRoleItem adds slots in
    /// list order.
    /// </summary>
    void RefreshRoleItem()
    {
        for (int i = 0; i != GridRole.transform.childCount; ++i)
        {
            if (PlayerMyself.GetMe().currentRoleID == RoleDataList[i].roleID)
            {
                GridRole.transform.GetChild(i).FindChild("Payed").gameObject.SetActive(true);
            }
            else
            {
                GridRole.transform.GetChild(i).FindChild("Payed").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// gm.name holds the listOrder of the clicked slot. The method first shows only the equipment
    /// the player wears, then hides every other role's avatar and extra wearing and shows the
    /// chosen role's. Last, it sets up the cloth checkboxes and picks the player's saved cloth when
    /// this is the player's role.
    /// </summary>
    void OnRoleSelect(GameObject gm)
    {
        int index = int.Parse(gm.name);
        foreach (EquipData equipData in EquipDataList)
        {
            // The literal text "null" marks an entry that has no child model to switch.
            if (equipData.equipEntiry_Name == "null")
            {
                continue;
            }

            // Uses the player's saved equip ID rather than currentEquip, so browsing equipment
            // without equipping it is not carried over here.
            if (equipData.equipID == PlayerMyself.GetMe().currentEquipID)
            {
                Role.transform.FindChild("ailun/" + equipData.equipEntiry_Name).gameObject.SetActive(true);
            }
            else
            {
                Role.transform.FindChild("ailun/" + equipData.equipEntiry_Name).gameObject.SetActive(false);
            }
        }

        foreach (RoleData roleData in RoleDataList)
        {
            if (roleData.listOrder == index)
            {
                currentRole = roleData;
            }
            else
            {
                // A role whose avatar is "null" is skipped completely, so its extra wearing is not
                // hidden either.
                if(roleData.avatar_3dName == "null"){
                    continue;
                }
                Role.transform.FindChild("ailun/" + roleData.avatar_3dName).gameObject.SetActive(false);
                if (roleData.extra_wearing != "null")
                {
                    Role.transform.FindChild("ailun/" + roleData.extra_wearing).gameObject.SetActive(false);
                }
            }
        }

        if (currentRole != null)
        {
            RoleName.text = currentRole.roleName;
            Role.transform.FindChild("ailun/" + currentRole.avatar_3dName).gameObject.SetActive(true);
            if (currentRole.extra_wearing != "null")
            {
                Role.transform.FindChild("ailun/" + currentRole.extra_wearing).gameObject.SetActive(true);
            }
            int count = currentRole.clothList.Count;
            // Only 1 to 3 cloth options are supported, matching three checkboxes.
            foreach (GameObject obj in ClothCheckBoxGroup)
            {
                obj.SetActive(true);
            }
            // Shows one checkbox per cloth. For example, two cloths leave checkboxes 0 and 1
            // visible and hide 2. A count of 0 or above 3 only logs an error and leaves all three
            // visible.
            switch (count)
            {
                case 1:
                    ClothCheckBoxGroup[1].SetActive(false);
                    ClothCheckBoxGroup[2].SetActive(false);
                    break;
                case 2:
                    ClothCheckBoxGroup[2].SetActive(false);
                    break;
                case 3:
                    break;
                default:
                    UnityEngine.Debug.LogError("Cloth1 is null or Cloth number overflow!" + count);
                    break;
            }

            int roleid = PlayerMyself.GetMe().currentRoleID;
            int clothid = PlayerMyself.GetMe().currentClothID;
            foreach (GameObject obj in ClothCheckBoxGroup)
            {
                // In NGUI, a grouped toggle cannot be switched off unless optionCanBeNone is true,
                // so the flag is raised to clear every box. It is then lowered again so the user
                // cannot leave the group empty.
                obj.GetComponent<UIToggle>().optionCanBeNone = true;
                obj.GetComponent<UIToggle>().value = false;
                obj.GetComponent<UIToggle>().optionCanBeNone = false;
            }
            // Restores the saved cloth only for the player's own role and only when the index is
            // in range. For example, a saved index of 2 on a role with two cloths falls back to
            // checkbox 0.
            if (currentRole.roleID == roleid && currentRole.clothList.Count > clothid)
            {
                ClothCheckBoxGroup[clothid].GetComponent<UIToggle>().value = true;
                ChangeCloth(ClothCheckBoxGroup[clothid]);
            }
            else
            {
                ClothCheckBoxGroup[0].GetComponent<UIToggle>().value = true;
                ChangeCloth(ClothCheckBoxGroup[0]);
            }
        }
    }

    /// <summary>
    /// Takes the cloth index from the last character of the checkbox name minus one, clamped at 0.
    /// A name ending in "3" gives 2, and one ending in "0" gives 0.
    /// </summary>
    void ChangeCloth(GameObject go)
    {
        string name = go.name;
        int index = int.Parse(name.Substring(name.Length - 1)) - 1 >= 0 ? int.Parse(name.Substring(name.Length - 1)) - 1 : 0;
        currentClothIndex = index;
        // clothList holds cloth config IDs. The index picks which of them to show.
        int clothID = currentRole.clothList[index];
        Tab_ClothesConfig clotheConfig = TableManager.GetClothesConfigByID(clothID);
        string mainTexture = clotheConfig.Cloth3d;

        ItemName.text = Game.BaseModule.LanguageManager.GetWords(clotheConfig.NameId);
        ItemDescription.text = Game.BaseModule.LanguageManager.GetWords(clotheConfig.DesId);

        // The button has three states. The cloth the player wears shows as selected and disabled.
        // An owned cloth offers a select that equips it. Any other cloth shows its price and buys
        // it.
        if (currentRole.roleID == PlayerMyself.GetMe().currentRoleID && clothID == currentRole.clothList[PlayerMyself.GetMe().currentClothID])
        {
            SetSelectionState(true, string.Empty, false, true);
        }
        else
        {
            if (PlayerMyself.GetMe().IsClothOwner(currentRole.roleID, index))
            {
                SetSelectionState(true, string.Empty, true, false);
                UIEventListener.Get(SelectionButton).onClick = OnSelectionPurchase;
            }
            else
            {
                // The Dollor price wins whenever it is positive. The coin price is shown only when
                // Dollor is 0 or less, and the currency sprite follows the same test.
                string price = clotheConfig.Dollor > 0 ? clotheConfig.Dollor.ToString() : clotheConfig.Coin.ToString();
                if (clotheConfig.Dollor > 0)
                {
					SetSelectionState(false, price, true, false);
                }
                else
                {
					SetSelectionState(false, price, false, false);
                }
                UIEventListener.Get(SelectionButton).onClick = OnSelectionComfirm;
            }
        }

        // The texture is swapped whether or not the cloth is owned, so every click previews the
        // cloth on the model.
        SkinnedMeshRenderer skinnedMeshRenderer = ClothObject.GetComponent<SkinnedMeshRenderer>();
        skinnedMeshRenderer.material.mainTexture = ResourceManager.Instance.LoadTextureObject(ResourceManager.ResourcePath.Clothes, mainTexture);
    }

    /// <summary>
    /// Recomputes the button for the visible tab after buying or equipping, using the same rules as
    /// ChangeCloth and OnEquipSelect. The role branch reads currentClothIndex, and the equip branch
    /// reads currentEquip. The coin label is refreshed at the end.
    /// </summary>
    void RefreshSelectionButton()
    {
        if (RoleContent.activeSelf)
        {
            int clothID = currentRole.clothList[currentClothIndex];
			if (currentRole.roleID == PlayerMyself.GetMe().currentRoleID && clothID == currentRole.clothList[PlayerMyself.GetMe().currentClothID])
			{
				SetSelectionState(true, string.Empty, false, true);
			}
			else
			{
				if (PlayerMyself.GetMe().IsClothOwner(currentRole.roleID, currentClothIndex))
				{
					SetSelectionState(true, string.Empty, true, false);
					UIEventListener.Get(SelectionButton).onClick = OnSelectionPurchase;
				}
				else
				{
					Tab_ClothesConfig clotheConfig = TableManager.GetClothesConfigByID(clothID);
					string price = clotheConfig.Dollor > 0 ? clotheConfig.Dollor.ToString() : clotheConfig.Coin.ToString();
					if (clotheConfig.Dollor > 0)
					{
						SetSelectionState(false, price, true,  false);
					}
					else
					{
						SetSelectionState(false, price, false, false);
					}
					UIEventListener.Get(SelectionButton).onClick = OnSelectionComfirm;
				}
			}
        }
        else
        {
            if (currentEquip.equipID == PlayerMyself.GetMe().currentEquipID)
            {
				SetSelectionState(true, string.Empty, false, true);
            }
            else if (PlayerMyself.GetMe().IsEquipOwner(currentEquip.equipID))
            {
				SetSelectionState(true, string.Empty, true, false);
                UIEventListener.Get(SelectionButton).onClick = OnSelectionPurchase;
            }
            else
            {
                string price = currentEquip.dollorPeice > 0 ? currentEquip.dollorPeice.ToString() : currentEquip.coinPrice.ToString();
                if (currentEquip.dollorPeice > 0)
                {
                    SetSelectionState(false, price, true, false);
                }
                else
                {
                    SetSelectionState(false, price, false, false);
                }
                UIEventListener.Get(SelectionButton).onClick = OnSelectionComfirm;
            }
        }
        FreshCoinNum();
    }

    /// <summary>
    /// Builds one EquipData per key of the equip config table, in the Hashtable's enumeration
    /// order, in the same way as InitRoleDataList.
    /// </summary>
    void InitEquipDataList()
    {
        System.Collections.Hashtable equipTable = TableManager.GetEquipConfig();

        foreach (System.Collections.DictionaryEntry entry in equipTable)
        {
            EquipData data = new EquipData((int)entry.Key);
            EquipDataList.Add(data);
        }
    }

    /// <summary>
    /// Same rebuild as CreateRoleItem, including DetachChildren before reuse, but for GridEquip.
    /// The icon is loaded only when a config row exists.
    /// </summary>
    void CreateEquipItem()
    {
        if (GridEquip == null)
        {
            return;
        }

        int childCount = GridEquip.transform.childCount;

        for (int i = childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(GridEquip.transform.GetChild(i).gameObject);
        }
        GridEquip.transform.DetachChildren();
        GridEquip.GetComponent<UIGrid>().repositionNow = true;

        for (int i = 0; i != EquipDataList.Count; ++i)
        {
            EquipDataList[i].listOrder = i;
            // Add Item
            GameObject inventoryItem = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Widget,EquipItem);
            inventoryItem.transform.parent = GridEquip.transform;
            inventoryItem.transform.localPosition = Vector3.zero;
            inventoryItem.transform.localScale = Vector3.one;
            inventoryItem.transform.name = EquipDataList[i].listOrder.ToString();

            Tab_EquipConfig equipConfig = TableManager.GetEquipConfigByID(EquipDataList[i].equipID);
            if (equipConfig != null)
            {
                UITexture equipTexture = inventoryItem.transform.FindChild("EquipIcon").GetComponent<UITexture>();
                ResourceManager.Instance.LoadUITexture(equipTexture, ResourceManager.ResourcePath.Equip, equipConfig.Icon2d, true);

                // Equipment whose NameId is -1 gets no badge and no click listener, so its slot
                // cannot be chosen.
                if (equipConfig.NameId == -1)
                {
                    inventoryItem.transform.FindChild("Payed").gameObject.SetActive(false);
                    continue;
                }
            }

            if (PlayerMyself.GetMe().currentEquipID == EquipDataList[i].equipID)
            {
                inventoryItem.transform.FindChild("Payed").gameObject.SetActive(true);
            }
            else
            {
                inventoryItem.transform.FindChild("Payed").gameObject.SetActive(false);
            }

            UIEventListener.Get(inventoryItem).onClick += OnEquipSelect;
        }
    }

    /// <summary>
    /// Pairs child i with EquipDataList[i], relying on CreateEquipItem having added slots in list
    /// order.
    /// </summary>
    void RefreshEquipItem()
    {
        for (int i = 0; i != GridEquip.transform.childCount; ++i)
        {
            if (PlayerMyself.GetMe().currentEquipID == EquipDataList[i].equipID)
            {
                GridEquip.transform.GetChild(i).FindChild("Payed").gameObject.SetActive(true);
            }
            else
            {
                GridEquip.transform.GetChild(i).FindChild("Payed").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// go.name is the listOrder of the clicked slot. The method hides every other equipment model,
    /// shows the chosen one, fills the labels and star row, and then sets the button by the same
    /// three-state rule as the role tab.
    /// </summary>
    void OnEquipSelect(GameObject go)
    {
        int index = int.Parse(go.name);
        foreach (EquipData data in EquipDataList)
        {
            if (data.listOrder == index)
            {
                currentEquip = data;
            }
            else
            {
                if (data.equipEntiry_Name == "null")
                {
                    continue;
                }
                Role.transform.FindChild("ailun/" + data.equipEntiry_Name).gameObject.SetActive(false);
            }
        }

        if (currentEquip != null)
        {
            Role.transform.FindChild("ailun/" + currentEquip.equipEntiry_Name).gameObject.SetActive(true);
            ItemName.text = currentEquip.equipName;
            ItemDescription.text = currentEquip.equipDes;

            // Star0 to Star3 are all cleared first, and then the first equipLevel of them are lit.
            // For example, a level of 2 lights Star0 and Star1.
            for (int i = 0; i != 4; ++i)
            {
                EquipContent.transform.FindChild("StarList/Star" + i.ToString()).gameObject.SetActive(false);
            }
            for (int i = 0; i != currentEquip.equipLevel; ++i)
            {
                EquipContent.transform.FindChild("StarList/Star" + i.ToString()).gameObject.SetActive(true);
            }

            if (currentEquip.equipID == PlayerMyself.GetMe().currentEquipID)
            {
				SetSelectionState(true, string.Empty, false, true);
            }
            else if (PlayerMyself.GetMe().IsEquipOwner(currentEquip.equipID))
            {
				SetSelectionState(true, string.Empty, true, false);
                UIEventListener.Get(SelectionButton).onClick = OnSelectionPurchase;
            }
            else
            {
                string price = currentEquip.dollorPeice > 0 ? currentEquip.dollorPeice.ToString() : currentEquip.coinPrice.ToString();
                if (currentEquip.dollorPeice > 0)
                {
                    SetSelectionState(false, price, true, false);
                }
                else
                {
                    SetSelectionState(false, price, false, false);
                }
                UIEventListener.Get(SelectionButton).onClick = OnSelectionComfirm;
            }
        }
    }

    /// <summary>
    /// Fills one RankGroup label per stored record and adds "M" after each value. RankGroup needs
    /// at least as many entries as RecordArray.
    /// </summary>
    void LoadUserRecord()
    {
        for (int i = 0; i != PlayerMyself.GetMe().RecordArray.Length; ++i)
        {
            UILabel label = RankGroup[i].transform.FindChild("Label").GetComponent<UILabel>();
            label.text = PlayerMyself.GetMe().RecordArray[i].ToString() + "M";
        }
    }

    /// <summary>
    /// Returning and topping up are both passed to mainLogic, which opens the main window or the
    /// payment window.
    /// </summary>
    public void OnReturnClick()
    {
        mainLogic.OpenMainWindow();
    }

    /// <summary>
    /// Shows the player's current Money. The buy paths call this through RefreshSelectionButton
    /// after coins change.
    /// </summary>
    void FreshCoinNum()
    {
        playerCoin.text = PlayerMyself.GetMe().Money.ToString();
    }

    public void OnAddMoneyClick()
    {
        mainLogic.OpenPaymentWindow();
    }

    /// <summary>
    /// isPay true means the item is owned: the price is hidden, and isSelect chooses between a
    /// disabled "already chosen" label and an enabled "choose" label. isPay false shows the price
    /// text with a currency sprite picked by isDollor. Nothing happens until a tab has set
    /// SelectionButton.
    /// </summary>
    void SetSelectionState(bool isPay, string price, bool isDollor = true, bool isSelect = false)
    {
        if (SelectionButton != null)
        {
            if (isPay)
            {
                SelectionButton.GetComponent<UIButton>().normalSprite = "zhuang bei 3";
                SelectionButton.transform.FindChild("Price").gameObject.SetActive(false);
                if (isSelect)
                {
                    SelectionButton.GetComponentInChildren<UILabel>().text = "已 选";
                    SelectionButton.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    SelectionButton.GetComponentInChildren<UILabel>().text = "选 择";
                    SelectionButton.GetComponent<UIButton>().isEnabled = true;
                }
            }
            else
            {
                SelectionButton.GetComponent<UIButton>().normalSprite = "zhuang bei 2";
                SelectionButton.GetComponent<UIButton>().isEnabled = true;
                SelectionButton.GetComponentInChildren<UILabel>().text = price;
                SelectionButton.transform.FindChild("Price").gameObject.SetActive(true);
                if (!isDollor)
                {
                    SelectionButton.transform.FindChild("Price").GetComponent<UISprite>().spriteName = "jin bi-2";
                }
                else
                {
                    SelectionButton.transform.FindChild("Price").GetComponent<UISprite>().spriteName = "renminbi";
                }
            }
        }
    }

	/// <summary>
	/// Used while the shown item is already owned. It makes the item current for the player,
	/// meaning the role and cloth index or the equip ID, then updates the grid badges and the
	/// button.
	/// </summary>
	public void OnSelectionPurchase(GameObject go)
	{
        if (RoleContent.activeSelf)
        {
            PlayerMyself.GetMe().currentRoleID = currentRole.roleID;
            PlayerMyself.GetMe().currentClothID = currentClothIndex;
            RefreshRoleItem();      
        }
        else if (EquipContent.activeSelf)
        {
            PlayerMyself.GetMe().currentEquipID = currentEquip.equipID;
            RefreshEquipItem();
        }

		RefreshSelectionButton();
	}

    /// <summary>
    /// Goes ahead only when the button label parses as an integer, which it does in the price state
    /// set by SetSelectionState. Dollor items are bought through IAPHelper and finish in
    /// PurchaseDone. Coin items are paid for here when Money is enough. Otherwise a tip is shown
    /// whose callback opens the payment window.
    /// </summary>
    public void OnSelectionComfirm(GameObject go)
    {
		string priceText = go.GetComponentInChildren<UILabel>().text;
		int price;
		if (int.TryParse(priceText, out price))
		{
	        if (RoleContent.activeSelf)
	        {
	            Tab_ClothesConfig clotheConfig = TableManager.GetClothesConfigByID(currentRole.clothList[currentClothIndex]);
	            if (clotheConfig.Dollor > 0)
	            {
	                PurchaseInfo info = new PurchaseInfo();
	                info.goodsID = clotheConfig.GoodsId;
	                info.goodsDis = clotheConfig.DesId.ToString();
	                info.goodsType = PurchaseInfo.GoodsType.CLOTH;
	                info.dataID = currentRole.clothList[currentClothIndex];

	                EasyFramework.Singleton<IAPHelper>.Instance.MakePurchase(info, PurchaseDone);
	            }
	            else if (clotheConfig.Coin > 0)
	            {
	                if (PlayerMyself.GetMe().Money >= clotheConfig.Coin)
	                {
	                    // The coins are taken before ownership is recorded and the cloth is
	                    // equipped. The refresh calls then turn the button into its selected state
	                    // and move the badge.
	                    PlayerMyself.GetMe().CostMoney(clotheConfig.Coin);
	                    PlayerMyself.GetMe().BuyCloth(currentRole.roleID, currentClothIndex);
	                    PlayerMyself.GetMe().currentRoleID = currentRole.roleID;
	                    PlayerMyself.GetMe().currentClothID = currentClothIndex;
	                    RefreshSelectionButton();
	                    RefreshRoleItem();
	                }
	                else
	                {
	                    TipsManager.ShowMessageTipsByID(1, OnAddMoneyClick);
	                }
	            }
	        }
	        else if (EquipContent.activeSelf)
	        {
	            if (currentEquip.dollorPeice > 0)
	            {
					PurchaseInfo info = new PurchaseInfo();
					info.goodsID = currentEquip.goods_id;
					info.goodsDis = currentEquip.equipID.ToString();
					info.goodsType = PurchaseInfo.GoodsType.EQUIP;
					info.dataID = currentEquip.equipID;
					
					EasyFramework.Singleton<IAPHelper>.Instance.MakePurchase(info, PurchaseDone);
				}
	            else if (currentEquip.coinPrice > 0)
	            {
	                if (PlayerMyself.GetMe().Money >= currentEquip.coinPrice)
	                {
	                    PlayerMyself.GetMe().CostMoney(currentEquip.coinPrice);
	                    PlayerMyself.GetMe().BuyEquip(currentEquip.equipID);
	                    PlayerMyself.GetMe().currentEquipID = currentEquip.equipID;
	                    RefreshSelectionButton();
	                    RefreshEquipItem();
	                }
	                else
	                {
	                    TipsManager.ShowMessageTipsByID(1, OnAddMoneyClick);
	                }
	            }
	        }
		}
    }

    /// <summary>
    /// Reads result as [1] goods ID, [2] goods type and [3] data ID, and does nothing unless all
    /// three differ from -1. For a cloth, it searches every role's clothList for the data ID and
    /// accepts a match only when its config GoodsId equals result[1]. It then records ownership,
    /// equips the cloth, adds the Dollor amount to pay info and refreshes the screen.
    /// </summary>
    private void PurchaseDone(bool bSuccess, params object[] result)
    {
        if (bSuccess && result.Length > 3)
        {
			if ((int)result[1] != -1 && (int)result[2] != -1 && (int)result[3] != -1)
			{
		        if ((int)result[2] == (int)PurchaseInfo.GoodsType.CLOTH)
		        {
		            foreach (var role in PlayerMyself.GetMe().RoleDataList)
		            {
		                for (int i = 0; i != role.clothList.Count; ++i)
		                {
		                    if (role.clothList[i] == (int)result[3])
		                    {
		                        Tab_ClothesConfig clotheConfig = TableManager.GetClothesConfigByID(role.clothList[i]);
		                        if (clotheConfig != null)
		                        {
			                        if (clotheConfig.GoodsId == (int)result[1])
			                        {
			                            PlayerMyself.GetMe().BuyCloth(role.roleID, i);
			                            PlayerMyself.GetMe().currentRoleID = role.roleID;

			                            PlayerMyself.GetMe().currentClothID = i;
			                            PlayerMyself.GetMe().IncreasePayInfo(clotheConfig.Dollor);

			                            RefreshSelectionButton();
			                            RefreshRoleItem();
			                            // This break leaves only the cloth loop of the current
			                            // role. The outer loop goes on to the remaining roles.
			                            break;
			                        }
		                        }
		                    }
		                }
		            }
		        }
		        else if ((int)result[2] == (int)PurchaseInfo.GoodsType.EQUIP)
		        {
		            // For equipment, the data ID is the equip ID itself, so no search is needed.
		            // Ownership is still recorded only when the config GoodsId matches result[1].
		            Tab_EquipConfig equipConfig = TableManager.GetEquipConfigByID((int)result[3]);
					if (equipConfig != null)
					{
		            	if (equipConfig.GoodsId == (int)result[1])
			            {
			                PlayerMyself.GetMe().BuyEquip((int)result[3]);
			                PlayerMyself.GetMe().currentEquipID = (int)result[3];
			                PlayerMyself.GetMe().IncreasePayInfo(equipConfig.Dollor);

			                RefreshSelectionButton();
			                RefreshEquipItem();
			            }
					}
		        }
			}
        }
    }
}
