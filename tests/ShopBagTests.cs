/*
 * Tests the chest shop and the bag views. OpenShop presses the shop button and waits out its
 * network request before returning the view; Cells counts the result cells of opened chests. Tests
 * set coins, owned items and the daily chest count on Data, press buttons and step 70 frames for
 * the opening animation. They then check prices, which buttons can be pressed, the coins spent and
 * the items gained.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopBagTests : Play
{
    ShopChestView OpenShop()
    {
        Press("chestShopButton");
        Until(() => !Host.waitingForNetwork);
        Host.Step();
        return Find<ShopChestView>();
    }

    int Cells() { return Object.FindObjectsOfType<chestItemCell>().Length; }

    [Fact]
    public void ShopShowsPricesAndWhatCanBeBought()
    {
        Start();
        Data.coins = 20000;
        // Recording 495 purchases leaves 5 of the daily 500, shown as "5/500".
        Data.RecordBuyChest(495);
        ShopChestView shop = OpenShop();
        string screen = Screen();
        Assert.Contains("gemPriceText: 30000", screen);
        Assert.Contains("limitationText: 5/500", screen);
        Assert.True(shop.goldButton.interactable);
        // 20000 coins buy a gold chest but not a gem chest at 30000.
        Assert.False(shop.gemButton.interactable);
        Assert.Contains("bronze10Button is not interactable", Press("bronze10Button"));
        Assert.Contains("bronzePriceText: 免费", screen);
        Assert.False(shop.openingChestPanel.activeSelf);
    }

    [Fact]
    public void AFreeChestOpensWithoutCoinsThenCountsDown()
    {
        Start();
        OpenShop();
        Press("bronzeButton");
        Press("openningChestButton");
        Press("openningChestButton");   // 开箱动画期间再点一下：不再买
        Host.Step(70);
        Assert.Equal(1, Cells());
        // The free chest costs nothing and does not count toward today's purchases.
        Assert.Equal(0, Data.buyChestCountToday);
        Assert.Equal(0, Data.coins);
        Until(() => !Host.waitingForNetwork);

        OpenShop();
        string screen = Screen();
        // Either countdown text is accepted, depending on whether the clock has ticked since
        // opening.
        Assert.Matches("bronzeCountDown: 0(3:59|4:00)", screen);
        Assert.Contains("bronzeCountDownTail: 后免费", screen);
        // While the countdown runs, the bronze button is disabled and no opening button is shown.
        Assert.Contains("not interactable", Press("bronzeButton"));
        Assert.DoesNotContain("openningChestButton", Screen());
    }

    [Fact]
    public void TenChestsArePaidCountedAndAssured()
    {
        Start();
        Data.coins = 240000;
        ShopChestView shop = OpenShop();
        Press("gem10Button");
        Press("openningChestButton");
        Host.Step(70);
        Assert.Equal(10, Data.buyChestCountToday);
        Assert.Equal(10, Cells());
        // Ten gem chests must yield at least one equipment of quality 3.
        Assert.Contains(Data.equipment, id => Equipment.GetEquipment(id).quanlity == 3);
        Assert.Contains("buyOneMoreText: 再开十次", Screen());
        Assert.False(shop.buyOneMoreButton.interactable);
        int spent = 240000 - Data.coins;
        // The coins spent must lie above 235000 and at most 240000.
        Assert.True(spent <= 240000 && spent > 240000 - 10 * 500);
        // The count of 10 has already been written to the save file.
        Assert.Contains("\"buyChestCountToday\":10", System.IO.File.ReadAllText(save + "/PlayerData.dat"));

        Press("AfterConfirmButton");
        Assert.True(shop.chestListPanel.activeSelf);
        Press("closeButton");
        Host.Step();
        Assert.Null(Find<ShopChestView>());
    }

    [Fact]
    public void AnOwnedItemPaysOneMoneyInstead()
    {
        Start();
        // Every equipment and treasure group is owned before the ten chests are opened.
        foreach (int gid in Config.instance.equipmentGroupid2Name.Keys) Data.AddEquipment(gid);
        foreach (int gid in Config.instance.treasureGroupid2Name.Keys) Data.AddTreasure(gid);
        Data.coins = 240000;
        OpenShop();
        Click("ShopChestView.BuyChestGemV10");
        Press("openningChestButton");
        Host.Step(70);
        Assert.True(Data.money >= 1);
        // The equipment list stays at seven, one per group, so the draws paid money instead of
        // adding items.
        Assert.Equal(7, Data.equipment.Count);
    }

    [Fact]
    public void TreasureReadsItsConfig()
    {
        Start();
        // 10003 and 10008 have no treasure entry, so GetTreasure returns null.
        Assert.Null(Treasure.GetTreasure(10003));
        Assert.Null(Treasure.GetTreasure(10008));
        Treasure shell = Treasure.GetTreasure(10037);
        Assert.Equal("砗磲壳+1", shell.GetName());
        Assert.Equal("触发无敌20秒和吸金12秒", shell.GetDescription(1));
        Assert.Equal(4, shell.quanlity);
        Assert.Equal(10000, shell.GetEnhancePrice());
        int crystal;
        // Enhancing 10037 costs 10000 coins plus 40 crystals of kind 10002.
        Assert.Equal(40, shell.GetEnhanceCrystal(out crystal));
        Assert.Equal(10002, crystal);
        Treasure top = Treasure.GetTreasure(10007);
        // 10007 returns 0 for both price and crystal.
        Assert.Equal(0, top.GetEnhancePrice());
        Assert.Equal(0, top.GetEnhanceCrystal(out crystal));
        Assert.Equal(0, crystal);
        Assert.Equal("生命饼干", Biscuit.GetBiscuitByType(Biscuit.BiscuitType.LIFE).GetBiscuitName());
    }

    [Fact]
    public void EquipmentBagEquipsAndEnhances()
    {
        Start();
        Data.AddEquipment(50021);
        Data.coins = 1000;
        Press("bagButton");
        Assert.Equal("default", Find<BagView>().spineGraphic.initialSkinName);
        Press("equipmentTab");
        BagEquipmentView bag = Find<BagEquipmentView>();
        Assert.Equal(1 + 1 + 6, bag.content.childCount);
        Press("toggleCellPrefab(Clone)1/button");
        Assert.Equal("疾风跑裤", bag.equipmentName.text);
        Assert.Equal("奔跑速度提升为120%", bag.equipmentNextLevelDesc.text);
        // Equipment 50021 is selected; 1000 coins are enough, so both the equip and enhance
        // buttons can be pressed.
        Assert.True(bag.equipButton.interactable && bag.enhanceButton.interactable);

        Press("equipButton");
        Press("enhanceButton");
        Assert.Equal(0, Data.coins);
        // Enhancing spends all 1000 coins, the worn item becomes 50022, and the preview skin
        // changes to "jf".
        Assert.Equal(50022, Data.usedEquipment);
        Assert.Equal("jf", Find<BagView>().spineGraphic.initialSkinName);
        Assert.Equal("疾风跑裤+1", bag.equipmentName.text);
        Assert.False(bag.enhanceButton.interactable);

        Press("toggleCellPrefab(Clone)2/button");
        // Cell 2 cannot be equipped, while equipping cell 0 sets usedEquipment to -1.
        Assert.Contains("not interactable", Press("equipButton"));
        Press("toggleCellPrefab(Clone)0/button");
        Press("equipButton");
        Assert.Equal(-1, Data.usedEquipment);
    }

    [Fact]
    public void TreasureBagEquipsTheSelectedOneAndEnhances()
    {
        Start();
        Data.AddTreasure(10012);
        Data.AddTreasure(10004);
        Data.coins = 1000;
        Data.CrystalUp(10001, 10);
        Press("bagButton");
        Press("treasureTab");
        BagTreasureView bag = Find<BagTreasureView>();
        Assert.Equal(8, bag.content.childCount);
        // Cell [2] shows a 12-second flight and needs 10 crystals.
        Press("toggleCellPrefab(Clone)[2]/button");
        Assert.Equal("使用后触发向前飞行12秒", bag.itemSelectedDesc1st.text);
        Assert.Equal("10", bag.enhanceCrystalCount.text);
        Assert.True(bag.enhanceButton.interactable);
        Press("equipButton");
        Press("enhanceButton");
        Assert.Equal(0, Data.coins);
        // Enhancing uses up the 1000 coins and the 10 crystals of kind 10001; the equipped
        // treasure becomes 10005.
        Assert.Equal(0, Data.crystals[10001]);
        Assert.Equal(10005, Data.usedTreasure);
        Assert.True(bag.starsLight1st.activeSelf);
        Assert.False(bag.enhanceButton.interactable);
        Assert.Contains("crystalSmallCount: 0", Screen());
    }

    [Fact]
    public void RunnerAndBiscuitBagsListWhatThePlayerHas()
    {
        Start();
        Data.characters.Add("nobody");
        Press("bagButton");
        Press("runnerTab");
        BagRunnerView runners = Find<BagRunnerView>();
        // The unknown character "nobody" adds no cell, so the list still holds one entry.
        Assert.Equal(1, runners.content.childCount);
        Press("tabButton4Assistant");
        Host.Step();
        Assert.Equal(1, runners.content.childCount);
        // The assistant tab is disabled once it has been pressed.
        Assert.False(runners.tabButton4Assistant.interactable);

        Data.AddBiscuit(Biscuit.BiscuitType.SCORE, 3);
        Data.AddBiscuit(Biscuit.BiscuitType.LIFE, 1);
        Press("biscuitTab");
        BagBiscuitView biscuits = Find<BagBiscuitView>();
        BagItemCell[] cells = Object.FindObjectsOfType<BagItemCell>();
        // Biscuit cells list the counts in the order added: 3 score, then 1 life.
        Assert.Equal(new[] { "3", "1" }, cells.Select(c => c.itemCountText.text));
        Press("itemCellPrefab(Clone)[1]/button");
        Press("itemCellPrefab(Clone)[2]/button");
        Assert.Equal("生命饼干", biscuits.highlightName.text);
        // Selecting the second cell highlights the life biscuit, and only that cell shows as
        // selected.
        Assert.Equal(new[] { false, true }, cells.Select(c => c.selectedIcon.activeSelf));
    }
}
