// Stand-in for the daily rewards asset's DailyRewards component. Not the asset's code: written
// from the game's calls (DailyRewardEventListner, MainMenuEventListner).
// Schedule: day 1 is claimable when nothing was ever claimed, or when over 48 h have passed since
// the last claim; otherwise the day after the last claimed one (after the last day, day 1 again)
// is claimable once 24 h have passed since the last claim; otherwise none (availableReward 0).
// timer is the reward clock: it starts at the current time and runs with unscaled frame time;
// callers may move it on. The last claim is kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.niobiumstudios.dailyrewards
{
	public class DailyRewards : MonoBehaviour
	{
		const string LAST_REWARD_TIME_KEY = "DailyRewards.lastRewardTime";
		const string LAST_REWARD_DAY_KEY = "DailyRewards.lastRewardDay";

		public static DailyRewards instance;

		public List<Reward> rewards = new List<Reward>();
		public DateTime timer;
		public DateTime lastRewardTime = DateTime.MinValue;
		public int availableReward;

		public Action<int> onClaimPrize;
		public Action<int> onPrizeAlreadyClaimed;

		// The day (1-based) claimed last; 0 when nothing was claimed.
		int lastReward;

		void Awake()
		{
			instance = this;
			timer = DateTime.Now;
			Load();
			CheckRewards();
		}

		void Update()
		{
			timer = timer.AddSeconds(Time.unscaledDeltaTime);
		}

		void Load()
		{
			lastReward = PlayerPrefs.GetInt(LAST_REWARD_DAY_KEY, 0);
			lastRewardTime = DateTime.MinValue;
			long binary;
			string saved = PlayerPrefs.GetString(LAST_REWARD_TIME_KEY, "");
			if (!string.IsNullOrEmpty(saved) && long.TryParse(saved, out binary))
			{
				lastRewardTime = DateTime.FromBinary(binary);
			}
		}

		public void CheckRewards()
		{
			if (lastReward <= 0 || lastRewardTime == DateTime.MinValue)
			{
				availableReward = 1;
				return;
			}

			TimeSpan sinceLastClaim = timer - lastRewardTime;
			if (sinceLastClaim.TotalHours > 48)
			{
				availableReward = 1;
			}
			else if (sinceLastClaim.TotalHours >= 24)
			{
				int next = lastReward + 1;
				int count = rewards != null ? rewards.Count : 0;
				if (next > count)
				{
					next = 1;
				}
				availableReward = next;
			}
			else
			{
				availableReward = 0;
			}
		}

		public void ClaimPrize(int day)
		{
			if (day > 0 && day == availableReward)
			{
				lastRewardTime = timer;
				lastReward = day;
				PlayerPrefs.SetString(LAST_REWARD_TIME_KEY, lastRewardTime.ToBinary().ToString());
				PlayerPrefs.SetInt(LAST_REWARD_DAY_KEY, lastReward);
				PlayerPrefs.Save();
				availableReward = 0;
				if (onClaimPrize != null)
				{
					onClaimPrize(day);
				}
			}
			else
			{
				if (onPrizeAlreadyClaimed != null)
				{
					onPrizeAlreadyClaimed(day);
				}
			}
		}

		public void Reset()
		{
			PlayerPrefs.DeleteKey(LAST_REWARD_TIME_KEY);
			PlayerPrefs.DeleteKey(LAST_REWARD_DAY_KEY);
			PlayerPrefs.Save();
			lastRewardTime = DateTime.MinValue;
			lastReward = 0;
		}
	}
}
