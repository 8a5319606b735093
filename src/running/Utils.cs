/*
 * Holds named string constants: two scene names, and key strings grouped for player data, daily
 * login, daily tasks, daily gifts and MM IAP values. Callers refer to them by constant name rather
 * than repeating the literals.
 */
namespace running
{
    /// <summary>
    /// 常量定义
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Callers receive the string value, so renaming a constant is harmless, but editing a
        /// value changes what every caller passes.
        /// </summary>
        public const string SCENE_NAME_GATE = "GateScene";
        public const string SCENE_NAME_MAIN = "RunningScene";

        #region 玩家数据
        /// <summary>
        /// Being const, these values are copied into every compiled caller, so a changed value
        /// reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const string MoneyKey = "geld";
        public const string PayInfoKey = "betalen";
        public const string Recordkey = "opnemen";
        public const string MagnetKey = "magneet";
        public const string UndeadKey = "ondoden";
        public const string DoubleKey = "dubbele";
        public const string NitrogenKey = "stikstof";
        public const string NoviceKey = "nieuweling";

        public const string RoleKey = "rol";
        public const string EquipKey = "uitrusten";
        public const string CurRoleKey = "stroomrol";
        public const string CurClothKey = "stroomdoek";
        public const string CurEquipKey = "stroomuitrusten";
        #endregion
        #region 每日登录信息
        public const string LastLoginYearKey = "laatstejaar";
        public const string LastLoginDateKey = "laatstedatum";
        public const string LastLoginMonthKey = "laatstemaand";
        public const string LastLoginHourKey = "laatsteuur";
        public const string LastLoginMinKey = "laatsteminuut";
        public const string LastLoginSecKey = "laatstetweede";
        public const string SignDaysKey = "dagen";
        #endregion
        #region 每日任务信息
        public const string DutyKey = "plicht";
        #endregion
        #region 每日礼包信息
        public const string GiftOpenKey = "Binnentijd";
        public const string LastGiftKey = "laatstegaaf";
        public const string GiftDaysKey = "duur";
        #endregion
        #region MM IAP相关
        /// <summary>
        /// String equality in C# is case-sensitive by default, so the mixed casing here, such as
        /// the lowercase start of tradeID, must be kept exactly.
        /// </summary>
        public const string MMIAPLeftDay = "LeftDay";
        public const string MMIAPOrderID = "OrderID";
        public const string MMIAPPaycode = "Paycode";
        public const string MMIAPTradeID = "tradeID";
        public const string MMIAPOrderType = "OrderType";
        public const string MMIAPGoodsType = "GoodsType";
        public const string MMIAPDataID = "DataID";
        #endregion 
    } 
}
