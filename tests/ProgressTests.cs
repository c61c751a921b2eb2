using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void ProgressSavedByUserPrefsIsBackAfterANewStart()
	{
		UserPrefs.totalCoins = 4321;
		UserPrefs.unlockLevelsArrays[1] = 7;
		UserPrefs.vehicleUnlockArray[3] = true;
		UserPrefs.isSound = false;
		UserPrefs.Save();
		UserPrefs.totalCoins = 0;
		UserPrefs.unlockLevelsArrays = new[] { 1, 1, 1 };
		UserPrefs.vehicleUnlockArray = new bool[5];
		UserPrefs.isSound = true;

		Launch();
		UserPrefs.Load();

		Assert.Equal(4321, UserPrefs.totalCoins);
		Assert.Equal(new[] { 1, 7, 1 }, UserPrefs.unlockLevelsArrays);
		Assert.Equal(new[] { true, false, false, true, false }, UserPrefs.vehicleUnlockArray);
		Assert.False(UserPrefs.isSound);
	}
}
