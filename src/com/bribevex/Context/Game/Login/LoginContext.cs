/*
 * Sets up the login context. MapBindings registers the shared login signal manager and model with
 * LoginStartCommand. Then five command signals are bound, so dispatching CreateHumanSignal,
 * LoginEnterSignal, ShowReloginMessageBoxSignal, ReloginSignal or LoginQuitGameSignal runs the
 * matching command. Finally LoginUIView is paired with LoginUIMediator.
 */
using UnityEngine;
using com.bribevex.Context.UI;
using strange.extensions.injector.impl;
using com.bribevex.SDK.Message;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Login
{
    public class LoginContext : SignalMVCSContext<LoginStartSignal>
    {
        public LoginContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<LoginSignalManager, LoginModel, LoginStartCommand>(
                Singleton<LoginSignalManager>.Instance, Singleton<LoginModel>.Instance);


            // CreateHumanSignal carries an int and a string, which Strange's signal-command
            // binding injects into CreateHumanCommand as TemplateId and Name.
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.CreateHumanSignal)
                .To<CreateHumanCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginEnterSignal).To<LoginEnterCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.ShowReloginMessageBoxSignal)
                .To<ShowReloginMessageBoxCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal).To<ReloginCommand>();
            CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginQuitGameSignal).To<LoginQuitGameCommand>();
            this.BindUIView<LoginUIView, LoginUIMediator>();
        }
    }
}
