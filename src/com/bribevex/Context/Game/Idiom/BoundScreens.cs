namespace com.bribevex.Context.Game.Idiom
{
    // The screens IdiomContext binds whose views and mediators hold nothing of their own: each view
    // is its prefab's root component, and its mediator is what the context attaches to it.

    /// <summary>Loading screen shown while a level or the main screen loads.</summary>
    public class IdiomLoadingUIView : IdiomBaseUIView { }
    public class IdiomLoadingUIMediator : IdiomBaseUIMediator { }

    /// <summary>Main screen: the level map.</summary>
    public class IdiomMainUIMediator : IdiomBaseUIMediator { }

    /// <summary>Play screen shown over the board while a level is played.</summary>
    public class IdiomFillInTheBlankUIMediator : IdiomBaseUIMediator { }

    /// <summary>Purchase screen.</summary>
    public class IdiomBuyUIView : IdiomBaseUIView { }
    public class IdiomBuyUIMediator : IdiomBaseUIMediator { }

    /// <summary>Energy screen.</summary>
    public class IdiomGetTiLiUIView : IdiomBaseUIView { }
    public class IdiomGetTiLiUIMediator : IdiomBaseUIMediator { }

    /// <summary>Reward-received screen.</summary>
    public class IdiomGetSomethingSuccessUIView : IdiomBaseUIView { }
    public class IdiomGetSomethingSuccessUIMediator : IdiomBaseUIMediator { }

    /// <summary>Rules screen.</summary>
    public class IdiomHowToPlayUIView : IdiomBaseUIView { }
    public class IdiomHowToPlayUIMediator : IdiomBaseUIMediator { }

    /// <summary>Daily sign-in screen.</summary>
    public class DailySignUIView : IdiomBaseUIView { }
    public class DailySignUIMediator : IdiomBaseUIMediator { }

    /// <summary>Daily missions screen.</summary>
    public class DailyMissionUIView : IdiomBaseUIView { }
    public class DailyMissionUIMediator : IdiomBaseUIMediator { }

    /// <summary>Personalisation screen.</summary>
    public class GeXingHuaUIView : IdiomBaseUIView { }
    public class GeXingHuaUIMediator : IdiomBaseUIMediator { }

    /// <summary>Table screen.</summary>
    public class TableUIView : IdiomBaseUIView { }
    public class TableUIMediator : IdiomBaseUIMediator { }

    /// <summary>Settings screen.</summary>
    public class SettingUIView : IdiomBaseUIView { }
    public class SettingUIMediator : IdiomBaseUIMediator { }

    /// <summary>Item-received screen.</summary>
    public class GetItemUIView : IdiomBaseUIView { }
    public class GetItemUIMediator : IdiomBaseUIMediator { }

    /// <summary>Lucky wheel screen.</summary>
    public class TurnTableUIView : IdiomBaseUIView { }
    public class TurnTableUIMediator : IdiomBaseUIMediator { }

    /// <summary>Red-packet withdrawal screen.</summary>
    public class RedPacketTiXianUIMediator : IdiomBaseUIMediator { }

    /// <summary>Idiom settings screen.</summary>
    public class IdiomSettingUIView : IdiomBaseUIView { }
    public class IdiomSettingUIMediator : IdiomBaseUIMediator { }

    /// <summary>Reward screen.</summary>
    public class IdiomRewardUIView : IdiomBaseUIView { }
    public class IdiomRewardUIMediator : IdiomBaseUIMediator { }

    /// <summary>Gift screen.</summary>
    public class IdiomGiftUIView : IdiomBaseUIView { }
    public class IdiomGiftUIMediator : IdiomBaseUIMediator { }

    /// <summary>Achievements screen.</summary>
    public class AchievementUIView : IdiomBaseUIView { }
    public class AchievementUIMediator : IdiomBaseUIMediator { }

    /// <summary>Shop screen.</summary>
    public class ShopUIView : IdiomBaseUIView { }
    public class ShopUIMediator : IdiomBaseUIMediator { }

    /// <summary>Shop item detail screen.</summary>
    public class ShopBuyDetailUIView : IdiomBaseUIView { }
    public class ShopBuyDetailUIMediator : IdiomBaseUIMediator { }

    /// <summary>Shop purchase confirmation screen.</summary>
    public class ShopBuyConfirmUIView : IdiomBaseUIView { }
    public class ShopBuyConfirmUIMediator : IdiomBaseUIMediator { }

    /// <summary>Inventory screen.</summary>
    public class InventoryUIView : IdiomBaseUIView { }
    public class InventoryUIMediator : IdiomBaseUIMediator { }

    /// <summary>Help screen.</summary>
    public class HelpUIView : IdiomBaseUIView { }
    public class HelpUIMediator : IdiomBaseUIMediator { }

    /// <summary>Stage reward screen.</summary>
    public class StageRewardUIView : IdiomBaseUIView { }
    public class StageRewardUIMediator : IdiomBaseUIMediator { }
}
