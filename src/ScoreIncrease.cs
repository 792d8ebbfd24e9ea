public class ScoreIncrease : Consumable 
{
  public override ConsumableType GetConsumableType()
  {
    return ConsumableType.SCORE_INCREASE;
  }

  public override string GetConsumableName()
  {
    return "得分饼干";
  }

  public override int GetPrice()
  {
    return 70;
  }

  public override int GetMoneyCost()
  {
    return 0;
  }
}
