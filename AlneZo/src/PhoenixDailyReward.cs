/*
 * Tracks when the next daily reward becomes available and stores that time as a DateTime.ToBinary
 * number string. With nothing stored, the next time is Now, so the first CanRewardNow check
 * returns true. ResetNextRewardTime moves the time forward by the store model's reward seconds and
 * schedules a notification.
 */
using System;
using UnityEngine;

public class PhoenixDailyReward : Singleton<PhoenixDailyReward>
{
	private const string NextRewardTimePPK = "PHOENIX_NEXT_DAILY_REWARD_TIME";

	public DateTime NextRewardTime
	{
		get
		{
			return GetNextRewardTime();
		}
	}

	public TimeSpan TimeUntilReward
	{
		get
		{
			return NextRewardTime.Subtract(DateTime.Now);
		}
	}

	public bool CanRewardNow()
	{
		return TimeUntilReward <= TimeSpan.Zero;
	}

	public void ResetNextRewardTime()
	{
		string msg = PhoenixStoreModel.DailyRewardMessage.ToString();

		// An empty message skips both storing the time and scheduling the notification.
		if (msg == string.Empty)
		{
			return;
		}

		int[] values = GetRealTimeFromTotalSeconds(Convert.ToDouble(PhoenixStoreModel.DailyRewardTime));

		TimeSpan realTime = new TimeSpan(values[0], values[1], 0);

		DateTime addedTime = DateTime.Now.Add(realTime);
		StoreNextRewardTime(addedTime);

		Singleton<PhoenixNotification>.Instance.SetNotifiction(msg, Convert.ToDouble(PhoenixStoreModel.DailyRewardTime), false);
	}

	private void StoreNextRewardTime(DateTime time)
	{
		DatabaseScript.SetDataWithoutKey("DailyRewardTime", time.ToBinary().ToString(), true);
	}

	private DateTime GetNextRewardTime()
	{
		string nextRewardTimeJson = DatabaseScript.GetDataWithoutKey("DailyRewardTime", string.Empty);

		if (!string.IsNullOrEmpty(nextRewardTimeJson))
		{
			return DateTime.FromBinary(Convert.ToInt64(nextRewardTimeJson));
		}

		return DateTime.Now;
	}

	/// <summary>
	/// Splits seconds into whole hours and leftover minutes and drops the seconds: 5430 gives 1 h
	/// 30 min, and 90000 gives 25 h 0 min. If FromSeconds throws, for NaN or overflow, 1 h 0 min is
	/// used.
	/// </summary>
	private int[] GetRealTimeFromTotalSeconds(double sc)
	{
		int[] values = new int[2] { 1, 2 };

		int h = 1;
		int m = 0;

		try
		{
			TimeSpan t = TimeSpan.FromSeconds(sc);
			h = (int)t.TotalHours;
			m = t.Minutes;
		}
		catch
		{
		}

		values[0] = h;
		values[1] = m;

		return values;
	}
}
