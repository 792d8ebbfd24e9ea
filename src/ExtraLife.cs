public class ExtraLife : Consumable 
{
  public override ConsumableType GetConsumableType()
  {
    return ConsumableType.EXTRA_LIFE;
  }

  public override string GetConsumableName()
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
}
