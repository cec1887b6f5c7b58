using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Signals that open and close screens, show a prompt and open a message box; the UIManager
    /// of the scene's UI root answers them.
    /// </summary>
    public class UISignalManager : Singleton<UISignalManager>
    {
        public readonly Signal<OpenUICommand.CommandParam> OpenUISignal = new Signal<OpenUICommand.CommandParam>();
        /// <summary>
        /// Carries the UIDefine.Name of the screen to close.
        /// </summary>
        public readonly Signal<string> CloseUISignal = new Signal<string>();
        public readonly Signal<string> ShowPromptSignal = new Signal<string>();
        public readonly Signal<OpenMessageBoxCommand.CommandParam> OpenMessageBoxSignal = new Signal<OpenMessageBoxCommand.CommandParam>();
    }
}
