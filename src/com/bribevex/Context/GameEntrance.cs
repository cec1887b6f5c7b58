using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.Login;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Held by the first scene: on waking it starts the models and links the sign-in to the
    /// login flow; every frame it ticks the models, the countdowns and the task queue. It also
    /// runs ContextEntranceUtils' coroutines.
    /// </summary>
    public class GameEntrance : SingletonMonoBehaviour<GameEntrance>
    {
        private readonly List<IModelSingleton> models = new List<IModelSingleton>();

        protected override void Awake()
        {
            base.Awake();
            models.Add(Singleton<LoginModel>.Instance);
            models.Add(Singleton<IdiomModel>.Instance);
            foreach (IModelSingleton model in models)
            {
                model.Init();
            }
            // A successful sign-in records the account and enters the game.
            SDKInteractionManager.OnLoginSuccess = accountId =>
            {
                Singleton<LoginModel>.Instance.AccountId = accountId;
                Singleton<LoginModel>.Instance.GotoLogin();
            };
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (IModelSingleton model in models)
            {
                model.Tick(deltaTime);
            }
            Singleton<CountDownTimeManager>.Instance.Tick(deltaTime);
            ManagerMediator.TaskQueueManager.Tick();
        }
    }
}
