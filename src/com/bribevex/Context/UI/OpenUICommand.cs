using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens a screen: a copy of Resources/UI/&lt;UIName&gt; under the UI root, shown with the
    /// parameters; a screen of that name already open is closed first.
    /// </summary>
    public class OpenUICommand : CommandBase
    {
        public class CommandParam
        {
            public string UIName;
            public object[] ShowParams;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            UIView.Close(Param.UIName);
            GameObject prefab = Resources.Load<GameObject>(UIDefine.PrefabFolder + Param.UIName);
            GameObject screen = Object.Instantiate(prefab, UIManager.Instance.transform);
            screen.name = Param.UIName;
            // A screen without art or view class stays a blank node.
            UIView view = screen.GetComponent<UIView>();
            if (view != null)
            {
                view.Show(Param.UIName, Param.ShowParams);
            }
        }
    }
}
