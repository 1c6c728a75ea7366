using UnityEngine;

/// <summary>
/// How long the upgradable skills last. Each of the 20 upgrades (4 stars of 5 exp) moves a skill
/// by a fortieth of its base (ShopScrollView.skill column 1): up to 1.5 times the base, or down
/// to half of it for Dark, whose time counts against the player.
/// </summary>
public class SkillController : MonoBehaviour {
	public enum SkillType {
		Magnet = 0,
		DoubleScore = 1,
		BaLongEShao = 2,
		Dark = 4,
		LeiBao = 5,
		QingTing = 6
	}

	public static float GetSkillValue(SkillType _type) {
		float _base = 0;
		for (int i = 0; i < ShopScrollView.skill.GetLength(0); i++) {
			if (ShopScrollView.skill[i, 0] == (int)_type) { _base = ShopScrollView.skill[i, 1]; }
		}
		SkillData _skill = PlayerPref.identity().prefData.GetSkill((int)_type);
		int _upgrades = _skill == null ? 0 : (_skill.star - 1) * 5 + _skill.exp;
		return _base + (_type == SkillType.Dark ? -1 : 1) * _upgrades * _base / 40f;
	}
}
