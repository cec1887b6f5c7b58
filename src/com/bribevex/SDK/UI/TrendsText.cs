using System;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Types a plot line into the Text on the same node, one character every CharInterval
    /// seconds.
    /// </summary>
    public class TrendsText : MonoBehaviour
    {
        private const float CharInterval = 0.05f;

        private Text label;
        private string line;
        private float elapsed;
        private Action onComplete;

        /// <summary>
        /// Starts typing the plot's dialog line (DialogContent[0] is the speaker's name);
        /// onComplete runs when the line is fully typed.
        /// </summary>
        public void Play(TableTemplatePlot plot, Action onComplete)
        {
            label = GetComponent<Text>();
            line = plot.DialogContent[1];
            elapsed = 0f;
            this.onComplete = onComplete;
            label.text = "";
        }

        /// <summary>
        /// Shows the whole line at once; the caller finishes the dialog itself, so onComplete is
        /// dropped.
        /// </summary>
        public void DoComplete()
        {
            if (line != null)
            {
                label.text = line;
            }
            line = null;
            onComplete = null;
        }

        private void Update()
        {
            if (line == null)
            {
                return;
            }
            elapsed += Time.deltaTime;
            int count = Math.Min(line.Length, (int)(elapsed / CharInterval));
            label.text = line.Substring(0, count);
            if (count == line.Length)
            {
                Action complete = onComplete;
                line = null;
                onComplete = null;
                complete?.Invoke();
            }
        }
    }
}
