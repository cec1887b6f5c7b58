using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The UI root of the scene: screens, message boxes and prompts open under it. Once awake it
    /// answers the UISignalManager signals.
    /// </summary>
    public class UIManager : SingletonMonoBehaviour<UIManager>
    {
        /// <summary>
        /// How long a prompt stays on screen, in seconds.
        /// </summary>
        private const float PromptTime = 2f;

        protected override void Awake()
        {
            base.Awake();
            // The handlers are static, so a signal keeps each one once however many UI roots have
            // woken; they always act on the current root.
            UISignalManager signals = Singleton<UISignalManager>.Instance;
            signals.OpenUISignal.AddListener(OpenUI);
            signals.CloseUISignal.AddListener(UIView.Close);
            signals.ShowPromptSignal.AddListener(ShowPrompt);
            signals.OpenMessageBoxSignal.AddListener(OpenMessageBox);
        }

        private static void OpenUI(OpenUICommand.CommandParam param)
        {
            new OpenUICommand { Param = param }.Execute();
        }

        private static void OpenMessageBox(OpenMessageBoxCommand.CommandParam param)
        {
            new OpenMessageBoxCommand { Param = param }.Execute();
        }

        /// <summary>
        /// A Prompt node with the text, on top of the screens for PromptTime seconds.
        /// </summary>
        private static void ShowPrompt(string text)
        {
            GameObject prompt = new GameObject("Prompt");
            prompt.transform.SetParent(Instance.transform, false);
            prompt.AddComponent<Text>().text = text;
            Destroy(prompt, PromptTime);
        }
    }
}
