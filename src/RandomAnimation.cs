/*
 * Every 1.2 to 1.5 seconds, plays one randomly chosen child Animation whose object is active and
 * whose Button is enabled. Children are rescanned on each pick, so objects shown or enabled later
 * are included.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.SDK;

public class RandomAnimation : MonoBehaviour
{
    List<Animation> animationsCache = new List<Animation>();
    private Animation[] animations;
    int count;
    private float intervalDelay;
    private float nextTime;

    // Use this for initialization
    void Start()
    {
        // This startup list is replaced on the first pick in Update.
        animations = this.GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i].gameObject.active)
            {
                animationsCache.Add(animations[i]);
            }
        }
        Debug.Log(animationsCache.Count);
        // Sets the first pick for the first frame after Start.
        nextTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextTime)
        {
            animations = this.GetComponentsInChildren<Animation>(true);
            animationsCache.Clear();
            for (int i = 0; i < animations.Length; i++)
            {
                // Also requires a Button on the same object as the Animation.
                if (animations[i].gameObject.active&&animations[i].gameObject.GetComponent<UnityEngine.UI.Button>().enabled == true)
                {
                    animationsCache.Add(animations[i]);
                }
            }

            if (animationsCache.Count > 0)
            {
                int rangeIndex = Random.Range(0, animationsCache.Count);
                animationsCache[rangeIndex].Play();
            }
            // Adding to the previous target, not to the current time, keeps the average cadence
            // steady.
            nextTime += Random.Range(1.20f, 1.50f);
        }
    }
}
