/*
 * Steps a highlight around the Selects objects like a lottery wheel, showing only the one at
 * _currentIndex % _totalCount. StartTurn works out a step count that passes about randomTime extra
 * laps before reaching index, then runs the stepping coroutine. After the coroutine, the chosen
 * object blinks through TaskQueueManager; the fifth toggle clears Spinning and calls the end
 * action with the index. Init must run first to set the total count.
 */
using System;
using UnityEngine;
using System.Collections;
using com.bribevex.SDK;
using com.bribevex.ManagerMediator;
using Random = UnityEngine.Random;


public class LotteryControl : MonoBehaviour {

    public GameObject[] Selects;
    public bool Spinning = false;
    public AnimationCurve AnimationCurve;
    private int _index;
    private int _currentIndex = 0;
    private int _totalCount;
    private Action<int> _endAction;

    public void Init(int totalCount, Action<int> endAction = null)
    {
        _endAction = endAction;
        _totalCount = totalCount;
        _currentIndex = 0;
        for (int i = 0; i < Selects.Length; i++) {
            GameObjectHelper.SetActiveSilent(Selects[i], _currentIndex % _totalCount == i);
        }
    }   

    public void StartTurn(int randomTime, int index)
    {
        // Calls made while spinning are ignored.
        if (Spinning) return;
        _index = index;
        // With 8 slots, current 3, target 5 and randomTime 2, this gives 8 + 16 + 5 - 3 = 26. When
        // the current slot is the target, the first lap is skipped, for example 0 + 16 + 0 = 16.
        var maxIndex = (_currentIndex == index ? 0 : _totalCount) + _totalCount * randomTime + index -
                       _currentIndex;
        StartCoroutine(SpinTheWheel(randomTime, maxIndex));
    }

    IEnumerator SpinTheWheel(float randomTime, int maxIndex) {
        Spinning = true;
        float timer = 0.0f;

        var lastSelectTime = SystemTimeManager.ServerTime;
        while (timer < randomTime) {

            // A step happens only when the ServerTime elapsed since the last step exceeds timer.
            // Since timer grows, the steps slow down.
            if (_currentIndex <= maxIndex && SystemTimeManager.ServerTime - lastSelectTime > timer) {
                for (int i = 0; i < Selects.Length; i++) {
                    GameObjectHelper.SetActiveSilent(Selects[i], _currentIndex % _totalCount == i);
                }
                _currentIndex++;
                lastSelectTime = SystemTimeManager.ServerTime;
            }
            // timer follows _currentIndex as a fraction of maxIndex, so the loop ends once
            // _currentIndex reaches maxIndex.
            timer = randomTime / maxIndex * _currentIndex;
            yield return null;
        }

        // Snaps the highlight to the requested slot, whatever slot the stepping reached.
        _currentIndex = _index;
        for (int i = 0; i < Selects.Length; i++) {
            GameObjectHelper.SetActiveSilent(Selects[i], _currentIndex % _totalCount == i);
        }

        SetSelectActive();
    }

    private void SetSelectActive()
    {
        var toggleCount = 0;
        var active = true;
        // Stopping the group first keeps an earlier blink loop from running alongside this one.
        TaskQueueManager.StopGroup("SelectActive");
        TaskQueueManager.LoopAction(() =>
        {
            toggleCount++;
            active = !active;
            GameObjectHelper.SetActiveSilent(Selects[_index], active);
            if (toggleCount == 5)
            {
                Spinning = false;
                TaskQueueManager.StopGroup("SelectActive");
                _endAction?.Invoke(_index);
            }
        }, () => 0.2f, false, "SelectActive");
    }
}
