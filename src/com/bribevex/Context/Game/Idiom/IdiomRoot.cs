/*
 * Scene entry component for the idiom game. On Awake it creates the IdiomContext and passes itself
 * as the context view.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Message;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomRoot : ContextRoot<IdiomRoot,IdiomContext>
    {
        private void Awake()
        {
            Context = new IdiomContext(this);
        }
    }
}
