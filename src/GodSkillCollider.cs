using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using UnityEngine;
using Wintellect.PowerCollections;

/// <summary>
/// The area of a god skill prefab: the truck hurts each piece it reaches, the hammer and the UFO
/// collect theirs for GameController.DelayElementTriggerGod, which the prefab's animation starts
/// through Effect.
/// </summary>
public class GodSkillCollider : MonoBehaviour
{
    public GodSkillEffect skill = GodSkillEffect.None;

    private void OnTriggerEnter2D(Collider2D other)
    {
        Element element = other.GetComponent<Element>();
        if (element == null || element is Bubble || element is Cage || element.Status != ElementStatus.Normal || GameData.Instance.GetElementAt(element.Id) != element)
        {
            return;
        }
        if (skill == GodSkillEffect.GodTruck)
        {
            GameData.Instance.HurtElements(new Set<Element> { element }, gameObject);
        }
        else
        {
            SingletonMonoBehaviour<GameController>.Instance.DelayElementAdd(element);
        }
    }

    /// <summary>
    /// Animation event: switches the area on (the UFO's beam opens over its column).
    /// </summary>
    private void Open()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Animation event: the skill takes effect.
    /// </summary>
    private void Effect()
    {
        GameController controller = SingletonMonoBehaviour<GameController>.Instance;
        controller.StartCoroutine(controller.DelayElementTriggerGod(skill, gameObject));
    }
}
