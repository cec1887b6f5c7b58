using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Singleton holding the idiom signals; the views and the board listen to the view set.
    /// </summary>
    public class IdiomSignalManager : Singleton<IdiomSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();

        #region Command
        /// <summary>
        /// Signals bound to commands in IdiomContext.
        /// </summary>
        public class CommandManager
        {
            /// <summary>
            /// Carries the star count into GetStarCommand.
            /// </summary>
            public readonly Signal<int> GetStarSignal = new Signal<int>();
        }
        #endregion

        #region View
        /// <summary>
        /// Signals for the idiom views and the board.
        /// </summary>
        public class ViewManager
        {
            /// <summary>
            /// A brick reached the target counter; carries the target id.
            /// </summary>
            public readonly Signal<int> UpdateTargetIdNum = new Signal<int>();
            /// <summary>
            /// The last step put a goal's count back; carries the target id and the count.
            /// </summary>
            public readonly Signal<int, int> ResetTargetIdNum = new Signal<int, int>();
            /// <summary>
            /// Energy or items changed; the main screen redraws its counters.
            /// </summary>
            public readonly Signal IdiomMainUIRefreshSignal = new Signal();
            /// <summary>
            /// The board's win flow has ended.
            /// </summary>
            public readonly Signal IdiomContinueGameSignal = new Signal();
            /// <summary>
            /// Guide id and whether its highlight is removed (true) or shown (false).
            /// </summary>
            public readonly Signal<int, bool> IdiomGuideSignal = new Signal<int, bool>();
        }
        #endregion
    }
}
