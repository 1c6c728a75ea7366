/// <summary>
/// Analytics event kinds; callers pass their ToString names to FlurryPlugin.logEvent, so renaming a
/// member changes logged names.
/// </summary>
public enum FlurryEventEnum
{
	START_APP 			= 0,
	PAYMENT_ORDER		= 1,	//取得要結帳的種類
	PAYMENT_CALLBACK_RESULT 		= 2,
	START_RUN			= 3,
	START_ROOM			= 4,
	UPGRADE_ACTOR		= 5,
	BUY_HELPER			= 6,
	BUY_COIN			= 7,
	BUY_FLYER			= 8,
	USE_BARCODE			= 9,
	DAY_GIFT			= 10,
	SET_HELPER			= 11,
	LUCKY_DROP			= 12,	//高額幣值紀錄
	
}
