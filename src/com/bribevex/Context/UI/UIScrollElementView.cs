using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A list part: ElementCount copies of the element prefab under the part's node, rebuilt by
    /// InitUIWrapContent.
    /// </summary>
    public abstract class UIScrollElementView : UIElementView
    {
        private readonly List<GameObject> elements = new List<GameObject>();

        protected UIScrollElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public abstract int ElementCount();

        /// <summary>
        /// Resources path of the element prefab.
        /// </summary>
        public abstract string GetElementPrefabResourcePath();

        /// <summary>
        /// Fills the element for data index dataIndex; the element is shown.
        /// </summary>
        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
            go.SetActiveSilent(true);
        }

        /// <summary>
        /// Releases the element before it is destroyed; the element is hidden.
        /// </summary>
        public virtual void OnDestroyElement(GameObject go, int elementIndex)
        {
            go.SetActiveSilent(false);
        }

        /// <summary>
        /// Destroys the current elements and builds ElementCount new ones in order. The data and
        /// keepPosition arguments are taken for the callers; the elements read their own data.
        /// </summary>
        public void InitUIWrapContent(object data, bool keepPosition)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                OnDestroyElement(elements[i], i);
                Object.Destroy(elements[i]);
            }
            elements.Clear();
            GameObject prefab = Resources.Load<GameObject>(GetElementPrefabResourcePath());
            int count = ElementCount();
            for (int i = 0; i < count; i++)
            {
                GameObject element = Object.Instantiate(prefab, Transform);
                element.name = prefab.name + i;
                elements.Add(element);
                OnInitializeElement(element, i);
            }
        }
    }
}
