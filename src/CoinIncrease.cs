public class CoinIncrease : Consumable 
{
  public override ConsumableType GetConsumableType()
  {
    return ConsumableType.COIN_INCREASE;
  }

  public override string GetConsumableName()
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
}
