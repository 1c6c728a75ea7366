/*
 * Builds the main page in code: BuildMain sets up the shared objects and cameras, registers one
 * Resources texture per DayGiftBox gift type, then lays out each panel under the "MainUI" root and
 * hands all of them to one Main_TouchController whose next page is "load". Under Root's 1/640 by
 * 1/960 scale, the positions and sizes that MainAt, MainText and MainGift take in design units
 * become screen fractions. MainShop builds the shop scroll view, with its texture sets and popup
 * prefab, and has it build its code list before returning it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The main page: hero carousel with its dots and info box, coin bar, exit dialog,
	// day-mission box and the shop view. Its 2D parts count in 640x960 design units under "MainUI".
	static void BuildMain()
	{
		// Both skip objects that already exist, so when BuildEndGame later adds the room over this
		// page, no second set is made.
		Common();
		ScreenFitting();
		foreach (string _type in Enum.GetNames(typeof(DayGiftBox.GiftType)))
		{
			// A gift type named X is registered at the Resources path "Gift/X" with a blank
			// texture named "Gift_X".
			Host.Register("Gift/" + _type, Blank("Gift_" + _type));
		}
		Transform _ui = Root("MainUI");

		// The box's origin is (280, 200) on the page; MainAt keeps its scale at one, so the
		// children's offsets below are still design units.
		ActorInforBox _info = MainAt<ActorInforBox>("ActorInforBox", _ui, 280, 200);
		Transform _box = _info.transform;
		_info._texture = Picture("HeroPicture", _box, -180, 0, 120, 120);
		// The previews are indexed by the Id column.
		_info._loginTextur = new Texture[ActorInforBox.ActorValue.GetLength(0)];
		for (int i = 0; i < _info._loginTextur.Length; i++)
		{
			// Column 1 is parsed as the slot, so Ids must be whole numbers from 0 to rows-1: an Id
			// outside that range throws IndexOutOfRangeException, and a repeated one leaves
			// another slot null.
			_info._loginTextur[int.Parse(ActorInforBox.ActorValue[i, 1])] = Blank(ActorInforBox.ActorValue[i, 0]);
		}
		_info._iconTexture = new Texture[] { Blank("icon_gold"), Blank("icon_coin"), Blank("star_empty"), Blank("star_full"), Blank("icon_dollar") };
		_info.starTexture = new GUITexture[5];
		for (int i = 0; i < 5; i++)
		{
			// Five stars 40 apart from x -80, at -80, -40, 0, 40 and 80, centred on the box.
			_info.starTexture[i] = Picture("Star" + i, _box, -80 + i * 40, 70, 36, 36);
		}
		_info._levelText = MainText("HeroSkill", _box, 0, 20);
		_info._skillText = MainText("HeroLevelUp", _box, 0, -30);
		_info.textureOfBtnBuy = Picture("BuyButton", _box, 180, -70, 100, 50);
		_info.btnBuy = _info.textureOfBtnBuy.gameObject;
		// The buy button's one object carries the picture, a GUIText for the number (as Number
		// also sets up) and the click handler.
		_info.btnBuy.AddComponent<GUIText>();
		_info.numOfBtnBuy = _info.btnBuy.AddComponent<NumObjectScript>();
		_info.btnBuy.AddComponent<GuiButton>();
		_info.lockBtn = Button("Lock", _box, 0, 0, 60, 60);
		_info.lockIcon = _info.lockBtn.transform;
		_info.freePlay = MainGift("FreePlay", _box, 180, 40);
		_info.freePlayBox = _info.freePlay.transform;

		CoinGoldBar _bar = MainAt<CoinGoldBar>("CoinGoldBar", _ui, 320, 920);
		_bar.coin = Number("Coins", _bar.transform, -220, 0, 200, 40);
		_bar.gold = Number("Gold", _bar.transform, -60, 0, 200, 40);
		_bar.bestScorebar = Picture("BestBar", _bar.transform, 180, 0, 200, 40).transform;
		// The best-score bar and its number share the same position and the same 200x40 rect.
		_bar.score = Number("Best", _bar.transform, 180, 0, 200, 40);
		_bar.addCoin = Button("AddCoin", _bar.transform, -100, 0, 40, 40);
		_bar.addGold = Button("AddGold", _bar.transform, 60, 0, 40, 40);

		// Dot 0 is the template; the script clones the others 60 apart.
		DocBarScript _docs = MainAt<DocBarScript>("DocBar", _ui, 320, 480);
		// Relative to DocBar at (320, 480), dot 0 and its flag sit at (180, 760) on the page.
		_docs.doc = Button("Doc", _docs.transform, -140, 280, 30, 30).gameObject;
		_docs.flag = Picture("DocFlag", _docs.transform, -140, 280, 20, 20).transform;

		// The list is not under MainUI. It holds the names in ActorValue row order, while the
		// previews above are placed by Id, so the two orders agree only when row i has Id i.
		ActorListScript _list = Add<ActorListScript>("ActorList");
		_list.Actors = new List<string>();
		for (int i = 0; i < ActorInforBox.ActorValue.GetLength(0); i++)
		{
			_list.Actors.Add(ActorInforBox.ActorValue[i, 0]);
		}
		_list.inforBox = _info;
		_list.docBar = _docs;
		// At x 40 and 600 with width 60, the arrows span 10 to 70 and 570 to 630 at the page's
		// edges.
		_list.btnPrev = Button("Prev", _ui, 40, 480, 60, 120);
		_list.btnNext = Button("Next", _ui, 600, 480, 60, 120);

		ExitGameScript _exit = MainAt<ExitGameScript>("ExitGame", _ui, 0, 0);
		// Both groups sit at the origin, so the dialog's children below are placed in page units.
		_exit.child = MainAt<Transform>("ExitDialog", _exit.transform, 0, 0);
		Picture("ExitPanel", _exit.child, 320, 480, 400, 300);
		_exit.btnExit = Button("BtnExit", _exit.child, 220, 400, 120, 60);
		_exit.btnPlay = Button("BtnPlay", _exit.child, 420, 400, 120, 60);
		// The dialog and everything under it start inactive.
		_exit.child.gameObject.SetActiveRecursively(false);

		DayMissionBox _day = MainAt<DayMissionBox>("DayMission", _ui, 0, 0);
		Transform _dialog = _day.child = MainAt<Transform>("DayMissionDialog", _day.transform, 0, 0);
		Picture("DayPanel", _dialog, 320, 480, 520, 640);
		_day.boxs = new GUITexture[6];
		for (int i = 0; i < 6; i++)
		{
			// Six boxes 90 apart from x 95, so from 95 to 545; at 80 wide they cover 55 to 585.
			_day.boxs[i] = Picture("DrawBox" + i, _dialog, 95 + i * 90, 700, 80, 80);
		}
		_day._dayGiftBox = MainGift("DayGift", _dialog, 320, 560);
		_day._quateionBox = _day.gameObject.AddComponent<DayQuateionScript>();
		_day._quateionBox.text = new GUITexture[] { Picture("Question", _dialog, 320, 420, 1, 1) };
		_day._quateionBox.queation = new Texture2D[5];
		for (int i = 0; i < 5; i++)
		{
			_day._quateionBox.queation[i] = Blank("question" + i, 400, 60);
		}
		_day.finishIcon = Picture("MissionFinished", _dialog, 540, 420, 50, 50);
		_day.btnGet = Button("BtnGet", _dialog, 220, 260, 120, 60);
		_day.btnExit = Button("BtnDayExit", _dialog, 420, 260, 120, 60);

		// Every panel reference meets here. uiRoot is the whole MainUI object, which BuildEndGame
		// deactivates.
		Main_TouchController _main = Add<Main_TouchController>("Main");
		_main.actorList = _list;
		_main.exitGameBox = _exit;
		_main.dayMissionBox = _day;
		_main.shopView = MainShop();
		_main.coinGoldBar = _bar;
		_main.btnPlay = Button("Play", _ui, 320, 60, 200, 80);
		_main.NextPage = "load";
		_main.uiRoot = _ui.gameObject;
	}

	// The shop view; payment answers are sent to "ScrollCamera" by name.
	static ShopScrollView MainShop()
	{
		ShopScrollView _shop = GuiView<ShopScrollView>("ScrollCamera", "ShopLayer", 180);
		_shop.achievController = _shop.gameObject.AddComponent<AchievController>();
		// Only the gift-code field's place: like the shop's own layer, it has no texture.
		_shop.textFieldLayer = Add<GUITexture>("GiftCodeLayer", _shop.Layer.parent).transform;
		_shop.textFieldLayer.localPosition = new Vector3(320, 600, 0);
		_shop.textFieldLayer.localScale = new Vector3(300, 100, 1);
		// Blanks names them prefix plus index, e.g. num0 to num10.
		_shop.num = Blanks("num", 11);
		_shop.num2 = Blanks("num2_", 11);
		_shop.powerTexture1 = Blanks("power1_", 3);
		_shop.powerTexture2 = Blanks("power2_", 3);
		_shop.powerTexture3 = Blanks("power3_", 3);
		_shop.powerTexture4 = Blanks("power4_", 3);
		_shop.goldTexture1 = Blanks("gold1_", 5);
		_shop.goldTexture2 = Blanks("gold2_", 5);
		_shop.goldTexture3 = Blanks("gold3_", 5);
		_shop.goldTexture4 = Blanks("gold4_", 5);
		_shop.itemTexture1 = Blanks("item1_", 7);
		_shop.itemTexture2 = Blanks("item2_", 7);
		_shop.itemTexture3 = Blanks("item3_", 7);
		_shop.skillTexture1 = Blanks("skill1_", 6);
		_shop.skillTexture2 = Blanks("skill2_", 6);
		GameObject _popup = Host.Prefab("PopupMessage");
		ItemPopupBox _box = _popup.AddComponent<ItemPopupBox>();
		_box.message = Add<GUIText>("Message", _popup.transform);
		// The message is sized in small fractions, not design units, because the popup prefab has
		// no design-unit parent.
		_box.message.transform.localPosition = new Vector3(0.5f, 0.5f, 0);
		_box.message.transform.localScale = new Vector3(0.4f, 0.05f, 1);
		_shop._popupMsg = _popup;
		// The code list the editor's menu item built and the scene saved.
		_shop.BuildCodeList();
		return _shop;
	}

	// A group under a design-unit parent: placed in design units, unscaled.
	static T MainAt<T>(string _name, Transform _parent, float _x, float _y) where T : Component
	{
		GameObject _g = Go(_name, _parent);
		_g.transform.localPosition = new Vector3(_x, _y, 0);
		// An unscaled group keeps its children's offsets in the design units of the root above.
		_g.transform.localScale = Vector3.one;
		// GetComponent comes first because T may be Transform, which every GameObject already has
		// and AddComponent cannot add; the two dialog groups rely on this.
		return _g.GetComponent<T>() ?? _g.AddComponent<T>();
	}

	/// <summary>
	/// A 200x40 design-unit text line at (x, y) under a design-unit parent.
	/// </summary>
	static GUIText MainText(string _name, Transform _parent, float _x, float _y)
	{
		GUIText _text = Add<GUIText>(_name, _parent);
		_text.transform.localPosition = new Vector3(_x, _y, 0);
		_text.transform.localScale = new Vector3(200, 40, 1);
		return _text;
	}

	/// <summary>
	/// A gift group: an 80x80 icon at its centre and its count at (40, -40), below and to the
	/// right.
	/// </summary>
	static GiftBoxScript MainGift(string _name, Transform _parent, float _x, float _y)
	{
		GiftBoxScript _gift = MainAt<GiftBoxScript>(_name, _parent, _x, _y);
		_gift.icon = Picture(_name + "Icon", _gift.transform, 0, 0, 80, 80);
		_gift.num = Number(_name + "Count", _gift.transform, 40, -40, 200, 40);
		return _gift;
	}
}
