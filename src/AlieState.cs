/// <summary>
/// 人偶角色阿烈的状态
/// </summary>
public enum AlieState
{
    /// <summary>
    /// Run is 0, the default, so AlieSpineScript's previousState starts as Run and an initial Run
    /// state triggers no animation.
    /// </summary>
    Run,
    Jump1,
    Jump2,
    Falling,
    Land,
    HangJump,
    Hang,
    HangDrop,
    Hit,
    Die,
    Revive,
    Stand,
}
