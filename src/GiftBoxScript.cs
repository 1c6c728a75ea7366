/*
 * Sets a gift's kind and count: initWithValue loads the kind's icon and passes the count to
 * initWithCount, which can also be called alone to change only the number.
 */
using UnityEngine;

/// <summary>
/// A gift: its icon (Resources "Gift/&lt;GiftType&gt;") and its count.
/// </summary>
public class GiftBoxScript : MonoBehaviour {
	
	public GUITexture icon;
	public NumObjectScript num;
	public DayGiftBox.GiftType giftType;
	public int count;
	
	public void initWithValue(DayGiftBox.GiftType _giftType, int _count, bool _showCount)
	{
		giftType = _giftType;
		// The enum value becomes its name, so GiftType.Gold loads "Gift/Gold".
		icon.texture = Resources.Load("Gift/" + _giftType, typeof(Texture)) as Texture;
		initWithCount(_count, _showCount);
	}
	
	public void initWithCount(int _count, bool _showCount)
	{
		count = _count;
		num.setValue(_count);
		// The number is still set when it is hidden.
		num.gameObject.SetActiveRecursively(_showCount);
	}
}
