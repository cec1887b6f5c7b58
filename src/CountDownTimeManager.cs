/*
 * Runs keyed countdowns held in one static list that every instance of the manager shares. Adding
 * a key first removes any entry with that key, calls the callback once with the whole duration,
 * and starts timing from Time.realtimeSinceStartup. Tick must be called regularly. At most once
 * per second of real time it reports the whole seconds left to each running mode-1 entry and marks
 * entries past their duration as over. Finished entries stay in the list until RemoveFromTimeCalc
 * drops them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.ManagerMediator;

public class CountDownTimeManager : com.bribevex.Common.Singleton<CountDownTimeManager> {

    /// <summary>
    /// Time used to calculate countDown
    /// </summary>
    private float _timeCalcLastTime;

    /// <summary>
    /// Clearing StartTime to -1 makes GetCalcTime return -1 and keeps Tick from selecting the
    /// entry.
    /// </summary>
    private void StopCalc(string key) {
        if (!TimeCalc.ContainsKey(key)) {
            return;
        }

        TimeCalc.GetTimeCalc(key).IsOverTime = true;
        TimeCalc.GetTimeCalc(key).StartTime = -1;
    }

    /// <summary>
    /// Elapsed real seconds since the entry started, or -1 for an unknown key or a stopped entry.
    /// </summary>
    public float GetCalcTime(string key) {
        if (!TimeCalc.ContainsKey(key)) {
            return -1;
        }

        return TimeCalc.GetTimeCalc(key).StartTime >= 0f ? Time.realtimeSinceStartup - TimeCalc.GetTimeCalc(key).StartTime : -1f;
    }

    private bool IsTimeCalcKeyExist(string key) {
        return TimeCalc.ContainsKey(key);
    }

    public bool AddEveryDelegateToTimeCalc(CountDownTimeDefine.CountDownType key, float duration,
        TimeCalcIntDelegate intDelegate = null) {
        return AddEveryDelegateToTimeCalc(key.ToString(), duration, intDelegate);
    }

    /// <summary>
    /// add to time caculate
    /// </summary>
    /// <param name="key"></param>
    /// <param name="duration"></param>
    /// <param name="intDelegate"></param>
    /// <returns></returns>
    public bool AddEveryDelegateToTimeCalc(string key, float duration, TimeCalcIntDelegate intDelegate = null) {
        // Replacing an existing key removes it first, so the new duration and callback take over
        // from the old ones.
        if (IsTimeCalcKeyExist(key)) {
            RemoveFromTimeCalc(key);
        }

        if (TimeCalc.ContainsKey(key)) {
            return false;
        }

        // The callback gets the truncated duration at once, for example 9.7 gives 9. This happens
        // even when the duration is zero or negative; in that case the old entry is already gone
        // and nothing is added.
        if (intDelegate != null) {
            intDelegate((int)duration);
        }

        if (duration <= 0f) {
            return false;
        }

        // The entry is created stopped, and StartCalc below sets its start time.
        TimeCalc.TimeCalcList.Add(
            new TimeCalc() {
                key = key,
                IsOverTime = true,
                StartTime = -1f,
                OverTimeDuration = duration,
                TimeCalcInt_Delegate = intDelegate,
                DelegateMode = 1
            });

        StartCalc(key);
        return true;
    }
    
    /// <summary>
    /// Returns the generated key because only that key can later remove the countdown.
    /// </summary>
    public String AddEveryDelegateToTimeCalc(float duration, TimeCalcIntDelegate intDelegate = null) {
        String key = GuidGenerator.GenerateGUID(ObjectType.CountDown).ToString();
        AddEveryDelegateToTimeCalc(key, duration, intDelegate);
        return key;
    }

    private void StartCalc(string key) {
        if (!TimeCalc.ContainsKey(key)) {
            return;
        }

        TimeCalc.GetTimeCalc(key).IsOverTime = false;
        TimeCalc.GetTimeCalc(key).StartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// remove CountDown from TimeCalc
    /// </summary>
    /// <param name="key"></param>
    public bool RemoveFromTimeCalc(CountDownTimeDefine.CountDownType key) {
        return RemoveFromTimeCalc(key.ToString());
    }

    /// <summary>
    /// remove CountDown from TimeCalc
    /// </summary>
    /// <param name="key"></param>
    public bool RemoveFromTimeCalc(string key) {
        // Stopping first has no effect on an absent key; the method then returns false.
        StopCalc(key);
        if (!TimeCalc.ContainsKey(key)) {
            return false;
        }

        TimeCalc.TimeCalcList.Remove(TimeCalc.GetTimeCalc(key));
        return true;
    }

    public void Tick(float deltaTimeInSecond)
        {

            // Throttles the work to roughly once per real second, whatever deltaTimeInSecond is.
            if (Time.realtimeSinceStartup - _timeCalcLastTime > 1.000f) {
                // Running entries are copied first, so callbacks that add or remove countdowns
                // don't change the list being enumerated.
                List<TimeCalc> timeCalcIntList = new List<TimeCalc>();

                foreach (var tc in TimeCalc.TimeCalcList) {
                    if (tc.DelegateMode == 1
                        && tc.StartTime >= 0 && !tc.IsOverTime) {
                        timeCalcIntList.Add(tc);
                    }
                }

                for (int i = 0; i < timeCalcIntList.Count; i++) {
                    // An entry past its duration is marked over but still gets this last callback.
                    // For example, a duration of 5 and an elapsed time of 5.3 report 5 - 5 = 0.
                    if (Time.realtimeSinceStartup - timeCalcIntList[i].StartTime > timeCalcIntList[i].OverTimeDuration) {
                        timeCalcIntList[i].IsOverTime = true;
                    }

                    if (timeCalcIntList[i].TimeCalcInt_Delegate != null) {
                        timeCalcIntList[i].TimeCalcInt_Delegate((int)timeCalcIntList[i].OverTimeDuration - (int)GetCalcTime(timeCalcIntList[i].key));
                    }
                }

                _timeCalcLastTime = Time.realtimeSinceStartup;
            }

        }

    /// <summary>
    /// Called with the remaining seconds
    /// </summary>
    public delegate void TimeCalcIntDelegate(int secondsLeft);

    /// <summary>
    /// TimeCalc entry
    /// </summary>
    private class TimeCalc
    {
        /// <summary>
        /// List of time calculate
        /// </summary>
        public static readonly List<TimeCalc> TimeCalcList = new List<TimeCalc>();

        /// <summary>
        /// Keys
        /// </summary>
        public string key;

        /// <summary>
        /// Is Over time or not
        /// </summary>
        public bool IsOverTime;

        /// <summary>
        /// Start time point
        /// </summary>
        public float StartTime;

        /// <summary>
        /// Over Time Duration
        /// </summary>
        public float OverTimeDuration;

        /// <summary>
        /// Calculate mode
        /// </summary>
        public int DelegateMode;

        /// <summary>
        /// After calculation , deal with int
        /// </summary>
        public TimeCalcIntDelegate TimeCalcInt_Delegate;

        /// <summary>
        /// Linear scan comparing keys by string equality.
        /// </summary>
        public static bool ContainsKey(string key) {
            for (int j = 0; j < TimeCalcList.Count; j++) {
                if (TimeCalcList[j].key == key) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first entry whose key matches, or null when the key is absent.
        /// </summary>
        public static TimeCalc GetTimeCalc(string key) {
            if (!ContainsKey(key)) {
                return null;
            }

            for (int j = 0; j < TimeCalcList.Count; j++) {
                TimeCalc tc = TimeCalcList[j];
                if (tc.key == key) {
                    return (tc);
                }
            }

            return (TimeCalcList[0]);
        }

        public TimeCalc(string key) {
            this.key = key;
        }

        public TimeCalc() {
        }
    }
}
