// Stand-in for the daily rewards asset's Reward (one day's prize). Not the asset's code:
// written from the game's calls.
using System;

namespace com.niobiumstudios.dailyrewards
{
	[Serializable]
	public class Reward
	{
		public enum RewardType
		{
			Coins,
			Vehicle,
			Missile
		}

		public RewardType rewardType;
		public int coins;
		public int rewardCount;
	}
}
