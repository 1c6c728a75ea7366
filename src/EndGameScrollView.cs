/*
 * Draws the pages of the end-of-game panel with Unity's immediate-mode GUI, and pageIndex chooses
 * the page each frame: a mission list, a skill upgrade list, or the friend page, whose method has
 * an empty body. The mission page reads completion flags that initQueation takes from the mission
 * controller, so initQueation should run before that page is shown. The upgrade page reads skill
 * levels from the PlayerPref singleton and prices and skills from the ShopScrollView tables. Its
 * buttons go through Buy to UpSkill, which charges coins and saves, or opens the coin shop through
 * endGameScoreBox.
 */
using UnityEngine;
using System;
using System.Text;
using SimpleJSON;

public class EndGameScrollView : CameraAdjustGUIElementSize 
{
	public EndGameScoreBox endGameScoreBox;
	
	
	float scaleX , scaleY;
	
	public PageIndex pageIndex;
	
	private float spaceHeight = 3f;
	
	/// <summary>
	/// Only the row count of this table is used; it sets how many mission rows are drawn, and
	/// quateTexture and finishQueat are indexed by the same row.
	/// </summary>
	public string[,] quateion = new string[,]
	{
		{"",  ""},
		{"", ""},
		{"", ""}
	};
	
	/// <summary>
	/// Holds three false flags until initQueation replaces it.
	/// </summary>
	private bool[] finishQueat = new bool[3];
	
	public Texture2D[] num;
	public Texture2D[] num2;
	
	public Texture2D[] quateTexture;
	public Texture2D[] queation;
	public Texture2D[] skillTexture1 , skillTexture2 , skillTexture3;
	
	
	public void initQueation()
	{
		// Array assignment shares the controller's array, so later changes to its flags show here
		// without calling this again.
		finishQueat = ActorScript.identity().missionController.finished;
	}
	
	void OnGUI()
	{
		if(!show) return;
		switch(pageIndex)
		{
			case PageIndex.Quation:
				DrawQuation();
				break;
			case PageIndex.UpGrade:
				DrawUpGrade();
				break;
			case PageIndex.Friend:
				DrawFriend();
				break;	
		}
	}
	
	//////////////////////{ Queat page
	void DrawQuation()
	{
		GUI.skin = SelfGUISkin;
		GUIStyle normalButton = SelfGUISkin.customStyles[0];
		GUIStyle text = SelfGUISkin.customStyles[1];
		
		Rect selfRect = Layer.guiTexture.GetScreenRect();
		selfRect.y = Screen.height - selfRect.y - selfRect.height;
		
		// Unlike DrawUpGrade, this page scales coordinates by hand: scaleX and scaleY are screen
		// pixels per layer unit.
		scaleX = selfRect.width/Layer.localScale.x;
		scaleY = selfRect.height/Layer.localScale.y;
		
		int len = quateion.GetLength(0);
		// Every row uses the first quest texture's height plus spaceHeight as its pitch.
		float spaceY = ((float)quateTexture[0].height * scaleY + spaceHeight);
		
		float h = (float)len*spaceY;
		
		scrollPosition = GUI.BeginScrollView(
			selfRect, 
			scrollPosition, 
			new Rect(0, 0, Screen.width, h)
		);

		Color txtColor = GUI.color;
		for(int i=0;i<len;i++)
		{
			GUI.DrawTexture(new Rect(27f*scaleX, (float)i*spaceY + 10f*scaleY, (float)quateTexture[i].width*scaleX, (float)quateTexture[i].height*scaleY), quateTexture[i]);
			
			// GameData.QuateionId maps the row to a mission id, which picks both the description
			// texture and the reward from MissionController.missionGift.
			int index = GameData.QuateionId[i];

			Color color1 , color2;
			// A finished mission gets textures[0] laid over it, and both tints drop to half-alpha
			// black; an unfinished one uses opaque colors.
			if(finishQueat[i])
			{
				GUI.DrawTexture(new Rect(27f*scaleX, (float)i*spaceY + 28f*scaleY, (float)textures[0].width*scaleX, (float)textures[0].height*scaleY), textures[0]);
				color1 = new Color(0, 0, 0, .5f);
				color2 = new Color(0, 0, 0, .5f);
			}
			else
			{
				color1 = new Color(0, 0, 0, 1f);
				color2 = new Color(49/255f, 97/255f, 97/255f, 1f);
			}
			
			GUI.color = color1;
			GUI.DrawTexture(new Rect(130f*scaleX, (float)i*spaceY + 28f*scaleY, (float)queation[index].width*scaleX, (float)queation[index].height*scaleY), queation[index]);
			GUI.color = color2;
			GUI.DrawTexture(new Rect(130f*scaleX, (float)i*spaceY + 65f*scaleY, (float)textures[2].width*scaleX, (float)textures[2].height*scaleY), textures[2]);
			// The color is reset before the reward icon and number, so the finished-state tint
			// never reaches them.
			GUI.color = txtColor;
			GUI.DrawTexture(new Rect(220f*scaleX, (float)i*spaceY + 55f*scaleY, (float)textures[3].width*scaleX, (float)textures[3].height*scaleY), textures[3]);
			DrawNum(300f*scaleX , (float)i*spaceY + 64f*scaleY, MissionController.missionGift[index]);
			
		}

		GUI.EndScrollView();	
	}
	//////////////////////
	//////////////////////{
	
	void DrawUpGrade()
	{
		// Extra vertical padding per row, added to the box height both in the pitch and in the box
		// drawn.
		float y = 20;
		GUI.skin = SelfGUISkin;
		
		GUIStyle normalButton = SelfGUISkin.customStyles[0];
		GUIStyle text = SelfGUISkin.customStyles[1];
		
		Rect selfRect = Layer.guiTexture.GetScreenRect();
		Rect selfRect2 = Layer.guiTexture.GetScreenRect();
		selfRect2.y = Screen.height - selfRect2.y - selfRect2.height;
		selfRect2.width = Layer.localScale.x;
		selfRect2.height = Layer.localScale.y;

		// Both stay 1 because the GUI.matrix set below does the scaling, as in AnchievScrollView.
		scaleX = 1;
		scaleY = 1;
		
		Matrix4x4 m = GUI.matrix;
		
		Vector3 s = Vector3.one;
		Vector3 p = Vector3.zero;
		
		s.x = selfRect.width / Layer.localScale.x;
		s.y = selfRect.height / Layer.localScale.y;
		
		int len = ShopScrollView.skill.GetLength(0);
		float spaceY = ((float)boxTexture.height + y) * scaleY + 2f;
		float h = (float)len * spaceY;

		p.x = selfRect2.x;
		p.y = selfRect2.y;
		
		GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, s);
		
		scrollPosition = GUI.BeginScrollView(
			new Rect( 0, 0, selfRect2.width, selfRect2.height), 
			scrollPosition, 
			new Rect(0, 0, selfRect2.width, h), 
			true,
			true
		);
		
		PlayerPref ppref = PlayerPref.identity();

		for(int i=0;i<len;i++)
		{
			int star = 1;
			int experience = 0;
			// A skill with no saved data shows one star, no experience and the first price;
			// otherwise the price is upGradeCoin[star-1, exp], so star 2 with exp 3 reads
			// upGradeCoin[1,3].
			int price = ShopScrollView.upGradeCoin[0,0];

			SkillData d = ppref.prefData.GetSkill(ShopScrollView.skill[i,0]);

			if(d != null)
			{
				star = d.star;
				experience = d.exp;
				price = ShopScrollView.upGradeCoin[d.star-1, d.exp];
			}
			
			GUI.DrawTexture(
				new Rect(0, i * spaceY, selfRect2.width, ((float)boxTexture.height + y) * scaleY), 
				boxTexture
			);

			// The QingTing skill gets an extra underlay drawn before its icon.
			if(ShopScrollView.skill[i,0] == (int)SkillController.SkillType.QingTing)
			{
				GUI.DrawTexture(new Rect(27f*scaleX, (float)i*spaceY + 28f*scaleY, (float)textures[(int)TextureIndex.strip].width*scaleX, (float)textures[(int)TextureIndex.strip].height*scaleY), textures[(int)TextureIndex.strip]);
			}
			
			// skillTexture1 and skillTexture2 are indexed by row and must follow the row order of
			// ShopScrollView.skill.
			GUI.DrawTexture(new Rect(27f*scaleX, (float)i*spaceY + 28f*scaleY, (float)skillTexture1[i].width*scaleX, (float)skillTexture1[i].height*scaleY), skillTexture1[i]);

			for(int j=0;j<star;j++)
			{
				GUI.DrawTexture(new Rect((330f + (float)j*28f)*scaleX, (float)i*spaceY + 45f*scaleY, (float)textures[(int)TextureIndex.star_blue].width*scaleX, (float)textures[(int)TextureIndex.star_blue].height*scaleY), textures[(int)TextureIndex.star_blue]);
			}

			GUI.DrawTexture(new Rect(150f*scaleX, (float)i*spaceY + 40f*scaleY, (float)skillTexture2[i].width*scaleX, (float)skillTexture2[i].height*scaleY), skillTexture2[i]);

			//商店按钮	
			if(star != 5)
			{
				// The button, coin icon, experience pips and price appear only below five stars.
				normalButton.normal.background = textures[(int)TextureIndex.coins_button];
				normalButton.active.background = textures[(int)TextureIndex.coins_button];
				if(GUI.Button(new Rect(430f*scaleX, (float)i*spaceY + 80f*scaleY, (float)textures[(int)TextureIndex.coins_button].width*scaleX, (float)textures[(int)TextureIndex.coins_button].height*scaleY), "", normalButton))
				{
					Buy(i);
				}				

				GUI.DrawTexture(new Rect(481f*scaleX, (float)i*spaceY + 90f*scaleY, (float)textures[(int)TextureIndex.coins].width*scaleX, (float)textures[(int)TextureIndex.coins].height*scaleY), textures[(int)TextureIndex.coins]);
	
				
				// Five pips, with the first experience of them lit: exp 3 lights three and leaves
				// two off.
				for(int j=0;j<5;j++)
				{
					GUI.DrawTexture(
						new Rect((150f + (float)j*50f)*scaleX , (float)i*spaceY + 95f*scaleY, (float)textures[(int)TextureIndex.coin_small_on].width*scaleX, (float)textures[(int)TextureIndex.coin_small_on].height*scaleY),
						(experience > j ? textures[(int)TextureIndex.coin_small_on] : textures[(int)TextureIndex.coin_small])
					);
				}
				
				DrawNum2(495*scaleX, i*spaceY + 138f*scaleY, price);
			}
			// The row's skillText entry is a format string filled with the current skill value
			// rounded to one decimal.
			GUI.Label(new Rect(27f*scaleX, (float)i*spaceY + 155f*scaleY, 400f, 20f), string.Format(ShopScrollView.skillText[i,0], Math.Round(SkillController.GetSkillValue((SkillController.SkillType)ShopScrollView.skill[i,0]), 1)), text);
			
		}
		
		GUI.EndScrollView();

		// Restoring the matrix keeps other OnGUI drawing from inheriting this panel's transform.
		GUI.matrix = m;
	}
	//////////////////////
	
	void DrawFriend()
	{
	}

	
	void DrawNum(float _x , float _y, int _value, bool _tail = false)
	{
		StringBuilder sb = new StringBuilder(string.Format("{0}{1}", _value , _tail ? "T" : ""));
		float x = _x - ((float)num[0].width*scaleX*(float)sb.Length)/2 + ((float)num[0].width*scaleX)/2;
		for(int i=0;i<sb.Length;i++)
		{
			string ch = sb[i].ToString();
			int index = ch == "T" ? 10 : int.Parse(ch);
			GUI.DrawTexture(new Rect(x , _y, (float)num[0].width*scaleX, (float)num[0].height*scaleY), num[index]);
			x += (float)num[0].width*scaleX;
		}
	}
	
	void DrawNum2(float _x , float _y, int _value, bool _tail = false)
	{
		StringBuilder sb = new StringBuilder(string.Format("{0}{1}", _value , _tail ? "T" : ""));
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
	
	void Buy(int _index )
	{
		if(!show) return;
		SoundControllerScript.identity().PlaySoundEffect("select_1");
		// Only the UpGrade page has a purchase action; on the other pages the call just plays the
		// click sound.
		switch(pageIndex)
		{
			case PageIndex.Quation:
				break;
			case PageIndex.UpGrade:
				UpSkill(_index);
				break;
			case PageIndex.Friend:
				break;
		}
	}

	void UpSkill(int _index , bool _double = false)
	{
		PlayerPref ppref = PlayerPref.identity();
		SkillData d = ppref.prefData.GetSkill(ShopScrollView.skill[_index,0]);
		// The price is worked out exactly as in DrawUpGrade, so the amount charged matches the
		// amount shown, and both must change together.
		int coin = ShopScrollView.upGradeCoin[0,0];
		if(d != null)
		{
			coin = ShopScrollView.upGradeCoin[d.star-1, d.exp];
		}
		// The coin check runs before AddCoins, and the save happens only when both the deduction
		// and UpSkill report success; too few coins opens the coin shop instead.
		if(ppref.prefData.coins >= coin)
		{
			if(ppref.prefData.AddCoins(-1*coin))
			{
				if(ppref.prefData.UpSkill(ShopScrollView.skill[_index,0]))
				{
					ppref.Save();
				}
			}
		}
		else
		{
			ShowCoinShop();
		}
	}
	
	void ShowGoldShop()
	{
		// The gold shop opens only while GameConfig.ShowGoldBox is set.
		if(GameConfig.ShowGoldBox) endGameScoreBox.ShowShopBoxWith(ShopScrollView.ShopBoxIndex.Gold);
	}
	
	void ShowCoinShop()
	{
		endGameScoreBox.ShowShopBoxWith(ShopScrollView.ShopBoxIndex.Coin);
	}

	#endregion
	
	public enum PageIndex
	{
		Quation = 0,
		UpGrade,
		Friend
	}
}
