using UnityEngine;

public abstract class Consumable
{
  public enum ConsumableType
  {
    NONE = 0,
    EXTRA_LIFE = 1,
    COIN_INCREASE,
    SCORE_INCREASE,
    MAX
  };

  public abstract ConsumableType GetConsumableType();
  public abstract string GetConsumableName();

  public abstract int GetPrice();
  public abstract int GetMoneyCost();
  protected Consumable()
  {
  }

  public static Consumable GetConsumableByType(ConsumableType type)
  {
    switch (type)
    {
    case ConsumableType.EXTRA_LIFE:
      return new ExtraLife();
    case ConsumableType.COIN_INCREASE:
      return new CoinIncrease();
    case ConsumableType.SCORE_INCREASE:
      return new ScoreIncrease();
   }
    return null;
  }
}
