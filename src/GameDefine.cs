/// <summary>
/// Values are the DisType column of the gift table, which is cast straight to this enum.
/// </summary>
public enum GiftType
{
    DUTY_GIFT = 0,
    ACTIVITY_GIFT = 1,
    LIMIT_GIFT = 2,
}
/// <summary>
/// Values are the gamble table ids, in the order of the wheel's sectors: GAMBLE_100 is 1000 and
/// GAMBLE_1000 is 1009.
/// </summary>
public enum GambleResult
{
    GAMBLE_100 = 1000,
    GAMBLE_MULTI_2,
    GAMBLE_400,
    GAMBLE_2000,
    GAMBLE_NONE_0,
    GAMBLE_500,
    GAMBLE_MORE,
    GAMBLE_MULTI_3,
    GAMBLE_NONE_1,
    GAMBLE_1000,
}
/// <summary>
/// DEFAULT is the number of cloth slots a role has in the role table.
/// </summary>
public enum ClothPosIndex
{
    DEFAULT = 3,
}
