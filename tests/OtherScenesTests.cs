/*
 * Plays the achievements, end-of-round, loading, editor and room scenes and checks the drawn GUI,
 * the saved prefs and the scene objects. Rects gathers draw rectangles by text so tests can
 * compare positions and layout across screen sizes. The screen command re-fits cameras, GUI scale
 * and fonts, and those values are checked for letterbox and pillarbox cases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The other scenes' jobs: achievements, end of round, loading page, screen fitting and the hero
// set-up tool.
public class OtherScenesTests
{
	/// <summary>
	/// Collects the rectangles of every GUI draw in Host.gui whose text matches, in draw order; no
	/// match gives an empty array.
	/// </summary>
	static Rect[] Rects(string _text)
	{
		return Host.gui.FindAll(_d => _d.text == _text).ConvertAll(_d => _d.rect).ToArray();
	}

	// Achievement 0 needs 10 counts and pays 1 gold; its claim button is at 693 552.
	[Fact]
	public void AchievementShowsProgressPaysItsClaimOnceAndRecountsTheBadge()
	{
		// Nine counts leave achievement 0 at 90%, so no claim button is drawn and the badge is
		// off.
		Play.Scene("achievements", Enumerable.Repeat("call AchievController UpDateAchievData 0", 9).ToArray());
		GUITexture _badge = Play.Find<GUITexture>("Badge");
		Assert.True(Play.Drawn("完成度: 9/10 (90%)"));
		Assert.DoesNotContain(Host.gui, _d => _d.kind == "Button");
		Assert.False(_badge.enabled);
		// The tenth count, plus the icon's init, switches the badge on.
		Play.Do("call AchievController UpDateAchievData 0", "call AchievIcon init");
		Assert.True(Play.Drawn("完成度: 10/10 (100%)"));
		Assert.True(_badge.enabled);
		// Claiming twice pays 1 gold once, the finished count reads 1 of 27, and the badge goes
		// off.
		Play.Do("click 693 552", "wait 0.1", "click 693 552", "wait 0.1");
		Assert.Equal(1, Play.data.gold);
		Assert.Equal(1, Host.prefs["Gold"]);
		Assert.Equal("1", Play.Find<GUIText>("FinishNum").text);
		Assert.Equal("27", Play.Find<GUIText>("TotalNum").text);
		Assert.False(_badge.enabled);
	}

	// 27 rows 187 apart under a 960-unit view: six drags of 540 px (810 units) reach the end. The
	// last row, achievement 26, counts the finished ones: here achievement 0, claimed.
	[Fact]
	public void AchievementListDrawsItsLastRowScrolledToTheEnd()
	{
		// Achievement 0 is claimed first so that the last row has a finished one to count.
		Play.Scene("achievements", Enumerable.Repeat("call AchievController UpDateAchievData 0", 10).Append("click 693 552").Append("wait 0.1").ToArray());
		Play.Do(Enumerable.Repeat("drag 480 100 480 640", 6).Append("wait 0.5").ToArray());
		Assert.True(Play.Drawn("Title26"));
		Assert.True(Play.Drawn("完成度: 1/25 (4%)"));
	}

	// The scene's run ends at once, with missions 0 and 2 finished; the first upgrade's button is at
	// 693 325. Short of coins it opens the main page's shop over the hidden views; the back key closes it.
	[Fact]
	public void EndGameMarksFinishedMissionsAndUpgradeSpendsCoinsOrOpensTheCoinShop()
	{
		Play.Scene("endgame");
		// The "done" marks sit at the same heights as question rows 0 and 2 and nowhere else.
		Assert.Equal(new float[] { Rects("Question0")[0].y, Rects("Question2")[0].y }, Rects("done").Select(_r => _r.y));
		// Joins the character after "num" in each four-character draw, in draw order, so the digit
		// images spell 50010001500.
		Assert.Equal("50010001500", string.Concat(Host.gui.FindAll(_d => _d.text.Length == 4 && _d.text.StartsWith("num")).Select(_d => _d.text[3])));
		ShopScrollView _shop = Play.Find<ShopScrollView>("ScrollCamera");
		// Short of coins, the upgrade opens the Power page and hides the quest and upgrade views,
		// buying no skill and logging no error.
		Play.Do("click 693 325", "wait 0.1");
		Assert.True(_shop.show);
		Assert.False(Play.Drawn("Quest0") || Play.Drawn("UpgradeViewBox"));
		Assert.Equal(ShopScrollView.PageIndex.Power, _shop.pageIndex);
		Assert.Null(Play.data.GetSkill(ShopScrollView.skill[0, 0]));
		Assert.False(Play.Logged("Error"));
		// The code pays 1000 coins, and Escape closes the shop and brings the views back.
		Play.Do("call ScrollCamera BuildCodeList", "call ScrollCamera Complete 13097798", "key Escape");
		Assert.False(_shop.show);
		Assert.True(Play.Drawn("Quest0") && Play.Drawn("UpgradeViewBox"));
		// The two clicks leave 500 coins saved and the skill at exp 1.
		Play.Do("click 693 325", "wait 0.1", "click 693 325", "wait 0.1");
		Assert.Equal(500, Host.prefs["Coins"]);
		Assert.Equal(1, Play.data.GetSkill(ShopScrollView.skill[0, 0]).exp);
	}

	// The second hero is saved as chosen before the page loads.
	[Fact]
	public void LoadPageRunsTheChosenHeroAddsTheNextSceneAfterTheDelayAndDeletes()
	{
		string _hero = ActorInforBox.ActorValue[1, 0];
		Play.Scene("load");
		// The hero is set after the scene starts, so "load load" reloads the page to read it.
		PlayerPrefs.SetString(GameConfig.PLAYERPREFS_ACTOR, _hero);
		// At 1.8 s the hero's Run clip plays under ModelPoint and the room is not there yet. By
		// 2.1 s RoomCamera exists, and the page, the actor and the identity are gone.
		Play.Do("load load", "wait 1.8");
		GameObject _actor = Play.Find("LoadingActor");
		Assert.Same(((GameObject)Resources.Load("Actor/" + _hero)).animation.GetClip("Run"), _actor.animation.GetClip("Run"));
		Assert.Same(Play.Find("ModelPoint").transform, _actor.transform.parent);
		Assert.True(_actor.animation.IsPlaying("Run"));
		Assert.Null(Play.Find("RoomCamera"));
		Play.Do("wait 0.3");
		Assert.NotNull(Play.Find("RoomCamera"));
		Assert.Null(Play.Find("LoadPage"));
		Assert.Null(Play.Find("LoadingActor"));
		Assert.Null(LoadPageScript.identity());
	}

	[Fact]
	public void ScreenSizeLetterboxesOrPillarboxesScalesFovGuiAndFont()
	{
		// 960x800 is taller than 960x640 (3:2), so the GUI keeps 960x640 and gets 80 px bars at
		// top and bottom.
		Play.Scene("editor", "screen 960 800");
		Transform _root = Play.Find("GUIRoot").transform;
		Assert.Equal(new Rect(0, 80, 960, 640), Play.Find<Camera>("GUICamera").pixelRect);
		Assert.Equal(new Rect[] { new Rect(0, 720, 960, 80), new Rect(0, 0, 960, 80) }, Rects("Fill"));
		Assert.Equal(75, Camera.main.fieldOfView, 3);
		// The root scale is the screen height over 960, then divided by 960.
		Assert.Equal(800 / 960f / 960, _root.localScale.x, 6);
		// 1136x640 is wider, so (1136 - 960) / 2 = 88 px pillars sit on each side, with fov 60 and
		// font 28.
		Play.Do("screen 1136 640");
		Assert.Equal(new Rect(88, 0, 960, 640), Play.Find<Camera>("GUICamera").pixelRect);
		Assert.Equal(new Rect[] { new Rect(0, 0, 88, 640), new Rect(1048, 0, 88, 640) }, Rects("Fill"));
		Assert.Equal(60, Camera.main.fieldOfView, 3);
		Assert.Equal(28, Play.Find<GUIText>("Tips").fontSize);
		// In portrait the root scale is 1 over the width and 1 over the height, and the font drops
		// to 16.
		Play.Do("screen 640 1136");
		Assert.Equal(new Vector2(1 / 640f, 1 / 1136f), (Vector2)_root.localScale);
		Assert.Equal(16, Play.Find<GUIText>("Tips").fontSize);
	}

	[Fact]
	public void RoomCameraFilmingTheRunIsFittedToTheScreen()
	{
		// A 4:3 screen of 1024x768 gives the room camera a fov of 67.5.
		Play.Scene("room", "screen 1024 768");
		Assert.Equal(67.5f, Play.Find<Camera>("RoomCamera").fieldOfView, 3);
	}

	[Fact]
	public void ActorEditorMenuAddsClipsShowoffScriptAudioAndMarks()
	{
		// After the three menu calls, each EditActor@clip supplies its clip, and the script holds
		// the hip, the Showoff name and the editor's effect. A spawned effect, a silent
		// AudioSource and two marks follow.
		Play.Scene("editor", "call ActorEditor AddShowoffScript", "call ActorEditor AddAnimation", "call EditActor TestBuildEffect");
		ActorEditor _editor = Play.Find<ActorEditor>("ActorEditor");
		GameObject _actor = Play.Find("EditActor");
		foreach (string _clip in new string[] { "Run", "Jump", "Showoff" })
		{
			Assert.Same(Play.Find("EditActor@" + _clip).animation.GetClip(_clip), _actor.animation.GetClip(_clip));
		}
		Assert.False(_actor.animation.playAutomatically);
		ActorAnimationScript _script = _actor.GetComponent<ActorAnimationScript>();
		Assert.Same(Play.Find("Hips").transform, _script.actorHip);
		Assert.Equal(new string[] { "Showoff" }, _script.animatName);
		Assert.Same(_editor.fxEffect, _script.effects[0]);
		Assert.NotNull(Play.Find("Showoff_FX(Clone)"));
		AudioSource _audio = _actor.GetComponent<AudioSource>();
		Assert.False(_audio.playOnAwake || _audio.loop || _audio.mute);
		Assert.Equal(new string[] { "HeadMark", "HandMark" }, _editor._markList.Select(_t => _t.name));
	}
}
