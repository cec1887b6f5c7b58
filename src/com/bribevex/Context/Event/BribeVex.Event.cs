using UnityEngine;

namespace com.bribevex.Context.Event {
    /// <summary>
    /// The numbers are grouped by purpose: 1 to 3 for board play, 4 to 16 for the 3D game, 17 for
    /// the idiom shell, 50 onward for guide and rebuild events, 100 onward for missions. New events should take the
    /// next free number in their own group rather than renumbering.
    /// </summary>
    public enum EventName{
        Game_Elliminate = 1,
        Game_SkillTrigger = 2,
        Game_OperationEnd = 3,
                        
        Game3D_Start = 4,
        Game3D_Restart = 5,
        Game3D_SkillLastStep = 6,
        Game3D_SkillHammer = 7,
        Game3D_SkillCar = 8,
        Game3D_SkillUFO = 9,
        Game3D_GodSkillState = 10,
        Game3D_GodSkillEnd = 11,
        Game3D_GodSkillTrigger = 12,
        Game3D_Quit_Game = 13,
        Game3D_SkillReorder = 14,
        Game3D_TargetClear = 15,
        Game3D_TargetClearButNeedWait = 16,
        Idiom_StartGame_Set = 17,

        Game3D_GuideCheckOver = 50,
        Game3D_GuideUIChange = 51,
        Game3D_GuideElementUpdate = 52,
        Game3D_WIN_DIRECT = 53,
        Game3D_ReplaceBrickWithItem = 54,
        Game3D_ReBuild_Data = 55,

        Game3D_Mission = 100,
        Game3D_Mission_Reward = 101,
        Medal_UpdateMission = 102,
        Game_Idiom_Normal_Mission_FinishEvent = 103,
    }
}
