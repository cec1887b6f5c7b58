/*
 * Keeps the login context's signals in one shared singleton, grouped into command, view and
 * service sets. Each set is created once with the manager and held in readonly fields. Every
 * binding and listener that goes through Singleton<LoginSignalManager>.Instance therefore works on
 * the same signal objects.
 */
using com.bribevex.Common;
using com.bribevex.SDK.Message;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    public class LoginSignalManager : Singleton<LoginSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        #region Command
        /// <summary>
        /// Signals that LoginContext binds to commands, except ShowTankInLoginSignal, which it does
        /// not bind. The type arguments are the payload of each dispatch, for example the int and
        /// string of CreateHumanSignal.
        /// </summary>
        public class CommandManager
        {
            public readonly Signal<bool> LoginEnterSignal = new Signal<bool>();
            public readonly Signal<int, string> CreateHumanSignal = new Signal<int, string>();
            public readonly Signal ShowReloginMessageBoxSignal = new Signal();
            public readonly Signal ReloginSignal = new Signal();
            public readonly Signal LoginQuitGameSignal = new Signal();
            public readonly Signal<bool> ShowTankInLoginSignal = new Signal<bool>();
        }
        #endregion

        #region View
        /// <summary>
        /// View-side signals; LoginContext binds none of them to commands, so they only reach code
        /// that adds listeners directly.
        /// </summary>
        public class ViewManager
        {
            public readonly Signal<int> LoginRefreshChooseServerSignal = new Signal<int>();
            public readonly Signal<bool> LoginShowServerInfoSignal = new Signal<bool>();
            public readonly Signal LoginYYBSignal = new Signal();
            public readonly Signal<bool> LoginJintTouState = new Signal<bool>();
            public readonly Signal LoginSetUIState = new Signal();
            public readonly Signal LoginChoseHumanWaitSignal = new Signal();
        }

        #endregion

        #region Service
        /// <summary>
        /// Service set that holds no signals.
        /// </summary>
        public class ServiceManager
        {
        }
        #endregion
    }
}
