/// <summary>
/// Declares three enums whose members have explicit integer values; actor kinds skip numbers, using
/// odd values 5 to 11.
/// </summary>
public enum ACTOR_TYPE
{
    CHICKEN = 5,
    DUCK = 7,
    PIG = 9,
    SCARECROW = 11
}
public enum ColliderStyle
{
    MAGNET_TYPE = 0,
    TITAN_TYPE = 1,
    UNDEAD_TYPE = 2,
    COIN_TYPE = 3,
    DOUBLE_TYPE = 4,
    FLY_MODE = 5,
    ACCELERATOR =6
}
public enum DoorType
{
    OPEN_TOUP = 0,
    OPEN_DOWNTOUP = 1,
    OPEN_LEFTRIGHT =2,
}
