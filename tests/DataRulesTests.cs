using System.Reflection;
using UnityEngine;
using Xunit;

// The saved-data rules, driven through the screens' classes as they call them.
public class DataRulesTests {
	static PlayerPref NewPref() {
		return new GameObject("PlayerPref").AddComponent<PlayerPref>();
	}
	static ShopScrollView NewShop(ShopScrollView.PageIndex _page) {
		new GameObject("Sound").AddComponent<SoundControllerScript>();
		ShopScrollView _shop = new GameObject("ScrollCamera").AddComponent<ShopScrollView>();
		_shop.show = true;
		_shop.pageIndex = _page;
		return _shop;
	}

	[Fact]
	public void UpgradeSpendsTheTablePriceAndStarsStopAtFive() {
		Host.Reset();
		PrefData _data = NewPref().prefData;
		ShopScrollView _shop = NewShop(ShopScrollView.PageIndex.UpGrade);
		MethodInfo _buy = typeof(ShopScrollView).GetMethod("Buy", BindingFlags.Instance | BindingFlags.NonPublic);
		_data.AddCoins(200000);
		Assert.Null(_data.GetSkill(0));
		_buy.Invoke(_shop, new object[]{0, false});
		Assert.Equal(200000 - ShopScrollView.upGradeCoin[0, 0], _data.coins);
		Assert.Equal(1, _data.GetSkill(0).star);
		Assert.Equal(1, _data.GetSkill(0).exp);
		for (int i = 1; i < 20; i++) { _buy.Invoke(_shop, new object[]{0, false}); }
		// Four stars of five exp: 7500 + 25000 + 57500 + 102500 coins.
		Assert.Equal(200000 - 192500, _data.coins);
		Assert.Equal(5, _data.GetSkill(0).star);
		Assert.Equal(0, _data.GetSkill(0).exp);
		Assert.False(_data.UpSkill(0));
		Assert.Equal(5, _data.GetSkill(0).star);
		Assert.Equal(30f, SkillController.GetSkillValue(SkillController.SkillType.Magnet));
	}

	[Fact]
	public void AnAchievementPaysOnce() {
		Host.Reset();
		NewPref();
		AchievController _achiev = new GameObject("Achiev").AddComponent<AchievController>();
		Assert.True(_achiev.FinishAchiev(3));
		Assert.False(_achiev.FinishAchiev(3));
	}

	[Fact]
	public void SpendingNeverGoesBelowZero() {
		Host.Reset();
		PrefData _data = NewPref().prefData;
		_data.AddGold(10);
		Assert.False(_data.BuyCoins(0, 20, 5000));
		Assert.False(_data.AddCoins(-500));
		Assert.False(_data.AddItem(9, -1));
		Assert.Equal(10, _data.gold);
		Assert.Equal(0, _data.coins);
		Assert.Equal(0, _data.GetItem(9));
	}

	[Fact]
	public void AGiftCodePaysOnce() {
		Host.Reset();
		PrefData _data = NewPref().prefData;
		ShopScrollView _shop = NewShop(ShopScrollView.PageIndex.Gift);
		_shop.BuildCodeList();
		Assert.NotNull(_shop.Complete("13097798"));
		Assert.Null(_shop.Complete("13097798"));
		Assert.Null(_shop.Complete("1"));
		Assert.Equal(1000, _data.coins);
	}

	[Fact]
	public void ASavedValueIsReadByTheNextPlayerPref() {
		Host.Reset();
		PlayerPref _pref = NewPref();
		Assert.NotNull(_pref.prefData.GetActor(ActorInforBox.ActorValue[0, 0]));
		Assert.Null(_pref.prefData.GetActor(ActorInforBox.ActorValue[1, 0]));
		_pref.prefData.AddCoins(123);
		_pref.prefData.UpSkill(4);
		_pref.actorName = ActorInforBox.ActorValue[1, 0];
		_pref.Save();
		_pref.prefData.AddCoins(1);
		PlayerPref _next = NewPref();
		Assert.Same(_next, PlayerPref.identity());
		Assert.Equal(123, _next.prefData.coins);
		Assert.Equal(1, _next.prefData.GetSkill(4).exp);
		Assert.Equal(ActorInforBox.ActorValue[1, 0], _next.actorName);
	}
}
