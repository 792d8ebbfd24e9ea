/*
 * One mission row on the level screen. It shows the mission's text, progress and coin or money
 * prize, and offers to finish the mission early by paying coins or money. FillMissionCell must run
 * first, because it stores the mission and the GradeView. Each finish button charges the current
 * price, increments the matching purchase counter, claims the mission and reopens the GradeView,
 * which rebuilds every row.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成长界面里任务条
/// </summary>
public class MissionCell : MonoBehaviour
{
    public LocalizedText missionDesc;
    public Text missionProcessText;
    public Slider missionProcessSlider;
    public GameObject coinPrizeObj;
    public Text coinPrizeCount;
    public GameObject moneyPrizeObj;
    public Text moneyPrizeCount;
    public Button buttonCoinFinished;
    public Text buttonCoinFinishedText;
    public Button buttonMoneyFinished;
    public Text buttonMoneyFinishedText;
    private Mission mission;
    private GradeView gradeView;

    //--------------------------------------------------------------------------------------------------------------------------
    public void FillMissionCell(Mission m, GradeView grade)
    {
        mission = m;
        gradeView = grade;

        missionDesc.text = m.GetMissionDesc();
        missionProcessText.text = m.GetMissionProcessDesc();
        missionProcessSlider.maxValue = (int)m.max;
        missionProcessSlider.value = m.GetProcess();

        int missionid = m.GetMissionid();
        // missionid2prizes holds the coin prize at index 0 and the money prize at index 1. A zero
        // or negative entry hides that prize's object.
        int[] prizes = Config.instance.missionid2prizes[missionid];
        if (prizes[0] > 0)
        {
            coinPrizeCount.text = prizes[0].ToString();
        }
        else
        {
            coinPrizeObj.SetActive(false);
        }
        if (prizes[1] > 0)
        {
            moneyPrizeCount.text = prizes[1].ToString();
        }
        else
        {
            moneyPrizeObj.SetActive(false);
        }

        int bribeCoinTimes = PlayerData.instance.bribeMissionCoinTimes;
        int bribeMoneyTimes = PlayerData.instance.bribeMissionMoneyTimes;
        // The price is computed from how many times that currency has already been used for early
        // finishes, so it is read from the counter each time.
        buttonCoinFinishedText.text = Config.instance.GetBribeCoinPrice(bribeCoinTimes).ToString();
        buttonMoneyFinishedText.text = Config.instance.GetBribeMoneyPrice(bribeMoneyTimes).ToString();
        // A price equal to the balance leaves the button usable; only a strictly larger price
        // disables it.
        if (Config.instance.GetBribeCoinPrice(bribeCoinTimes) > PlayerData.instance.coins)
        {
            buttonCoinFinished.interactable = false;
        }
        if (Config.instance.GetBribeMoneyPrice(bribeMoneyTimes) > PlayerData.instance.money)
        {
            buttonMoneyFinished.interactable = false;
        }
    }

    public void FinishMissionWithCoin()
    {
        int bribeCoinTimes = PlayerData.instance.bribeMissionCoinTimes;
        int price = Config.instance.GetBribeCoinPrice(bribeCoinTimes);
        // The balance is checked again when the button is pressed, since it may have changed after
        // the row was filled.
        if (price > PlayerData.instance.coins)
        {
            return;
        }

        PlayerData.instance.CoinDown(price);
        PlayerData.instance.bribeMissionCoinTimes++;

        // ClaimMission is passed true on this paid path. The counter is incremented first, so the
        // rebuilt rows already show the next price.
        PlayerData.instance.ClaimMission(mission, true);

        // Reopening rebuilds all rows, so prices, balances and button states reflect the purchase.
        gradeView.Open();
    }

    public void FinishMissionWithMoney()
    {
        int bribeMoneyTimes = PlayerData.instance.bribeMissionMoneyTimes;
        int price = Config.instance.GetBribeMoneyPrice(bribeMoneyTimes);
        if (price > PlayerData.instance.money)
        {
            return;
        }

        PlayerData.instance.MoneyDown(price);
        PlayerData.instance.bribeMissionMoneyTimes++;

        PlayerData.instance.ClaimMission(mission, true);

        gradeView.Open();
    }
}
