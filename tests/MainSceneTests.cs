/*
 * Drives the main scene through Play's typed commands (click, drag, key, wait, call) and reads the
 * game objects, PrefData and Host's prefs and log after each step. Each test starts a fresh scene
 * with Play.Scene, so objects found early stay valid for later steps. Screen points name buttons,
 * and waits let timed animations and delayed GUI refreshes finish before a check. Flags set on
 * Play.data take effect only after the next refresh.
 */
using UnityEngine;
using Xunit;

// The main page's jobs, played in the example's "main" scene. The day-mission box opens at
// start: its Exit (630 173) closes it.
public class MainSceneTests
{
	[Fact]
	public void BackKeyOpensTheExitDialogPlayHidesItAndExitQuits()
	{
		// Escape is sent after the day box is shut, so the dialog it opens is the exit one, seen
		// through its child being active.
		Play.Scene("main", "click 630 173", "key Escape");
		ExitGameScript _exit = Play.Find<ExitGameScript>("ExitGame");
		Assert.True(_exit.child.gameObject.active);
		// The carousel's Next (900 320) is pressed under the open dialog, and the list must stay
		// on hero 0.
		Play.Do("click 900 320");
		Assert.Equal(0, Play.Find<ActorListScript>("ActorList").index);
		// 630 267 is the dialog's Play: one second later isShow is still true and by 1.6 s the
		// child is inactive, so the hide runs over time.
		Play.Do("click 630 267", "wait 1");
		Assert.True(_exit.isShow);
		Play.Do("wait 0.6");
		Assert.False(_exit.child.gameObject.active);
		// In the reopened dialog 330 267 is Exit, which sets Host.quit.
		Play.Do("key Escape", "click 330 267");
		Assert.True(Host.quit);
	}

	[Fact]
	public void CarouselBuildsHeroesOnDemandShowsOffAndSwapsToThePeopleModel()
	{
		Play.Scene("main", "click 630 173");
		ActorListScript _list = Play.Find<ActorListScript>("ActorList");
		DocBarScript _docs = Play.Find<DocBarScript>("DocBar");
		// The showoff model of hero 2 is only built once the carousel reaches that hero.
		Assert.Null(Play.Find("Actor_002_XiongMao_Showoff"));
		// One Next step moves the list 2.5 units left (index 1 gives x -2.5), moves the doc bar's
		// flag onto doc 1 and shows Prev.
		Play.Do("click 900 320", "wait 1");
		Assert.Equal(1, _list.index);
		Assert.Equal(-2.5f, _list.transform.position.x);
		Assert.Equal(_docs.docs[1].localPosition.x, _docs.flag.localPosition.x);
		Assert.True(_list.btnPrev.gameObject.active);
		// After 5 s on the hero its Showoff model exists and is playing.
		Play.Do("wait 5");
		ActorAnimationScript _hero = Play.Find<ActorAnimationScript>("Actor_002_XiongMao_Showoff");
		Assert.True(_hero.IsShowoffing());
		// ExChangeActor hides the showoff model behind a People model, and 6.5 s later the People
		// model is destroyed and the showoff one returns.
		Play.Do("call ActorList ExChangeActor");
		Assert.NotNull(Play.Find("Actor_002_XiongMao_People"));
		Assert.False(_hero.gameObject.active);
		Play.Do("wait 6.5");
		Assert.Null(Play.Find("Actor_002_XiongMao_People"));
		Assert.True(_hero.gameObject.active);
		// Prev (70 320) returns to index 0 at x 0 and hides itself again.
		Play.Do("click 70 320", "wait 1");
		Assert.Equal(0, _list.index);
		Assert.Equal(0f, _list.transform.position.x);
		Assert.Equal(_docs.docs[0].localPosition.x, _docs.flag.localPosition.x);
		Assert.False(_list.btnPrev.gameObject.active);
	}

	// A locked hero offers free play once the player holds tickets (item 10); SetInfor 4 is KaiTe's id.
	[Fact]
	public void InfoBoxShowsOwnedAndLockedHeroesWithStarsPriceSkillAndFreePlay()
	{
		Play.Scene("main", "click 630 173");
		ActorInforBox _info = Play.Find<ActorInforBox>("ActorInforBox");
		// Hero 0 (owned) shows its first star full and the next empty, a coin price of 5000 and no
		// lock.
		Assert.Equal("star_full", _info.starTexture[0].texture.name);
		Assert.Equal("star_empty", _info.starTexture[1].texture.name);
		Assert.Equal("icon_coin", _info.textureOfBtnBuy.texture.name);
		Assert.Equal(5000, _info.numOfBtnBuy.value);
		Assert.False(_info.lockIcon.gameObject.active);
		// Hero 2 is locked: stars up to index 2 are full, the price is 12 in dollars, the skill
		// line reads one free revive, and the free-play box stays hidden with no tickets.
		Play.Do("click 900 320", "wait 1");
		Assert.Equal("Actor_002_XiongMao", _info._texture.texture.name);
		Assert.Equal("star_full", _info.starTexture[2].texture.name);
		Assert.Equal("star_empty", _info.starTexture[3].texture.name);
		Assert.Equal("icon_dollar", _info.textureOfBtnBuy.texture.name);
		Assert.Equal(12, _info.numOfBtnBuy.value);
		Assert.Equal("\n免费复活1次", _info._levelText.text);
		Assert.True(_info.lockIcon.gameObject.active);
		Assert.False(_info.freePlayBox.gameObject.active);
		// With two tickets held, selecting KaiTe shows the free-play box with a count of 2 and its
		// free-transform skill line.
		Play.data.AddItem(10, 2);
		Play.Do("call ActorInforBox SetInfor 4", "wait 0.1");
		Assert.Equal("Actor_004_KaiTe", _info._texture.texture.name);
		Assert.Equal("\n免费变身1次", _info._levelText.text);
		Assert.True(_info.freePlayBox.gameObject.active);
		Assert.Equal(2, _info.freePlay.count);
	}

	[Fact]
	public void CoinBarShowsCoinsGoldAndCappedBestAndHidesTheBest()
	{
		// Gift code 13097798 pays 1000 coins, which is the coin text checked below.
		Play.Scene("main", "click 630 173", "call ScrollCamera Complete 13097798");
		Play.data.gold = 7;
		// A best of 1234567 has seven digits and is shown capped at 999999.
		Play.data.best = 1234567;
		Play.Do("wait 0.1");
		CoinGoldBar _bar = Play.Find<CoinGoldBar>("CoinGoldBar");
		Assert.Equal("1000", _bar.coin.guiText.text);
		Assert.Equal("7", _bar.gold.guiText.text);
		Assert.Equal("999999", _bar.score.guiText.text);
		// Hide turns off both the best bar and the score, and Show brings the score back reading
		// the new best of 5.
		Play.data.best = 5;
		Play.Do("call CoinGoldBar Hide", "wait 0.1");
		Assert.False(_bar.bestScorebar.gameObject.active);
		Assert.False(_bar.score.gameObject.active);
		Play.Do("call CoinGoldBar Show", "wait 0.1");
		Assert.True(_bar.score.gameObject.active);
		Assert.Equal("5", _bar.score.guiText.text);
	}

	// Today's gift is entry day - 1 of the game's own list: "type,count" entries '>' apart.
	[Fact]
	public void DayMissionBoxOpensWithTodaysGiftAndQuestionAndTheDrawGrantsAndSaves()
	{
		Play.Scene("main");
		DayMissionBox _day = Play.Find<DayMissionBox>("DayMission");
		// On day 3, for example, entry 2 of the list is used, so an entry "2,5" would give type 2
		// and count 5.
		string[] _gift = _day.monthGiftList.Split('>')[System.DateTime.Now.Day - 1].Split(',');
		DayGiftBox.GiftType _type = (DayGiftBox.GiftType)int.Parse(_gift[0]);
		int _count = int.Parse(_gift[1]);
		Assert.True(_day.child.gameObject.active);
		Assert.Equal(_type, _day._dayGiftBox.giftType);
		Assert.Equal(_count, _day._dayGiftBox.count);
		// GetMissionId(0) is today's question id, drawn as the texture "question" plus that id.
		int _question = Play.data.GetMissionId(0);
		Assert.Equal("question" + _question, Play.Find<GUITexture>("Question").texture.name);
		Assert.Equal(0, Play.Holds(Play.data, _type));
		// The draw runs over time: at 2 s the box shows with one half-faded gift box but nothing
		// is granted, and by 3.5 s it closes with the gift added.
		Play.Do("call DayMission PlayDropAnimation", "wait 2");
		Assert.True(_day.show);
		Assert.Contains(_day.boxs, _b => _b.color.a == 0.5f);
		Assert.Equal(0, Play.Holds(Play.data, _type));
		Play.Do("wait 1.5");
		Assert.False(_day.show);
		Assert.Equal(_count, Play.Holds(Play.data, _type));
		// A fresh PrefData loaded from the saved prefs gives the same count, so the grant was
		// written out and not only held in memory.
		PrefData _saved = new PrefData();
		_saved.Load();
		Assert.Equal(_count, Play.Holds(_saved, _type));
		Assert.Equal("0:" + _question + ",0,1;", Host.prefs["Missions"]);
	}

	// Clicks hit each page's first buy button; codes 14510632... pay 1 gold each.
	[Fact]
	public void ShopPagesBuySpendAndSaveOrOpenTheGoldShopAndGiftCodesPayOnce()
	{
		// Opening with Coin shows the page drawn with power1_2, the same page the bar's AddCoin
		// opens.
		Play.Scene("main", "click 630 173", "call Main ShowShopBoxWith Coin");
		ShopScrollView _shop = Play.Find<ShopScrollView>("ScrollCamera");
		Assert.True(Play.Drawn("power1_2"));
		// With no gold, the first buy on that page switches to the Gold page.
		Play.Do("click 693 552", "wait 0.02");
		Assert.Equal(ShopScrollView.PageIndex.Gold, _shop.pageIndex);
		Assert.True(Play.Drawn("gold3_4"));
		// The Gold page's first buy logs payment order 004, but no gold arrives because the host
		// does not answer PAID.
		Play.Do("click 693 552");
		Assert.True(Play.Logged("Payment order 004"));
		Assert.Equal(0, Play.data.gold);
		// The typed code lands in stringToEdit while GiftCodeLayer has no texture.
		Play.Do("call ScrollCamera pageIndex Gift", "type 13097798");
		Assert.Equal("13097798", _shop.stringToEdit);
		Assert.Null(Play.Find<GUITexture>("GiftCodeLayer").texture);
		// Code 13097798 pays only once. Its second use pops "code already used", 12345678 pops
		// "code wrong", and the Codes pref records the code a single time.
		Play.Do("call ScrollCamera Complete 13097798", "call ScrollCamera Complete 13097798", "call ScrollCamera Complete 12345678");
		Assert.Equal(1000, Host.prefs["Coins"]);
		Assert.Equal("13097798:1;", Host.prefs["Codes"]);
		Assert.Equal(new[] { "兑换码已使用", "兑换码错误" }, Host.objects.FindAll(_o => _o.name == "PopupMessage(Clone)").ConvertAll(_o => _o.GetComponent<ItemPopupBox>().message.text));
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), Host.objects.Find(_o => _o.name == "Message").transform.position);
		// The upgrade row at 693 565 costs 500 of the 1000 coins and saves the skill to the Skills
		// pref.
		Play.Do("call ScrollCamera pageIndex UpGrade", "click 693 565", "wait 0.02");
		Assert.True(Play.Drawn("skill1_4"));
		Assert.Equal(500, Host.prefs["Coins"]);
		Assert.Equal("0:1,1;", Host.prefs["Skills"]);
		// Five codes give 5 gold, which the first item (item 4) spends whole, so Gold is back at
		// 0.
		Play.Do("call ScrollCamera Complete 14510632", "call ScrollCamera Complete 17862650", "call ScrollCamera Complete 10068708", "call ScrollCamera Complete 17102645", "call ScrollCamera Complete 14434454");
		Play.Do("call ScrollCamera pageIndex Item", "click 693 416", "wait 0.02");
		Assert.True(Play.Drawn("item1_4"));
		Assert.Equal(0, Host.prefs["Gold"]);
		Assert.Equal("4:1;", Host.prefs["Items"]);
		// With no gold left, the next item buy switches to the Gold page.
		Play.Do("click 693 416", "wait 0.02");
		Assert.Equal(ShopScrollView.PageIndex.Gold, _shop.pageIndex);
	}

	// The main page's joins: a drag at (700/300, 320) (a held one previews from the shown hero), the bar's AddCoin (330 613) and AddGold
	// (570 613), the info box's price button (690 86) and lock (864 133), the play button (480 40).
	[Fact]
	public void DraggingTheCarouselScrollsItBothWays()
	{
		// A 400 px drag to the left moves on one hero: index 1 at x -2.5.
		Play.Scene("main", "click 630 173", "drag 700 320 300 320", "wait 1");
		ActorListScript _list = Play.Find<ActorListScript>("ActorList");
		Assert.Equal(1, _list.index);
		Assert.Equal(-2.5f, _list.transform.position.x);
		// A 100 px move right while held puts the list between -2.4 and -0.1, and releasing at 400
		// completes the scroll back to hero 0.
		Host.SetMouse(300, 320, true);
		Play.Do("wait 0.02");
		Host.SetMouse(400, 320, true);
		Play.Do("wait 0.2");
		Assert.InRange(_list.transform.position.x, -2.4f, -0.1f);
		Host.SetMouse(400, 320, false);
		Play.Do("wait 1");
		Assert.Equal(0, _list.index);
		Assert.Equal(0f, _list.transform.position.x);
	}

	[Fact]
	public void BarButtonsOpenTheirShopsAndTheBackKeyClosesTheShop()
	{
		// AddCoin (330 613) opens the shop on its Power page and lowers the carousel to y -20.
		Play.Scene("main", "click 630 173", "click 330 613");
		ShopScrollView _shop = Play.Find<ShopScrollView>("ScrollCamera");
		ActorListScript _list = Play.Find<ActorListScript>("ActorList");
		Assert.True(_shop.show);
		Assert.Equal(ShopScrollView.PageIndex.Power, _shop.pageIndex);
		Assert.Equal(-20f, _list.transform.position.y);
		// With the shop up, Next leaves the list on hero 0, and AddGold switches to the Gold page.
		Play.Do("click 900 320", "click 570 613");
		Assert.Equal(ShopScrollView.PageIndex.Gold, _shop.pageIndex);
		Assert.Equal(0, _list.index);
		// Escape closes the shop before anything else, restoring y 0 and leaving the exit dialog
		// shut.
		Play.Do("key Escape");
		Assert.False(_shop.show);
		Assert.Equal(0f, _list.transform.position.y);
		Assert.False(Play.Find<ExitGameScript>("ExitGame").isShow);
	}

	// RedFrog (level 1) levels up for 5000 coins; level 2 costs 10000. TR_Char001 (id 5) costs 10 gold.
	[Fact]
	public void InfoBoxPriceLevelsUpOrBuysTheHeroOrOpensTheShopThatIsShort()
	{
		Play.Scene("main", "click 630 173");
		// Exactly 5000 coins pay for level 2 and leave 0, after which the price shows 10000.
		Play.data.coins = 5000;
		Play.Do("click 690 86", "wait 0.1");
		Assert.Equal(2, Play.data.GetActor("Actor_001_RedFrog").level);
		Assert.Equal(0, Host.prefs["Coins"]);
		Assert.Equal(10000, Play.Find<ActorInforBox>("ActorInforBox").numOfBtnBuy.value);
		// Short of 10000 coins, the price button opens the Power page and the level stays at 2.
		Play.Do("click 690 86", "wait 0.1");
		Assert.Equal(2, Play.data.GetActor("Actor_001_RedFrog").level);
		Assert.Equal(ShopScrollView.PageIndex.Power, Play.Find<ShopScrollView>("ScrollCamera").pageIndex);
		// With no gold, the lock of hero 5 opens the Gold page and the hero stays unowned.
		Play.Do("key Escape", "call ActorInforBox SetInfor 5", "wait 0.1", "click 864 133", "wait 0.1");
		Assert.Null(Play.data.GetActor("TR_Char001"));
		Assert.Equal(ShopScrollView.PageIndex.Gold, Play.Find<ShopScrollView>("ScrollCamera").pageIndex);
		// 10 gold buys the hero at level 1, spends all the gold and hides the lock.
		Play.data.gold = 10;
		Play.Do("key Escape", "call ActorInforBox SetInfor 5", "wait 0.1", "click 864 133", "wait 0.1");
		Assert.Equal(1, Play.data.GetActor("TR_Char001").level);
		Assert.Equal(0, Host.prefs["Gold"]);
		Assert.False(Play.Find<ActorInforBox>("ActorInforBox").lockIcon.gameObject.active);
	}

	[Fact]
	public void PlayWithAnOwnedHeroReachesTheRoomAndTheLoadingPageGoes()
	{
		// Play saves the chosen hero to the Actor pref and shows LoadPage. Two seconds later the
		// room's Player exists, LoadPage is gone and MainUI is inactive.
		Play.Scene("main", "click 630 173", "click 480 40", "wait 1");
		Assert.Equal("Actor_001_RedFrog", Host.prefs["Actor"]);
		Assert.NotNull(Play.Find("LoadPage"));
		Play.Do("wait 2");
		Assert.NotNull(Play.Find("Player"));
		Assert.Null(Play.Find("LoadPage"));
		Assert.False(Play.Find("MainUI").active);
	}

	// A locked hero runs only on a free-play ticket (item 10), which the run spends.
	[Fact]
	public void PlayWithALockedHeroNeedsAndSpendsAFreePlayTicket()
	{
		// Without a ticket, play on locked hero 2 shows no LoadPage.
		Play.Scene("main", "click 630 173", "click 900 320", "wait 1", "click 480 40", "wait 1");
		Assert.Null(Play.Find("LoadPage"));
		// One ticket lets the run start and is spent, which leaves item 10 saved at 0.
		Play.data.AddItem(10, 1);
		Play.Do("click 480 40", "wait 1");
		Assert.Equal("Actor_002_XiongMao", Host.prefs["Actor"]);
		Assert.Equal("10:0;", Host.prefs["Items"]);
		Assert.NotNull(Play.Find("LoadPage"));
	}
}
