/*
 * Spins this object around Z with a DOTween rotation that takes randomTime seconds with InOutCubic
 * easing. The spin ends on slot index of count equal slices after randomTime + 2 backward turns,
 * then clears Spinning and calls the end action with the index. Init resets the rotation to zero.
 */
using System;
using UnityEngine;
using System.Collections;
using com.bribevex.Common;
using com.bribevex.ManagerMediator;
using DG.Tweening;
using Random = UnityEngine.Random;

public class ZhuanPanControl : MonoBehaviour
{
    public bool Spinning = false;
    public AnimationCurve AnimationCurve;
    private int _index;
    private int _count;
    private float _everyAngle;
    private float _currentIndex = 0;
    private Action<int> _endAction;

    public void Init(Action<int> endAction = null)
    {
        _endAction = endAction;
        this.transform.eulerAngles = Vector3.zero;
        _currentIndex = 0;
    }

    public void StartTurn(int randomTime, int index, int count)
    {
        // Calls made mid-spin are ignored.
        if (Spinning) return;
        _index = index;
        _count = count;
        _everyAngle = 360f / count;

        // With count 8 each slice is 45 degrees. randomTime 3 and index 2 give -360 × 5 + 90 =
        // -1710, and FastBeyond360 keeps all the full turns.
        var angle = -360 * (randomTime + 2) + index * _everyAngle;
        AudioManager.PlayAudio(AudioId.Truntable, false);
        Spinning = true;
        transform.DORotate(new Vector3(0, 0, angle), randomTime, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(() =>
        {
            Spinning = false;
            _endAction?.Invoke(_index);
        });
    }

    /// <summary>
    /// Coroutine form that snaps the rotation one slice at a time, following AnimationCurve, and
    /// then sets maxAngle.
    /// </summary>
    IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        Spinning = true;

        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;

        var lastAngle = startAngle;
        while (timer < time)
        {
            if (Math.Abs((maxAngle - startAngle) * AnimationCurve.Evaluate(timer / time) - lastAngle) >= _everyAngle)
            {
                lastAngle = -_currentIndex * _everyAngle;
                transform.eulerAngles = new Vector3(0, 0, lastAngle);
                _currentIndex++;
                // Wraps the slice counter back to zero after count steps.
                if (_currentIndex >= _count)
                {
                    _currentIndex = 0;
                }
            }
            // timer advances at 1.2 times real time, so the loop lasts about time / 1.2 seconds.
            timer += Time.deltaTime * 1.2f;

            yield return null;
        }

        _currentIndex = _index;
        transform.eulerAngles = new Vector3(0, 0, maxAngle);
        Spinning = false;
        _endAction?.Invoke(_index);
    }
}
