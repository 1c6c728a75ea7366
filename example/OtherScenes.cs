// The achievements, loading, end-of-round and hero set-up scenes, and the cameras and GUI root
// with the screen-fitting scripts that every scene holds.
using UnityEngine;

public static partial class Scenes
{
	// The achievement list, its finished/total counters and the achievements icon with its badge.
	static void BuildAchievements()
	{
		Common();
		ScreenFitting();
		AchievController _controller = Add<AchievController>("AchievController");
		AchievIconScript _icon = Add<AchievIconScript>("AchievIcon");
		_icon.achievController = _controller;
		Picture("Icon", _icon.transform, 0.92f, 0.88f, 0.08f, 0.12f);
		_icon.badge = Picture("Badge", _icon.transform, 0.95f, 0.93f, 0.03f, 0.045f);
		AnchievScrollView _view = GuiView<AnchievScrollView>("AchievView", "AchievLayer", 180);
		_view.show = true;
		// Rows 187 apart: the 960-high view shows parts of up to seven at once, so seven are drawn
		// at first and, one more per row scrolled, the last one is drawn when it comes into view.
		_view.initDisplay = 7;
		_view.achievController = _controller;
		_view.achievIcon = _icon;
		_view.finishNum = Number("FinishNum", null, 0.8f, 0.97f, 0.08f, 0.05f);
		_view.totalNum = Number("TotalNum", null, 0.9f, 0.97f, 0.08f, 0.05f);
		_view.num2 = Blanks("num2_", 11);
		_view.anchievTexture4 = new Texture2D[] { Blank("New") };
		// Each row's title and text are loaded from Resources by path when the row is first drawn.
		for (int i = 0; i < AnchievScrollView.anchiev.GetLength(0); i++)
		{
			Host.Register("Achievement/Title" + i, Blank("Title" + i));
			Host.Register("Achievement/Text" + i, Blank("Text" + i));
			_view.anchievPath2.Add("Resources/Achievement/Title" + i);
			_view.anchievPath3.Add("Resources/Achievement/Text" + i);
			_view.anchievTexture2.Add(null);
			_view.anchievTexture3.Add(null);
		}
	}

	// The loading page: the chosen hero runs on it until the room is added after the delay.
	static void BuildLoad()
	{
		Common();
		ScreenFitting();
		LoadPageScript _page = Add<LoadPageScript>("LoadPage");
		_page.gameObject.AddComponent<TestLoadingScript>();
		_page.self = _page.gameObject;
		_page.modelPoint = Go("ModelPoint", _page.transform);
		_page.NextPage = "room";
		_page.delay = 2f;
		Picture("LoadBackground", _page.transform, 0.5f, 0.5f, 1, 1);
	}

	// The end of a round: the main page as a run leaves it (carousel dropped, 2D parts off, input
	// not read), the room over it, and a run that ends at once in Obstacle1 (z 65) with missions 0
	// and 2 finished.
	static void BuildEndGame()
	{
		BuildMain();
		Main_TouchController _main = GameObject.Find("Main").GetComponent<Main_TouchController>();
		_main.enabled = false;
		_main.actorList.Show(false);
		_main.uiRoot.SetActiveRecursively(false);
		BuildRoom();
		ActorScript _player = GameObject.Find("Player").GetComponent<ActorScript>();
		_player.transform.position = new Vector3(0, 0, 63.9f);
		_player.missionController.finished = new bool[] { true, false, true };
	}

	// The room's end-of-round view, hidden until a game over: the missions on top, the skill upgrades
	// below; short of coins they open the main page's shop.
	static EndGameScrollView[] EndOfRound()
	{
		EndGameScrollView _quests = GuiView<EndGameScrollView>("QuestView", "QuestLayer", 100);
		_quests.Layer.localPosition = new Vector3(320, 780, 0);
		_quests.Layer.localScale = new Vector3(640, 360, 1);
		_quests.pageIndex = EndGameScrollView.PageIndex.Quation;
		_quests.quateTexture = new Texture2D[] { Blank("Quest0", 600, 100), Blank("Quest1", 600, 100), Blank("Quest2", 600, 100) };
		_quests.queation = Blanks("Question", 3);
		_quests.num = Blanks("num", 11);
		EndGameScrollView _upgrades = GuiView<EndGameScrollView>("UpgradeView", "UpgradeLayer", 160);
		_upgrades.Layer.localPosition = new Vector3(320, 300, 0);
		_upgrades.Layer.localScale = new Vector3(640, 600, 1);
		_upgrades.pageIndex = EndGameScrollView.PageIndex.UpGrade;
		_upgrades.skillTexture1 = Blanks("Skill", 6);
		_upgrades.skillTexture2 = Blanks("SkillName", 6);
		_upgrades.num2 = Blanks("num2_", 11);
		_upgrades.endGameScoreBox = Add<EndGameScoreBox>("ScoreBox");
		return new EndGameScrollView[] { _quests, _upgrades };
	}

	// The hero set-up tool: an imported model, its "name@clip" animations, the show-off effect.
	static void BuildEditor()
	{
		ScreenFitting();
		ActorEditor _editor = Add<ActorEditor>("ActorEditor");
		// The model is kept inactive: nothing of it runs while it is set up.
		_editor.actor = Go("EditActor");
		_editor.actor.AddComponent<Animation>().AddClip(new AnimationClip("Idle", 2f), "Idle");
		Transform _hips = Go("Hips", Go("Reference", _editor.actor.transform).transform).transform;
		Go("HeadMark", _hips);
		Go("Sword", Go("HandMark", _hips).transform);
		_editor.actor.active = false;
		_editor.actionLayer = Go("Actions").transform;
		foreach (string _clip in new string[] { "Run", "Jump", "Showoff" })
		{
			Animation _animation = Go("EditActor@" + _clip, _editor.actionLayer).AddComponent<Animation>();
			_animation.AddClip(new AnimationClip(_clip, _clip == "Showoff" ? 3f : 0.8f), _clip);
		}
		_editor.fxEffect = Host.Prefab("Showoff_FX");
		_editor.fxEffect.AddComponent<ParticleSystemScript>();
	}

	// The cameras and the GUI root with the screen-fitting scripts. A scene added on top of
	// another keeps the first one's. Returns the main camera.
	static Camera ScreenFitting()
	{
		if (GameObject.Find("GUIRoot"))
		{
			return Camera.main;
		}
		GameObject _main = Go("Main Camera");
		_main.tag = "MainCamera";
		Camera _camera = _main.AddComponent<Camera>();
		_main.AddComponent<adjustViewPort2>();
		// The GUI camera is letterboxed to 960x640, with bars over the rest of the screen.
		GameObject _gui = Go("GUICamera");
		_gui.AddComponent<Camera>();
		_gui.AddComponent<adjustViewPort>().fillTexture = Blank("Fill");
		// A root in 640x960 design units, centred, and a text whose font follows the screen.
		Transform _root = Go("GUIRoot").transform;
		_root.localPosition = new Vector3(0.5f, 0.5f, 0);
		_root.gameObject.AddComponent<adjustGUIElementSize>();
		Picture("Frame", _root, 0, 0, 640, 960);
		GUIText _tips = Add<GUIText>("Tips", _root);
		_tips.text = "Tips";
		_tips.transform.localPosition = new Vector3(0, -440, 0);
		_tips.transform.localScale = new Vector3(600, 40, 1);
		_tips.gameObject.AddComponent<adjustGUIFontSize>();
		return _camera;
	}
}
