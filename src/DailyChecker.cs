using System;
using UnityEngine;

/// <summary>
/// Records each claimed day in PlayerPrefs as JSON and reports how many distinct days have been
/// claimed.
/// </summary>
public class DailyChecker : MonoBehaviour
{
    private const string DAILY_KEY = "DAILY_KEY";

    JsonWapper<int> wrapper = new JsonWapper<int>();

    [SerializeField, Range(100, 1000)] private int ClearDayNumber = 200;

    /// <summary>
    /// Check if this is new date, Reward = list count
    /// if is not new date: reward = -1
    /// </summary>
    /// <returns></returns>
    public int GetRewardDay()
    {
        int dayInt;

        if (PlayerPrefs.HasKey(DAILY_KEY))
        {
            string json = PlayerPrefs.GetString(DAILY_KEY);

            Debug.Log("Json :" + json);

            // Replaces the in-memory list with the stored one so repeated calls stay consistent.
            wrapper = JsonUtility.FromJson<JsonWapper<int>>(json);
        }

        dayInt = GetDayToInt(DateTime.Now);

        // Today already recorded: no reward.
        if (wrapper.data.Contains(dayInt))   // Đã tồn tại daily trước đó
        {
            return -1;
        }

        wrapper.data.Add(dayInt);

        // Count is captured before a possible clear, so the day that triggers the clear still gets
        // its number.
        int arrCount = wrapper.data.Count;

        // With 200 the list is wiped once it exceeds 200 entries and counting restarts at 1.
        if (wrapper.data.Count > ClearDayNumber)
        {
            wrapper.data.Clear();
        }

        string jsonDAILY = JsonUtility.ToJson(wrapper);
        PlayerPrefs.SetString(DAILY_KEY, jsonDAILY);

        return arrCount;
    }

    private int GetDayToInt(DateTime date)
    {
        // Encodes a date as yyyymmdd, e.g. 5 March 2024 → 20240305.
        return date.Year * 10000 + date.Month * 100 + date.Day;
    }
}
