/// <summary>
/// Shop biscuit of COIN type priced at 50 with no money cost. Its Chinese text says the currency
/// earned next round is increased.
/// </summary>
public class CoinIncrease : Biscuit 
{
  public override BiscuitType GetBiscuitType()
  {
    return BiscuitType.COIN;
  }

  public override string GetBiscuitName()
  {
    return "金币饼干";
  }

  public override int GetPrice()
  {
    return 50;
  }

  public override int GetMoneyCost()
  {
    return 0;
  }

  public override string GetDescription()
  {
    return "下一局获得的妖币增加";
  }

  public override string GetSpriteName()
  {
    return "tb_binggan_jinbi.png";
  }
}
