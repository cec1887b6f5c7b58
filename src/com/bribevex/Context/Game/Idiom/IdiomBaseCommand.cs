/*
 * Shared bases for idiom-game commands: each one gets the idiom model, the signal manager and the
 * service injected. Message-handling commands also receive the raw message content as an untyped
 * object.
 */
using com.bribevex.Common;
using com.bribevex.SDK.Message;

namespace com.bribevex.Context.Game.Idiom
{
    public abstract class IdiomBaseCommand : CommandBase
    {
        [Inject]
        public IdiomModel Model { get; set; }

        [Inject]
        public IdiomSignalManager SignalManager { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }

    public abstract class IdiomBaseMessageHandleCommand : IdiomBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
