using UnityEngine;
using Spine.Unity;

public class SpriteRendererSortingLayerSetting : MonoBehaviour {

	/// <summary>
	/// Needs a parent Canvas. Sprites take its exact layer and order.
	/// </summary>
	void OnEnable()
	{
		var skAs = GetComponentsInChildren<SpriteRenderer>();
		var canvas = GetComponentInParent<Canvas>();
		for (var i = 0; i < skAs.Length; i++)
		{
			skAs[i].sortingLayerName = canvas.sortingLayerName;
			skAs[i].sortingOrder = canvas.sortingOrder;
		}
	}
}
