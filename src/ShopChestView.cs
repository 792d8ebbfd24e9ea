/*
 * Runs a chest shop screen with three panels: the chest list with buy buttons and a daily-limit
 * counter, an opening panel with a closed chest to tap, and an opened panel listing what came out.
 * A buy method or an Open_ entry point calls ChangeToOpenningPanel, which arms the chest button.
 * Tapping it starts the BuyingChest coroutine, which animates, draws each chest through
 * ChestAssurance and OpenOneChest, hands items out with DeliverTrophy, then charges coins or
 * spends a free chest, saves, and passes "type#id#count" strings to OpenShowTrophyCurtain. The two
 * free-chest flags are set through ResetFreeChest and its countdowns, cleared by BuyingChest, and
 * read by the button refresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Each instance serves one visit: Close destroys its GameObject, so showing the shop again needs a
/// new instance.
/// </summary>
public class ShopChestView : MonoBehaviour
{
	//免费倒计时相关
	[Header("UI COUNT DOWN")]
	public Text bronzeCountDown;
	/// <summary>
	/// Countdown texts come in pairs per chest: the plain text gets HH:MM from CountDownFreeChest
	/// and the Tail text gets the suffix; Open and the end of a countdown blank both.
	/// </summary>
	public Text silverCountDown;
	public Text bronzeCountDownTail;
	public Text silverCountDownTail;

	//购买宝箱界面
	[Header("UI BUY CHEST TEXT")]
	public LocalizedText bronzePriceText;
	/// <summary>
	/// The single bronze and silver price texts are the ones FreeAChest overwrites with the free
	/// label; the other price texts are only written by Open from Config prices.
	/// </summary>
	public Text bronze10PriceText;
	public LocalizedText silverPriceText;
	public Text silver10PriceText;
	public Text goldPriceText;
	public Text gold10PriceText;
	public Text gemPriceText;
	public Text gem10PriceText;

	[Header("UI BUY CHEST")]
	public Button bronzeButton;
	public Button bronze10Button;
	public Button silverButton;
	public Button silver10Button;
	public Button goldButton;
	public Button gold10Button;
	public Button gemButton;
	public Button gem10Button;

	//开宝箱相关
	[Header("UI OPENNING CHEST")]

	public Button openningChestButton;
	/// <summary>
	/// chestAnimator takes Empty* triggers to show a closed chest of a type and Open* triggers to
	/// play its opening; the two light animators take Empty and OpenChestLight.
	/// </summary>
	public Animator chestAnimator;
	public Animator chestLight1;
	public Animator chestLight2;


	//开出物品之后的相关UI数据
	[Header("UI OPENED CHEST")]
	public LocalizedText buyOneMoreText;
	public Button AfterConfirmButton;
	public Button buyOneMoreButton;

	//相关UI面板
	[Header("UI PANEL")]
	public GameObject limitationPanel;
	public GameObject chestListPanel;
	public GameObject openingChestPanel;
	public GameObject openedChestPanel;
	/// <summary>
	/// Parent for the result cells; OpenShowTrophyCurtain destroys its children before adding one
	/// cell per trophy string.
	/// </summary>
	public RectTransform openedItemsContent;
	public Button closeButton;
	public Text limitationText;
	//Prefab
	[Header("Prefab")]
	public chestItemCell itemCellPrefab;
	//开出物品显示相关
	[Header("Sprite")]
	public Sprite coinSprite;
	/// <summary>
	/// moneySprite is shown for MONEY entries, which include equipment or treasure that
	/// DeliverTrophy could not place; crystal sprites are chosen by comparing the trophy ID with
	/// Config crystal IDs.
	/// </summary>
	public Sprite moneySprite;
	public Sprite crystalSmallSprite;
	public Sprite crystalMiddleSprite;
	public Sprite crystalLargeSprite;
	//免费宝箱
	private bool m_isBronzeChestFree = false;
	/// <summary>
	/// A free flag turns true once server time shows that chest's free period is over; it lets a
	/// single bronze or silver buy pass the coin check and makes BuyingChest skip the charge.
	/// </summary>
	private bool m_isSilverChestFree = false;
	/// <summary>
	/// Coin count at the last button refresh; Update compares it with the live count so buttons are
	/// recomputed only when coins change.
	/// </summary>
	private int m_playerCoinSnapshot = 0;
	//从StoreView那边打开的相关数据
	GameObject m_shopViewObj =null;
	/// <summary>
	/// Polls every frame while the list is visible, so a coin change made anywhere re-runs
	/// RefreshAllBuyChestButton.
	/// </summary>
	void Update(){
		if(chestListPanel.activeSelf && m_playerCoinSnapshot != PlayerData.instance.coins){
			RefreshAllBuyChestButton();
		}
		if(limitationPanel.activeSelf){
			// Remaining purchases today, clamped at zero so an over-count never shows negative;
			// limit 50 with 53 bought shows 0/50.
			int count = Config.chestLimitationOneDay - PlayerData.instance.buyChestCountToday;
			if(count<0){
				count = 0;
			}
			limitationText.text = count +"/"+Config.chestLimitationOneDay;
		}

	}
	/// <summary>
	/// Opens one free silver chest: Open resets panels and listeners, then the chest is armed with
	/// price 0, so BuyingChest neither charges coins nor counts toward the daily limit. The
	/// buy-again button is hidden so no repeat is offered.
	/// </summary>
	public void Open_FreeSilverChestVer(){
		//打开白银箱子界面，并且固定打开白银箱子
		Open();
		ChangeToOpenningPanel(Config.ChestType.SILVER,0,1);
		buyOneMoreButton.gameObject.SetActive(false);
		// Must come after Open, which installs the return-to-list handler; here the confirm button
		// closes the whole view instead.
		AfterConfirmButton.onClick.RemoveAllListeners();
		AfterConfirmButton.onClick.AddListener(()=>{
			Close();
		});

	}
	/// <summary>
	/// Same as the free silver entry for any type and count; a count of 10 reaches the tenth-draw
	/// guarantee, since that triggers only at index 9.
	/// </summary>
	public void Open_FreeChest4GameState(Config.ChestType ctype,int count){
		//打开指定类型的箱子界面，免费开启指定次数
		Open();
		ChangeToOpenningPanel(ctype,0,count);
		buyOneMoreButton.gameObject.SetActive(false);
		AfterConfirmButton.onClick.RemoveAllListeners();
		AfterConfirmButton.onClick.AddListener(()=>{
			Close();
		});
	}
	/// <summary>
	/// Opens the normal list and remembers the shop object so Close can show it again.
	/// </summary>
	public void Open_FromShopView(GameObject shopViewObject){
		Open();
		m_shopViewObj = shopViewObject;
	}


	/// <summary>
	/// Resets the view to the chest list: panels, buy-again button, confirm and close handlers,
	/// free state, countdown texts and prices from Config, then button states and a request for
	/// free-chest times. Every entry point and CloseOpenedChestPanel go through here.
	/// </summary>
	public void Open()
	{
		limitationPanel.SetActive(true);
		chestListPanel.SetActive(true);
		openingChestPanel.SetActive(false);
		openedChestPanel.SetActive(false);

		buyOneMoreButton.gameObject.SetActive(true);
		// RemoveAllListeners before AddListener keeps repeated Open calls from stacking handlers,
		// so one tap runs one handler.
		AfterConfirmButton.onClick.RemoveAllListeners();
		AfterConfirmButton.onClick.AddListener(()=>{
			CloseOpenedChestPanel();
		});
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(()=>{
			Close();
		});

		// 打开的时候自动刷新免费箱子的状态
		m_isBronzeChestFree = false;
		// Free flags start false until the server reply arrives, so until then the single bronze
		// and silver buttons obey the coin check.
		m_isSilverChestFree = false;
		bronzeCountDown.text = string.Empty;
		bronzeCountDownTail.text = string.Empty;
		silverCountDown.text = string.Empty;
		silverCountDownTail.text = string.Empty;
		//物品价格信息
		bronzePriceText.text = Config.instance.bronzeChestPrice.ToString();
		bronze10PriceText.text = Config.instance.bronzeChest10Price.ToString();
		silverPriceText.text = Config.instance.silverChestPrice.ToString();
		silver10PriceText.text = Config.instance.silverChest10Price.ToString();
		goldPriceText.text = Config.instance.goldChestPrice.ToString();
		gold10PriceText.text = Config.instance.goldChest10Price.ToString();
		gemPriceText.text = Config.instance.gemChestPrice.ToString();
		gem10PriceText.text = Config.instance.gemChest10Price.ToString();
		//是否可购买信息
		RefreshAllBuyChestButton();
		//是否可免费开启箱子信息
		HttpHandler httpHandler = new HttpHandler (HttpHandler.RequestType.FREE_CHEST_INFO);  
		// Registers this view as the callback target for the reply; the request carries no
		// payload.
		httpHandler.SetCallBackHandler (this);  
		httpHandler.Send (null);

	}

	void RefreshAllBuyChestButton(){
		// Records coins now so Update does not re-run this until the count changes again.
		m_playerCoinSnapshot = PlayerData.instance.coins;

		//防止崔奇对象描述日期错误，首先初始化一下今日的购买箱子次数
		PlayerData.instance.RecordBuyChest(0);

		//初始化购买按钮，可交互,然后处于金币限制和购买个数的限制刷新其UI
		bronzeButton.interactable = true;
		// All buttons start enabled and are then switched off by two passes, price then daily
		// limit; a later pass can only disable, never re-enable.
		bronze10Button.interactable = true;
		silverButton.interactable = true;
		silver10Button.interactable = true;
		goldButton.interactable = true;
		gold10Button.interactable = true;
		gemButton.interactable = true;
		gem10Button.interactable = true;

		// Price pass: a button turns off when its price exceeds coins, except the single bronze or
		// silver button while that chest is free.
		int coin = PlayerData.instance.coins;
		//首先是价格导致的按钮不可点击
		if(Config.instance.bronzeChestPrice > coin && !m_isBronzeChestFree){
			bronzeButton.interactable = false;
		}
		if(Config.instance.bronzeChest10Price >coin){
			bronze10Button.interactable = false;
		}
		if(Config.instance.silverChestPrice > coin && !m_isSilverChestFree){
			silverButton.interactable = false;
		}
		if(Config.instance.silverChest10Price > coin){
			silver10Button.interactable = false;
		}
		if(Config.instance.goldChestPrice > coin){
			goldButton.interactable = false;
		}
		if(Config.instance.goldChest10Price > coin){
			gold10Button.interactable = false;
		}
		if(Config.instance.gemChestPrice > coin){
			gemButton.interactable = false;
		}
		if(Config.instance.gemChest10Price > coin){
			gem10Button.interactable = false;
		}

		//然后是购买次数限制导致的不可点击
		if(PlayerData.instance.buyChestCountToday >= Config.chestLimitationOneDay){
			// Limit reached: every button goes off, including a free single chest.
			bronzeButton.interactable = false;
			bronze10Button.interactable = false;
			silverButton.interactable = false;
			silver10Button.interactable = false;
			goldButton.interactable = false;
			gold10Button.interactable = false;
			gemButton.interactable = false;
			gem10Button.interactable = false;
		}
		else if(PlayerData.instance.buyChestCountToday + 10 > Config.chestLimitationOneDay){
			// Fewer than ten purchases left: only the ten-chest buttons go off. With limit 50 and
			// 45 bought, 45+10=55>50, so singles stay usable.
			bronze10Button.interactable = false;
			silver10Button.interactable = false;
			gold10Button.interactable = false;
			gem10Button.interactable = false;
		}
	}
	//倒计时协程
	IEnumerator CountDownFreeChest(int seconds,Text countDownText,Text countDownTailText,Config.ChestType chestType)  
	{  
		// Counts down a local seconds value once per tick rather than re-reading a clock; the
		// coroutine ends if this object is destroyed.
		while(seconds > 0)
		{
			// Only hours and minutes are shown: 3725 seconds gives 1:02:05 and the text 01:02.
			System.TimeSpan ts = new System.TimeSpan(0,0,seconds);
			int hours = ts.Hours;
			int minutes = ts.Minutes;
			countDownText.text = hours.ToString("D2") + ":" + minutes.ToString("D2");
			countDownTailText.text = "后免费";
			// WaitForSeconds uses scaled time, so a changed Time.timeScale changes the countdown
			// speed.
			yield return new WaitForSeconds(1);  //这里表示1秒
			--seconds;

		}

		// At zero the texts are blanked and the chest becomes free.
		countDownText.text = string.Empty;
		countDownTailText.text = string.Empty;
		//免费
		FreeAChest(chestType);
	}
	/// <summary>剩余时间为0以后的刷新</summary> 
	void FreeAChest(Config.ChestType chestType){
		// Enables the single buy button, replaces the price with the free label and sets the flag
		// read by the buy and refresh methods; types other than bronze and silver are ignored.
		if(chestType == Config.ChestType.BRONZE){
			bronzeButton.interactable = true;
			bronzePriceText.text = "免费";
			m_isBronzeChestFree = true;
		}else if(chestType == Config.ChestType.SILVER){
			silverButton.interactable = true;
			silverPriceText.text = "免费";
			m_isSilverChestFree = true;
		}
	}
	//网络处理成功在这里处理 重设免费箱子倒计时
	public void ResetFreeChest(string sBronzeTime,string sSilverTime,string sNowTime)
	{ 
		//获取当前服务器的时间与上次免费箱子的时间
		System.DateTime dtNowTime = System.Convert.ToDateTime(sNowTime);
		// Convert.ToDateTime parses with the current culture and throws FormatException on an
		// unreadable string, ending this method before any countdown starts.
		System.DateTime dtBronzTime = System.Convert.ToDateTime(sBronzeTime);
		System.DateTime dtSilverTime = System.Convert.ToDateTime(sSilverTime);
		// Next free time is the last free opening plus the per-chest hour interval from Config;
		// last bronze at 10:00 with 4 hours gives 14:00.
		System.DateTime dtBronze_nextBoxTime = dtBronzTime.AddHours(Config.bronzeChestFreeHour);
		System.DateTime dtSilver_nextBoxTime = dtSilverTime.AddHours(Config.silverChestFreeHour);

		//计算剩余时间
		if(System.DateTime.Compare(dtNowTime,dtBronze_nextBoxTime) < 0){
			// Still before the next free time: count down the difference from Common.DiffTime.
			// Otherwise, exact equality included, the chest is free at once.
			int seconds = Common.DiffTime(dtBronze_nextBoxTime,dtNowTime);
			StartCoroutine(CountDownFreeChest(seconds,bronzeCountDown,bronzeCountDownTail,Config.ChestType.BRONZE)); 
		}else{
			//免费
			FreeAChest(Config.ChestType.BRONZE);
		}


		// Silver is handled separately, so one chest can be counting down while the other is
		// already free.
		if(System.DateTime.Compare(dtNowTime,dtSilver_nextBoxTime) < 0){
			int seconds = Common.DiffTime(dtSilver_nextBoxTime,dtNowTime);
			StartCoroutine(CountDownFreeChest(seconds,silverCountDown,silverCountDownTail,Config.ChestType.SILVER)); 
		}else{
			//免费
			FreeAChest(Config.ChestType.SILVER);
		}

	}

	//单抽铜宝箱
	public void BuyChestBronzeV1()
	{
		// The check mirrors the price rule in RefreshAllBuyChestButton, letting a free bronze
		// chest through at any coin count. The real price is still passed on, and BuyingChest
		// decides from the free flag whether to charge it.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.bronzeChestPrice;
		Config.ChestType cType = Config.ChestType.BRONZE;

		if( ( chestPrice > playerCoin) && !m_isBronzeChestFree)//如果抽取的箱子不是免费的，并且金币不足，则不能购买
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,1);
	}
	//抽10个铜宝箱
	public void BuyChestBronzeV10()
	{
		// Ten-chest buys have no free exemption; times 10 makes BuyingChest draw ten chests and
		// run the tenth-draw guarantee.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.bronzeChest10Price;
		Config.ChestType cType = Config.ChestType.BRONZE;

		if( chestPrice > playerCoin)
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,10);
	}
	//单抽银宝箱
	public void BuyChestSilverV1()
	{
		// Same as the bronze single buy, using the silver price and free flag.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.silverChestPrice;
		Config.ChestType cType = Config.ChestType.SILVER;

		if( ( chestPrice > playerCoin) && !m_isSilverChestFree)//如果抽取的箱子不是免费的，并且金币不足，则不能购买
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,1);
	}
	//抽10个银宝箱
	public void BuyChestSilverV10()
	{
		// Silver ten-chest: coin check only.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.silverChest10Price;
		Config.ChestType cType = Config.ChestType.SILVER;

		if( chestPrice > playerCoin)
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,10);
	}
	//单抽金宝箱
	public void BuyChestGoldV1()
	{
		// Gold and gem have no free flag, so their buy methods only compare price with coins.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.goldChestPrice;
		Config.ChestType cType = Config.ChestType.GOLD;

		if( chestPrice > playerCoin)
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,1);
	}
	//抽10个金宝箱
	public void BuyChestGoldV10()
	{
		// Ten gold chests; the tenth draw may be replaced by the gold equipment guarantee.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.goldChest10Price;
		Config.ChestType cType = Config.ChestType.GOLD;

		if( chestPrice > playerCoin)
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,10);
	}
	//单抽宝石箱
	public void BuyChestGemV1()
	{
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.gemChestPrice;
		Config.ChestType cType = Config.ChestType.GEM;

		if( chestPrice > playerCoin)
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,1);
	}
	//抽10个宝石箱
	public void BuyChestGemV10()
	{
		// Ten gem chests; the tenth draw may be replaced by the gem equipment guarantee.
		int playerCoin = PlayerData.instance.coins;
		int chestPrice = Config.instance.gemChest10Price;
		Config.ChestType cType = Config.ChestType.GEM;

		if( chestPrice > playerCoin)
		{
			return;
		}
		ChangeToOpenningPanel(cType,chestPrice,10);

	}

	/// <summary>
	/// Shows the closed chest and arms its button with this type, price and count; nothing is
	/// charged or drawn until the tap.
	/// </summary>
	void ChangeToOpenningPanel(Config.ChestType cType,int price,int times){
		//当前界面只要开箱，就不显示总的界面了，只显示开箱的界面
		limitationPanel.SetActive(false);
		chestListPanel.SetActive(false);
		openingChestPanel.SetActive(true);
		openedChestPanel.SetActive(false);
		ChangeOpenningChestIcon(cType);
		// Puts both light animators back in their idle state before the next opening.
		chestLight1.SetTrigger("Empty");
		chestLight2.SetTrigger("Empty");
		openningChestButton.onClick.RemoveAllListeners();
		// The lambda captures cType, price and times, so a later tap uses the values from this
		// call even if Config prices change meanwhile.
		openningChestButton.onClick.AddListener(()=>{
			openningChestButton.onClick.RemoveAllListeners();  //只开一次，开箱动画期间再点不会再买
			BuyChest(cType,price,times);
		});

	}

	/// <summary>
	/// Shows a closed chest; any type other than bronze, silver or gold falls through to the gem
	/// look.
	/// </summary>
	void ChangeOpenningChestIcon(Config.ChestType chestType){
		if(chestType == Config.ChestType.BRONZE){
			chestAnimator.SetTrigger("EmptyBronze");
		}
		else if(chestType == Config.ChestType.SILVER){
			chestAnimator.SetTrigger("EmptySilver");
		}
		else if(chestType == Config.ChestType.GOLD){
			chestAnimator.SetTrigger("EmptyGold");
		}
		else{
			chestAnimator.SetTrigger("EmptyGem");
		}
	}


	//点击开箱按钮
	void BuyChest(Config.ChestType chestType,int price,int buyTimes = 1)
	{
		// Runs as a coroutine so the one-second animation wait comes before any reward or charge.
		StartCoroutine(BuyingChest(chestType,price,buyTimes));
	}



	/// <summary>
	/// Order: animation, then per draw a roll and delivery, then one charge or free-chest update,
	/// one save, and finally the result panel. Rewards are delivered before coins are deducted.
	/// </summary>
	IEnumerator BuyingChest(Config.ChestType chestType,int price,int buyTimes){
		//开箱动画
		string animTrigger = "OpenBronze";
		// The trigger starts as bronze, so a type not listed here keeps the bronze animation.
		if(chestType == Config.ChestType.SILVER){
			animTrigger = "OpenSilver";
		}
		else if(chestType == Config.ChestType.GOLD){
			animTrigger =  "OpenGold";
		}
		else if(chestType == Config.ChestType.GEM){
			animTrigger =  "OpenGem";
		}
		chestAnimator.SetTrigger(animTrigger);

		chestLight1.SetTrigger("OpenChestLight");
		chestLight2.SetTrigger("OpenChestLight");
		// Waits one second after the triggers so the opening animation plays before results
		// appear.
		yield return new WaitForSeconds(1);
		//开箱动画完成后，本地扣除金币，放置战利品，打开战利表列表

		ChangeOpenningChestIcon(chestType);



		//执行开宝箱逻辑
		Config.ChestTrophy chestTrophy = Config.ChestTrophy.None;
		int trophyID = 0;
		int trophyCount = 0;
		bool isTrans2Money = false;

		// trophyList keeps one "type#id#count" string per draw for display; equipmentList and
		// treasureList hold IDs drawn so far for the guarantee check.
		List<string> trophyList = new List<string>();
		List<int> equipmentList = new List<int>();
		List<int> treasureList = new List<int>();
		for (int i = 0; i < buyTimes; ++i)//购买多个宝箱
		{
			chestTrophy = Config.ChestTrophy.None;

			//处理保底机制
			if(i == 9){
				// Tenth draw only (i == 9), so only ten-chest buys reach the guarantee; if it
				// returns None the draw falls back to a normal roll.
				chestTrophy = ChestAssurance(chestType,equipmentList,treasureList,out trophyID,out trophyCount);
			}
			//处理正常开箱情况
			if (chestTrophy == Config.ChestTrophy.None) {
				chestTrophy = OpenOneChest(chestType, out trophyID, out trophyCount);
			}

			//记录下物品的保底情况
			if(chestTrophy == Config.ChestTrophy.EQUIPMENT){
				equipmentList.Add(trophyID);
			}
			else if(chestTrophy == Config.ChestTrophy.TREASURE){
				treasureList.Add(trophyID);
			}

			// Equipment with ID 12 and count 1 becomes its enum number, then #12#1;
			// OpenShowTrophyCurtain splits on # to rebuild it.
			string strTrophy = (int)chestTrophy + "#" + trophyID + "#" + trophyCount;
			trophyList.Add(strTrophy);




			//发放战利品
			isTrans2Money = DeliverTrophy(chestTrophy, trophyID, trophyCount);

			//如果背包ITEM满了，转换成金钱发放
			if(isTrans2Money){
				// A full inventory rewrites the displayed entry to MONEY#1#1, matching the single
				// money unit DeliverTrophy added.
				chestTrophy = Config.ChestTrophy.MONEY;
				trophyID = 1;
				trophyCount = 1;
				trophyList[trophyList.Count - 1] = (int)chestTrophy + "#" + trophyID + "#" + trophyCount;
			}
		}
		//战利品放置在背包里

		//针对免费道具的处理
		if(chestType == Config.ChestType.BRONZE && m_isBronzeChestFree == true && buyTimes == 1 && price > 0){
			// Free single bronze: the flag is cleared and the server told, with no coins taken and
			// no purchase counted. A price of 0, as from the Open_Free entry points, fails every
			// branch, so those openings neither charge nor count.
			m_isBronzeChestFree = false;  //把免费修改成false

			//发送免费铜宝箱的网络协议
			HttpHandler httpHandler = new HttpHandler (HttpHandler.RequestType.UPDATE_FREE_BRONZE_CHEST);  
			httpHandler.Send (null);
		}else if(chestType == Config.ChestType.SILVER && m_isSilverChestFree == true && buyTimes == 1 && price>0){
			m_isSilverChestFree = false;  //把免费修改成false

			//发送免费银宝箱的网络协议
			HttpHandler httpHandler = new HttpHandler (HttpHandler.RequestType.UPDATE_FREE_SILVER_CHEST);  
			httpHandler.Send (null);
		}else if(price>0){
			//扣除金币
			PlayerData.instance.CoinDown(price);
			//记录开箱次数
			PlayerData.instance.RecordBuyChest(buyTimes);
		}
		//统一保存物品背包数据
		PlayerData.instance.Save();

		//跳转到展示页面
		OpenShowTrophyCurtain(chestType,trophyList);

	}

	//开箱展示，显示获得的物品
	void OpenShowTrophyCurtain(Config.ChestType chestType,List<string> trophyList)
	{

		//关闭大部分无用的面板，显示开箱展示的界面
		limitationPanel.SetActive(false);
		// Only the opened panel stays visible; the confirm button then decides between returning
		// to the list and closing.
		chestListPanel.SetActive(false);
		openingChestPanel.SetActive(false);
		openedChestPanel.SetActive(true);
		//根据购买数量设置再开一次或再开十次
		if(trophyList.Count < 10){
			int price = 99999;
			if(chestType == Config.ChestType.BRONZE){
				price = Config.instance.bronzeChestPrice;
			}
			else if(chestType == Config.ChestType.SILVER){
				price = Config.instance.silverChestPrice;
			}
			else if(chestType == Config.ChestType.GOLD)
			{
				price = Config.instance.goldChestPrice;
			}
			else{
				price = Config.instance.gemChestPrice;
			}

			//设定购买按钮是否可购买
			if(price > PlayerData.instance.coins || PlayerData.instance.buyChestCountToday >= Config.chestLimitationOneDay){
				buyOneMoreButton.interactable = false;
			}else{ 
				buyOneMoreButton.interactable = true;
			}
			//设置购买按钮的文本
			buyOneMoreText.text = "再开一次";
			//设置购买按钮响应事件
			buyOneMoreButton.onClick.RemoveAllListeners();
			// Goes back to the opening panel with the same chest type and the price computed here.
			buyOneMoreButton.onClick.AddListener(()=>{
				ChangeToOpenningPanel(chestType,price,1);
			});
		}else{
			int price = 99999;
			if(chestType == Config.ChestType.BRONZE){
				price = Config.instance.bronzeChest10Price;
			}
			else if(chestType == Config.ChestType.SILVER){
				price = Config.instance.silverChest10Price;
			}
			else if(chestType == Config.ChestType.GOLD)
			{
				price = Config.instance.goldChest10Price;
			}
			else{
				price = Config.instance.gemChest10Price;
			}

			//设定购买按钮是否可购买
			if(price > PlayerData.instance.coins || PlayerData.instance.buyChestCountToday+10 > Config.chestLimitationOneDay){
				buyOneMoreButton.interactable = false;
			}else{ 
				buyOneMoreButton.interactable = true;
			}
			//设置购买按钮的文本
			buyOneMoreText.text = "再开十次";
			//设置购买按钮响应事件
			buyOneMoreButton.onClick.RemoveAllListeners();
			buyOneMoreButton.onClick.AddListener(()=>{
				ChangeToOpenningPanel(chestType,price,10);
			});

		}


		//统一显示获得的物品信息
		UnityEngine.Object[] icons_biscuit = Resources.LoadAll("UI/Icon/Biscuit", typeof(Sprite));
		// All three icon folders are loaded on each display; entries are matched by sprite name
		// below.
		UnityEngine.Object[] icons_equipment = Resources.LoadAll("UI/Icon/Equipment", typeof(Sprite));
		UnityEngine.Object[] icons_treasure = Resources.LoadAll("UI/Icon/Treasure", typeof(Sprite));

		//清理上一次抽奖进行奖品展示的对象
		foreach (Transform child in openedItemsContent) {
			GameObject.Destroy (child.gameObject);
		}
		//实例化奖品展示对象
		foreach(string strTrophy in trophyList)
		{
			// Each string is "type#id#count"; int.Parse throws on a malformed field.
			string[] infos = strTrophy.Split ('#');
			Config.ChestTrophy ctType = (Config.ChestTrophy)int.Parse(infos[0]);
			int trophyID = int.Parse(infos[1]);
			int trophyCount = int.Parse(infos[2]);

			//实例化一个格子
			chestItemCell itemCell = Instantiate (itemCellPrefab);
			// worldPositionStays false keeps the prefab's local layout inside the content.
			itemCell.transform.SetParent (openedItemsContent,false);

			//需要查表获取图标和名称,Quanlity
			Sprite spriteTrophy = null;
			// isSmall4Sprite is set only for crystals and quanlity only for equipment and
			// treasure; both go to FillCell.
			bool isSmall4Sprite = false;
			int quanlity = 0;
			if(ctType == Config.ChestTrophy.BISCUIT ){  //是卡片的话
				Biscuit.BiscuitType biscuitType = (Biscuit.BiscuitType)trophyID;
				Biscuit biscuit = Biscuit.GetBiscuitByType(biscuitType);
				// Keeps the last sprite whose name matches; with no match the icon stays null.
				foreach (Sprite s in icons_biscuit) {
					if (s.name == biscuit.GetSpriteName ()) {
						spriteTrophy = s;
						
					}
				}
			}else if(ctType == Config.ChestTrophy.COIN ){  //是金币
				spriteTrophy = coinSprite;
			}else if(ctType == Config.ChestTrophy.MONEY){
				spriteTrophy = moneySprite;
			}else if(ctType == Config.ChestTrophy.CRYSTAL ){  //是水晶
				// Small and middle IDs from Config pick their sprites; any other crystal ID gets
				// the large one.
				if(trophyID == Config.crystalSmallID)
					spriteTrophy = crystalSmallSprite;
				else if(trophyID == Config.crystalMiddleID)
					spriteTrophy = crystalMiddleSprite;
				else
					spriteTrophy = crystalLargeSprite;
				isSmall4Sprite = true;

			}else if(ctType == Config.ChestTrophy.EQUIPMENT ){  //是装备
				Equipment equip = Equipment.GetEquipment(trophyID);

				foreach (Sprite s in icons_equipment) {
					if (s.name == equip.GetSpriteName ()) {
						spriteTrophy = s;
					}
				}
				// Cell quality comes from the equipment record, not from the Config quality map.
				quanlity = equip.quanlity;

			}else if(ctType == Config.ChestTrophy.TREASURE ){  //是宝物
				Treasure treasure = Treasure.GetTreasure(trophyID);
				foreach (Sprite s in icons_treasure) {
					if (s.name == treasure.GetSpriteName ()) {
						spriteTrophy = s;
					}
				}
				quanlity = treasure.quanlity;
			}

			//量化周围颜色并显示
			itemCell.FillCell (spriteTrophy,trophyCount,isSmall4Sprite,quanlity);

		}

	}

	//开出物品之后的按钮，不再开出物品了
	public void CloseOpenedChestPanel()
	{
		Open();  //这个Open进去会重新初始化，打开箱子选择界面
	}

	//处理保底机制：如果已获得过同等级的物品，则不进行保底
	Config.ChestTrophy ChestAssurance(Config.ChestType chestType,List<int> equipmentList,List<int> treasureList,out int trophyID,out int trophyCount){
		// Outs are zeroed because every path must assign them; on None the caller overwrites them
		// with a normal roll.
		trophyID = 0;
		trophyCount = 0;
		//铜宝箱
		if(chestType == Config.ChestType.BRONZE){
			// Bronze guarantees a treasure of quality 2 unless an earlier treasure in this
			// purchase already has it: nine draws without one make the tenth a random quality-2
			// treasure.
			int quanlity = 2;
			//判断是否获得过同等级宝物
			foreach(int treasureGroupid in treasureList){
				Treasure t = Treasure.GetTreasure(treasureGroupid);
				int q = t.quanlity;
				if(q == quanlity){  //如果获得过，就不存在保底情况
					return Config.ChestTrophy.None;
				}
			}
			//组装需要获得的物品清单
			List<int> trophyIDList = new List<int>(); 
			// Candidates are the keys of Config's treasure map, each quality read from its
			// Treasure record.
			foreach(int treasureGroupid in Config.instance.treasureGroupid2quanlity.Keys){
				Treasure t = Treasure.GetTreasure(treasureGroupid);
				int q = t.quanlity;
				if(q == quanlity){
					trophyIDList.Add(treasureGroupid);
				}
			}
			// No candidate of that quality means no guarantee, and the tenth draw rolls normally.
			if(trophyIDList.Count <= 0){//没有任何可以放入保底机制的物品
				return Config.ChestTrophy.None;

			}

			//随机一个宝物，返回给开箱那边，设置保底逻辑成功标志
			int randomIndex = UnityEngine.Random.Range(0,trophyIDList.Count);
			// Integer Random.Range excludes the upper bound, so the index stays inside
			// trophyIDList.
			trophyID = trophyIDList[randomIndex];
			trophyCount = 1;
			return Config.ChestTrophy.TREASURE;
		//银宝箱
		}else if(chestType == Config.ChestType.SILVER){
			// Silver follows the same steps with treasure quality 3.
			int quanlity = 3;
			//判断是否获得过同等级宝物
			foreach(int treasureGroupid in treasureList){
				Treasure t = Treasure.GetTreasure(treasureGroupid);
				int q = t.quanlity;
				if(q == quanlity){  //如果获得过，就不存在保底情况
					return Config.ChestTrophy.None;
				}
			}
			//组装需要获得的物品清单
			List<int> trophyIDList = new List<int>(); 
			foreach(int treasureGroupid in Config.instance.treasureGroupid2quanlity.Keys){
				Treasure t = Treasure.GetTreasure(treasureGroupid);
				int q = t.quanlity;
				if(q == quanlity){
					trophyIDList.Add(treasureGroupid);
				}
			}
			if(trophyIDList.Count <= 0){//没有任何可以放入保底机制的物品
				return Config.ChestTrophy.None;
			}

			//随机一个宝物，返回给开箱那边，设置保底逻辑成功标志
			int randomIndex = UnityEngine.Random.Range(0,trophyIDList.Count);
			trophyID = trophyIDList[randomIndex];
			trophyCount = 1;
			return Config.ChestTrophy.TREASURE;
		//金宝箱
		}else if(chestType == Config.ChestType.GOLD){
			// Gold guarantees equipment of quality 2, checked against equipment drawn earlier in
			// this purchase and picked from Config's equipment map keys.
			int quanlity = 2;
			//判断是否获得过同等级装备
			foreach(int equipmentGroupid in equipmentList){
				Equipment t = Equipment.GetEquipment(equipmentGroupid);
				int q = t.quanlity;
				if(q == quanlity){  //如果获得过，就不存在保底情况
					return Config.ChestTrophy.None;
				}
			}
			//组装需要获得的物品清单
			List<int> trophyIDList = new List<int>(); 
			foreach(int equipmentGroupid in Config.instance.equipmentGroupid2quanlity.Keys){
				Equipment t = Equipment.GetEquipment(equipmentGroupid);
				int q = t.quanlity;
				if(q == quanlity){
					trophyIDList.Add(equipmentGroupid);
				}
			}
			if(trophyIDList.Count <= 0){//没有任何可以放入保底机制的物品
				return Config.ChestTrophy.None;
			}

			//随机一个装备，返回给开箱那边，设置保底逻辑成功标志
			int randomIndex = UnityEngine.Random.Range(0,trophyIDList.Count);
			trophyID = trophyIDList[randomIndex];
			trophyCount = 1;
			return Config.ChestTrophy.EQUIPMENT;
		//宝石箱
		}else if(chestType == Config.ChestType.GEM){
			// Gem follows the gold steps with equipment quality 3.
			int quanlity = 3;
			//判断是否获得过同等级装备
			foreach(int equipmentGroupid in equipmentList){
				Equipment t = Equipment.GetEquipment(equipmentGroupid);
				int q = t.quanlity;
				if(q == quanlity){  //如果获得过，就不存在保底情况
					return Config.ChestTrophy.None;
				}
			}
			//组装需要获得的物品清单
			List<int> trophyIDList = new List<int>(); 
			foreach(int equipmentGroupid in Config.instance.equipmentGroupid2quanlity.Keys){
				Equipment t = Equipment.GetEquipment(equipmentGroupid);
				int q = t.quanlity;
				if(q == quanlity){
					trophyIDList.Add(equipmentGroupid);
				}
			}
			if(trophyIDList.Count <= 0){//没有任何可以放入保底机制的物品
				return Config.ChestTrophy.None;
			}

			//随机一个装备，返回给开箱那边，设置保底逻辑成功标志
			int randomIndex = UnityEngine.Random.Range(0,trophyIDList.Count);
			trophyID = trophyIDList[randomIndex];
			trophyCount = 1;
			return Config.ChestTrophy.EQUIPMENT;
		}
		//如果是其他范围的箱子，不进行这个保底机制
		return Config.ChestTrophy.None;
	}



	//发放战利品，成功返回false，背包满了就返回true
	bool DeliverTrophy(Config.ChestTrophy chestTrophy, int trophyID, int trophyCount)
	{
		// Returns true only when equipment or treasure could not be added, in which case one money
		// unit is given instead. Biscuits add one each; coins and crystals add trophyCount.
		bool isTrans2Money = false;

		if(chestTrophy == Config.ChestTrophy.BISCUIT){ //是卡片的话
			Biscuit.BiscuitType biscuitType = (Biscuit.BiscuitType)trophyID;
			PlayerData.instance.AddBiscuit(biscuitType,1);
		}else if(chestTrophy == Config.ChestTrophy.COIN){  //是金币的话
			PlayerData.instance.CoinUP(trophyCount);
		}else if(chestTrophy == Config.ChestTrophy.CRYSTAL){  //是水晶的话
			int type = trophyID;
			PlayerData.instance.CrystalUp(type,trophyCount);
		}else if(chestTrophy == Config.ChestTrophy.EQUIPMENT){  //是装备的话
			bool ret = PlayerData.instance.AddEquipment(trophyID);
			if(!ret){
				PlayerData.instance.MoneyUP(1); 
				isTrans2Money = true;  //道具满了转换成虫虫粑，这个变量告诉上次函数展示变回虫虫粑
			}
		}else if(chestTrophy == Config.ChestTrophy.TREASURE){  //是宝物的话
			bool ret = PlayerData.instance.AddTreasure(trophyID);
			if(!ret){
				PlayerData.instance.MoneyUP(1); 
				isTrans2Money = true;  //道具满了转换成虫虫粑，这个变量告诉上次函数展示变回虫虫粑
			}
		}


		return isTrans2Money;
	}

	//正常开箱逻辑
	Config.ChestTrophy OpenOneChest(Config.ChestType ctype, out int keyID, out int count)
	{
		// Outs start at 0; each hit overwrites them, but the final pick after all rolls decides
		// the result.
		keyID = 0;
		count = 0;
		int threshold4chest = 10000;


		// Parallel lists: index k of trophyKeyList holds the ID and index k of chestTypeList its
		// category.
		List<int> trophyKeyList = new List<int>();

		List<Config.ChestTrophy> chestTypeList = new List<Config.ChestTrophy>();

		//是否抽到装备
		if(Config.instance.chest4equipment.ContainsKey(ctype)){
			foreach (int equipmentID in Config.instance.chest4equipment[ctype].Keys) {
				// Each configured item for this chest type gets its own roll in 0..999, so several
				// items can hit in one opening.
				threshold4chest = UnityEngine.Random.Range (0, 1000);
				int threshold = Config.instance.chest4equipment[ctype][equipmentID];
				// The Config value is a chance out of 1000: threshold 50 hits on rolls 0 to 49, a
				// 5% chance; 0 never hits and 1000 or more always does.
				if (threshold4chest < threshold) {  //判定成功获得
					keyID = equipmentID;
					count = 1;
					trophyKeyList.Add(equipmentID);
					chestTypeList.Add(Config.ChestTrophy.EQUIPMENT);
				} 
			}
		}

		//是否抽到宝物
		if(Config.instance.chest4treasure.ContainsKey(ctype)){
			foreach (int treasureID in Config.instance.chest4treasure[ctype].Keys) {
				threshold4chest = UnityEngine.Random.Range (0, 1000);
				int threshold = Config.instance.chest4treasure[ctype][treasureID];
				if (threshold4chest < threshold) {  //判定成功获得
					keyID = treasureID;
					count = 1;
					trophyKeyList.Add(treasureID);
					chestTypeList.Add(Config.ChestTrophy.TREASURE);
				} 
			}
		}

		//是否抽到饼干卡片
		if(Config.instance.chest4biscuit.ContainsKey(ctype)){
			// Biscuit keys are enum values, stored as ints in the shared ID list.
			foreach (Biscuit.BiscuitType biscuitID in Config.instance.chest4biscuit[ctype].Keys) {
				threshold4chest = UnityEngine.Random.Range (0, 1000);
				int threshold = Config.instance.chest4biscuit[ctype][biscuitID];
				if (threshold4chest < threshold) { //判定成功获得
					keyID = (int)biscuitID;
					count = 1;
					trophyKeyList.Add((int)biscuitID);
					chestTypeList.Add(Config.ChestTrophy.BISCUIT);
				} 
			}
		}

		//是否中水晶
		if(Config.instance.chest4crystal.ContainsKey(ctype)){
			foreach (int crystalID in Config.instance.chest4crystal[ctype].Keys) {
				threshold4chest = UnityEngine.Random.Range (0, 1000);
				int threshold = Config.instance.chest4crystal[ctype][crystalID];
				if (threshold4chest < threshold) { //判定成功获得
					keyID = crystalID;
					count = 1;
					trophyKeyList.Add(crystalID);
					chestTypeList.Add(Config.ChestTrophy.CRYSTAL);
				} 
			}
		}

		// One hit is picked uniformly whatever the individual chances: with one equipment hit and
		// two crystal hits, a crystal comes out two times in three.
		if(chestTypeList.Count>0)
		{ //如果单次开箱获得多种物品，随机选取其中一个

			threshold4chest = UnityEngine.Random.Range(0,chestTypeList.Count);
			keyID = trophyKeyList[threshold4chest];
			count = 1;

			return chestTypeList[threshold4chest];
		}


		//是不是没抽到任何东西，那么发放随机数量的金币
		if(ctype == Config.ChestType.BRONZE){
			// No hit gives coins; integer ranges exclude the top, so bronze gives 1 to 10, silver
			// 11 to 100, and gold or any other type 101 to 500.
			threshold4chest = UnityEngine.Random.Range(1,11);
		}
		else if(ctype == Config.ChestType.SILVER){
			threshold4chest = UnityEngine.Random.Range(11,101);
		}else if(ctype == Config.ChestType.GOLD){
			threshold4chest = UnityEngine.Random.Range(101,501);
		}else{
			threshold4chest = UnityEngine.Random.Range(101,501);
		}
		keyID = 0;
		count = threshold4chest;
		return Config.ChestTrophy.COIN;

	}

	//外部调用接口，用于关闭这个面板
	public void Close()
	{
		// Restores the shop view if one was passed to Open_FromShopView, then destroys this view's
		// GameObject, which also stops its coroutines.
		if(m_shopViewObj != null){
			m_shopViewObj.SetActive(true);
		}
		Destroy( gameObject );
	}
}
