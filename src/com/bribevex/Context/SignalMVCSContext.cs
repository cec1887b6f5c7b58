using com.bribevex.Context.UI;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Context of one part of the game: the subclass maps its bindings, then the context starts
    /// by dispatching its start signal.
    /// </summary>
    public abstract class SignalMVCSContext<TStartSignal> where TStartSignal : Signal, new()
    {
        private readonly TStartSignal startSignal = new TStartSignal();
        private readonly InjectionBinder injectionBinder = new InjectionBinder();

        public SignalMVCSContext(MonoBehaviour view)
        {
            CommandBinder = new CommandBinder(injectionBinder);
            MapBindings();
            startSignal.Dispatch();
        }

        public ICommandBinder CommandBinder { get; }

        protected abstract void MapBindings();

        /// <summary>
        /// Maps the shared signal manager and model for injection and binds the start signal to
        /// TStartCommand.
        /// </summary>
        public void MapBindings<TSignalManager, TModel, TStartCommand>(TSignalManager signalManager, TModel model)
            where TModel : IModelSingleton where TStartCommand : CommandBase
        {
            injectionBinder.Bind<TSignalManager>().ToValue(signalManager);
            injectionBinder.Bind<TModel>().ToValue(model);
            CommandBinder.Bind(startSignal).To<TStartCommand>();
        }

        /// <summary>
        /// From now on a shown TView is mediated by a new TMediator of this context.
        /// </summary>
        public void BindUIView<TView, TMediator>() where TView : UIView where TMediator : UIMediator
        {
            UIView.Mediations[typeof(TView)] = Mediate<TMediator>;
        }

        /// <summary>
        /// Injects the view, adds its mediator beside it, injects the mediator (its view
        /// included) and registers it.
        /// </summary>
        private UIMediator Mediate<TMediator>(UIView view) where TMediator : UIMediator
        {
            injectionBinder.Inject(view);
            TMediator mediator = view.gameObject.AddComponent<TMediator>();
            mediator.View = view;
            injectionBinder.Inject(mediator, new[] { view.GetType() }, new object[] { view });
            mediator.OnRegister();
            return mediator;
        }
    }
}
