/*
 * Sets up the idiom game context. MapBindings passes the shared singleton signal manager and
 * model, together with IdiomStartCommand, to the generic MapBindings helper. It then binds the
 * star signal to GetStarCommand and pairs each UI view type with its mediator through BindUIView.
 */
using UnityEngine;
using com.bribevex.Context.UI;
using strange.extensions.injector.impl;
using com.bribevex.SDK.Message;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomContext : SignalMVCSContext<IdiomStartSignal>
    {
        public IdiomContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // The Singleton instances are passed rather than new objects, so whatever is injected
            // from this context is the same model and signal manager that other code reaches
            // through Singleton<...>.Instance. This includes the IdiomModel whose constructor
            // subscribes to the continue-game signal.
            this.MapBindings<IdiomSignalManager,IdiomModel, IdiomStartCommand>(
                Singleton<IdiomSignalManager>.Instance, Singleton<IdiomModel>.Instance);
            // Each dispatch of GetStarSignal creates a GetStarCommand and runs it.
            CommandBinder.Bind(Singleton<IdiomSignalManager>.Instance.CommandSignalManager.GetStarSignal).To<GetStarCommand>();

            // From here on, each BindUIView call registers one UI view type together with the
            // mediator type that belongs to it.
            this.BindUIView<IdiomLoadingUIView, IdiomLoadingUIMediator>();
            this.BindUIView<IdiomMainUIView, IdiomMainUIMediator>();
            this.BindUIView<IdiomFillInTheBlankUIView, IdiomFillInTheBlankUIMediator>();
            this.BindUIView<IdiomBuyUIView, IdiomBuyUIMediator>();
            this.BindUIView<IdiomGetTiLiUIView, IdiomGetTiLiUIMediator>();
            this.BindUIView<IdiomGetSomethingSuccessUIView, IdiomGetSomethingSuccessUIMediator>();
            this.BindUIView<IdiomHowToPlayUIView, IdiomHowToPlayUIMediator>();
            this.BindUIView<DailySignUIView, DailySignUIMediator>();
            this.BindUIView<DailyMissionUIView, DailyMissionUIMediator>();
            this.BindUIView<GeXingHuaUIView, GeXingHuaUIMediator>();
            this.BindUIView<TableUIView,TableUIMediator>();
            this.BindUIView<SettingUIView,SettingUIMediator>();
            this.BindUIView<GameWinUIView, GameWinUIMediator>();
            this.BindUIView<GetItemUIView, GetItemUIMediator>();
            this.BindUIView<TurnTableUIView, TurnTableUIMediator>();
            this.BindUIView<RedPacketTiXianUIView, RedPacketTiXianUIMediator>();
            this.BindUIView<RedPacketTiXianJiLuUIView, RedPacketTiXianJiLuUIMediator>();
            this.BindUIView<IdiomSettingUIView, IdiomSettingUIMediator>();
            this.BindUIView<IdiomRewardUIView, IdiomRewardUIMediator>();
            this.BindUIView<GameFailUIView, GameFailUIMediator>();
            this.BindUIView<IdiomGiftUIView, IdiomGiftUIMediator>();
            this.BindUIView<VideoForItemUIView, VideoForItemUIMediator>();
            this.BindUIView<AchievementUIView, AchievementUIMediator>();
            this.BindUIView<ShopUIView, ShopUIMediator>();
            this.BindUIView<ShopBuyDetailUIView, ShopBuyDetailUIMediator>();
            this.BindUIView<ShopBuyConfirmUIView, ShopBuyConfirmUIMediator>();
            this.BindUIView<InventoryUIView, InventoryUIMediator>();
            this.BindUIView<HelpUIView, HelpUIMediator>();
            this.BindUIView<StageRewardUIView, StageRewardUIMediator>();
            this.BindUIView<PlotUIView, PlotUIMediator>();
        }
    }
}
