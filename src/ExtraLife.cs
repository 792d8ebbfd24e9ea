/// <summary>
/// Shop biscuit of LIFE type priced at 60 with no money cost. Its Chinese text says the next round
/// starts with one extra life.
/// </summary>
public class ExtraLife : Biscuit 
{
  public override BiscuitType GetBiscuitType()
  {
    return BiscuitType.LIFE;
  }

  public override string GetBiscuitName()
  {
    return "生命饼干";
  }

  public override int GetPrice()
  {
    return 60;
  }

  public override int GetMoneyCost()
  {
    return 0;
  }

  public override string GetDescription()
  {
    return "下一局开始时生命+1";
  }

  public override string GetSpriteName()
  {
    return "tb_binggan_shengming.png";
  }
}
