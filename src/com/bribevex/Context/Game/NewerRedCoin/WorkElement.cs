using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    /// <summary>
    /// One entry of the work list: its number and title.
    /// </summary>
    public class WorkElement : MonoBehaviour
    {
        [AutoUIInject("Index")]
        public Text IndexText;

        [AutoUIInject("Title")]
        public Text TitleText;

        /// <summary>
        /// Entry shown, from 1; 0 while hidden.
        /// </summary>
        public int Index { get; private set; }

        public void Refresh(int index)
        {
            Index = index;
            IndexText.text = index.ToString();
            TitleText.text = "工作" + index;
        }

        /// <summary>
        /// Clears the entry before its object is reused or destroyed.
        /// </summary>
        public void OnHide()
        {
            Index = 0;
            IndexText.text = "";
            TitleText.text = "";
        }
    }
}
