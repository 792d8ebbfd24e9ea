/*
 * Serializable record of player level, currency and scores; new records start at level 1, zero
 * currency and addtionScore 100.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfo
{
    public int level;
    public int coin;
    public int money;
    public int highestScore;
    public int addtionScore;

    public PlayerInfo()
    {
        this.level = 1;
        this.coin = 0;
        this.money = 0;
        this.highestScore = 0;
        this.addtionScore = 100;
    }
}
