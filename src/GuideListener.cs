/*
 * Lifts this object above other UI during a guide step. It listens on the shared guide signal, and
 * when the step id equals guideId it gives the object its own Canvas sorted on the DefaultPlus1
 * layer. A call with needRev removes that Canvas and raycaster again. Start subscribes and
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.PlayerLoop;

public class GuideListener: MonoBehaviour
{

	public int guideId = 1;

	void Start () {            
		Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomGuideSignal.AddListener(GuideUIChangeHandler);
	}

	public void GuideUIChangeHandler(int id, bool needRev = false)
	{
		if(id!=guideId){
			return;
		}
		Canvas canvas;
		TryGetComponent(out canvas);
		GraphicRaycaster raycaster;
		TryGetComponent(out raycaster);
		if(!needRev){
			if(canvas==null){
				canvas = gameObject.AddComponent<Canvas>();
				// The raycaster is added together with the Canvas so the lifted UI still receives
				// pointer clicks.
				raycaster = gameObject.AddComponent<GraphicRaycaster>();
			}
			if (id==guideId) {
				canvas.overrideSorting = true;
				canvas.sortingLayerName = SortingLayerType.DefaultPlus1.ToString();
				canvas.sortingOrder = 0;
			}
		}
		else{
			if(raycaster!=null){
				Destroy(raycaster);
			}
			if(canvas!=null){
				Destroy(canvas);
			}
		}
	}

	void OnDestroy () {
		Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomGuideSignal.RemoveListener(GuideUIChangeHandler);
	}
}
