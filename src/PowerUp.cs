/// <summary>
/// 地图上的技能道具
/// </summary>
public class PowerUp
{
    public enum PowerUpType
    {
        Wine,
        RenSeng,
        Pepper,
    }
}
