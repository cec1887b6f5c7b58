/*
 * Scene entry component for login; Awake creates the LoginContext with this component as its
 * context view.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Message;

namespace com.bribevex.Context.Game.Login
{
    public class LoginRoot : ContextRoot<LoginRoot, LoginContext>
    {
        private void Awake()
        {
            Context = new LoginContext(this);
        }
    }
}
