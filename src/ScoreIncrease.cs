/// <summary>
/// Shop biscuit of SCORE type priced at 70 with no money cost. Its Chinese text says the next
/// round's score is increased.
/// </summary>
public class ScoreIncrease : Biscuit 
{
  public override BiscuitType GetBiscuitType()
  {
    return BiscuitType.SCORE;
  }

  public override string GetBiscuitName()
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

  public override string GetDescription()
  {
    return "下一局的得分增加";
  }

  public override string GetSpriteName()
  {
    return "tb_binggan_defen.png";
  }
}
