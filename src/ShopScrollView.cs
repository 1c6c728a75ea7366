/*
 * Draws an in-game shop with OnGUI across five pages chosen by pageIndex: energy packs, gold
 * packs, items, skill upgrades and a redeem-code text field. Buttons on those pages turn into
 * purchases. The list pages convert a GUITexture's screen rect into GUI coordinates, derive scale
 * factors or a GUI matrix, and lay out one box per row of a price table, so each table, its
 * per-row texture arrays and the row index passed to Buy must stay aligned. Buy routes by the same
 * pageIndex to BuyPower, BuyGold, BuyItem or UpSkill, which spend or grant currency through
 * PlayerPref's prefData and save. Outside GameConfig.DebugMode, gold packs and payment-priced
 * items go through PaymentScript and are granted in OrderCallBack, while Complete redeems codes
 * loaded by BuildCodeList.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Relies on members of CameraAdjustGUIElementSize (show, Layer, SelfGUISkin, boxTexture, textures,
/// scrollPosition). A single scrollPosition is shared by every page, so switching pageIndex keeps
/// the previous page's scroll offset.
/// </summary>
public class ShopScrollView : CameraAdjustGUIElementSize
{
    /// <summary>
    /// Receives achievement progress after successful purchases: EnergyUp from BuyPower and PowerUp
    /// from gold-priced items in BuyItem.
    /// </summary>
    public AchievController achievController;
    /// <summary>
    /// Its GUITexture rect and localScale position and scale the code text field in DrawGift, the
    /// way Layer does for the other pages.
    /// </summary>
    public Transform		textFieldLayer;

    /// <summary>
    /// Pixels per layout unit, recomputed by each Draw method and read by DrawNum, DrawNum2 and
    /// DrawNum2_Left. DrawUpgrade and DrawGift set them to 1 because they scale through GUI.matrix
    /// instead.
    /// </summary>
    float scaleX;
    float scaleY;
    /// <summary>
    /// Gap in GUI pixels below each box on the power and gold pages; it is added after scaling, so
    /// it does not grow with scaleY.
    /// </summary>
    float spaceHeight = 3f;
    /// <summary>
    /// Parses the embedded code table into codeData once, handing each entry to
    /// CodeData.SetValueWithDataList. The inited flag stops a second call from appending duplicate
    /// entries; ClearCodeList resets both so the next call rebuilds. It always returns true, and
    /// ContextMenu lets it be run from the inspector.
    /// </summary>
    [ContextMenu("BuildCodeList")]
    public bool BuildCodeList() {
        if (inited == false) {
            string tempCodeList = "0,13097798,102,1000>1,18692483,102,1000>2,16490534,102,1000>3,18152181,102,1000>4,19132491,102,1000>5,14510632,101,1>6,17862650,101,1>7,10068708,101,1>8,17102645,101,1>9,14434454,101,1>10,12110686,1,1>11,11162884,1,1>12,16774665,1,1>13,18442790,1,1>14,11124431,1,1>15,19500704,8,1>16,15449574,8,1>17,11430834,8,1>18,12802294,8,1>19,19760510,8,1>20,15584358,9,1>21,19364938,9,1>22,10343689,9,1>23,11713070,9,1>24,16536724,9,1>25,18837428,4,1>26,12181403,4,1>27,16181260,4,1>28,15926919,4,1";
            this.codeData = new List<CodeData>();
            // Entries are separated by '>' and the last one has no trailing separator, so Split
            // yields one string per entry and no empty tail.
            string[] codeArray = tempCodeList.Split('>');
            foreach (string codeString in codeArray) {
                CodeData tempData = new CodeData();
                tempData.SetValueWithDataList(codeString);
                this.codeData.Add(tempData);
            }
            inited = true;
        }
        return true;
    }
    /// <summary>
    /// Replaces the list with an empty one rather than null, so Complete can still iterate it and
    /// reports every code as not found until BuildCodeList runs again.
    /// </summary>
    [ContextMenu("ClearCodeList")]
    public void ClearCodeList() {
        this.codeData = new List<CodeData>();
        inited = false;
    }

    /// <summary>
    /// One row per energy box, drawn in order by DrawPower. Column 0 is drawn as the price, passed
    /// to prefData.BuyCoins together with column 3, and used as the EnergyUp achievement amount.
    /// The three rows mean powerTexture1 to powerTexture4 need at least three entries.
    /// </summary>
    public int[,] power = new int[,]{{20,5000,0,5000},{150,37500,15000,50000},{300,75000,45000,120000}};
    /// <summary>
    /// Item rows read by DrawItem and BuyItem: column 0 is an ItemType value, 1 a gold price, 2 a
    /// coin price, 3 the quantity granted, 4 a price shown with a T prefix and paid through
    /// PaymentScript, and 5 an ownership limit where -1 means none. The first non-zero price among
    /// columns 1, 2 and 4 decides the currency; e.g. {Fly, 40, 0, 10, 0, -1} charges 40 gold for 10
    /// Fly items with no limit.
    /// </summary>
    public static int [,] item= new int[,]{
            {(int)ItemType.Five, 10, 0, 1, 0, -1},
            {(int)ItemType.BarCode, 5, 0, 1, 0, -1},
            {(int)ItemType.Magnet, 5, 0, 1, 0, -1},
            {(int)ItemType.Fly, 5, 0, 1, 0, -1},
            {(int)ItemType.Fly, 40, 0, 10, 0, -1},
            {(int)ItemType.XChange, 50, 0, 10, 0, -1},
            {(int)ItemType.XChange, 130, 0, 30, 0, -1}};

    /// <summary>
    /// Column 0 is the skill id passed to prefData.GetSkill and UpSkill and cast to
    /// SkillController.SkillType. Row i also selects skillTexture1[i], skillTexture2[i] and
    /// skillText[i,0], so those must keep the same order.
    /// </summary>
    public static int[,] skill = new int[,]{
            {0, 20},
            {1, 20},
            {2, 20},
            {4, 20},
            {5, 20},
            {6, 20}
        };
    /// <summary>
    /// Upgrade cost indexed [star-1, exp], so saved skill data must keep star within 1..5 and exp
    /// within 0..4. A skill with no saved data costs [0,0] = 500; star 3 with exp 1 costs [2,1] =
    /// 10000.
    /// </summary>
    public static int [,] upGradeCoin = new int[,]{
        {500,1000,1500,2000,2500},
        {3000,4000,5000,6000,7000},
        {8500,10000,11500,13000,14500},
        {16500,18500,20500,22500,24500},
        {27000,27000,27000,27000,27000}
    };
    /// <summary>
    /// Gold-pack rows: column 0 is the price drawn with a T prefix and column 3 the gold granted,
    /// doubled while the pack has never been bought. The five rows match the 0..4 index range that
    /// BuyGold maps onto SHOP_PAYMENT rows.
    /// </summary>
    public int [,] gold = new int[,]{{2,20,0,20},{5,50,10,60},{10,100,30,130},{20,200,100,300},{30,300,200,500}};
    /// <summary>
    /// Digit glyphs for DrawNum: indices 0-9 are digits and index 10 is drawn for 'T', so at least
    /// 11 entries are needed. num[0] alone sets the size of every glyph.
    /// </summary>
    public Texture2D [] num;
    /// <summary>
    /// Same layout as num, used by DrawNum2 and DrawNum2_Left with sizes taken from num2[0].
    /// </summary>
    public Texture2D [] num2;
    /// <summary>
    /// Per-row textures for the gold page, indexed by gold row. goldTexture4 and powerTexture4
    /// entries may be left empty, since their Draw methods check them before drawing.
    /// </summary>
    public Texture2D [] goldTexture1;
    public Texture2D [] goldTexture2;
    public Texture2D [] goldTexture3;
    public Texture2D [] goldTexture4;
    public Texture2D [] powerTexture1;
    public Texture2D [] powerTexture2;
    public Texture2D [] powerTexture3;
    public Texture2D [] powerTexture4;
    public Texture2D [] itemTexture1;
    public Texture2D [] itemTexture2;
    public Texture2D [] itemTexture3;
    public Texture2D [] skillTexture1;
    public Texture2D [] skillTexture2;
    public Texture2D [] skillTexture3;
    /// <summary>
    /// Chooses both the page OnGUI draws and the purchase method Buy calls.
    /// </summary>
    public PageIndex pageIndex;
    public string [,] powerText = new string [,]{
        {"一盒能量","兌換5000能量"},
        {"一盒能量","兌換50000能量"},
        {"一盒能量","兌換120000能量"}
    };
    public string [,] goldText = new string [,]{
        {"一堆金幣","充值20金幣"},
        {"一大堆金幣","充值50金幣"},
        {"一盒金幣","充值100金幣"},
        {"一車金幣","充值200金幣"},
        {"一個金幣山","充值300金幣"}
    };
    public static string [,] itemText = new string [,]{
        {"1", string.Empty},
        {"2", string.Empty},
        {"3", string.Empty},
        {"4", string.Empty}
    };
    
    /// <summary>
    /// Each line has a {0} placeholder that DrawUpgrade fills with the current skill value rounded
    /// to one decimal; row order must match skill.
    /// </summary>
    public static string [,] skillText = new string [,]{
        {"提升每次使用磁石的持续时间至 {0} 秒",string.Empty},
        {"提升每次使用双倍得分的持续时间至 {0} 秒",string.Empty},
        {"提升每次骑乘霸龙恶少的持续时间至 {0} 秒",string.Empty},
        {"降低黑暗邪动能对酷宝的影响时间至 {0} 秒",string.Empty},
        {"提升每次雷宝的持续时间至 {0} 秒",string.Empty},
        {"提升蜻蜓飞飞的持续时间至 {0} 秒",string.Empty}
    };

    public enum PageIndex
    {
        Power,
        Gold,
        Item,
        UpGrade,
        Gift
    }
    public enum ShopBoxIndex
    {
        Shop,
        Gold,
        Coin
    }
    /// <summary>
    /// XChange is pinned to 1, so the rest count upward: Box is 2 and FreePlay 10. The last skill
    /// id, 6, equals SpeedUp, which is how DrawUpgrade picks the one row that gets the strip
    /// underlay.
    /// </summary>
    public enum ItemType
    {
        XChange =1,
        Box,
        Five,
        BarCode,
        VIP01,
        SpeedUp,
        RePlay,
        Magnet,
        Fly,
        FreePlay
    }
    /// <summary>
    /// Current contents of the code text field; DrawGift stores back whatever the player types,
    /// capped at 20 characters.
    /// </summary>
    public string stringToEdit = "testABCD1234!@#$";

    /// <summary>
    /// Redeem codes searched in order by Complete; filled by BuildCodeList.
    /// </summary>
    public List<CodeData> codeData;
    public bool inited = false;

    /// <summary>
    /// Unity may call this several times per frame for layout and input events. Each pass draws
    /// only the current page, and nothing is drawn while show is false.
    /// </summary>
    void OnGUI()
    {
        if (show == false)
        {
            return;
        }
        switch (pageIndex)
        {
            case PageIndex.Power:
                DrawPower();
                break;
            case PageIndex.Gold:
                DrawGold();
                break;
            case PageIndex.Item:
                DrawItem();
                break;
            case PageIndex.UpGrade:
                DrawUpgrade();
                break;
            case PageIndex.Gift:
                DrawGift();
                break;
            default:
                break;
        }
    }
    public GameObject _popupObj;

    /// <summary>
    /// Lays out one box per power row inside a scroll view over the Layer rect. Offsets such as 27,
    /// 150 and 430 are layout units multiplied by scaleX or scaleY, and row i starts at i*boxStep.
    /// </summary>
    void DrawPower()
    {
        GUI.skin = SelfGUISkin;
        GUIStyle buttonShopStyle = SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_SHOP];
        GUIStyle buttonPopupStyle =  SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_POPUP];
        //从组件上转换矩形，矩形的坐标也需要进行坐标系转换（右上-->左下）
        Rect _rect = Layer.guiTexture.GetScreenRect();
        // GetScreenRect measures y from the bottom of the screen while GUI measures from the top,
        // so the top edge becomes Screen.height - y - height; e.g. y 100 and height 600 on a
        // 960-high screen give 260.
        _rect.y = Screen.height - _rect.y - _rect.height;
        // Dividing the rect's pixel size by Layer.localScale gives the factor applied to every
        // hard-coded layout offset below.
        scaleX = _rect.width/Layer.localScale.x;
        scaleY = _rect.height/Layer.localScale.y;
        int boxCount = power.GetLength(0);
        // With a 180-high box, scaleY 0.5 and the 3-pixel gap, rows start at 0, 93 and 186 and the
        // content is 279 high.
        float boxStep = boxTexture.height*scaleY + spaceHeight;
        float viewPortHeight = boxCount*boxStep;
        // The returned offset is written back to the shared scrollPosition so dragging persists
        // between OnGUI calls.
        scrollPosition = GUI.BeginScrollView(_rect, scrollPosition,new Rect(0,0,Screen.width, viewPortHeight));
            for (int i = 0; i < boxCount; ++i)	
            {
                GUI.DrawTexture(new Rect(0,i*boxStep,_rect.width, boxTexture.height*scaleY),boxTexture);
                GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,powerTexture1[i].width*scaleX,powerTexture1[i].height*scaleY), powerTexture1[i]);
                // BUTTON_SHOP is a shared style whose backgrounds are overwritten here, so every
                // page sets them before drawing its button.
                buttonShopStyle.normal.background = textures[(int)TextureIndex.dollar_big];
                buttonShopStyle.active.background = textures[(int)TextureIndex.dollar_big];
                // GUI.Button returns true only in the event pass where a click completes, so Buy
                // runs once per click with the row index.
                if (GUI.Button(new Rect(430*scaleX, i*boxStep+100*scaleY,textures[(int)TextureIndex.dollar_big].width*scaleX, textures[(int)TextureIndex.dollar_big].height*scaleY), string.Empty, buttonShopStyle))
                {
                    Buy(i);
                }
                GUI.DrawTexture(new Rect(445*scaleX, i*boxStep+107*scaleY,textures[(int)TextureIndex.coins_big].width*scaleX, textures[(int)TextureIndex.coins_big].height*scaleY),textures[(int)TextureIndex.coins_big]);
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+40*scaleY,powerTexture2[i].width*scaleX,powerTexture2[i].height*scaleY), powerTexture2[i]);
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+90*scaleY,powerTexture3[i].width*scaleX,powerTexture3[i].height*scaleY), powerTexture3[i]);
                // An unassigned Unity object converts to false, so rows without a fourth texture
                // skip it.
                if (powerTexture4[i])
                {
                    GUI.DrawTexture(new Rect(420*scaleX, i*boxStep+30*scaleY,powerTexture4[i].width*scaleX,powerTexture4[i].height*scaleY), powerTexture4[i]);
                }
                DrawNum(515*scaleX,i*boxStep+115*scaleY, power[i,0]);
            }
        GUI.EndScrollView();
    }
    /// <summary>
    /// Same layout as DrawPower for the gold rows, plus a badge and doubled amount for packs not
    /// yet bought.
    /// </summary>
    void DrawGold()
    {
        GUI.skin = SelfGUISkin;
        GUIStyle buttonShopStyle = SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_SHOP];
        GUIStyle buttonPopupStyle =  SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_POPUP];
        //从组件上转换矩形，矩形的坐标也需要进行坐标系转换（右上-->左下）
        Rect _rect = Layer.guiTexture.GetScreenRect();
        _rect.y = Screen.height - _rect.y - _rect.height;
        scaleX = _rect.width/Layer.localScale.x;
        scaleY = _rect.height/Layer.localScale.y;
        int boxCount = gold.GetLength(0);
        float boxStep = boxTexture.height*scaleY + spaceHeight;
        float viewPortHeight = boxCount*boxStep;
        scrollPosition = GUI.BeginScrollView(_rect, scrollPosition,new Rect(0,0,Screen.width, viewPortHeight));
        PlayerPref playerPref = PlayerPref.identity();
            for (int i = 0; i < boxCount; ++i)	
            {
                GUI.DrawTexture(new Rect(0,i*boxStep,_rect.width, boxTexture.height*scaleY),boxTexture);
                GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,goldTexture3[i].width*scaleX,goldTexture3[i].height*scaleY), goldTexture3[i]);
                // True until prefData.IsBuyed reports this pack purchased. The flag both draws the
                // double_on badge and is passed to Buy so the granted amount is doubled.
                bool _double = playerPref.prefData.IsBuyed(i) == false;
                buttonShopStyle.normal.background = textures[(int)TextureIndex.dollar_big];
                buttonShopStyle.active.background = textures[(int)TextureIndex.dollar_big];
                if (GUI.Button(new Rect(430*scaleX, i*boxStep+100*scaleY,textures[(int)TextureIndex.dollar_big].width*scaleX, textures[(int)TextureIndex.dollar_big].height*scaleY), string.Empty, buttonShopStyle))
                {
                    Buy(i, _double);
                }
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+40*scaleY,goldTexture1[i].width*scaleX,goldTexture1[i].height*scaleY), goldTexture1[i]);
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+90*scaleY,goldTexture2[i].width*scaleX,goldTexture2[i].height*scaleY), goldTexture2[i]);
                if (goldTexture4[i])
                {
                    GUI.DrawTexture(new Rect(420*scaleX, i*boxStep+30*scaleY,goldTexture4[i].width*scaleX,goldTexture4[i].height*scaleY), goldTexture4[i]);
                }
                if (_double)
                {
                    GUI.DrawTexture(new Rect(15*scaleX, i*boxStep+120*scaleY,textures[(int)TextureIndex.double_on].width*scaleX,textures[(int)TextureIndex.double_on].height*scaleY), textures[(int)TextureIndex.double_on]);
                }

                // _head puts the 'T' glyph, num[10], before the price, so a price of 5 draws two
                // glyphs centred on x 500.
                DrawNum(500*scaleX,i*boxStep+115*scaleY, gold[i,0], true);
            }
        GUI.EndScrollView();
    }
    /// <summary>
    /// Item page with taller boxes showing the owned count from prefData.GetItem, and either a buy
    /// button with its price or a done mark once a limited item reaches its limit.
    /// </summary>
    void DrawItem()
    {
        float boxOffsetY = 20f;
        GUI.skin = SelfGUISkin;
        GUIStyle buttonShopStyle = SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_SHOP];
        GUIStyle buttonPopupStyle =  SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_POPUP];
        //从组件上转换矩形，矩形的坐标也需要进行坐标系转换（右上-->左下）
        Rect _rect = Layer.guiTexture.GetScreenRect();
        _rect.y = Screen.height - _rect.y - _rect.height;
        scaleX = _rect.width/Layer.localScale.x;
        scaleY = _rect.height/Layer.localScale.y;
        int boxCount = item.GetLength(0);
        // boxOffsetY is added before scaling and the gap is 2 pixels; with a 180-high box and
        // scaleY 0.5 each row takes 200*0.5+2 = 102.
        float boxStep = (boxTexture.height+boxOffsetY)*scaleY + 2f;
        float viewPortHeight = boxCount*boxStep;
        scrollPosition = GUI.BeginScrollView(_rect, scrollPosition,new Rect(0,0,Screen.width, viewPortHeight));
        PlayerPref playerPref = PlayerPref.identity();
            for (int i = 0; i < boxCount; ++i)	
            {
                // Owned count for this row's item type, drawn beside the bag icon and compared
                // with the row's limit.
                int currentItemCount = playerPref.prefData.GetItem(item[i,0]);
                GUI.DrawTexture(new Rect(0,i*boxStep,_rect.width, (boxTexture.height+boxOffsetY)*scaleY),boxTexture);
                // Drawn first at the icon's origin, so the strip sits under the item icon; in the
                // item table only the two Fly rows match.
                if (item[i,0] == (int)ItemType.SpeedUp || item[i,0] == (int)ItemType.Fly)
                {
                    GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,textures[(int)TextureIndex.strip].width*scaleX,textures[(int)TextureIndex.strip].height*scaleY), textures[(int)TextureIndex.strip]);
                }
                GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,itemTexture1[i].width*scaleX,itemTexture1[i].height*scaleY), itemTexture1[i]);
                GUI.DrawTexture(new Rect(22*scaleX, i*boxStep+151*scaleY,textures[(int)TextureIndex.bag].width*scaleX,textures[(int)TextureIndex.bag].height*scaleY), textures[(int)TextureIndex.bag]);
                DrawNum2_Left(100*scaleX,i*boxStep+151*scaleY, currentItemCount);
                buttonShopStyle.normal.background = textures[(int)TextureIndex.dollar_big];
                buttonShopStyle.active.background = textures[(int)TextureIndex.dollar_big];
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+40*scaleY,itemTexture2[i].width*scaleX,itemTexture2[i].height*scaleY), itemTexture2[i]);
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+90*scaleY,itemTexture3[i].width*scaleX,itemTexture3[i].height*scaleY), itemTexture3[i]);

                int cMoney = item[i,1];
                int cCoin = item[i,2];
                int cGold = item[i,4];
                int cLimitItemCount = item[i,5];
                // A limit of -1 always shows the button. Otherwise it shows only while the owned
                // count is below the limit; e.g. limit 3 with 3 owned draws the done mark instead,
                // and no Buy call can come from that row.
                if (cLimitItemCount == -1 || currentItemCount < cLimitItemCount)
                {
                    if (GUI.Button(new Rect(430*scaleX, i*boxStep+100*scaleY,textures[(int)TextureIndex.dollar_big].width*scaleX, textures[(int)TextureIndex.dollar_big].height*scaleY), string.Empty, buttonShopStyle))
                    {
                        Buy(i);
                    }
                    // Only the first non-zero price column is shown, in the same order BuyItem
                    // checks them, so the label matches the currency charged.
                    if (cMoney != 0)
                    {
                        GUI.DrawTexture(new Rect(445*scaleX, i*boxStep+107*scaleY,textures[(int)TextureIndex.coins_big].width*scaleX, textures[(int)TextureIndex.coins_big].height*scaleY),textures[(int)TextureIndex.coins_big]);
                        DrawNum(515*scaleX,i*boxStep+115*scaleY, cMoney);
                    }
                    else if (cCoin != 0)
                    {
                        GUI.DrawTexture(new Rect(445*scaleX, i*boxStep+107*scaleY,textures[(int)TextureIndex.coins_big].width*scaleX, textures[(int)TextureIndex.coins_big].height*scaleY),textures[(int)TextureIndex.coins]);
                        DrawNum(515*scaleX,i*boxStep+115*scaleY, cCoin);
                    }
                    else if (cGold != 0)
                    {
                        DrawNum(495*scaleX,i*boxStep+115*scaleY, cGold, true);
                    }
                } else {
                    // The done texture is drawn at twice its size where the button would be.
                    GUI.DrawTexture(new Rect(435*scaleX, i*boxStep+107*scaleY,textures[(int)TextureIndex.done].width*2*scaleX, textures[(int)TextureIndex.done].height*2*scaleY),textures[(int)TextureIndex.done]);
                }
            }
        GUI.EndScrollView();
    }
    /// <summary>
    /// Skill page. Instead of scaling each rect, it sets GUI.matrix to move to the panel's top-left
    /// and scale by pixels per layout unit, then draws in layout units with scaleX and scaleY at 1.
    /// </summary>
    void DrawUpgrade()
    {
        float boxOffsetY = 20f;
        GUI.skin = SelfGUISkin;
        GUIStyle buttonShopStyle = SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_SHOP];
        GUIStyle buttonPopupStyle =  SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_POPUP];
        //从组件上转换矩形，矩形的坐标也需要进行坐标系转换（左下-->右上）
        Rect _rect = Layer.guiTexture.GetScreenRect();
        Rect _matrixRect = Layer.guiTexture.GetScreenRect();
        _matrixRect.y = Screen.height - _matrixRect.y - _matrixRect.height;
        // _matrixRect keeps the converted pixel position but takes Layer.localScale as its size,
        // which the matrix scale then stretches back to the rect's pixel size.
        _matrixRect.width = Layer.localScale.x;
        _matrixRect.height = Layer.localScale.y;
        // DrawNum reads these fields, so leaving the previous page's values would scale numbers
        // twice under the matrix.
        scaleX = 1;
        scaleY = 1;
        // Saved so it can be restored after the scroll view; GUI.matrix applies to everything
        // drawn later in the same GUI pass.
        Matrix4x4 _matrix = GUI.matrix;
        Vector3 scaleVector3 = Vector3.one;
        Vector3 vector3Trans = Vector3.zero;
        scaleVector3.x = _rect.width/Layer.localScale.x;
        scaleVector3.y = _rect.height/Layer.localScale.y;
        int boxCount = skill.GetLength(0);
        // With scaleY at 1 this is in layout units: a 180-high box gives 202 per row, and the
        // matrix converts that to pixels.
        float boxStep = (boxTexture.height+boxOffsetY)*scaleY + 2f;
        float viewPortHeight = boxCount*boxStep;

        vector3Trans.x = _matrixRect.x;
        vector3Trans.y = _matrixRect.y;
        // A layout point (x, y) lands at pixel (rect.x + x*sx, top + y*sy), where sx and sy are
        // the scale factors computed above.
        GUI.matrix = Matrix4x4.TRS(vector3Trans, Quaternion.identity, scaleVector3);

        // The two true arguments always show both scrollbars, and the view and content share one
        // width.
        scrollPosition = GUI.BeginScrollView(new Rect(0,0,_matrixRect.width, _matrixRect.height), scrollPosition, new Rect(0,0,_matrixRect.width, viewPortHeight), true, true);
        PlayerPref playerPref = PlayerPref.identity();
            for (int i = 0; i < boxCount; ++i)	
            {
                // Defaults for a skill with no saved data: one star, no progress pips, cost
                // upGradeCoin[0,0].
                int _currentSkillStar = 1;
                int _currentSkillExp = 0;
                int _needGold = upGradeCoin[0,0];
                SkillData skillData = playerPref.prefData.GetSkill(skill[i,0]);
                if (skillData != null)
                {
                    _currentSkillStar = skillData.star;
                    _currentSkillExp = skillData.exp;
                    // Indexes with the stored star and exp, so both must be inside the table's 5x5
                    // range.
                    _needGold = upGradeCoin[skillData.star-1, skillData.exp];
                }
                GUI.DrawTexture(new Rect(0,i*boxStep,_matrixRect.width, (boxTexture.height+ boxOffsetY)*scaleY),boxTexture);
                if (skill[i,0] == (int)ItemType.SpeedUp)
                {
                    GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,textures[(int)TextureIndex.strip].width*scaleX,textures[(int)TextureIndex.strip].height*scaleY), textures[(int)TextureIndex.strip]);
                }
                GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,skillTexture1[i].width*scaleX,skillTexture1[i].height*scaleY), skillTexture1[i]);
                // One star per level, 28 layout units apart starting at x 330.
                for (int j = 0; j < _currentSkillStar; ++j)
                {
                    GUI.DrawTexture(new Rect((330+j*28)*scaleX, i*boxStep+45*scaleY,textures[(int)TextureIndex.star_blue].width*scaleX, textures[(int)TextureIndex.star_blue].height*scaleY),textures[(int)TextureIndex.star_blue]);
                }
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+40*scaleY,skillTexture2[i].width*scaleX,skillTexture2[i].height*scaleY), skillTexture2[i]);
                // Star 5 is the top level: the button, pips and cost are hidden, so UpSkill cannot
                // be reached from this page for a maxed skill.
                if (_currentSkillStar != 5)
                {
                    buttonShopStyle.normal.background = textures[(int)TextureIndex.coins_button];
                    buttonShopStyle.active.background = textures[(int)TextureIndex.coins_button];
                    if (GUI.Button(new Rect(430*scaleX, i*boxStep+80*scaleY,textures[(int)TextureIndex.coins_button].width*scaleX, textures[(int)TextureIndex.coins_button].height*scaleY), string.Empty, buttonShopStyle))
                    {
                        Buy(i);
                    }
                    GUI.DrawTexture(new Rect(481*scaleX, i*boxStep+90*scaleY,textures[(int)TextureIndex.coins].width*scaleX,textures[(int)TextureIndex.coins].height*scaleY), textures[(int)TextureIndex.coins]);
                    // Five progress pips; the first exp of them use the lit texture, so exp 2
                    // lights pips 0 and 1.
                    for (int j = 0; j < 5; ++j)
                    {
                        GUI.DrawTexture(new Rect((150+j*50)*scaleX, i*boxStep+95*scaleY,textures[(int)TextureIndex.coin_small].width*scaleX, textures[(int)TextureIndex.coin_small].height*scaleY),(_currentSkillExp > j? textures[(int)TextureIndex.coin_small_on] : textures[(int)TextureIndex.coin_small]));
                    }
                    DrawNum(495*scaleX, i*boxStep+138*scaleY, _needGold);
                }
                 // The skill id is cast to SkillController.SkillType, and its value, rounded to
                 // one decimal, fills the {0} of the matching skillText line.
                 string skillContentString = string.Format( skillText[i,0] , System.Math.Round(SkillController.GetSkillValue((SkillController.SkillType)skill[i,0]),1));
                 GUI.Label(new Rect(27*scaleX, i*boxStep+155*scaleY,400,20), skillContentString, buttonPopupStyle);
            }
        GUI.EndScrollView();
        // Restored after EndScrollView so the translation and scale do not affect anything drawn
        // afterwards.
        GUI.matrix = _matrix;
    }
    /// <summary>
    /// Draws the skill page like DrawUpgrade but scales every rect by scaleX and scaleY, with the
    /// label 140 units into the box instead of 155.
    /// </summary>
    void DrawUpgrade2()
    {
        float boxOffsetY = 20f;
        GUI.skin = SelfGUISkin;
        GUIStyle buttonShopStyle = SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_SHOP];
        GUIStyle buttonPopupStyle =  SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_POPUP];
        //从组件上转换矩形，矩形的坐标也需要进行坐标系转换（右上-->左下）
        Rect _rect = Layer.guiTexture.GetScreenRect();
        _rect.y = Screen.height - _rect.y - _rect.height;
        scaleX = _rect.width/Layer.localScale.x;
        scaleY = _rect.height/Layer.localScale.y;
        Matrix4x4 _matrix = GUI.matrix;
        Vector3 scaleVector3 = Vector3.one;
        Vector3 vector3Trans = Vector3.zero;
        int boxCount = skill.GetLength(0);
        float boxStep = (boxTexture.height+boxOffsetY)*scaleY + 2f;
        float viewPortHeight = boxCount*boxStep;
        scrollPosition = GUI.BeginScrollView(_rect, scrollPosition,new Rect(0,0,Screen.width, viewPortHeight));
        PlayerPref playerPref = PlayerPref.identity();
            for (int i = 0; i < boxCount; ++i)	
            {
                int _currentSkillStar = 1;
                int _currentSkillExp = 0;
                int _needGold = upGradeCoin[0,0];
                SkillData skillData = playerPref.prefData.GetSkill(skill[i,0]);
                if (skillData != null)
                {
                    _currentSkillStar = skillData.star;
                    _currentSkillExp = skillData.exp;
                    _needGold = upGradeCoin[skillData.star-1, skillData.exp];
                }
                GUI.DrawTexture(new Rect(0,i*boxStep,_rect.width, (boxTexture.height+ boxOffsetY)*scaleY),boxTexture);
                GUI.DrawTexture(new Rect(27*scaleX, i*boxStep+28*scaleY,skillTexture1[i].width*scaleX,skillTexture1[i].height*scaleY), skillTexture1[i]);
                for (int j = 0; j < _currentSkillStar; ++j)
                {
                    GUI.DrawTexture(new Rect((330+j*28)*scaleX, i*boxStep+45*scaleY,textures[(int)TextureIndex.star_blue].width*scaleX, textures[(int)TextureIndex.star_blue].height*scaleY),textures[(int)TextureIndex.star_blue]);
                }
                GUI.DrawTexture(new Rect(150*scaleX, i*boxStep+40*scaleY,skillTexture2[i].width*scaleX,skillTexture2[i].height*scaleY), skillTexture2[i]);
                if (_currentSkillStar != 5)
                {
                    buttonShopStyle.normal.background = textures[(int)TextureIndex.coins_button];
                    buttonShopStyle.active.background = textures[(int)TextureIndex.coins_button];
                    if (GUI.Button(new Rect(430*scaleX, i*boxStep+80*scaleY,textures[(int)TextureIndex.coins_button].width*scaleX, textures[(int)TextureIndex.coins_button].height*scaleY), string.Empty, buttonShopStyle))
                    {
                        Buy(i);
                    }
                    GUI.DrawTexture(new Rect(481*scaleX, i*boxStep+90*scaleY,textures[(int)TextureIndex.coins].width*scaleX,textures[(int)TextureIndex.coins].height*scaleY), textures[(int)TextureIndex.coins]);
                    for (int j = 0; j < 5; ++j)
                    {
                        GUI.DrawTexture(new Rect((150+j*50)*scaleX, i*boxStep+95*scaleY,textures[(int)TextureIndex.coin_small].width*scaleX, textures[(int)TextureIndex.coin_small].height*scaleY),(_currentSkillExp > j? textures[(int)TextureIndex.coin_small_on] : textures[(int)TextureIndex.coin_small]));
                    }
                    DrawNum(495*scaleX, i*boxStep+138*scaleY, _needGold);
                }
                 string skillContentString = string.Format( skillText[i,0] , System.Math.Round(SkillController.GetSkillValue((SkillController.SkillType)skill[i,0]),1));
                 scaleVector3.x = Screen.width/640f;
                 scaleVector3.y = Screen.height/906f;
                 GUI.Label(new Rect(27*scaleX, i*boxStep+140*scaleY,500,20), skillContentString, buttonPopupStyle);
            }
        GUI.EndScrollView();
    }
    /// <summary>
    /// Code entry page: positions a scroll view on textFieldLayer with a translate-and-scale
    /// GUI.matrix as DrawUpgrade does, enlarges the matrix for the text field, and restores the
    /// saved matrix at the end.
    /// </summary>
    void DrawGift()
    {
        float boxOffsetY = 20f;
        GUI.skin = SelfGUISkin;
        GUIStyle buttonShopStyle = SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_SHOP];
        GUIStyle buttonPopupStyle =  SelfGUISkin.customStyles[(int)SelfGUIStyle.CustomStyleIndex.BUTTON_POPUP];
        //从组件上转换矩形，矩形的坐标也需要进行坐标系转换（左下-->右上）
        Rect _rect = textFieldLayer.guiTexture.GetScreenRect();
        Rect _matrixRect = textFieldLayer.guiTexture.GetScreenRect();
        _matrixRect.y = Screen.height - _matrixRect.y - _matrixRect.height;
        _matrixRect.width = textFieldLayer.localScale.x;
        _matrixRect.height = textFieldLayer.localScale.y;
        scaleX = 1;
        scaleY = 1;
        Matrix4x4 _matrix = GUI.matrix;
        Vector3 scaleVector3 = Vector3.one;
        Vector3 vector3Trans = Vector3.zero;
        scaleVector3.x = _rect.width/textFieldLayer.localScale.x;
        scaleVector3.y = _rect.height/textFieldLayer.localScale.y;

        vector3Trans.x = _matrixRect.x;
        vector3Trans.y = _matrixRect.y;
        GUI.matrix = Matrix4x4.TRS(vector3Trans, Quaternion.identity, scaleVector3);
        scrollPosition = GUI.BeginScrollView(new Rect(0,0,_matrixRect.width, _matrixRect.height), scrollPosition, new Rect(0,0,_matrixRect.width, _matrixRect.height), true, true);
        // Changed after BeginScrollView, so the scroll view keeps its size while the text field
        // inside is drawn 1.2 times larger: its 260x100 rect covers 312x120 layout units.
        GUI.matrix = Matrix4x4.TRS(vector3Trans, Quaternion.identity, Vector3.Scale(scaleVector3, new Vector3(1.2f,1.2f,1.2f)));
		// The third argument caps input at 20 characters; storing the result keeps the typed text
		// for the next OnGUI call.
		stringToEdit = GUI.TextField(new Rect(0, 0, 260, 100), stringToEdit, 20);
        GUI.EndScrollView();
        GUI.matrix = _matrix;
    }
    /// <summary>
    /// Draws _value as a row of num glyphs, with an optional 'T' glyph before (_head) or after
    /// (_tail). The row starts half its width left of _x plus half a glyph, so for 150 with glyph
    /// width w the glyphs start at _x - w, _x and _x + w. Every character must be a digit or 'T',
    /// because the rest are parsed with int.Parse.
    /// </summary>
    void DrawNum(float _x, float _y, int _value, bool _head = false, bool _tail = false)
    {
         StringBuilder	_stringBuilder=new StringBuilder(string.Format("{0}{1}{2}",(_head? "T": string.Empty),_value,(_tail? "T": string.Empty)));
         float _locateX = _x - num[0].width *scaleX* _stringBuilder.Length*0.5f;
         _locateX += num[0].width *scaleX* 0.5f;
         for (int i = 0; i < _stringBuilder.Length; i++)
         {
            string _string = _stringBuilder[i].ToString();
            // 'T' selects glyph 10; any other character is parsed as one digit and used directly
            // as the index into num.
            int	_number  = _string == "T" ? 10 : int.Parse(_string);
            GUI.DrawTexture(new Rect(_locateX,_y,num[0].width *scaleX,num[0].height*scaleY), num[_number]);
            _locateX += num[0].width* scaleX;
         }
    }
    /// <summary>
    /// Same centring and 'T' handling as DrawNum, using num2 glyphs.
    /// </summary>
    void DrawNum2(float _x, float _y, int _value, bool _head = false, bool _tail = false)
    {
         StringBuilder _stringBuilder=new StringBuilder(string.Format("{0}{1}{2}",(_head? "T": string.Empty),_value,(_tail? "T": string.Empty)));
         float _locateX = _x - num2[0].width*scaleX * _stringBuilder.Length*0.5f;
         _locateX += num2[0].width* scaleX*0.5f;
         for (int i = 0; i < _stringBuilder.Length; i++)
         {
            string _string = _stringBuilder[i].ToString();
            int	_number  = _string == "T" ? 10 : int.Parse(_string);
            GUI.DrawTexture(new Rect(_locateX,_y,num2[0].width *scaleX,num2[0].height*scaleY), num2[_number]);
            _locateX += num2[0].width* scaleX;
         }
    }
    /// <summary>
    /// Left-aligned variant: the first glyph starts half a glyph right of _x and each later one a
    /// full glyph further, so longer numbers grow to the right. DrawItem uses it for the owned
    /// count beside the bag.
    /// </summary>
    void DrawNum2_Left(float _x, float _y, int _value, bool _head = false, bool _tail = false)
    {
         StringBuilder _stringBuilder=new StringBuilder(string.Format("{0}{1}{2}",(_head? "T": string.Empty),_value,(_tail? "T": string.Empty)));
         float _locateX = _x;
         _locateX += num2[0].width* scaleX*0.5f;
         for (int i = 0; i < _stringBuilder.Length; i++)
         {
            string _string = _stringBuilder[i].ToString();
            int	_number  = _string == "T" ? 10 : int.Parse(_string);
            GUI.DrawTexture(new Rect(_locateX,_y,num2[0].width*scaleX,num2[0].height*scaleY), num2[_number]);
            _locateX += num2[0].width*scaleX;
         }
    }

    

    /// <summary>
    /// Sends a button press to the purchase for the current page; the Gift page has no purchase and
    /// falls to default. The select sound plays before the purchase is attempted, whether or not it
    /// succeeds.
    /// </summary>
    void Buy(int _index, bool _double = false)
    {
        if (show == false)
        {
            return;
        }
        SoundControllerScript.identity().PlaySoundEffect("select_1");
        switch (pageIndex)
        {
            case PageIndex.Power:
                BuyPower(_index, _double);
                break;
            case PageIndex.Gold:
                BuyGold(_index, _double);
                break;
            case PageIndex.Item:
                BuyItem(_index, _double);
                break;
            case PageIndex.UpGrade:
                UpSkill(_index, _double);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Calls prefData.BuyCoins with the row index, power[i,0] and power[i,3]. On success it adds
    /// power[i,0] to the EnergyUp achievement and saves; otherwise it opens the gold shop box.
    /// </summary>
    void BuyPower(int _index, bool _double = false)
    {
        PlayerPref playerPref = PlayerPref.identity();
        if (playerPref.prefData.BuyCoins(_index, power[_index,0],power[_index,3] ))
        {
            achievController.UpDateAchievData((int)AchievController.AchievDataType.EnergyUp, power[_index,0]);
            playerPref.Save();
        }
        else
        {
            ShowGoldShop();
        }
    }
    /// <summary>
    /// In GameConfig.DebugMode the gold is granted at once through prefData.BuyGold; otherwise a
    /// payment request is sent and the grant waits for OrderCallBack.
    /// </summary>
    void BuyGold(int _index, bool _double = false)
    {
        PlayerPref playerPref = PlayerPref.identity();
        if (GameConfig.DebugMode)
        {
              if(playerPref.prefData.BuyGold( _index, ( _double? 2 : 1 )*gold [_index,3]))
              {
                  playerPref.Save();
              }		
              return;
        }
        {
            // Builds GOLD,<amount>,<index>, the shape OrderCallBack parses; e.g. pack 2 never
            // bought gives GOLD,260,2, twice its 130.
            StringBuilder _detail = new StringBuilder();
            _detail.Append("GOLD,");
            _detail.Append((_double ? 2 : 1) * gold[_index, 3]);
            _detail.Append(",");
            _detail.Append(_index);
            string _paymentCode = string.Empty;
            string _paymentInfo = string.Empty;
            // Indexes 0..4 map to SHOP_PAYMENT rows 4..8, and any other index leaves both strings
            // empty. GameConfig.PaymentFlag selects the column.
            if (_index >= 0 && _index < 5)
            {
                _paymentCode = GameConfig.SHOP_PAYMENT[4 + _index, GameConfig.PaymentFlag];
                _paymentInfo = GameConfig.SHOP_PAYMENT[4 + _index, GameConfig.PAYMENT_INFOR_FLAG];
            }
            // The receiver name and the method name OrderCallBack are passed as strings, so
            // renaming OrderCallBack must be matched here.
            PaymentScript.identity().CallPaymentWithDetail("ScrollCamera", "OrderCallBack", _paymentCode, _detail.ToString(), _paymentInfo);
        }
    }
    /// <summary>
    /// Charges by the first non-zero price column of the item row: gold, then coins, then the
    /// payment path. For gold and coins the balance is checked first, and a shortfall opens the
    /// matching shop box; item[i,3] is the quantity passed to prefData.BuyItem.
    /// </summary>
    void BuyItem(int _index, bool _double = false)
    {
        PlayerPref playerPref = PlayerPref.identity();
        int cMoney = item[_index,1];
        int cCoin = item[_index,2];
        int cGold = item[_index,4];
        if (cMoney > 0) 
        {
            if (playerPref.prefData.gold >= cMoney)
            {
                // && short-circuits, so BuyItem runs only after the deduction reports success; the
                // PowerUp achievement, by the gold spent, and the save follow only when both
                // succeed.
                if (playerPref.prefData.AddGold(-1*cMoney)&&playerPref.prefData.BuyItem(item[_index,0],item[_index,3]))
                {
                    achievController.UpDateAchievData((int)AchievController.AchievDataType.PowerUp, cMoney);
                    playerPref.Save();	
                }
            }
            else
            {
                ShowGoldShop();
            }
        }
        else if (cCoin > 0)
        {
            // Mirrors the gold branch with coins, without an achievement update.
            if (playerPref.prefData.coins >= cCoin)
            {			
                if (playerPref.prefData.AddCoins(-1*cCoin)&&playerPref.prefData.BuyItem(item[_index,0],item[_index,3]))
                {
                    playerPref.Save();	
                }
            }
            else 
            {	
                ShowCoinShop();
            }
        }
        else if (cGold > 0)
        {
            // DebugMode grants the item directly, playing message sound 19 for VIP01. Otherwise a
            // payment starts with SHOP_PAYMENT row 9 and detail VIP,1, which OrderCallBack handles
            // in its VIP branch.
            if (GameConfig.DebugMode)
            {
                if(playerPref.prefData.BuyItem(item[_index,0],item[_index,3]))
                {
                    playerPref.Save();		
                    if(item[_index,0] == (int)ItemType.VIP01)
                    {
                        SoundControllerScript.identity().PlayMessageSound("19");
                    }
                }
            }
            else
            {
                PaymentScript.identity().CallPaymentWithDetail("ScrollCamera", "OrderCallBack", GameConfig.SHOP_PAYMENT[9, GameConfig.PaymentFlag], "VIP,1", GameConfig.SHOP_PAYMENT[9, GameConfig.PAYMENT_INFOR_FLAG]);
            }
        }
    }

	/// <summary>
	/// Cost is upGradeCoin[star-1, exp] for saved skill data, or upGradeCoin[0,0] when GetSkill
	/// returns null; e.g. star 2, exp 3 costs 6000 coins. With enough coins it deducts them, calls
	/// prefData.UpSkill, and saves only if both succeed; otherwise it opens the coin shop box.
	/// </summary>
	void UpSkill(int _index, bool _double = false){
		PlayerPref playerPref = PlayerPref.identity();
        SkillData skillData = playerPref.prefData.GetSkill(skill[_index,0]);
        int needGold = upGradeCoin[0,0];
        if(skillData!=null){
            needGold = upGradeCoin[skillData.star-1,skillData.exp];
        }
        if(playerPref.prefData.coins>=needGold){
            if(playerPref.prefData.AddCoins(-1*needGold)&&playerPref.prefData.UpSkill(skill[_index,0]))
            {
                playerPref.Save();
            }
        }else{
            ShowCoinShop();
        }
	}
    /// <summary>
    /// Opens the gold shop box through Main_TouchController when gold is short.
    /// </summary>
    void ShowGoldShop()
    {
        Main_TouchController.identity().ShowShopBoxWith(ShopBoxIndex.Gold);
    }

    /// <summary>
    /// Opens the coin shop box through Main_TouchController when coins are short.
    /// </summary>
    void ShowCoinShop()
    {
        Main_TouchController.identity().ShowShopBoxWith(ShopBoxIndex.Coin);
    }

    /// <summary>
    /// Redeems a code with a linear, exact-match search of codeData, then a one-time check in
    /// prefData. A code that is found and unused is recorded, its reward granted by gift type,
    /// saved, and its CodeData returned. Unknown codes show GAME_MESSAGE[1,0] and used ones
    /// GAME_MESSAGE[1,1] when _popupMsg is set, and both return null. codeData must not be null, so
    /// BuildCodeList or ClearCodeList must run first.
    /// </summary>
    public CodeData Complete(string _code)
    {
        bool finded = false;
        CodeData codeDataRef = null;
        foreach (CodeData data in this.codeData) {
            if (data.code == _code) {
                finded = true;
                codeDataRef = data;
                break;
            }
        }

        if (finded) {
            PlayerPref _playerPref = PlayerPref.identity();
            if (_playerPref.prefData.GetICodeData(codeDataRef.code) == 0) {
                // Recorded before the reward is granted; the single Save below persists both.
                _playerPref.prefData.AddICode(codeDataRef.code, 1);
                // giftId is cast straight to DayGiftBox.GiftType, so table ids must match that
                // enum's values.
                DayGiftBox.GiftType giftType = (DayGiftBox.GiftType)codeDataRef.giftId;
                // Item types go to AddItem, gold and coins to their balances, and patch and
                // gift-box types to AddSPItem, each with the entry's count. A type not listed
                // grants nothing but still leaves the code marked used.
                switch (giftType) {
                    case DayGiftBox.GiftType.XChange:
                    case DayGiftBox.GiftType.Box:
                    case DayGiftBox.GiftType.Five:
                    case DayGiftBox.GiftType.BarCode:
                    case DayGiftBox.GiftType.VIP01:
                    case DayGiftBox.GiftType.SpeedUp:
                    case DayGiftBox.GiftType.RePlay:
                    case DayGiftBox.GiftType.Magnet:
                    case DayGiftBox.GiftType.Fly:
                    case DayGiftBox.GiftType.FreePlay:
                        _playerPref.prefData.AddItem((int)giftType, codeDataRef.count);
                        break;
                    case DayGiftBox.GiftType.Gold:
                        _playerPref.prefData.AddGold(codeDataRef.count);
                        break;
                    case DayGiftBox.GiftType.Coin:
                        _playerPref.prefData.AddCoins(codeDataRef.count);
                        break;
                    
                    case DayGiftBox.GiftType.Patch_Panda:
                    case DayGiftBox.GiftType.Patch_Dog:
                    case DayGiftBox.GiftType.Patch_Cat:
                    case DayGiftBox.GiftType.Patch_Duck:
                        _playerPref.prefData.AddSPItem((int)giftType, codeDataRef.count);
                        break;
                    
                    case DayGiftBox.GiftType.DoubleDayGift:
                    case DayGiftBox.GiftType.VIPGiftBox:
                    case DayGiftBox.GiftType.GiftBox:
                        _playerPref.prefData.AddSPItem((int)giftType, codeDataRef.count);
                        break;

                    default:
                        break;
                }
                _playerPref.Save();

                return codeDataRef;
            } else {
                // No popup is created when the prefab is unassigned, and the method still returns
                // null.
                if (_popupMsg) {
                    GameObject _itemPopupBoxObj = Instantiate(_popupMsg, Vector3.zero, Quaternion.identity) as GameObject;
                    ItemPopupBox _itemPopupBox = _itemPopupBoxObj.GetComponent<ItemPopupBox>();
                    _itemPopupBox.initMessage(GameConfig.GAME_MESSAGE[1,1]);
                    _itemPopupBox.Show();
                }
            }
        } else {
            if (_popupMsg) {
                GameObject _itemPopupBoxObj = Instantiate(_popupMsg, Vector3.zero, Quaternion.identity) as GameObject;
                ItemPopupBox _itemPopupBox = _itemPopupBoxObj.GetComponent<ItemPopupBox>();
                _itemPopupBox.initMessage(GameConfig.GAME_MESSAGE[1,0]);
                _itemPopupBox.Show();
            }
        }
        return null;
    }
    public GameObject _popupMsg;
    /// <summary>
    /// Handles a payment result. FAILED and CANCEL are logged, reported through FlurryPlugin when
    /// GameConfig.EnableFlurry is on, and grant nothing. Any other result is split on commas, and
    /// its second field is parsed as an integer before the category is checked. It therefore needs
    /// at least two fields with an integer second field, whatever its category.
    /// </summary>
    public void OrderCallBack(string _result)
    {
        if(_result == "FAILED")
        {
            Debug.Log("FAILED");
            if (GameConfig.EnableFlurry)
            {
                Dictionary<string,string> articleParams = new Dictionary<string,string>();
                articleParams.Add(_result,_result);
                FlurryPlugin.logEvent(FlurryEventEnum.PAYMENT_CALLBACK_RESULT.ToString(),articleParams);		
            }
            return;
        }

        if(_result == "CANCEL")
        {
            Debug.Log("CANCEL");
            if (GameConfig.EnableFlurry)
            {
                Dictionary<string,string> articleParams = new Dictionary<string,string>();
                articleParams.Add(_result,_result);
                FlurryPlugin.logEvent(FlurryEventEnum.PAYMENT_CALLBACK_RESULT.ToString(),articleParams);		
            }
            return;
        }

        string[] dataString = _result.Split(',');

        string category = dataString[0];

        int number = int.Parse(dataString[1]);
        PlayerPref playerPref = PlayerPref.identity();
        // Requires exactly three fields; e.g. GOLD,260,2 grants 260 gold for pack 2 through
        // BuyGold.
        if (category == "GOLD" && dataString.Length == 3)
        {
            int _goldIndex = int.Parse(dataString[2]);
            if(playerPref.prefData.BuyGold( _goldIndex, number))
            {
                playerPref.Save();
            }
        }else if(category == "VIP")
        {
            // number is the VIP01 quantity; message sound 19 plays only when the grant succeeds.
            if(playerPref.prefData.BuyItem((int)ItemType.VIP01, number))
            {
                playerPref.Save();		
                SoundControllerScript.identity().PlayMessageSound("19");
            }
        }
        
        // Reached for every result except FAILED and CANCEL, including unrecognised categories;
        // the category is the key and the whole result the value.
        if (GameConfig.EnableFlurry)
        {
            Dictionary<string,string> articleParams = new Dictionary<string,string>();
            articleParams.Add(category,_result);
            FlurryPlugin.logEvent(FlurryEventEnum.PAYMENT_CALLBACK_RESULT.ToString(),articleParams);		
        }
    }
}
