using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.DataModule;
using JaldeLio.Table;
using running;

/// <summary>
/// The player's own data. What must survive a restart is read from and written to PlayerPrefs
/// under the keys of running.Utils at each access, so the properties always show what is saved.
/// A new player owns and wears the first role's first cloth and the first equipment.
/// </summary>
public class PlayerMyself
{
    private static PlayerMyself m_me;

    public static PlayerMyself GetMe()
    {
        if (m_me == null)
        {
            m_me = new PlayerMyself();
        }
        return m_me;
    }

    #region 道具持续时间
    /// <summary>
    /// ItemConfig ids of the four upgrades the store sells.
    /// </summary>
    private const int MagnetItemID = 1;
    private const int UndeadItemID = 2;
    private const int DoubleItemID = 3;
    private const int NitrogenItemID = 4;

    /// <summary>
    /// Seconds a power-up lasts: its own base time plus OriginTime for each upgrade level. The
    /// titan form has no upgrade.
    /// </summary>
    public float OriginTime = 1.0f;
    public float MagnetOriginTime = 10.0f;
    public float UndeadOriginTime = 8.0f;
    public float DoubleOriginTime = 10.0f;
    public float NitrogenOriginTime = 6.0f;
    public float TitanOriginTime = 10.0f;
    #endregion

    /// <summary>
    /// Set before the running scene reloads: true starts the run at once instead of the menu.
    /// </summary>
    public bool IsDirectRunning = false;

    /// <summary>
    /// Distance added to the role's own distance when the run's count is shown.
    /// </summary>
    public int lastDistance = 0;

    private List<RoleData> m_RoleDataList;
    private List<EquipData> m_EquipDataList;

    #region 金币
    public int Money
    {
        get { return PlayerPrefs.GetInt(Utils.MoneyKey, 0); }
    }

    public void EarnMoney(int money)
    {
        SaveInt(Utils.MoneyKey, Money + money);
    }

    /// <summary>
    /// Callers check Money against the cost first.
    /// </summary>
    public void CostMoney(int money)
    {
        SaveInt(Utils.MoneyKey, Money - money);
    }

    /// <summary>
    /// Adds a real-money payment to the player's total paid.
    /// </summary>
    public void IncreasePayInfo(int money)
    {
        SaveInt(Utils.PayInfoKey, PlayerPrefs.GetInt(Utils.PayInfoKey, 0) + money);
    }
    #endregion

    #region 角色与装备
    public List<RoleData> RoleDataList
    {
        get
        {
            if (m_RoleDataList == null)
            {
                m_RoleDataList = new List<RoleData>();
                foreach (DictionaryEntry entry in TableManager.GetRoleConfig())
                {
                    m_RoleDataList.Add(new RoleData((int)entry.Key));
                }
            }
            return m_RoleDataList;
        }
    }

    public List<EquipData> EquipDataList
    {
        get
        {
            if (m_EquipDataList == null)
            {
                m_EquipDataList = new List<EquipData>();
                foreach (DictionaryEntry entry in TableManager.GetEquipConfig())
                {
                    m_EquipDataList.Add(new EquipData((int)entry.Key));
                }
            }
            return m_EquipDataList;
        }
    }

    public int currentRoleID
    {
        get { return PlayerPrefs.GetInt(Utils.CurRoleKey, FirstID(TableManager.GetRoleConfig())); }
        set { SaveInt(Utils.CurRoleKey, value); }
    }

    /// <summary>
    /// A slot index into the current role's cloth list, not a cloth id.
    /// </summary>
    public int currentClothID
    {
        get { return PlayerPrefs.GetInt(Utils.CurClothKey, 0); }
        set { SaveInt(Utils.CurClothKey, value); }
    }

    public int currentEquipID
    {
        get { return PlayerPrefs.GetInt(Utils.CurEquipKey, FirstID(TableManager.GetEquipConfig())); }
        set { SaveInt(Utils.CurEquipKey, value); }
    }

    /// <summary>
    /// Owned cloths are saved as "roleID_clothIndex" items separated by commas.
    /// </summary>
    public bool IsClothOwner(int roleID, int clothIndex)
    {
        return OwnedList(Utils.RoleKey, FirstID(TableManager.GetRoleConfig()) + "_0").Contains(roleID + "_" + clothIndex);
    }

    public void BuyCloth(int roleID, int clothIndex)
    {
        AddOwned(Utils.RoleKey, FirstID(TableManager.GetRoleConfig()) + "_0", roleID + "_" + clothIndex);
    }

    /// <summary>
    /// Owned equipment is saved as ids separated by commas.
    /// </summary>
    public bool IsEquipOwner(int equipID)
    {
        return OwnedList(Utils.EquipKey, FirstID(TableManager.GetEquipConfig()).ToString()).Contains(equipID.ToString());
    }

    public void BuyEquip(int equipID)
    {
        AddOwned(Utils.EquipKey, FirstID(TableManager.GetEquipConfig()).ToString(), equipID.ToString());
    }
    #endregion

    #region 道具升级
    public int Magnetlevel
    {
        get { return GetUserUpdateItemLevel(MagnetItemID); }
    }

    public int UndeadLevel
    {
        get { return GetUserUpdateItemLevel(UndeadItemID); }
    }

    public int DoubleLevel
    {
        get { return GetUserUpdateItemLevel(DoubleItemID); }
    }

    public int NitrogenLevel
    {
        get { return GetUserUpdateItemLevel(NitrogenItemID); }
    }

    /// <summary>
    /// The level of the upgrade with that ItemConfig id; 0 for an id that is no upgrade.
    /// </summary>
    public int GetUserUpdateItemLevel(int itemID)
    {
        string key = UpdateItemKey(itemID);
        if (key == null)
        {
            return 0;
        }
        return PlayerPrefs.GetInt(key, 0);
    }

    public void SetUserUpdateItemLevel(int itemID, int level)
    {
        string key = UpdateItemKey(itemID);
        if (key != null)
        {
            SaveInt(key, level);
        }
    }

    private string UpdateItemKey(int itemID)
    {
        switch (itemID)
        {
            case MagnetItemID:
                return Utils.MagnetKey;
            case UndeadItemID:
                return Utils.UndeadKey;
            case DoubleItemID:
                return Utils.DoubleKey;
            case NitrogenItemID:
                return Utils.NitrogenKey;
        }
        Debug.LogError("Update item ID:" + itemID + " is not exist!");
        return null;
    }
    #endregion

    #region 记录
    /// <summary>
    /// The six longest distances, highest first, saved as numbers separated by commas.
    /// </summary>
    public int[] RecordArray
    {
        get
        {
            string[] records = PlayerPrefs.GetString(Utils.Recordkey, "0,0,0,0,0,0").Split(',');
            int[] recordArray = new int[records.Length];
            for (int i = 0; i != records.Length; ++i)
            {
                recordArray[i] = int.Parse(records[i]);
            }
            return recordArray;
        }
        set
        {
            string[] records = new string[value.Length];
            for (int i = 0; i != value.Length; ++i)
            {
                records[i] = value[i].ToString();
            }
            SaveString(Utils.Recordkey, string.Join(",", records));
        }
    }

    /// <summary>
    /// 1 until the tutorial is done.
    /// </summary>
    public int IsNovice
    {
        get { return PlayerPrefs.GetInt(Utils.NoviceKey, 1); }
        set { SaveInt(Utils.NoviceKey, value); }
    }
    #endregion

    #region 每日登录信息
    public int signDays
    {
        get { return PlayerPrefs.GetInt(Utils.SignDaysKey, 0); }
        set { SaveInt(Utils.SignDaysKey, value); }
    }

    public int LastLoginYear
    {
        get { return PlayerPrefs.GetInt(Utils.LastLoginYearKey, DateTime.MinValue.Year); }
    }

    /// <summary>
    /// The server time of the last sign-in; DateTime.MinValue before the first.
    /// </summary>
    public DateTime LastLoginTime
    {
        get
        {
            return new DateTime(LastLoginYear,
                PlayerPrefs.GetInt(Utils.LastLoginMonthKey, 1),
                PlayerPrefs.GetInt(Utils.LastLoginDateKey, 1),
                PlayerPrefs.GetInt(Utils.LastLoginHourKey, 0),
                PlayerPrefs.GetInt(Utils.LastLoginMinKey, 0),
                PlayerPrefs.GetInt(Utils.LastLoginSecKey, 0));
        }
    }

    /// <summary>
    /// Stamps the sign-in with the server time GameManager last received, not the device clock.
    /// </summary>
    public void SetLastLoginTime()
    {
        DateTime nowTime = GameManager.Instance.serverTime;
        PlayerPrefs.SetInt(Utils.LastLoginYearKey, nowTime.Year);
        PlayerPrefs.SetInt(Utils.LastLoginMonthKey, nowTime.Month);
        PlayerPrefs.SetInt(Utils.LastLoginDateKey, nowTime.Day);
        PlayerPrefs.SetInt(Utils.LastLoginHourKey, nowTime.Hour);
        PlayerPrefs.SetInt(Utils.LastLoginMinKey, nowTime.Minute);
        PlayerPrefs.SetInt(Utils.LastLoginSecKey, nowTime.Second);
        PlayerPrefs.Save();
    }
    #endregion

    #region 每日礼包信息
    /// <summary>
    /// Ticks of the server time the current activity or limited gift was opened at.
    /// </summary>
    public long GiftOpenTime
    {
        get { return long.Parse(PlayerPrefs.GetString(Utils.GiftOpenKey, "0")); }
        set { SaveString(Utils.GiftOpenKey, value.ToString()); }
    }

    /// <summary>
    /// -1 while no gift has been opened.
    /// </summary>
    public int LastGiftID
    {
        get { return PlayerPrefs.GetInt(Utils.LastGiftKey, -1); }
        set { SaveInt(Utils.LastGiftKey, value); }
    }

    /// <summary>
    /// How long the gift lasts: days for an activity gift, hours for a limited one.
    /// </summary>
    public int GiftLastTime
    {
        get { return PlayerPrefs.GetInt(Utils.GiftDaysKey, 0); }
        set { SaveInt(Utils.GiftDaysKey, value); }
    }
    #endregion

    /// <summary>
    /// The smallest id of a table, which is its first row.
    /// </summary>
    private static int FirstID(Hashtable table)
    {
        int firstID = int.MaxValue;
        foreach (DictionaryEntry entry in table)
        {
            firstID = Math.Min(firstID, (int)entry.Key);
        }
        return firstID;
    }

    private static List<string> OwnedList(string key, string defaultItem)
    {
        return new List<string>(PlayerPrefs.GetString(key, defaultItem).Split(','));
    }

    private static void AddOwned(string key, string defaultItem, string item)
    {
        List<string> owned = OwnedList(key, defaultItem);
        if (!owned.Contains(item))
        {
            owned.Add(item);
            SaveString(key, string.Join(",", owned.ToArray()));
        }
    }

    private static void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    private static void SaveString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
