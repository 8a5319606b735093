/*
 * Runs the store screen, which has three tabs: upgrades bought with coins, coin packs bought
 * through IAPHelper, and a lottery wheel. Start loads both item tables into lists once, registers
 * OnTabButtonClick as the callback of each tab's content, and selects the tab held in the static
 * currentState. Opening a tab rebuilds its widgets from those lists. Item widgets carry their
 * lookup key in their GameObject name, which the click handlers parse back to find the data. A
 * spin charges the bet, runs the Rotation coroutine and pays out in OnGamableFinished, while
 * isBetFinished blocks a second spin meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.BaseModule;
using Game.DataModule;

/// <summary>
/// store controller.
/// update tab controls attributes update
/// coin tab controls buy coin
/// lottery tab controls play lottery
/// </summary>

public class StoreController : BaseController<MainLogic>
{
    /// <summary>
    /// Widget name passed to ResourceManager to load each coin pack item.
    /// </summary>
    public string PayItem = "PayItem";

    /// <summary>
    /// The smallest bet and the bet each opening of the lottery tab starts with. It is also the
    /// first GambleConfig row ID and the first GambleResult value that CalculateGambleResult uses.
    /// </summary>
    public const int betBase = 1000;
    private int curBet = betBase;
    // The bet charged for the spin in progress, which pays out whatever curBet becomes meanwhile.
    private int spinBet = betBase;
    /// <summary>
    /// False from the start of a spin until OnGamableFinished. While it is false, OnGamableClck
    /// ignores clicks.
    /// </summary>
    public bool isBetFinished = true;
    // The spin in progress, and whether leaving the store stopped it before it paid out.
    private IEnumerator spin;
    private bool isSpinStopped = false;

    /// <summary>
    /// TabPageInited turns on the toggle that matches the value.
    /// </summary>
    public enum TabState
    {
        UPDATE_TAB = 0,
        COIN_TAB = 1,
        LOTTERY_TAB = 2,
    };
    /// <summary>
    /// Static, so it is shared by all instances and kept between openings. In this class only
    /// OnAddMoneyClick changes it, to COIN_TAB.
    /// </summary>
    public static TabState currentState = TabState.UPDATE_TAB;

    /// <summary>
    /// Outcome picked by CalculateGambleResult and read by OnGamableFinished to decide the payout.
    /// </summary>
    GambleResult currentGambleRes = GambleResult.GAMBLE_100;

    public UILabel playerCoin;

    //for content
    public GameObject CoinContent;
    public GameObject LotteryContent;
    public GameObject UpdateContent;

    //for tab buttons
    public UIToggle UpdateToggle;
    public UIToggle CoinToggle;
    public UIToggle LotteryToggle;

    //for update content
    public GameObject[] UpdateItemGroup;
    public List<UpdateData> UpdateDataList;

    //for coin content
    public List<PayData> PayDataList;
    public GameObject PayTable;

    //for lottery content
    public GameObject Round;
    public UILabel BetNum;
    /// <summary>
    /// Wheel angle about z when the current spin started. It is read from localEulerAngles, so it
    /// lies between 0 and 360.
    /// </summary>
    private float lastRotateValue = 0;
    public AnimationCurve curve;
    public UILabel lotteryInfo;

    /// <summary>
    /// Lets OnEnable skip its tab reset on the first enable, which Unity runs before Start has
    /// built the lists and handlers.
    /// </summary>
    private bool isInited = false;

    public override void InitController()
    {
        base.InitController();
    }

    // Use this for initialization
    void Start()
    {
        FreshCoinNum();

        // The lists are built only here; later tab openings rebuild widgets from them.
        UpdateDataList = new List<UpdateData>();
        PayDataList = new List<PayData>();

        InitUpdateItemDataList();
        InitPayItemList();

        //init button delegates
        ActiveContent.Get(UpdateContent).contentCallback += OnTabButtonClick;
        ActiveContent.Get(CoinContent).contentCallback += OnTabButtonClick;
        ActiveContent.Get(LotteryContent).contentCallback += OnTabButtonClick;

        // Allowing none lets all three toggles be cleared, so that setting the current tab's
        // toggle afterwards changes its value even if it was already on. The flag then goes back
        // to false.
        CoinToggle.optionCanBeNone = true;
        UpdateToggle.optionCanBeNone = true;
        LotteryToggle.optionCanBeNone = true;
        CoinToggle.value = false;
        UpdateToggle.value = false;
        LotteryToggle.value = false;
        CoinToggle.optionCanBeNone = false;
        UpdateToggle.optionCanBeNone = false;
        LotteryToggle.optionCanBeNone = false;

        TabPageInited(currentState);

        isInited = true;
    }

    void OnEnable()
    {
        // A spin stopped when the store was left turns on to its payout.
        if (isSpinStopped)
        {
            isSpinStopped = false;
            // StartCoroutine with the same enumerator resumes Rotation from the frame it had
            // reached, so the payout still follows.
            StartCoroutine(spin);
        }
        // Repeats Start's tab reset on each later enable, so the store reopens on currentState and
        // shows the current coin count.
        if (isInited)
        {
            CoinToggle.optionCanBeNone = true;
            UpdateToggle.optionCanBeNone = true;
            LotteryToggle.optionCanBeNone = true;
            CoinToggle.value = false;
            UpdateToggle.value = false;
            LotteryToggle.value = false;
            CoinToggle.optionCanBeNone = false;
            UpdateToggle.optionCanBeNone = false;
            LotteryToggle.optionCanBeNone = false;

            TabPageInited(currentState);

            FreshCoinNum();
        }
    }

    void OnDisable()
    {
        // Coroutines stop when the GameObject is deactivated, so an unfinished spin (isBetFinished
        // false) is flagged for OnEnable to restart.
        isSpinStopped = !isBetFinished;
    }

    /// <summary>
    /// Turns on only the toggle of the given tab. The other toggles keep their values, which Start
    /// and OnEnable clear beforehand.
    /// </summary>
    private void TabPageInited(TabState currentstate)
    {
        switch (currentstate)
        {
            case TabState.COIN_TAB:
                CoinToggle.value = true;
                break;

            case TabState.LOTTERY_TAB:
                LotteryToggle.value = true;
                break;

            case TabState.UPDATE_TAB:
                UpdateToggle.value = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// on tab button click
    /// 
    /// is used to show group content and init operate before showing
    /// </summary>
    /// <param name="go"> button call</param>
    /// <param name="isActive">show or not</param>
    public void OnTabButtonClick(GameObject go, bool isActive)
    {
        // Switches on the content object's name, so these strings must match the GameObject names.
        // Nothing is done when a content is hidden.
        switch (go.name)
        {
            case "UpdateContent":
                if (isActive)
                {
                    CreateUpdateItem();
                }
                break;

            case "CoinContent":
                if (isActive)
                {
                    CreatePayItem();
                }
                break;

            case "LotteryContent":
                if (isActive)
                {
                    InitGamable();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// load data config to update data list
    /// </summary>
    private void InitUpdateItemDataList()
    {
        // Hashtable enumeration order is unspecified, so the upgrade list follows the table's hash
        // order, not ID order. That order decides which UpdateItemGroup slot shows each item.
        Hashtable hashTable = JaldeLio.Table.TableManager.GetItemConfig();
        foreach (DictionaryEntry de in hashTable)
        {
            UpdateData newData = new UpdateData((int)de.Key);
            UpdateDataList.Add(newData);
        }
    }

    /// <summary>
    /// create new update item, refresh data
    /// </summary>
    void CreateUpdateItem()
    {
        // Item i goes into UpdateItemGroup[i], so the array needs at least as many slots as
        // UpdateDataList has entries.
        for (int i = 0; i != UpdateDataList.Count; i++)
        {
            // The slot is renamed to the item's list position so that OnUpdateItem can find the
            // data from the button's parent name.
            UpdateDataList[i].listOrder = i;

            //refresh name
            UpdateItemGroup[i].name = UpdateDataList[i].listOrder.ToString();

            //refresh icon
            UISprite icon = UpdateItemGroup[i].transform.FindChild("Icon").GetComponent<UISprite>();

            //refresh name
            UILabel UpdateName = UpdateItemGroup[i].transform.FindChild("Name").GetComponent<UILabel>();
            UpdateName.text = UpdateDataList[i].ItemName;

            //refresh dis
            UILabel UpdateDis = UpdateItemGroup[i].transform.FindChild("Dis").GetComponent<UILabel>();
            UpdateDis.text = UpdateDataList[i].ItemDiscription;

            //refresh progressbar
            int iCurUpdateItemLevel = PlayerMyself.GetMe().GetUserUpdateItemLevel(UpdateDataList[i].UpdateItemID);
            UISlider Progress = UpdateItemGroup[i].transform.FindChild("Progress Bar").GetComponent<UISlider>();
            // Level divided by numberOfSteps - 1 fills the bar in whole steps; with 6 steps, level
            // 2 gives 2 / 5 = 0.4.
            Progress.value = (float)iCurUpdateItemLevel / (Progress.numberOfSteps - 1);

            //refresh button event and text
            UILabel UpdateCost = UpdateItemGroup[i].transform.FindChild("Buy/cost").GetComponent<UILabel>();
            GameObject btnGo = UpdateItemGroup[i].transform.FindChild("Buy").gameObject;

            // Level 5 is the cap. Below it the button shows CostList[level], the price of the next
            // level; at the cap the button is disabled and labelled MAX.
            if (iCurUpdateItemLevel < 5)
            {
                UpdateCost.text = UpdateDataList[i].CostList[iCurUpdateItemLevel].ToString();
                btnGo.GetComponent<UIButton>().enabled = true;
                UIEventListener.Get(btnGo).onClick = null; //remove last event handler
                UIEventListener.Get(btnGo).onClick = OnUpdateItem;
            }
            else
            {
                btnGo.GetComponent<UIButton>().enabled = false;
                UpdateCost.text = "MAX";
            }
        }
    }

    /// <summary>
    /// on buy new update item, buy new update
    /// </summary>
    /// <param name="go"></param>
    void OnUpdateItem(GameObject go)
    {
        // go is the Buy button, and CreateUpdateItem named its parent slot with the item's
        // listOrder. int.Parse throws if that name is not a number.
        int _listOrder = int.Parse(go.transform.parent.name);
        UpdateData _newData = null;

        // The loop has no break, so if several entries share a listOrder the last one wins. If
        // none matches, _newData stays null and reading it throws.
        foreach (var data in UpdateDataList)
        {
            if (data.listOrder == _listOrder)
            {
                _newData = data;
            }
        }

        int iCurUpdateItemLevel = PlayerMyself.GetMe().GetUserUpdateItemLevel(_newData.UpdateItemID);
        //last max or not.
        if (iCurUpdateItemLevel >= 5)
        {
            // This stops a purchase past level 5 even if a click reaches a button at the cap.
            return;
        }

        int iCost = _newData.CostList[iCurUpdateItemLevel];

        //check cost
        int iTotalCost = int.Parse(go.transform.FindChild("cost").GetComponent<UILabel>().text);

        // A mismatch between the shown label and the table cost is only logged; the table cost is
        // what gets charged.
        if (iCost != iTotalCost)
        {
            Debug.LogError("Cost value don't match!");
        }

        //is enough money
        if (PlayerMyself.GetMe().Money >= iCost)
        {
            // Charges the cost, stores the new level, then redraws only this slot's bar and label.
            // The other slots keep their state.
            PlayerMyself.GetMe().CostMoney(iCost);

            FreshCoinNum();

            iCurUpdateItemLevel += 1;

            PlayerMyself.GetMe().SetUserUpdateItemLevel(_newData.UpdateItemID, iCurUpdateItemLevel);

            #region refresh ui data
            //refresh progressbar
            UISlider Progress = go.transform.parent.FindChild("Progress Bar").GetComponent<UISlider>();
            Progress.value = (float)iCurUpdateItemLevel / (Progress.numberOfSteps - 1);

            //refresh cost text and button status
            UILabel UpdateCost = go.transform.FindChild("cost").GetComponent<UILabel>();

            // Same cap rule as in CreateUpdateItem, applied to the level just bought; buying level
            // 5 from level 4 sets the label to MAX and disables the button.
            if (iCurUpdateItemLevel < 5)
            {
                UpdateCost.text = _newData.CostList[iCurUpdateItemLevel].ToString();
                go.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                UpdateCost.text = "MAX";
                go.GetComponent<UIButton>().enabled = false;
            }
            #endregion
        }
        else //buy coins
        {
            // Tip 1 is shown with OnAddMoneyClick as its callback, which switches the store to the
            // coin tab.
            TipsManager.ShowMessageTipsByID(1, OnAddMoneyClick);
        }
    }

    /// <summary>
    /// load data config to pay data list
    /// </summary>
    private void InitPayItemList()
    {
        // Same unspecified Hashtable order as the upgrade list; it sets the order of the pay
        // items.
        Hashtable hashTable = JaldeLio.Table.TableManager.GetPayConfig();
        foreach (DictionaryEntry de in hashTable)
        {
            PayData newData = new PayData((int)de.Key);
            PayDataList.Add(newData);
        }
    }

    //create pay data list
    void CreatePayItem()
    {
        // Without a PayTable nothing is built, and the PayDataList entries keep listOrder -1.
        if (PayTable == null)
        {
            return;
        }
        GameObject _item;

        //删除所有子项
        int childNum = PayTable.transform.childCount;
        for (int i = childNum - 1; i >= 0; i--)
        {
            Object.Destroy(PayTable.transform.GetChild(i).gameObject);
        }

        //等Destroy资源回收才能正常Detach
        //然后动态创建子项
        PayTable.transform.DetachChildren();
        // Destroy only takes effect at the end of the frame, so the old items are detached first
        // to keep them out of the table and out of the reposition this flag requests.
        PayTable.GetComponent<UITable>().repositionNow = true;

        for (int i = 0; i != PayDataList.Count; i++)
        {
            //physically add pay item
            PayDataList[i].listOrder = i;

            // Each opening of the coin tab loads fresh item widgets, so each new item gets exactly
            // one OnPaySelect handler.
            _item = ResourceManager.Instance.LoadGameObject(ResourceManager.ResourcePath.Widget, PayItem);
            _item.transform.parent = PayTable.transform;
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localScale = Vector3.one;

            //prepare text content
            _item.transform.name = PayDataList[i].goods_id.ToString();
            // The item object was named with goods_id just above, and OnPaySelect parses that name
            // back to find the pack.
            UILabel coin_mun = _item.transform.FindChild("Name").GetComponent<UILabel>();
            coin_mun.text = PayDataList[i].coin_mun.ToString();

            UILabel dis = _item.transform.FindChild("Dis").GetComponent<UILabel>();
            dis.text = PayDataList[i].payDiscription;

            UILabel price = _item.transform.FindChild("Price").GetComponent<UILabel>();
            price.text = PayDataList[i].cost_num.ToString();

            //item event handler
            UIEventListener.Get(_item).onClick += OnPaySelect;
        }
    }

    /// <summary>
    /// on select pay item, start purchase
    /// </summary>
    /// <param name="go"></param>
    public void OnPaySelect(GameObject go)
    {
        // If no pack matches the parsed goods ID, info keeps its default values and is still
        // passed to MakePurchase.
        int goodsID = int.Parse(go.name);
        PurchaseInfo info = new PurchaseInfo();
        foreach (var data in PayDataList)
        {
            if (data.goods_id == goodsID)
            {
                info.goodsID = data.goods_id;
                info.goodsDis = data.payDiscription;
                info.goodsType = PurchaseInfo.GoodsType.COIN;
                info.dataID = data.payID;
                break;
            }
        }
        // IAPHelper reports the outcome through PurchaseDone.
        EasyFramework.Singleton<IAPHelper>.Instance.MakePurchase(info, PurchaseDone);
    }

    /// <summary>
    /// on purchase done
    /// </summary>
    /// <param name="bSuccess"></param>
    /// <param name="result"></param>
    public void PurchaseDone(bool bSuccess, params object[] result)
    {
        // result[1] must hold the bought goods ID. A failed purchase, a result array of fewer than
        // two items or an ID of -1 credits nothing.
        if (bSuccess
            && result.Length > 1
            && (int)result[1] != -1)
        {
            // No break, so every pack with that goods ID credits its coins and records its price.
            foreach (var data in PayDataList)
            {
                if (data.goods_id == (int)result[1])
                {
                    PlayerMyself.GetMe().EarnMoney(data.coin_mun);
                    PlayerMyself.GetMe().IncreasePayInfo(data.cost_num);
                }
            }
        }
        // Runs on success and on failure, so the label always shows the current balance.
        FreshCoinNum();
    }

    /// <summary>
    /// init the lottery menu
    /// </summary>
    private void InitGamable()
    {
        // Each time the lottery tab opens, the bet resets to betBase.
        curBet = betBase;
        FreshBetNum();
    }

    /// <summary>
    /// gamble machine start lottery
    /// </summary>
    public void OnGamableClck()
    {
        // Money is checked before the spin lock, so a player short of coins sees the tip even
        // while a spin runs.
        if (PlayerMyself.GetMe().Money < curBet)
        {
            TipsManager.ShowMessageTipsByID(1, OnAddMoneyClick);
            return;
        }

        if (!isBetFinished)
        {
            return;
        }

        // The bet is charged up front, and OnGamableFinished credits any winnings later.
        PlayerMyself.GetMe().CostMoney(curBet);
        spinBet = curBet;

        FreshCoinNum();

        int rndResult = CalculateGambleResult();

        lastRotateValue = Round.transform.localEulerAngles.z;
        Debug.Log("rndRotateValue:" + rndResult);
        // Subtracting the start angle makes the wheel end exactly on the computed angle. Example:
        // a result of 1130 (sector 50 plus three turns) with the wheel at 120 gives rndResult
        // 1010, frameCount 252 and a curve step of 4 / 1010; the wheel turns from 120 to 1130,
        // which is 50 degrees modulo 360. At least two full turns keep rndResult above 360, so the
        // division never hits zero.
        rndResult -= (int)lastRotateValue;
        
        // curveStep is 4 / rndResult, so over frameCount = rndResult / 4 frames the curve input
        // curveStep * frame reaches about 1; e.g. 1000 degrees runs 250 frames.
        float curveStep = (float)1 / rndResult * 4;
        int frameCount = rndResult / 4;
        // Rotation takes the angle to turn, the frame count and the per-frame curve step.
        spin = Rotation(rndResult, frameCount, curveStep, lastRotateValue);
        StartCoroutine(spin);
        // OnGamableFinished sets this back to true when Rotation ends.
        isBetFinished = false;
    }

    /// <summary>
    /// calculate lottery result.
    /// diff type has different rate.
    /// </summary>
    /// <returns>final rotation value</returns>
    private int CalculateGambleResult()
    {
        // Rolls 0 to 9999, then tries GambleConfig rows 1000 to 1009 in order; the first row whose
        // Rate exceeds the roll wins, so Rates act as rising thresholds out of 10000. For example,
        // Rates of 3000 and 5000 on the first two rows give them 30% and 20%.
        int iGambleResult = Random.Range(0, 10000);
        Debug.Log("iGambleResult:" + iGambleResult);
        // Missing rows are skipped, and if no Rate exceeds the roll the result stays GAMBLE_100.
        currentGambleRes = GambleResult.GAMBLE_100;
        for (int i = 0; i != 10; i++)
        {
            JaldeLio.Table.Tab_GambleConfig config = JaldeLio.Table.TableManager.GetGambleConfigByID(betBase + i);
            if (config != null)
            {
                if (iGambleResult < config.Rate)
                {
                    // The row ID is cast to GambleResult, so the enum values run from betBase
                    // upwards in row order.
                    currentGambleRes = (GambleResult)(betBase + i);
                    break;
                }
            }
        }

        // Each outcome maps to its own wheel sector. Random.Range on ints excludes the upper
        // bound, so GAMBLE_100 lands on 0 to 29 degrees.
        int rndNum = 0;
        switch (currentGambleRes)
        {
            case GambleResult.GAMBLE_100:
                rndNum = Random.Range(0, 30);
                break;

            case GambleResult.GAMBLE_MULTI_2:
                rndNum = Random.Range(31, 71);
                break;

            case GambleResult.GAMBLE_400:
                rndNum = Random.Range(72, 102);
                break;

            case GambleResult.GAMBLE_2000:
                rndNum = Random.Range(103, 143);
                break;

            case GambleResult.GAMBLE_NONE_0:
                rndNum = Random.Range(144, 174);
                break;

            case GambleResult.GAMBLE_500:
                rndNum = Random.Range(175, 215);
                break;

            case GambleResult.GAMBLE_MORE:
                rndNum = Random.Range(216, 246);
                break;

            case GambleResult.GAMBLE_MULTI_3:
                rndNum = Random.Range(247, 287);
                break;

            case GambleResult.GAMBLE_NONE_1:
                rndNum = Random.Range(288, 318);
                break;

            case GambleResult.GAMBLE_1000:
                rndNum = Random.Range(319, 359);
                break;

            default:
                break;
        }
        Debug.Log("currentGambleRes:" + currentGambleRes);
        // Range(2, 5) adds two, three or four full turns; for example, 50 + 3 * 360 = 1130.
        int iRotateCircle = Random.Range(2, 5);
        return rndNum + iRotateCircle * 360;
    }
    
    /// <summary>
    /// do rotation animation
    /// </summary>
    /// <param name="angle">rotation angle</param>
    /// <param name="frameCount"></param>
    /// <param name="curveStep"></param>
    /// <param name="lastRotateValue"></param>
    /// <returns></returns>
    IEnumerator Rotation(int angle, int frameCount, float curveStep, float lastRotateValue)
    {
        // Each frame sets the absolute rotation by lerping between the start and end angles with
        // the curve output. Mathf.Lerp clamps that output to 0..1, so an overshooting curve cannot
        // carry the wheel past the end angle.
        float frame = 0f;
        // One frame per step; the curve is sampled at frame * curveStep, from 0 up to about 1.
        while (frame < frameCount)
        {
            Round.transform.localRotation = Quaternion.AngleAxis(
                Mathf.Lerp(lastRotateValue, lastRotateValue + angle, curve.Evaluate(frame * curveStep)),
                Vector3.forward);
            frame++;
            yield return null;
        }
        // The payout runs only after the last animated frame. If the coroutine is stopped earlier,
        // the payout waits until OnEnable resumes it.
        OnGamableFinished();
        yield return null;
    }

    /// <summary>
    /// do lottery checkup
    /// </summary>
    private void OnGamableFinished()
    {
        // Set first so that the GAMBLE_MORE case below can start a new spin through OnGamableClck.
        isBetFinished = true;

        switch (currentGambleRes)
        {
            // Fixed prizes are credited in full whatever the bet. The multiplier cases pay spinBet
            // times 2 or 3, so a bet of 1000 won at MULTI_3 credits 3000.
            case GambleResult.GAMBLE_100:
                PlayerMyself.GetMe().EarnMoney(100);
                lotteryInfo.text = LanguageManager.GetWords(305) + "100!";
                break;

            case GambleResult.GAMBLE_MULTI_2:
                PlayerMyself.GetMe().EarnMoney(spinBet * 2);
                lotteryInfo.text = LanguageManager.GetWords(303) + "!";
                break;

            case GambleResult.GAMBLE_400:
                PlayerMyself.GetMe().EarnMoney(400);
                lotteryInfo.text = LanguageManager.GetWords(305) + "400!";
                break;

            case GambleResult.GAMBLE_2000:
                PlayerMyself.GetMe().EarnMoney(2000);
                lotteryInfo.text = LanguageManager.GetWords(305) + "2000!";
                break;

            // Both NONE outcomes credit nothing, so the bet charged at the start of the spin is
            // lost.
            case GambleResult.GAMBLE_NONE_0:
                lotteryInfo.text = LanguageManager.GetWords(300) + "!";
                break;

            case GambleResult.GAMBLE_500:
                PlayerMyself.GetMe().EarnMoney(500);
                lotteryInfo.text = LanguageManager.GetWords(305) + "500!";
                break;

            case GambleResult.GAMBLE_MORE:
                // Refunds the spent bet and spins again at curBet, which charges the bet anew. If
                // the balance is now below curBet, OnGamableClck shows the tip instead.
                PlayerMyself.GetMe().EarnMoney(spinBet);
                OnGamableClck();
                lotteryInfo.text = LanguageManager.GetWords(302) + "!";
                break;

            case GambleResult.GAMBLE_MULTI_3:
                PlayerMyself.GetMe().EarnMoney(spinBet * 3);
                lotteryInfo.text = LanguageManager.GetWords(304) + "!";
                break;

            case GambleResult.GAMBLE_NONE_1:
                lotteryInfo.text = LanguageManager.GetWords(300) + "!";
                break;

            case GambleResult.GAMBLE_1000:
                PlayerMyself.GetMe().EarnMoney(1000);
                lotteryInfo.text = LanguageManager.GetWords(305) + "1000!";
                break;

            default:
                break;
        }
        FreshCoinNum();
    }

    /// <summary>
    /// on bet more
    /// </summary>
    public void OnBetMore()
    {
        // The bet grows in steps of 100, and OnBetLess keeps it at or above betBase.
        curBet += 100;

        FreshBetNum();
    }

    /// <summary>
    /// on bet less
    /// </summary>
    public void OnBetLess()
    {
        // Because the bet moves from betBase only in steps of 100, this check stops it at exactly
        // 1000.
        if (curBet > betBase)
        {
            curBet -= 100;
        }

        FreshBetNum();
    }

    void FreshBetNum()
    {
        BetNum.text = curBet.ToString();
    }

    /// <summary>
    /// return mainmenu
    /// </summary>
    public void OnReturnClick()
    {
        mainLogic.BackPreiousWindow();

        mainLogic.AfterWindowOperate();
    }

    private void FreshCoinNum()
    {
        // Called after each charge or credit in this class, so the label follows the balance.
        playerCoin.text = PlayerMyself.GetMe().Money.ToString();
    }

    public void OnAddMoneyClick()
    {
        Debug.Log("OnAddMoneyClick");
        // Switching to the coin tab and rerunning OnEnable clears the toggles and selects the coin
        // tab while the store stays open.
        currentState = TabState.COIN_TAB;
        OnEnable();
    }
}
