using System.Collections;
using com.bribevex.Context.Game3D;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A piece that falls into the empty cells below it (and drops in as a new piece from above).
/// </summary>
public class FallableElement : Element, IDropAble
{
    private Vector3 dropTarget;
    private float settleTime;
    private IEnumerator landing;

    /// <summary>
    /// Moves down to position, taking longer the further it falls; the piece is Falling until
    /// Delay has seen it land. A new drop replaces the landing of an earlier one.
    /// </summary>
    public void DropTo(Vector3 position, bool isNew = false)
    {
        settleTime = 0.05f + Vector3.Distance(transform.position, position) * 0.08f;
        dropTarget = position;
        Status |= ElementStatus.Falling;
        transform.DOMove(position, settleTime);
        if (landing != null)
        {
            StopCoroutine(landing);
        }
        landing = Delay();
        StartCoroutine(landing);
    }

    /// <summary>
    /// Waits until the drop has landed, then stands the piece in its cell.
    /// </summary>
    protected virtual IEnumerator Delay()
    {
        yield return new WaitForSeconds(settleTime);
        transform.position = dropTarget;
        Status &= ~ElementStatus.Falling;
    }
}
