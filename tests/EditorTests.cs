using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : Play
{
    /// <summary>
    /// A negative button only moves the mouse; a press is seen only by the one frame stepped here.
    /// </summary>
    void Mouse(float x, float y, int button = -1)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        if (button >= 0) Input.PressMouse(button);
        Host.Step();
    }

    static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

    [Fact]
    public void ObstaclesFollowTheMouseAndRegisterWhereTheyAreFixed()
    {
        Start("Editor");
        Mouse(3, 0);
        Click("EditorController.AddObstacleFlames", "3");
        Mouse(4, 0);
        EditorPlaceObject flames = All<EditorPlaceObject>().Single();
        // Flames keep a height of -1.5 whatever the mouse y, while x follows the mouse.
        Assert.Equal(new Vector3(4, -1.5f, 0), flames.transform.position);
        Mouse(4, 0, 0);
        // The argument "3" gives three flames 1.5 apart: 4, 5.5, 7.
        Assert.Equal("4.00|5.50|7.00", EditorController.instance.getObstacleSetting("FLAMES"));

        Click("EditorController.AddObstacleWater", "2");
        Mouse(5, 0);
        EditorPlaceObject water = All<EditorPlaceObject>().Last();
        // At x 5 the water overlaps the fixed flames (4 to 7), so it turns half red and the click
        // does not fix it.
        Assert.Equal(0.5f, water.GetComponent<SpriteRenderer>().material.color.r);
        Mouse(5, 0, 0);
        Assert.Equal("", EditorController.instance.getObstacleSetting("WATER"));
        Mouse(20, 0);
        Assert.Equal(1f, water.GetComponent<SpriteRenderer>().material.color.r);
        Mouse(20, 0, 1);
        // The right-click removes the unfixed water; the extra frame lets the destroy take effect.
        Host.Step();
        Assert.Single(All<EditorPlaceObject>());

        Click("EditorController.AddObstacleVine", "PEPPER");
        Mouse(30, 0, 0);
        Assert.Equal("30.00", EditorController.instance.getObstacleSetting("VINE"));
        Assert.Equal("PEPPER", EditorItems.instance.getVineItemType(30));
        Assert.Equal(3, EditorController.instance.getBGForeCount());
    }

    [Fact]
    public void ItemsSnapToARowAndAtMostThreeTypesAreCollected()
    {
        Start("Editor");
        Click("EditorItems.AddItemKnife");
        Mouse(2, 2, 0);
        Click("EditorItems.AddItemVine");
        Mouse(4, -1.5f, 0);
        Click("EditorItems.AddItemPepper");
        Mouse(6, -0.5f, 0);
        // Items snap to the nearest row: y 2 goes to 0.7, -1.5 to -1.6, -0.5 to 0.
        Assert.Equal("2.00,0.70", EditorItems.instance.getItemSetting("KNIFE"));
        Assert.Equal("4.00,-1.60", EditorItems.instance.getItemSetting("WINE"));
        Assert.Equal("6.00,0.00", EditorItems.instance.getItemSetting("PEPPER"));
        EditorItems.instance.registerItemPosition("GINSENG", 8, 0);
        // With three types collected, a fourth is not added; the list keeps the order of
        // registration.
        Assert.Equal(3, EditorItems.instance.getItemTypesCollectList().Count);
        Assert.Equal("KNIFE|WINE|PEPPER", EditorItems.instance.getItemsForCollectPanel());

        EditorItems.instance.unregisterItemPosition("WINE", 4, -1.6f);
        // Removal takes the snapped position, so y is given as -1.6.
        Assert.Equal("", EditorItems.instance.getItemSetting("WINE"));
        Assert.Equal(2, EditorItems.instance.getItemTypesCollectList().Count);

        // 两根藤蔓藏着人参，拿掉一根，人参还在收集之列；收满三种时第四种道具和藏着它的藤蔓都放不下
        EditorItems.instance.registerVineHiddenItemPosition(20, "GINSENG");
        EditorItems.instance.registerVineHiddenItemPosition(22, "GINSENG");
        EditorItems.instance.unregisterVineHiddenItemPosition(20, "GINSENG");
        Assert.Contains("GINSENG", EditorItems.instance.getItemTypesCollectList());
        Click("EditorItems.AddItemVine");
        Mouse(10, 0, 0);
        // KNIFE, PEPPER and GINSENG fill the three types, so the WINE item stays unfixed.
        Assert.False(All<EditorPlaceItem>().Last().isFixed());
        Assert.Equal("", EditorItems.instance.getItemSetting("WINE"));
        Mouse(10, 0, 1);
        Click("EditorController.AddObstacleVine", "DIRT");
        Mouse(14, 0, 0);
        Assert.False(All<EditorPlaceObject>().Single().isFixed());
        Assert.Equal("", EditorController.instance.getObstacleSetting("VINE"));
        // 不藏道具的藤蔓照样放下
        Mouse(14, 0, 1);
        Click("EditorController.AddObstacleVine", "");
        Mouse(16, 0, 0);
        Assert.True(All<EditorPlaceObject>().Last().isFixed());
        Assert.Equal("16.00", EditorController.instance.getObstacleSetting("VINE"));
    }

    [Fact]
    public void EventsRegisterOrDropWithTheirLabel()
    {
        Start("Editor");
        Click("EditorEvents.addEventStorm");
        Mouse(10, 0, 0);
        Click("EditorEvents.addEventEclipse");
        // The eclipse is right-clicked while still following the mouse, so it is dropped instead
        // of registered.
        Mouse(12, 0, 1);
        Host.Step();
        Assert.Equal("10.00", EditorEvents.instance.getEventSetting()["EVENT_STORM"]);
        Assert.False(EditorEvents.instance.getEventSetting().ContainsKey("EVENT_ECLIPSE"));
        Assert.Contains("开始刮风", Screen());
        Assert.DoesNotContain("开始日食", Screen());
        EditorEvents.instance.unregisterEvent("EVENT_STORM", 10);
        Assert.Empty(EditorEvents.instance.getEventSetting());
    }

    // 面板里的按钮：面板隐藏着就先按显示/隐藏
    void Panel(string button)
    {
        if (!Find<ShowOrHidePanel>().myPanel.activeSelf) Press("ShowPanelButton");
        Press(button);
    }

    [Fact]
    public void SavedStagesComeBackWithoutWhatARightClickRemoved()
    {
        Start("Editor");
        Click("EditorController.AddObstacleFlames", "2");
        Mouse(4, 0, 0);
        Click("EditorController.AddObstacleVine", "KNIFE");
        Mouse(9, 0, 0);
        Click("EditorController.AddObstacleWater", "2");
        Mouse(20, 0, 0);
        Panel("wineButton");
        Mouse(6, 2, 0);
        Panel("stormButton");
        Mouse(15, 0, 0);
        Panel("stormButton");
        Mouse(18, 0, 0);
        Panel("eclipseButton");
        Mouse(25, 0, 0);
        Panel("eclipseButton");
        Mouse(27, 0);
        Mouse(9, 0.5f, 1);      // 正在放置的日食被丢下，藤蔓还在
        Host.Step();
        Assert.Equal("9.00", EditorController.instance.getObstacleSetting("VINE"));
        // A right-click at (22, -2) still hits the water placed at 20.
        Mouse(22, -2, 1);
        Host.Step();
        Assert.Equal("", EditorController.instance.getObstacleSetting("WATER"));
        Panel("saveButton");

        // 存过的关卡：拿掉藤蔓（连同藏着的小刀）、酒和两个刮风中的一个，再存
        Start("Editor");
        Assert.Equal(3, All<EditorPlaceObject>().Length);     // 火焰一个位置一个
        Assert.Single(All<EditorPlaceItem>());
        Assert.Equal(3, All<EditorPlaceEvent>().Length);
        Mouse(9, 0.5f, 1);
        Mouse(6, 0.7f, 1);
        Mouse(15, 3, 1);
        Host.Step();
        Panel("saveButton");

        Start("Editor");
        Assert.Equal(2, All<EditorPlaceObject>().Length);
        Assert.Empty(All<EditorPlaceItem>());
        Assert.Equal(2, All<EditorPlaceEvent>().Length);
        // Removing the vine also clears its hidden knife from the saved vine item list.
        Assert.Equal("", PlayerPrefs.GetString("VINE_ITEM_LIST"));
        Panel("generateButton");
        // The second save keeps the flames at 4 and 5.5 and the storm at 18, not the one at 15.
        Assert.Equal(new[] { "BGForeCount:1", "FLAMES:4.00|5.50", "EVENT_STORM:18.00", "EVENT_ECLIPSE:25.00" },
            Find<GenerateStage>().stage01.settings);

        // 小数点是逗号的地方存下的道具和藤蔓道具照样读回原处
        CultureInfo was = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Panel("wineButton");
            Mouse(30, 2, 0);
            Click("EditorController.AddObstacleVine", "KNIFE");
            Mouse(33, 0, 0);
            Panel("saveButton");
            Start("Editor");
            // The reloaded settings still use a dot as the decimal separator.
            Assert.Equal("30.00,0.70", EditorItems.instance.getItemSetting("WINE"));
            Assert.Equal("KNIFE", EditorItems.instance.getVineItemType(33));
        }
        finally { CultureInfo.CurrentCulture = was; }
    }

    [Fact]
    public void TestPiecesDoTheirPart()
    {
        Start("Editor");
        Assert.Contains("StageList/StageButton(Clone)[2]] interactable", Screen());
        Transform front = Find<ComeToFront>().transform;
        // ComeToFront leaves its transform as the last child of its parent.
        Assert.Same(front, front.parent.GetChild(front.parent.childCount - 1));
        ShowOrHidePanel panel = Find<ShowOrHidePanel>();
        Assert.False(panel.myPanel.activeSelf);
        Press("ShowPanelButton");
        Assert.True(panel.myPanel.activeSelf);
        Mouse(0, 0, 0);
        Mouse(0, 0, 0);     // 面板显示时点两下：稍后收起，不会又显示出来
        Host.Step(20);
        Assert.False(panel.myPanel.activeSelf);

        Host.Step(5);
        Input.PressKey(KeyCode.K);
        Host.Step();
        Until(() => ItemController.instance.collectedItems.Count > 0, 120);
        Assert.Equal("WINE,0.00", ItemController.instance.collectedItems[0]);
    }
}
