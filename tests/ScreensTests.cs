using UnityEngine;
using Xunit;

// Issue 4: the shop's gold pack goes through the billing stand-in; the main page's carousel and back key.
public class ScreensTests
{
	static GameObject Go(string _name) { return new GameObject(_name); }
	static T Add<T>(string _name) where T : Component { return new GameObject(_name).AddComponent<T>(); }
	static Texture2D[] Textures(int _count)
	{
		Texture2D[] _t = new Texture2D[_count];
		for (int i = 0; i < _count; i++) { _t[i] = new Texture2D(40, 20); _t[i].name = "t" + i; }
		return _t;
	}
	static void Click(Rect _r)
	{
		Host.SetMouse(_r.x + _r.width / 2, _r.y + _r.height / 2, true); Host.Frame();
		Host.SetMouse(_r.x + _r.width / 2, _r.y + _r.height / 2, false); Host.Frame();
	}
	static GuiButton Button(string _name, float _x, float _y)
	{
		GameObject _g = Go(_name);
		_g.AddComponent<GUITexture>();
		_g.AddComponent<GuiButton>();
		_g.transform.position = new Vector3(_x, _y, 0);
		_g.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		return _g.GetComponent<GuiButton>();
	}

	[Fact]
	public void GoldPackGoesThroughPaymentAndAddsGoldOnlyWhenPaid()
	{
		Host.Reset();
		Host.SetScreen(640, 960);
		Add<PlayerPref>("PlayerPref"); Add<PaymentScript>("Payment"); Add<SoundControllerScript>("Sound");
		// The view's layer: 640x960 design units on a root scaled to the screen.
		GameObject _layer = Add<GUITexture>("Layer").gameObject;
		_layer.transform.parent = Go("UI").transform;
		_layer.transform.parent.localScale = new Vector3(1 / 640f, 1 / 960f, 1);
		_layer.transform.localPosition = new Vector3(320, 480, 0);
		_layer.transform.localScale = new Vector3(640, 960, 1);
		ShopScrollView _shop = Add<ShopScrollView>("ScrollCamera");
		_shop.Layer = _layer.transform;
		_shop.SelfGUISkin = new GUISkin();
		_shop.SelfGUISkin.customStyles = new GUIStyle[] { new GUIStyle(), new GUIStyle() };
		_shop.textures = Textures(11);
		_shop.boxTexture = Textures(1)[0];
		_shop.num = Textures(11);
		_shop.goldTexture1 = Textures(5); _shop.goldTexture2 = Textures(5);
		_shop.goldTexture3 = Textures(5); _shop.goldTexture4 = Textures(5);
		_shop.pageIndex = ShopScrollView.PageIndex.Gold;
		_shop.show = true;
		Host.Frame();
		Rect _buy = Host.gui.Find(_d => _d.kind == "Button").rect;
		try
		{
			Click(_buy);
			Assert.Contains(Host.log, _l => _l.StartsWith("Payment order"));
			Assert.Contains("FAILED", Host.log);
			Assert.Equal(0, PlayerPref.identity().prefData.gold);
			CMGAMEPLAUIN.testAnswer = "PAID";
			Click(_buy);
			Assert.Equal(2 * _shop.gold[0, 3], PlayerPref.identity().prefData.gold);
		}
		finally { CMGAMEPLAUIN.testAnswer = "FAILED"; }
	}

	[Fact]
	public void CarouselNextScrollsAndEscapeOpensExitDialog()
	{
		Host.Reset();
		Add<PlayerPref>("PlayerPref"); Add<SoundControllerScript>("Sound");
		foreach (string _name in new string[] { "Actor_001_RedFrog", "Actor_002_XiongMao" })
		{
			GameObject _p = Host.Prefab(_name);
			_p.AddComponent<Animation>(); _p.AddComponent<AudioSource>();
			ActorAnimationScript _a = _p.AddComponent<ActorAnimationScript>();
			_a.items = new GameObject[0]; _a.animatName = new string[0];
			Host.Register("Actor/" + _name + "_Showoff", _p);
		}
		GameObject _info = Go("Info");
		ActorInforBox _box = _info.AddComponent<ActorInforBox>();
		_box._texture = _box.textureOfBtnBuy = _info.AddComponent<GUITexture>();
		_box._levelText = _box._skillText = _info.AddComponent<GUIText>();
		_box.numOfBtnBuy = _info.AddComponent<NumObjectScript>();
		_box._loginTextur = Textures(6); _box._iconTexture = Textures(5);
		_box.starTexture = new GUITexture[0];
		_box.btnBuy = Go("Buy");
		_box.lockIcon = _box.freePlayBox = Go("Lock").transform;
		_box.lockBtn = Button("LockBtn", 0.5f, 0.5f);
		DocBarScript _docs = Add<DocBarScript>("Docs");
		_docs.flag = Go("Flag").transform;
		_docs.doc = Button("Doc", 0.5f, 0.9f).gameObject;
		ActorListScript _list = Add<ActorListScript>("ActorList");
		_list.Actors = new System.Collections.Generic.List<string> { "Actor_001_RedFrog", "Actor_002_XiongMao" };
		_list.inforBox = _box; _list.docBar = _docs;
		_list.btnPrev = Button("Prev", 0.1f, 0.5f);
		_list.btnNext = Button("Next", 0.9f, 0.5f);
		ExitGameScript _exit = Add<ExitGameScript>("Exit");
		_exit.child = Go("ExitChild").transform;
		_exit.btnExit = Button("ExitBtn", 0.3f, 0.3f); _exit.btnPlay = Button("PlayBtn", 0.7f, 0.3f);
		DayMissionBox _day = Add<DayMissionBox>("Day");
		_day.child = Go("DayChild").transform;
		_day._quateionBox = _day.gameObject.AddComponent<DayQuateionScript>();
		_day._quateionBox.text = new GUITexture[0]; _day._quateionBox.queation = new Texture2D[0];
		_day.monthGiftList = "none";
		Main_TouchController _main = Add<Main_TouchController>("Main");
		_main.actorList = _list; _main.exitGameBox = _exit; _main.dayMissionBox = _day;
		Host.Run(0.1f);

		Click(_list.btnNext.guiTexture.GetScreenRect());
		Assert.Equal(1, _list.index);
		Host.Run(1f);
		Assert.Equal(-2.5f, _list.transform.position.x, 3);

		Host.Key(KeyCode.Escape, true); Host.Frame(); Host.Key(KeyCode.Escape, false);
		Assert.True(_exit.isShow);
		Assert.True(_exit.child.gameObject.active);
	}
}
