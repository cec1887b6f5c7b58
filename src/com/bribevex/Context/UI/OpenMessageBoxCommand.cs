using System;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens the message box under the UI root: Content shows the content arguments; its Confirm
    /// button closes the box and runs the ok action.
    /// </summary>
    public class OpenMessageBoxCommand : CommandBase
    {
        /// <summary>
        /// The box kind and the cancel and close actions are taken for the callers; the box has
        /// only a confirm button.
        /// </summary>
        public class CommandParam
        {
            public Action OkAction;
            public object[] ContentArgs;

            public CommandParam(MessageBoxDictType type, Action okAction, Action cancelAction, Action closeAction, params object[] contentArgs)
            {
                OkAction = okAction;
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
            box.transform.Find("Confirm").GetComponent<EventTriggerListener>().OnClickDelegate = (go, data) =>
            {
                UnityEngine.Object.Destroy(box);
                Param.OkAction();
            };
        }
    }
}
