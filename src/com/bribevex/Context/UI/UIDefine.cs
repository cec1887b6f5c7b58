/*
 * Holds the string constants that identify screens: a Resources folder prefix and, in the nested
 * Name class, one name per screen.
 */
namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Screen names; each equals its prefab's file name under Resources/UI.
    /// </summary>
    public class UIDefine
    {
        /// <summary>
        /// Ends in a slash so a screen name can follow it directly, as in UI/Login.
        /// </summary>
        public const string PrefabFolder = "UI/";

        public static class Name
        {
            public const string Login = "Login";
            public const string MessageBox = "MessageBox";
            public const string IdiomMain = "IdiomMain";
            public const string IdiomLoading = "IdiomLoading";
            public const string IdiomFillInTheBlank = "IdiomFillInTheBlank";
            public const string GameFail = "GameFail";
            public const string GameWin = "GameWin";
            public const string Plot = "Plot";
            public const string VideoForItem = "VideoForItem";
            public const string BrickUpdateVersion = "BrickUpdateVersion";
        }
    }
}
