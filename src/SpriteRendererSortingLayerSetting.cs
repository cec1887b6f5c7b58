/*
 * On each enable, copies the parent Canvas's sorting layer and order onto every child
 * SpriteRenderer.
 */
using UnityEngine;
using Spine.Unity;

public class SpriteRendererSortingLayerSetting : MonoBehaviour {

	void OnEnable()
	{
		var spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		var canvas = GetComponentInParent<Canvas>();
		for (var i = 0; i < spriteRenderers.Length; i++)
		{
			spriteRenderers[i].sortingLayerName = canvas.sortingLayerName;
			spriteRenderers[i].sortingOrder = canvas.sortingOrder;
		}
	}
}
