/*
 * Fills a hero info panel from the static ActorValue table and the saved player data: portrait,
 * stars, skill text, lock state and a buy button with its price. SetInfor stores the hero name,
 * optionally restarts the panel animation, and schedules UpdateInforBox through Invoke, so the
 * panel refreshes after the given delay and inited stays false until it does. A hero with saved
 * ActorData shows its level and upgrade cost. A hero without it shows the table's MaxLevel as a
 * preview, a lock icon, free-play tickets if any, and the table price. The static helpers
 * translate between row index, Id column and name.
 */
using UnityEngine;

public class ActorInforBox : MonoBehaviour {
    public Animation selfAnimation;
    public GUITexture _texture;
    public Texture[] _loginTextur;
    public Texture[] _iconTexture;
    public GUIText _levelText;
    public GUIText _skillText;
    /// <summary>
    /// Level that drives the stars and the skill text; for an unowned hero it holds the table's
    /// MaxLevel rather than a saved level.
    /// </summary>
    public int _level = 0;
    /// <summary>
    /// Prices are zeroed on each refresh; the buy button shows the first nonzero one in the order
    /// gold, coin, dollar.
    /// </summary>
    public int _coin = 0;
    public int _gold = 0;
    public int _dollar = 0;
    public GameObject btnBuy;
    public GUITexture textureOfBtnBuy;
    public NumObjectScript numOfBtnBuy;

    public Transform lockIcon;
    public GuiButton lockBtn;
    public Transform freePlayBox;
    public GiftBoxScript freePlay;
    public string _actor = string.Empty;
    public bool inited = false;

    /// <summary>
    /// Row order is not Id order (KaiTe is row 3 with Id 4, YaXiaoBai is row 4 with Id 3), so rows
    /// are found with GetActorIndex and portraits with GetActorId. Id, Price and MaxLevel are
    /// parsed with int.Parse each time they are read.
    /// </summary>
    public static string[,] ActorValue = new string[,]{
        // ActorName, Id, PriceType, Price, MoneyName, SkillName, SkillValue, SkillText, MaxLevel
        { "Actor_001_RedFrog", "0", "FREE", "0",  string.Empty, "NULL", string.Empty, string.Empty,  "1"},
        { "Actor_002_XiongMao", "1", "DOLLAR", "12", "元", "REPLAY", "1", "免费复活1次", "3"},
        { "Actor_003_Dog", "2", "DOLLAR", "12", "元", "POWER", "0.2", "获得能量+20%", "3"},
        { "Actor_004_KaiTe", "4", "DOLLAR", "12", "元", "XCHANGE", "1", "免费变身1次", "3"},
        { "Actor_005_YaXiaoBai", "3", "DOLLAR", "12",  "金币", "FLY", "1", "自动飞行", "3"},
        { "TR_Char001", "5", "GOLD", "10",  string.Empty, "NULL", string.Empty, string.Empty, "1"}
    };

    public void SetInfor(string _id, bool _animation = true, float _delay = 0.0f) {
        // Cleared here and set again only at the end of UpdateInforBox, so callers can tell
        // whether the delayed refresh has run.
        inited = false;
        if(_animation && selfAnimation) {
            if(selfAnimation.isPlaying) { selfAnimation.Stop(); }
            selfAnimation.Play();
        }
        _actor = _id;
        // UpdateInforBox reads _actor when it runs, so another SetInfor before the delay ends
        // changes what every pending refresh shows.
        this.Invoke("UpdateInforBox", _delay);
    }

    public void SetInfor(int _id, bool _animation = true, float _delay = 0.0f) {
        inited = false;
        if (_animation && selfAnimation) {
            if (selfAnimation.isPlaying) { selfAnimation.Stop(); }
            selfAnimation.Play();
        }
        // The int overload looks the hero's name up by its Id column.
        _actor = GetActorName(_id);
        this.Invoke("UpdateInforBox", _delay);
    }

    public void UpdateInforBox() {
        // id is the row in ActorValue, while GetActorId gives the Id column that picks the
        // portrait; for example, Actor_004_KaiTe is row 3 but selects _loginTextur[4]. _actor must
        // name a row, because -1 indexes neither array.
        int id = GetActorIndex(_actor);
        _texture.texture = _loginTextur[GetActorId(_actor)];
        PlayerPref playerpref = PlayerPref.identity();
        ActorData actor = playerpref.prefData.GetActor(_actor);
        bool showbuy = true;
        _level = 0;
        _coin = 0;
        _gold = 0;
        _dollar = 0;
        // A saved ActorData entry means the hero is owned.
        if (actor != null) {
            lockIcon.gameObject.active = false;
            freePlayBox.gameObject.SetActiveRecursively(false);
            _level = actor.level;
            // Above level 4 the buy button is hidden; at levels 0 to 4 it offers the upgrade cost
            // from the coin and gold level-up tables.
            if (_level > 4) {
                showbuy = false;
            } else {
                _coin = playerpref.prefData.GetLVUPByCoin(_level);
                _gold = playerpref.prefData.GetLVUPByGold(_level);
            }
        } else {
            // An unowned hero previews its MaxLevel in stars, for example 3 for Actor_003_Dog.
            _level = int.Parse(ActorValue[id, 8]); // max level
            lockIcon.gameObject.active = true;
            lockIcon.transform.localPosition = new Vector3(296, 0, 0);
            lockBtn.FillButtonRect();
            // The free-play tickets' count decides whether the free-play box appears; zero or less hides it.
            int freePlayCount = playerpref.prefData.GetItem((int)ShopScrollView.ItemType.FreePlay);
            if (freePlayCount > 0) {
                freePlayBox.gameObject.SetActiveRecursively(true);
                freePlay.initWithCount(freePlayCount, true);
            } else {
                freePlayBox.gameObject.SetActiveRecursively(false);
            }
            // The price goes into the field that matches PriceType; FREE matches none, so all
            // prices stay 0.
            if (ActorValue[id, 2] == "GOLD") {
                _gold = int.Parse(ActorValue[id, 3]);
            } else if (ActorValue[id, 2] == "COIN") {
                _coin = int.Parse(ActorValue[id, 3]);
            } else if (ActorValue[id, 2] == "DOLLAR") {
                _dollar = int.Parse(ActorValue[id, 3]);
            }
        }
        // Star i gets _iconTexture[3] when _level is above i and _iconTexture[2] otherwise; level
        // 2 with three stars gives two of [3] and one of [2].
        for (int i = 0; i < starTexture.Length; i++) {
            starTexture[i].texture = _iconTexture[2 + ((_level > i) ? 1 : 0)];
        }
        // _levelText gets the SkillText column after a newline, whether or not the hero is owned.
        string _skillTextValue = string.Format("\n{0}", ActorValue[id, 7]);
        string _skillValue = string.Empty;
        // Duration text appears only for levels 1 to 5: 20, 40, 80 and 160 seconds for levels 1,
        // 2, 3 and 4 or more. Levels up to 4 use the format with the upgrade prefix and level 5
        // uses the plain one. Level 0 leaves the text empty.
        if (_level > 0 && _level < 6) {
            int defaultSec = 0;
            if (_level <= 1) { defaultSec = 20; } else 
            if (_level == 2) { defaultSec = 40; } else
            if (_level == 3) { defaultSec = 80; } else
            if (_level >= 4) { defaultSec = 160; }
            if (_level <= 4) {
                _skillValue = string.Format("升级後:\n酷变可持续{0}秒", defaultSec);
            } else {
                _skillValue = string.Format("酷变可持续{0}秒", defaultSec);
            }
        }
        _levelText.text = _skillTextValue;
        _skillText.text = _skillValue;
        btnBuy.SetActiveRecursively(showbuy);
        // Gold beats coin and coin beats dollar when choosing the icon and number; the icon
        // indices are 0, 1 and 4.
        if (showbuy) {
            if (_gold > 0) {
                textureOfBtnBuy.texture = _iconTexture[0];
                numOfBtnBuy.setValue(_gold);
            } else if (_coin > 0) {
                textureOfBtnBuy.texture = _iconTexture[1];
                numOfBtnBuy.setValue(_coin);
            } else if (_dollar > 0) {
                textureOfBtnBuy.texture = _iconTexture[4];
                numOfBtnBuy.setValue(_dollar);
            }
        }
        inited = true;
    }
    /// <summary>
    /// Returns the row of the first matching name, or -1.
    /// </summary>
    public static int GetActorIndex(string _name) {
        for (int i = 0; i < ActorValue.GetLength(0); i++) {
            if (ActorValue[i, 0] == _name) {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Maps a row index straight to its Id column; _index must be a valid row.
    /// </summary>
    public int GetActorIdByActorVlaue(int _index) {
        return int.Parse(ActorValue[_index, 1]);
    }
    /// <summary>
    /// Uses the same linear search as GetActorIndex but returns the Id column, or -1 when the name
    /// is absent.
    /// </summary>
    public static int GetActorId(string _name) {
        for (int i = 0; i < ActorValue.GetLength(0); i++) {
            if (ActorValue[i, 0] == _name) {
                return int.Parse(ActorValue[i, 1]);
            }
        }
        return -1;
    }
    /// <summary>
    /// Reverse lookup from Id to name; an unknown Id gives an empty string, which GetActorIndex
    /// then cannot find.
    /// </summary>
    public static string GetActorName(int _id) {
        for (int i = 0; i < ActorValue.GetLength(0); i++) {
            if (int.Parse(ActorValue[i, 1]) == _id) {
                return ActorValue[i, 0];
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Star images, one per level slot; their count sets how many stars UpdateInforBox fills.
    /// </summary>
    public GUITexture[] starTexture;
}
