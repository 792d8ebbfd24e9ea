/// <summary>
/// 守护精灵小吉的状态
/// </summary>
public enum XiaojiState
{
    idle,
    jump,
    fly,
}
