/*
 * Builds an achievement list panel with Unity's immediate-mode GUI. init walks the static
 * achievement table and asks achievController for each entry's state. It counts the finished
 * entries into the two number widgets, and OnEnable runs it so the counters are fresh whenever the
 * panel is enabled. DrawAnch runs from OnGUI every frame and queries achievController again for
 * each visible row, reading its finish, geted, process and processTxt fields right after each
 * query, so those fields act as shared per-row state. A claim goes through GetGift, which pays out
 * only when the save data accepts it, then saves, reruns init and refreshes achievIcon.
 */
using UnityEngine;
using System.Text;

public class AnchievScrollView : CameraAdjustGUIElementSize 
{
	public AchievController achievController;
	public AchievIconScript achievIcon;
	/// <summary>
	/// Count of finished achievements, rebuilt from zero by each init call and passed back to the
	/// controller when row 26 is queried.
	/// </summary>
	public int finishOfAchi;
	public NumObjectScript finishNum , totalNum;
	
	/// <summary>
	/// Layout multipliers read by DrawNum and DrawNum2 for glyph size; DrawAnch sets both to 1
	/// because it scales through GUI.matrix instead.
	/// </summary>
	float scaleX , scaleY;
	
	public PageIndex pageIndex;
	
	//成就
	public static string[,] anchiev = new string[,]
	{
		{"0", "" , "" , "1", "0", "0" , "0"},
		{"1", "" , "" , "2", "0", "0" , "0"},
		{"2", "" , "" , "2", "0", "0" , "0"},
		{"3", "" , "" , "5", "0", "0" , "0"},
		{"4", "" , "" , "5", "0", "0" , "0"},
		{"5", "" , "" , "10", "0", "0" , "0"},
		{"6", "" , "" , "1", "0", "0" , "0"},
		{"7", "" , "" , "2", "0", "0" , "0"},
		{"8", "" , "" , "5", "0", "0" , "0"},
		{"9", "" , "" , "10", "0", "0" , "0"},
		{"10", "" , "" , "1", "0", "0" , "0"},
		{"11", "" , "" , "2", "0", "0" , "0"},
		{"12", "" , "" , "1", "0", "0" , "0"},
		{"13", "" , "" , "1", "0", "0" , "0"},
		{"14", "" , "" , "1", "0", "0" , "0"},
		{"15", "" , "" , "1", "0", "0" , "0"},
		{"16", "" , "" , "1", "0", "0" , "0"},
		{"17", "" , "" , "1", "0", "0" , "0"},
		{"18", "" , "" , "2", "0", "0" , "0"},
		{"19", "" , "" , "1", "0", "0" , "0"},
		{"20", "" , "" , "2", "0", "0" , "0"},
		{"21", "" , "" , "1", "0", "0" , "0"},
		{"22", "" , "" , "2", "0", "0" , "0"},
		{"23", "" , "" , "1", "0", "0" , "0"},
		{"24", "" , "" , "5", "0", "0" , "0"},
		{"25", "" , "" , "10", "0", "0" , "0"},
		{"26", "" , "" , "20", "0", "0" , "0"}
	};
	
	private float spaceHeight = 3f;

	public float[] anchievPrec;
	
	public int initDisplay = 5;//預設顯示個數
	/// <summary>
	/// displayFlag and initDisplay grow together in DrawAnch: once scrollPosition.y reaches
	/// displayFlag row heights, one more row is drawn. init does not reset either one, so the extra
	/// rows carry over between enables.
	/// </summary>
	private int displayFlag = 1;
	
	public Texture2D[] num;
	public Texture2D[] num2;

	public Texture2D[] anchievTexture1;
	/// <summary>
	/// anchievTexture2 and anchievTexture3 are filled lazily from anchievPath2 and anchievPath3 by
	/// DrawAnch and indexed by row, so each needs at least as many entries as rows drawn.
	/// </summary>
	public System.Collections.Generic.List<Texture2D> anchievTexture2 = new System.Collections.Generic.List<Texture2D>();
	public System.Collections.Generic.List<Texture2D> anchievTexture3 = new System.Collections.Generic.List<Texture2D>();
	public Texture2D[] anchievTexture4;
	public System.Collections.Generic.List<string> anchievPath2 = new System.Collections.Generic.List<string>();
	public System.Collections.Generic.List<string> anchievPath3 = new System.Collections.Generic.List<string>();


	void OnEnable()
	{
		init();
	}
	
	void OnGUI()
	{
		// When show is false nothing is drawn and no button on this panel reacts.
		if(!show) return;
		
		switch(pageIndex)
		{
			case PageIndex.Anch:
				DrawAnch();
				break;
		}
	}
	
	void init()
	{
		int n = anchiev.GetLength(0);
		finishOfAchi = 0;
			for(int i=0;i<n;i++)
			{
				// Row 26 is the last table row, so when it is queried finishOfAchi holds the count
				// of finished rows among the 26 before it, which is passed as the extra argument.
				if(anchiev[i,0] == "26")
					achievController.GetAchievData(int.Parse(anchiev[i,0]), finishOfAchi);
				else
					achievController.GetAchievData(int.Parse(anchiev[i,0]));
				// finish is read straight after the query, so the count relies on each
				// GetAchievData call refreshing it for that id.
				if(achievController.finish)finishOfAchi++;
			}
		
		finishNum.setValue(finishOfAchi);
		totalNum.setValue(anchiev.GetLength(0));
	}
	
	
	void DrawAnch()
	{
		float y = 5;
		GUI.skin = SelfGUISkin;
		
		GUIStyle normalButton = SelfGUISkin.customStyles[0];
		GUIStyle text = SelfGUISkin.customStyles[1];
		
		// selfRect is the element's screen rectangle; selfRect2 flips its y into GUI's top-left
		// origin and swaps its size for the layer scale, which serves as the panel's design-space
		// size.
		Rect selfRect = Layer.guiTexture.GetScreenRect();
		Rect selfRect2 = Layer.guiTexture.GetScreenRect();
		selfRect2.y = Screen.height - selfRect2.y - selfRect2.height;
		selfRect2.width = Layer.localScale.x;
		selfRect2.height = Layer.localScale.y;

		scaleX = 1;
		scaleY = 1;
		
		Matrix4x4 m = GUI.matrix;
		
		Vector3 s = Vector3.one;
		Vector3 p = Vector3.zero;
		
		// s maps design units to pixels: a 960-pixel-wide rect on a layer scaled 480 wide gives
		// s.x of 2, doubling every coordinate below.
		s.x = selfRect.width / Layer.localScale.x;
		s.y = selfRect.height / Layer.localScale.y;
		
		int len = anchiev.GetLength(0);
		// Row pitch is box height plus the 5-unit gap plus 2; a 150-high box gives spaceY 157, and
		// 27 rows give a content height of 4239.
		float spaceY = ((float)boxTexture.height + y) * scaleY + 2f;
		float h = (float)len * spaceY;
		
		p.x = selfRect2.x;
		p.y = selfRect2.y;
		
		// Everything drawn until the matrix is restored is moved to the panel corner and scaled by
		// s, so the scroll view can start at 0,0.
		GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, s);
		
		scrollPosition = GUI.BeginScrollView(
			new Rect( 0, 0, selfRect2.width, selfRect2.height), 
			scrollPosition, 
			new Rect(0, 0, selfRect2.width, h), 
			true,
			true
		);
		
		// Only one row is unlocked per OnGUI call; with spaceY 157, scrolling to 157 raises the
		// limit from 5 rows to 6.
		if(scrollPosition.y >= displayFlag * spaceY)
		{
			displayFlag++;
			initDisplay++;
		}
		
		for(int i=0;i<len && i<initDisplay;i++)
		{			
			Color c = GUI.color;
			
			// Row 26 is queried with the finished count, as init does.
			if(anchiev[i,0] == "26")
				achievController.GetAchievData(int.Parse(anchiev[i,0]), finishOfAchi);
			else
				achievController.GetAchievData(int.Parse(anchiev[i,0]));

			// Columns 3 to 6 of the row hold gold, coin, item index and item count; only gold and
			// coin change what is drawn below.
			int gold = int.Parse(anchiev[i,3]);
			int coin = int.Parse(anchiev[i,4]);
			int item = int.Parse(anchiev[i,5]);
			int itemNum = int.Parse(anchiev[i,6]);
			
			
			GUI.DrawTexture(
				new Rect(0, i * spaceY, selfRect2.width, (float)boxTexture.height * scaleY), 
				boxTexture
			);

       		
			////////////////////「成就」頁////////////////////
			GUI.DrawTexture(new Rect(27f*scaleX, (float)i*spaceY + 28f*scaleY, (float)textures[5].width*scaleX, (float)textures[5].height*scaleY), textures[5]);
			// UV coordinates start at the bottom, so this takes the lower process fraction of
			// textures[6] and puts it at the bottom of the slot; at process 0.25 the bar is a
			// quarter high and moved down by three quarters of the texture height.
			Rect textureRect1 = new Rect(0, 0, 1, achievController.process);
			GUI.DrawTextureWithTexCoords(new Rect(27f*scaleX, (float)i*spaceY + 28f*scaleY + (float)textures[6].height*scaleY*(1-achievController.process), (float)textures[6].width*scaleX, (float)textures[6].height*scaleY * achievController.process), textures[6], textureRect1);
			
			//商店按钮			
			normalButton.normal.background = textures[8];
			normalButton.active.background = textures[8];

			// A failed load leaves null, so the load is tried again on the next frame.
			if(anchievTexture2[i] == null) anchievTexture2[i] = GetTextureWithPath(anchievPath2[i]);
			if(anchievTexture2[i])
				GUI.DrawTexture(new Rect(150f*scaleX, (float)i*spaceY + 40f*scaleY, anchievTexture2[i].width*scaleX, anchievTexture2[i].height*scaleY), anchievTexture2[i]);

			if(anchievTexture3[i] == null) anchievTexture3[i] = GetTextureWithPath(anchievPath3[i]);
			if(anchievTexture3[i])
				GUI.DrawTexture(new Rect(150f*scaleX, (float)i*spaceY + 90f*scaleY, anchievTexture3[i].width*scaleX, anchievTexture3[i].height*scaleY), anchievTexture3[i]);
			
			// claimed becomes true only for an achievement that is finished and already collected;
			// it hides the reward icon and amount.
			bool claimed = false;
			if(achievController.finish && !achievController.geted)
			{
				if(GUI.Button(new Rect(430f*scaleX, (float)i*spaceY + 100f*scaleY, (float)textures[8].width*scaleX, (float)textures[8].height*scaleY), "", normalButton))
				{
					GetGift(i);
				}
			}
			else 
				if(!achievController.finish)
				{
					// The grey tint marks the button as not yet earned; GUI.color is restored at
					// once so later rows draw untinted.
					GUI.color = new Color(100/255f, 100/255f, 100/255f, 1f);
					GUI.DrawTexture(new Rect(430f*scaleX, (float)i*spaceY + 100f*scaleY, (float)textures[8].width*scaleX, (float)textures[8].height*scaleY), textures[8]);
					GUI.color = c;
				}
				else
				{
					claimed = true;
				}
			
			if(achievController.finish && !achievController.geted)
				GUI.DrawTexture(new Rect(15f*scaleX, (float)i*spaceY + 20f*scaleY, anchievTexture4[0].width*scaleX, anchievTexture4[0].height*scaleY), anchievTexture4[0]);


			// Gold wins over coins, matching GetGift; with neither positive, no icon is drawn and
			// the amount shown is 0.
			if(!claimed)
			{
				int value = 0;
				if(gold > 0) 
				{
					GUI.DrawTexture(new Rect(445f*scaleX, (float)i*spaceY + 30f*scaleY, (float)textures[2].width*scaleX, (float)textures[2].height*scaleY), textures[2]);
					value = gold;
				}
				else 
				if(coin > 0) 
				{
					GUI.DrawTexture(new Rect(445f*scaleX, (float)i*spaceY + 30f*scaleY, (float)textures[1].width*scaleX, (float)textures[1].height*scaleY), textures[1]);

					value = coin;
				}
				
				DrawNum2(518*scaleX, i*spaceY + 41f*scaleY, value);
			}
			GUI.Label(new Rect(27f*scaleX, (float)i*spaceY + 145f*scaleY, 400f, 20f), achievController.processTxt, text);
			
		}
		
		GUI.EndScrollView();

		// Restoring the saved matrix keeps other OnGUI drawing from inheriting this panel's
		// transform.
		GUI.matrix = m;
	}
	
	void DrawNum(float _x , float _y, int _value, bool _tail = false)
	{
		StringBuilder sb = new StringBuilder(string.Format("{0}{1}", _value , _tail ? "T" : ""));
		// The first glyph starts half the total width minus half a glyph left of _x: value 25 with
		// 20-wide glyphs puts glyphs at _x-10 and _x+10.
		float x = _x - ((float)num[0].width*scaleX*(float)sb.Length)/2 + ((float)num[0].width*scaleX)/2;
		for(int i=0;i<sb.Length;i++)
		{
			string ch = sb[i].ToString();
			// Digits map to num[0] through num[9] and the optional T suffix to num[10], so num
			// needs 11 entries when _tail is set.
			int index = ch == "T" ? 10 : int.Parse(ch);
			GUI.DrawTexture(new Rect(x , _y, (float)num[0].width*scaleX, (float)num[0].height*scaleY), num[index]);
			x += (float)num[0].width*scaleX;
		}
	}
	
	void DrawNum2(float _x , float _y, int _value, bool _tail = false)
	{
		StringBuilder sb = new StringBuilder(string.Format("{0}{1}", _value , _tail ? "T" : ""));
		// Same layout as DrawNum, drawn with the num2 glyph set.
		float x = _x - ((float)num2[0].width*scaleX*(float)sb.Length)/2 + ((float)num2[0].width*scaleX)/2;
		for(int i=0;i<sb.Length;i++)
		{
			string ch = sb[i].ToString();
			int index = ch == "T" ? 10 : int.Parse(ch);
			GUI.DrawTexture(new Rect(x , _y, (float)num2[0].width*scaleX, (float)num2[0].height*scaleY), num2[index]);
			x += (float)num2[0].width*scaleX;
		}
	}
	
	#region other function
	
	void GetGift(int _index ,bool _double = false)
	{
		if(!show) return;
		
		SoundControllerScript.identity().PlaySoundEffect("select_1");
		PlayerPref ppref = PlayerPref.identity();
		int i = int.Parse(anchiev[_index,0]) , gold = int.Parse(anchiev[_index,3]) , coin = int.Parse(anchiev[_index,4]) , shopIndex = int.Parse(anchiev[_index,5]) , shopNum = int.Parse(anchiev[_index,6]);
		// FinishAchievement gates the payout; when it returns false nothing is paid or saved.
		if(ppref.prefData.FinishAchievement(i))
		{
			// Only one reward kind is paid: gold if positive, else coins, else the item and count
			// from columns 5 and 6.
			if(gold > 0)
				ppref.prefData.AddGold(gold);
			else if(coin > 0)
				ppref.prefData.AddCoins(coin);
			else
				ppref.prefData.AddItem(shopIndex, shopNum);
			
			ppref.Save();
			
			// Rerunning init re-queries every row, so the finished count and the claim states
			// reflect this claim.
			init();
			
			achievIcon.init();
		}
	}
	
	public Texture2D GetTextureWithPath(string _path)
	{
		// Resources.Load takes paths relative to a Resources folder, so the prefix is stripped;
		// the as cast yields null when nothing matches.
		return Resources.Load(_path.Replace("Resources/",""), typeof(Texture2D)) as Texture2D;
	}
	#endregion
	
	/// <summary>
	/// OnGUI handles only Anch; any other value draws nothing.
	/// </summary>
	public enum PageIndex
	{
		Anch = 0,
		Gold,
		Coin
	}
	
	public enum ShopBoxIndex
	{
		Anch = 0,
		Gold,
		Coin
	}
}
