public static class Constants
{
	/// <summary>
	/// The main menu gates FREE and KIDS on unlock slot 1, FUN on 2 and INVINCIBLE on 3, and the
	/// ad reward maps DUEL_MODE, FRAG_ZONE_MODE and BOMB_MODE to the same slots by value.
	/// </summary>
	public enum GAME_MODE
	{
		OUTSIDEDERBY = 0,
		DUEL_MODE = 1,
		FREE = 1,
		KIDS = 1,
		FRAG_ZONE_MODE = 2,
		FUN = 2,
		BOMB_MODE = 3,
		INVINCIBLE = 3
	}

	public static GAME_MODE GameMode = GAME_MODE.OUTSIDEDERBY;

	// Minutes that must pass between two rewarded videos.
	public const int TIME_TO_SHOW_AD = 3;

	public const int rewardedCashAmount = 500;

	// Price of each truck by its UserPrefs.vehicleUnlockArray slot; slot 0 is owned from the start.
	public static int[] coinsperVehicle = { 0, 3000, 6000, 10000, 15000 };

	public const int LEVELCOMPLETEREWARD = 100;

	// Text of the next confirmation popup, set by the vehicle menu before it opens one.
	public static string POPUP_MESSAGE = string.Empty;
}
