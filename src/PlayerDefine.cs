/// <summary>
/// States the role's two state machines register: the horizontal one (lanes and the titan
/// attack) and the vertical one (run, jump, slide, die).
/// </summary>
public enum StateID
{
    MIDDLE_STATE = 0,
    LEFT_STATE,
    RIGHT_STATE,
    MIDDLETOLEFT_STATE,
    MIDDLETORIGHT_STATE,
    LEFTTOMIDDLE_STATE,
    RIGHTTOMIDDLE_STATE,
    PREATTACK_STATE,
    ATTACK_STATE,
    AFTERATTACK_STATE,
    BECATCHED_STATE,
    RAID_STATE,
    RUN_STATE,
    JUMP_STATE,
    SLIDE_STATE,
    DIE_STATE,
}
public enum PlayerBaseState
{
    MIDDLE = 0,
}
public enum PlayerState
{
    RUN = 0,
    JUMP,
    SLIDE,
    DIE,
}
/// <summary>
/// One swipe or tap, as TouchCommand reports it.
/// </summary>
public enum TouchState
{
    LEFT = 0,
    RIGHT,
    UP,
    DOWN,
    TAP,
}
/// <summary>
/// Values are the orientation numbers of the obstacle and props position tables, which are cast
/// straight to this enum: 0 forward, 1 back (toward the runner), 2 left, 3 right.
/// </summary>
public enum MoveDirection
{
    FORWARD = 0,
    BACK = 1,
    LEFT = 2,
    RIGHT = 3,
}
public enum HandType
{
    LEFT_HAND = 0,
    RIGHT_HAND,
}
public enum PunchType
{
    LEFT_PUNCH = 0,
    RIGHT_PUNCH,
}
