/*
 * Test script: Start saves a PlayerInfo with coin 1 through RecordManager, and LoadData reads it
 * back and logs coin.
 */
using UnityEngine;

public class TestData : MonoBehaviour
{
    public TestData() { }

    void Start()
    {
        PlayerInfo playerInfo = new PlayerInfo();
        playerInfo.coin = 1;
        RecordManager.instance.Save(SaveType.playerInfo, playerInfo);
    }

    void Update()
    {

    }

    public void LoadData()
    {
        PlayerInfo playerInfo = (PlayerInfo)RecordManager.instance.Load(SaveType.playerInfo);
        Debug.Log(playerInfo.coin);
    }
}
