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

        public void Refresh(int index)
        {
            IndexText.text = index.ToString();
        }

        /// <summary>
        /// Clears the entry before its object is reused or destroyed.
        /// </summary>
        public void OnHide()
        {
            IndexText.text = "";
        }
    }
}
