/// <summary>
/// One gift code: the code, the gift kind (a DayGiftBox.GiftType value) and its count.
/// </summary>
public class CodeData {
	public string code;
	public int giftId;
	public int count;

	/// <summary>
	/// Reads "index,code,gift,count".
	/// </summary>
	public void SetValueWithDataList(string _data) {
		string[] _values = _data.Split(',');
		code = _values[1];
		giftId = int.Parse(_values[2]);
		count = int.Parse(_values[3]);
	}
}
