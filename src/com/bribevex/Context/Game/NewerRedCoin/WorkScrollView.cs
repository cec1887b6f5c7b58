/*
 * Scroll list of five work elements created from the prefab at PathUtils.WorkElementPath. The base
 * scroll view calls back into ElementCount, OnInitializeElement and OnDestroyElement. Initialising
 * refreshes an element with a 1-based number, and destroying calls its OnHide. Refresh rebuilds
 * the content with a null argument and false.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WorkScrollView : UIScrollElementView
    {

        public WorkScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh()
        {
            InitUIWrapContent(null, false);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.WorkElementPath;
        }

        public override int ElementCount()
        {
            // The count is fixed, so the list always shows five elements whatever data exists.
            return 5;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go,dataIndex);
            WorkElement scrollcontentelement = AutoInjectUI.TouchAutoInjectUI<WorkElement>(go);
            // dataIndex starts at 0, so the five elements are numbered 1 to 5.
            scrollcontentelement.Refresh(dataIndex + 1);
        }

        public override void OnDestroyElement(GameObject go, int elementIndex)
        {
            base.OnDestroyElement(go, elementIndex);
            WorkElement scrollcontentelement = AutoInjectUI.TouchAutoInjectUI<WorkElement>(go);
            scrollcontentelement.OnHide();
        }
    }
}
