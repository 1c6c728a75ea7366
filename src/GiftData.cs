using System;

/// <summary>
/// One gift of a gift list: "type,count".
/// </summary>
public class GiftData {
	public DayGiftBox.GiftType giftType;
	public int count;

	/// <summary>
	/// False when the text is not two numbers or the type is unknown.
	/// </summary>
	public bool init(string _data) {
		string[] _values = _data.Split(',');
		int _type;
		if (_values.Length != 2 || !int.TryParse(_values[0], out _type) || !int.TryParse(_values[1], out count)
			|| !Enum.IsDefined(typeof(DayGiftBox.GiftType), _type)) {
			return false;
		}
		giftType = (DayGiftBox.GiftType)_type;
		return true;
	}
}
