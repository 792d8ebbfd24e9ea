/*
 * Daily-goal screen that lists four coin prizes, ticks off the days counted in
 * PlayerData.hostageDays, and pays the prize for the current day count. Open writes the prize
 * amounts and enables one tick per counted day. Prize picks its reward from that same counter and
 * then saves. Update copies the coin and money balances into their labels every frame, so they
 * follow any payout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日目标界面
/// </summary>
public class GoalDailyView : MonoBehaviour
{
    [Header("UI")]
    public Text coinsDay1Text;
    public Text coinsDay2Text;
    public Text coinsDay3Text;
    public Text coinsDay4Text;
    public Text playerCoinText;
    public Text playerMoneyText;
    [Header("Ticks")]
    public GameObject[] ticks;
    [Header("Other")]
    public ShopChestView shopChestViewPrefab;
    [Header("Prize")]
    public int coinsPrizeDay1 = 500;
    public int coinsPrizeDay2 = 1000;
    public int coinsPrizeDay3 = 2000;
    public int coinsPrizeDay4 = 4000;

    //--------------------------------------------------------------------------------------------------------------------------
    public void Open()
    {
        coinsDay1Text.text = coinsPrizeDay1.ToString();
        coinsDay2Text.text = coinsPrizeDay2.ToString();
        coinsDay3Text.text = coinsPrizeDay3.ToString();
        coinsDay4Text.text = coinsPrizeDay4.ToString();

        // Turns on ticks[0] through ticks[hostageDays - 1]; with hostageDays at 3, the first three
        // ticks show. This loop only switches ticks on.
        for (int i = 0; i < PlayerData.instance.hostageDays; i++)
        {
            ticks[i].SetActive(true);
        }
    }

    public void Prize()
    {
        // Day counts 1 to 4 add coins, and 5 opens a free silver chest after a short delay. Any
        // other count grants nothing, but the data is still saved.
        switch (PlayerData.instance.hostageDays)
        {
            case 1:
                PlayerData.instance.CoinUP(coinsPrizeDay1);
                break;
            case 2:
                PlayerData.instance.CoinUP(coinsPrizeDay2);
                break;
            case 3:
                PlayerData.instance.CoinUP(coinsPrizeDay3);
                break;
            case 4:
                PlayerData.instance.CoinUP(coinsPrizeDay4);
                break;
            case 5:
                StartCoroutine(PrizeSilverChest());
                break;
            default:
                break;
        }
        PlayerData.instance.Save();
    }
    IEnumerator PrizeSilverChest()
    {
        // Waits 0.2 seconds before the chest appears. The chest is parented to this view's parent,
        // so it sits beside this screen rather than inside it.
        yield return new WaitForSeconds(0.2f);

        ShopChestView chestView = Instantiate(shopChestViewPrefab);
        chestView.transform.SetParent(transform.parent, false);
        chestView.Open_FreeSilverChestVer();
    }

    void Update()
    {
        playerCoinText.text = PlayerData.instance.coins.ToString();
        playerMoneyText.text = PlayerData.instance.money.ToString();
    }

    //--------------------------------------------------------------------------------------------------------------------------
    public void Close()
    {
        Destroy(gameObject);
    }
}
