using System;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens the message box under the UI root: Content shows the content arguments; its
    /// Confirm, Cancel and Close buttons (those it has) run their action and close the box.
    /// </summary>
    public class OpenMessageBoxCommand : CommandBase
    {
        public class CommandParam
        {
            public MessageBoxDictType Type;
            public Action OkAction;
            public Action CancelAction;
            public Action CloseAction;
            public object[] ContentArgs;

            public CommandParam(MessageBoxDictType type, Action okAction, Action cancelAction, Action closeAction, params object[] contentArgs)
            {
                Type = type;
                OkAction = okAction;
                CancelAction = cancelAction;
                CloseAction = closeAction;
                ContentArgs = contentArgs;
            }
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            GameObject prefab = Resources.Load<GameObject>(UIDefine.PrefabFolder + UIDefine.Name.MessageBox);
            GameObject box = UnityEngine.Object.Instantiate(prefab, UIManager.Instance.transform);
            box.name = UIDefine.Name.MessageBox;
            box.transform.Find("Content").GetComponent<Text>().text = string.Join("\n", Param.ContentArgs);
            Hook(box, "Confirm", Param.OkAction);
            Hook(box, "Cancel", Param.CancelAction);
            Hook(box, "Close", Param.CloseAction);
        }

        private static void Hook(GameObject box, string buttonName, Action action)
        {
            Transform button = box.transform.Find(buttonName);
            if (button == null)
            {
                return;
            }
            button.GetComponent<EventTriggerListener>().OnClickDelegate = (go, data) =>
            {
                UnityEngine.Object.Destroy(box);
                action?.Invoke();
            };
        }
    }
}
