/*
 * Opening plays "animation2" when the current track-0 entry's text is "animation" and "animation3"
 * otherwise. It also loads a particle prefab under ParticleNode, turns it to this box's rotation
 * and destroys it after one second.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;
using com.bribevex.SDK;

public class TreasureBox : MonoBehaviour
{
    public Transform ParticleNode;

    private SkeletonAnimation treasureBoxAnim;
    // Use this for initialization
    void Start()
    {
        // Start must run before OpenTreasureBox, which uses this reference.
        treasureBoxAnim = this.GetComponentInChildren<SkeletonAnimation>();
    }

    public void OpenTreasureBox()
    {
        if (treasureBoxAnim.state.GetCurrent(0).ToString() == "animation")
        {
            treasureBoxAnim.state.SetAnimation(0, "animation2", false);
        }
        else
        {
            treasureBoxAnim.state.SetAnimation(0, "animation3", false);
        }
        RInstancePrefabLoader.Load("Prefabs/Effects/prefab/vfx_xinxinbaoxiang_lizi2.prefab", true, ParticleNode, (ok, go1) =>
        {
            if (ok)
            {
                GameObject particle = (GameObject)go1;
                particle.transform.eulerAngles = this.transform.eulerAngles;
                Destroy(particle, 1f);
            }
        });
    }
}
