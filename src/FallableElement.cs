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
    private int drops;

    /// <summary>
    /// Moves down to position, taking longer the further it falls; the piece is Falling until
    /// Delay has seen it land. A new piece also takes its guide look for its cell.
    /// </summary>
    public void DropTo(Vector3 position, bool isNew = false)
    {
        settleTime = 0.05f + Vector3.Distance(transform.position, position) * 0.08f;
        dropTarget = position;
        drops++;
        Status |= ElementStatus.Falling;
        transform.DOMove(position, settleTime);
        if (isNew)
        {
            InitGuide();
        }
        StartCoroutine(Delay());
    }

    /// <summary>
    /// Lands the piece unless a later drop has taken over.
    /// </summary>
    protected override IEnumerator Delay()
    {
        int drop = drops;
        yield return base.Delay();
        if (drop == drops)
        {
            transform.position = dropTarget;
            Status &= ~ElementStatus.Falling;
        }
    }
}
