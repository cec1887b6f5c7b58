/*
 * Drives the SkeletonAnimation on this object. Each reaction plays a one-shot animation on track 0
 * and restarts a coroutine that loops "daiji" two seconds later. Start must run before Right,
 * Combol, Wrong or Drink, because they use ani and idleCor.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using com.bribevex.SDK;
using com.bribevex.Ui;
using com.bribevex.ManagerMediator;
using com.bribevex.Common;

public class KC : MonoBehaviour
{
    SkeletonAnimation ani;
    IEnumerator idleCor;
    // Start is called before the first frame update
    public void Start()
    {
        ani = transform.GetComponent<SkeletonAnimation>();
        idleCor = Idle();
    }

    public void Right()
    {
        ani.state.SetAnimation(0, "xiaochu", false);
        IdleAni();
    }

    public void Combol()
    {
        ani.state.SetAnimation(0, "lianji", false);
        IdleAni();
    }

    public void Wrong()
    {
        ani.state.SetAnimation(0, "shibai", false);
        IdleAni();
    }

    public void Drink()
    {
        ani.state.SetAnimation(0, "tongguan", false);
        IdleAni();
    }

    public void DaiJi()
    {
        // DaiJi alone checks ani, so calling it before Start does nothing instead of failing.
        if (ani)
        {
            ani.state.SetAnimation(0, "daiji", false);
            IdleAni();
        }
    }

    public void IdleAni()
    {
        // Stops the pending idle coroutine, so each of several quick reactions gets a full two
        // seconds before the idle loop resumes.
        StopCoroutine(idleCor);
        idleCor = Idle();
        StartCoroutine(idleCor);
    }

    public IEnumerator Idle()
    {
        yield return new WaitForSeconds(2);
        // Guards against the component being gone when the delay ends.
        if (ani != null)
        {
            ani.state.SetAnimation(0, "daiji", true);
        }
    }
}
