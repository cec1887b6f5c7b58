/*
 * On each enable, puts every child SkeletonAnimation's MeshRenderer on the parent Canvas's sorting
 * layer, one order above the canvas.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonAnimationSortingLayerSetting : MonoBehaviour {

	void OnEnable()
	{
		var skAs = GetComponentsInChildren<SkeletonAnimation>();
		var canvas = GetComponentInParent<Canvas>();
		for (var i = 0; i < skAs.Length; i++)
		{
			skAs[i].GetComponent<MeshRenderer>().sortingLayerName = canvas.sortingLayerName;
			skAs[i].GetComponent<MeshRenderer>().sortingOrder = canvas.sortingOrder+1;
		}
	}
}
