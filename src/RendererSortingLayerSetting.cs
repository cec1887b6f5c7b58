/*
 * Copies the sorting layer and order of the nearest parent Canvas onto every SpriteRenderer,
 * MeshRenderer and ParticleSystemRenderer below this object. Each kind gets a fixed offset from
 * SortingOrder, so they stack in a set order. With no Canvas it falls back to the Default layer at
 * order 0. It runs once in Start and can be rerun with a new offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class RendererSortingLayerSetting : MonoBehaviour {
	public  int          SortingOrder        = 0;
	private int          DefaultSortingOrder;
	private string       DefaultSortingLayerName = "Default";
	private List<object> renderers               = new List<object>();

	// Use this for initialization
	private void Start() {
		SetSortingOrder();
	}

	/// <summary>
	/// A zero argument keeps the current SortingOrder. For example, a canvas order of 10 with
	/// SortingOrder 3 gives sprites 12, meshes 14 and particles 15.
	/// </summary>
	public void SetSortingOrder(int sortingOrder = 0) {
		if (sortingOrder != 0) SortingOrder = sortingOrder;
		var canvas = GetComponentInParent<Canvas>();
		if (canvas != null) {
			DefaultSortingLayerName = canvas.sortingLayerName;
			DefaultSortingOrder     = canvas.sortingOrder;
		}

		var rs = GetComponentsInChildren<SpriteRenderer>();

		for (var i = 0; i < rs.Length; i++) {
			rs[i].sortingLayerName = DefaultSortingLayerName;
			rs[i].sortingOrder     = DefaultSortingOrder + SortingOrder - 1;
		}

		var mrs = GetComponentsInChildren<MeshRenderer>();
		for (var i = 0; i < mrs.Length; i++) {
			mrs[i].sortingLayerName = DefaultSortingLayerName;
			mrs[i].sortingOrder     = DefaultSortingOrder + SortingOrder + 1;
		}

		var prs = GetComponentsInChildren<ParticleSystemRenderer>();
		for (var i = 0; i < prs.Length; i++) {
			prs[i].sortingLayerName = DefaultSortingLayerName;
			prs[i].sortingOrder     = DefaultSortingOrder + SortingOrder + 2;
		}
	}
}
