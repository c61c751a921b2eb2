public static class Constants
{
	/// <summary>
	/// The main menu gates FREE on unlock slot 1, FUN on 2, INVINCIBLE on 3 and KIDS on 4, and the
	/// ad reward maps DUEL_MODE, FRAG_ZONE_MODE, BOMB_MODE and KIDS to the same slots by value.
	/// </summary>
	public enum GAME_MODE
	{
		OUTSIDEDERBY = 0,
		DUEL_MODE = 1,
		FREE = 1,
		FRAG_ZONE_MODE = 2,
		FUN = 2,
		BOMB_MODE = 3,
		INVINCIBLE = 3,
		KIDS = 4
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
