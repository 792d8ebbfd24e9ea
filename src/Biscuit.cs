/*
 * Abstract base for biscuit kinds, each giving its type, name, description, sprite name, price and
 * money cost; GetBiscuitByType returns a new instance of the matching subclass.
 */
using UnityEngine;

public abstract class Biscuit
{
  public enum BiscuitType
  {
    NONE = 0,
    LIFE = 1,
    COIN,
    SCORE,
    MAX
  };

  public abstract BiscuitType GetBiscuitType();
  public abstract string GetBiscuitName();
  public abstract string GetDescription();
  public abstract string GetSpriteName();

  public abstract int GetPrice();
  public abstract int GetMoneyCost();
  protected Biscuit()
  {
  }

  public static Biscuit GetBiscuitByType(BiscuitType type)
  {
    switch (type)
    {
    case BiscuitType.LIFE:
      return new ExtraLife();
    case BiscuitType.COIN:
      return new CoinIncrease();
    case BiscuitType.SCORE:
      return new ScoreIncrease();
   }
    // NONE, MAX and any other value give null.
    return null;
  }
}
