using com.bribevex.Context.Event;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom {
    /// <summary>
    /// The values start at 1, so 0 is not a defined mission. An unset field holds 0 and matches no
    /// member.
    /// </summary>
    public enum MissionType {
        Stage_Clear_Single = 1,//单人通关
        Open_Chest = 2,//开宝箱
        Collect_Star = 3,//收集xxx个星星
        Use_Item_In_Game = 4,//使用xxx个道具
        Buy_Energy = 5,//购买体力
        Stage_Clear_3Star = 6,//达成x次三星过关
        Use_Item_Before_Game = 7,//开始游戏前携带xx道具
        Have_Gold = 8,//拥有xx金币
        CombineBrick = 9,//合成xx个方块
    }
}
