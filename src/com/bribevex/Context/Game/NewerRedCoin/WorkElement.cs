using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>
    /// One entry of the work list: its number.
    /// </summary>
    public class WorkElement : MonoBehaviour
    {
        [AutoUIInject("Index")]
        public Text IndexText;

        /// <summary>
        /// Entry shown, from 1; 0 while hidden.
        /// </summary>
        public int Index { get; private set; }

        public void Refresh(int index)
        {
            Index = index;
            IndexText.text = index.ToString();
        }

        /// <summary>
        /// Clears the entry before its object is reused or destroyed.
        /// </summary>
        public void OnHide()
        {
            Index = 0;
            IndexText.text = "";
        }
    }
}
