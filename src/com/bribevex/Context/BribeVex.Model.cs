/*
 * Declares a scene tag and the interfaces for injecting a context view, carrying a message
 * payload, and model singletons that receive data, login, hall-scene and per-frame Tick calls.
 */
using System;
namespace com.bribevex.Context
{
    public enum ContextTag
    {
        SceneMask
    }

    interface IContextInjectInterface
    {
        UnityEngine.GameObject ContextView { get; set; }
    }

    public interface IMessageHandleCommand
    {
        /// <summary>
        /// Object resolves to System.Object through the using directive, not UnityEngine.Object, so
        /// any value can be stored.
        /// </summary>
        Object MessageContent { get; set; }
    }

    public interface IModelSingleton
    {
        void Init();
        void Clear();
        void OnLoadData();
        void OnHumanLoginBefore();
        void OnHumanLogin();
        void OnHumanLoginAfter();
        void AfterEnterHallScene();
        void Tick(float deltaTimeInSecond);
    }
}
