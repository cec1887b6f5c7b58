/*
 * Builds and drives the level-end screen. When the first show parameter is 0 it shows a pre-level
 * panel with the stage targets and three selectable items; otherwise it shows a failure panel.
 * InitAfterShow lays out both panels from the shared model and the stage and item tables, and
 * later taps arrive through SelectEvent, VideoEvent, ExitEvent and CloseEvent. The choices live in
 * Selecteds and selecIndex. StartGame reads those choices, publishes them with the mapped level,
 * charges energy and consumes the chosen items once the level callback runs. Levels 1 and 7 add a
 * guide overlay, and levels below 7 lock the item slots.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.EncryptData;
using com.bribevex.FileManager;
using IFix;
using IFix.Core;
using Newtonsoft.Json.Converters;
using System.Collections;
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.SDK.Ad;
using com.bribevex.SDK.Net;
using com.bribevex.SDK.UI;
using Pathfinding.Serialization.JsonFx;
using com.bribevex.nativecode;
using com.bribevex.SDK.ThirdParty.mta;
using com.bribevex.Context.Game.Idiom.Event;
using com.bribevex.EncryptData.Report;
using UnityEngine.UI;
using com.bribevex.Context.Game.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class GameFailUIView : IdiomBaseUIView
    {
        [AutoUIInject("BG/Text")]
        public Text txt_Level;

        [AutoUIInject("FailBG/Text")]
        public Text FailBGtxt_Level;

        [AutoUIInject("BG/Exit")]
        public EventTriggerListener Exit;

        [AutoUIInject("BG/Close")]
        public EventTriggerListener Close;

        [AutoUIInject("BG/Exit/finger")]
        public GameObject Finger;

        [AutoUIInject("Guide")]
        public GameObject Guide;

        [AutoUIInject("FailBG/Close")]
        public EventTriggerListener FailBGClose;

        [AutoUIInject("BG")]
        public GameObject BG;

        [AutoUIInject("FailBG")]
        public GameObject FailBG;

        [AutoUIInject("BG/GuideMask")]
        public GameObject GuideMask;

        [AutoUIInject("BG/bg2")]
        public GameObject bg2;

        [AutoUIInject("FailBG/Restart")]
        public EventTriggerListener Restart;

        [AutoUIInject("BG/bg3")]
        public GameObject bg3;

        [AutoUIInject("BG/bg3/Item?", 0, 4)]
        public GameObject[] Items4;

        [AutoUIInject("BG/bg3/Item?/Value", 0, 4)]
        public Text[] Items4_Text;

        [AutoUIInject("BG/bg3/Item?/Icon", 0, 4)]
        public Image[] Items4_Icon;

        [AutoUIInject("BG/bg4")]
        public GameObject bg4;

        [AutoUIInject("BG/bg4/Item0/finger")]
        public GameObject FingerItem;

        [AutoUIInject("BG/bg4/Item?", 0, 3)]
        public EventTriggerListener[] Items3_Button;

        [AutoUIInject("BG/bg4/Item?/Value", 0, 3)]
        public Text[] Items3_Text;

        [AutoUIInject("BG/bg4/Item?/Icon", 0, 3)]
        public Image[] Items3_Icon;

        [AutoUIInject("BG/bg4/Item?/Lock", 0, 3)]
        public Image[] Items3_Lock;

        [AutoUIInject("BG/bg4/Item?/Selected", 0, 3)]
        public Image[] Items3_Selected;

        [AutoUIInject("BG/bg4/Item?/Selected1", 0, 3)]
        public Image[] Items3_Selected1;

        [AutoUIInject("FailBG/bg4")]
        public GameObject FailBGbg4;

        [AutoUIInject("FailBG/bg4/Item?", 0, 3)]
        public EventTriggerListener[] FailBGItems3_Button;

        [AutoUIInject("FailBG/bg4/Item?/Value", 0, 3)]
        public Text[] FailBGItems3_Text;

        [AutoUIInject("FailBG/bg4/Item?/Icon", 0, 3)]
        public Image[] FailBGItems3_Icon;

        [AutoUIInject("FailBG/bg4/Item?/Lock", 0, 3)]
        public Image[] FailBGItems3_Lock;

        [AutoUIInject("FailBG/bg4/Item?/Selected", 0, 3)]
        public Image[] FailBGItems3_Selected;

        [AutoUIInject("FailBG/bg4/Item?/Selected1", 0, 3)]
        public Image[] FailBGItems3_Selected1;

        [AutoUIInject("FailBG/EffectFail")]
        public Transform FailAni;

        /// <summary>
        /// One toggle flag per entry of ids. StartGame hands this array to Model.SelectItems by
        /// reference, so later toggles stay visible through the model.
        /// </summary>
        public bool[] Selecteds = new bool[3];
        public TableTemplateStage stageInfo;
        /// <summary>
        /// Item table IDs for the three item slots. Index i here matches index i of every Items3_*
        /// and FailBGItems3_* array.
        /// </summary>
        private int[] ids = new int[3] { 12, 13, 14 };
        private int[] buyIds = new int[3] { 4, 5, 6 };
        /// <summary>
        /// Set only in failure mode. It decides whether CloseEvent does anything and which
        /// low-energy branch StartGame takes.
        /// </summary>
        bool isFail;
        /// <summary>
        /// Slot waiting for a video reward. SelectEvent sets it before calling VideoEvent, and
        /// Reward reads it.
        /// </summary>
        int selecIndex;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            GameFailInit();
        }

        private void GameFailInit()
        {
            // A missing parameter reads as -1, so any value other than 0 selects failure mode.
            // Failure mode hides the whole BG panel and shows FailBG.
            if (ShowParams.GetParam(0, -1)== 0)
            {
                bg2.SetActive(false);
                FailBG.SetActive(false);
            }
            else
            {
                bg3.SetActive(false);
                Exit.gameObject.SetActive(false);
                BG.SetActive(false);
                isFail = true;
                // The load is asynchronous. On success the material gets the Spine skeleton shader
                // and goes to the first child's renderer; on failure nothing changes.
                RSimpleResourceLoader<RMaterialLoader, Material>.Load("Spine/KC/cg_shibai_Material.mat", (ok, material) =>
                {
                    if (ok)
                    {
                        material.shader = Shader.Find("Spine/Skeleton");
                        FailAni.GetChild(0).GetComponent<MeshRenderer>().material = material;
                    }
                });
            }
            // Level 1 points the finger at Exit. Level 7 points it at the first item slot. Every
            // other level hides all guide objects.
            if (Model.Level == 1)
            {
                GuideMask.SetActive(true);
                Close.gameObject.SetActive(false);
                Finger.SetActive(true);
                FingerItem.SetActive(false);
                Guide.SetActive(false);
                // Making Exit the last sibling draws it above GuideMask, so it stays tappable
                // while the mask covers everything else.
                Exit.transform.SetAsLastSibling();
            }
            else if (Model.Level == 7)
            {
                GuideMask.SetActive(true);
                Close.gameObject.SetActive(false);
                Finger.SetActive(false);
                FingerItem.SetActive(true);
                bg4.transform.SetAsLastSibling();
                Guide.SetActive(true);
                // This guarantees at least one of the first item, so the guided tap in SelectEvent
                // toggles a selection instead of falling into the video path.
                if (Model.GetItemsNumById(ids[0]) <1)
                {
                    Model.SetItemsNum(ids[0], 1);
                }
            }
            else
            {
                GuideMask.SetActive(false);
                Finger.SetActive(false);
                FingerItem.SetActive(false);
                Guide.SetActive(false);
            }
            txt_Level.text = "第"+Model.Level+"关";
            FailBGtxt_Level.text = "第" + Model.Level + "关";
            // The level shown to the player keeps growing, but stage data exists only up to 200.
            // Past 200 the levels cycle through 131–200: level 201 maps to 1 % 70 + 131 = 132, and
            // level 270 maps to 0 + 131 = 131.
            int realLevel = Model.Level;
            if (realLevel > 200)
            {
                realLevel = (realLevel - 200) % 70 + 131;
            }
            Model.RealLevel = realLevel;
            stageInfo = ManagerMediator.DataManager.GetTableData<TableTemplateStage>(Model.RealLevel);
            // Each target fills slot i with its required count from TargetNum[i] and its icon.
            // This assumes no more than four targets, because the loop indexes the four Items4
            // slots.
            var length = stageInfo.TargetId.Length;
            for (int i = 0; i < length; i++)
            {
                var targetInfo = ManagerMediator.DataManager.GetTableData<TableTemplateTarget>(stageInfo.TargetId[i]);
                Items4_Text[i].text = "" + stageInfo.TargetNum[i];
                var sprite = targetInfo.TextureName;
                // The icon keeps its rendered width while taking the sprite's proportions. The old
                // width × scale is saved, SetNativeSize resizes to the sprite, and the scale
                // becomes saved / new width. Example: width 100 at scale 1, new native width 200,
                // new scale 0.5.
                var scale = Items4_Icon[i].transform.localScale.x * Items4_Icon[i].GetComponent<RectTransform>().sizeDelta.x;
                Items4_Icon[i].SetSprite(sprite, false);
                Items4_Icon[i].SetNativeSize();
                Items4_Icon[i].transform.localScale = Vector3.one * scale / Items4_Icon[i].GetComponent<RectTransform>().sizeDelta.x;
            }
            // Unused target slots are hidden; with two targets, Item2 and Item3 are turned off.
            for (int i = length; i < 4; i++)
            {
                Items4[i].SetActive(false);
            }
            for (int i = 0; i < ids.Length; i++)
            {
                var itemInfo = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(ids[i]);
                // The same count is written to both panels, so both stay in step whichever one is
                // visible.
                Items3_Text[i].text = "" + Model.GetItemsNumById(ids[i]);
                FailBGItems3_Text[i].text = "" + Model.GetItemsNumById(ids[i]);
                var sprite = itemInfo.SpriteId;
                var scale = Items3_Icon[i].transform.localScale.x * Items3_Icon[i].GetComponent<RectTransform>().sizeDelta.x;
                Items3_Icon[i].SetSprite(sprite, false);
                Items3_Icon[i].SetNativeSize();
                Items3_Icon[i].transform.localScale = Vector3.one * scale / Items3_Icon[i].GetComponent<RectTransform>().sizeDelta.x;
                // The failure-panel icon gets the sprite but not the width-preserving rescale
                // applied above.
                FailBGItems3_Icon[i].SetSprite(sprite, false);
                // All selection highlights start off, matching the all-false Selecteds array.
                Items3_Selected[i].gameObject.SetActive(false);
                Items3_Selected1[i].gameObject.SetActive(false);
                FailBGItems3_Selected[i].gameObject.SetActive(false);
                FailBGItems3_Selected1[i].gameObject.SetActive(false);
                // Below level 7, each slot shows its lock with no icon and no count. SelectEvent
                // ignores taps on these levels.
                if (Model.Level < 7)
                {
                    Items3_Lock[i].gameObject.SetActive(true);
                    Items3_Icon[i].gameObject.SetActive(false);
                    Items3_Text[i].text = "";
                    FailBGItems3_Lock[i].gameObject.SetActive(true);
                    FailBGItems3_Icon[i].gameObject.SetActive(false);
                    FailBGItems3_Text[i].text = "";
                }
                else
                {
                    Items3_Lock[i].gameObject.SetActive(false);
                    FailBGItems3_Lock[i].gameObject.SetActive(false);
                }
            }
            if (isFail)
            {
                // The failure sound replaces the background music only in failure mode.
                ManagerMediator.AudioManager.StopAudio(AudioId.Bgm);
                ManagerMediator.AudioManager.PlayAudio(AudioId.Fail);
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Leaving the screen restarts the red-package check timer and clears the native-ad
            // request. If a native ad is showing, it is cleared and a new one is requested.
            Model.RestartCheckRedPackageTime();
            Model.IsNeedShowNative = false;
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }

        /// <summary>
        /// Redraws only the three item counts on both panels. Reward calls it after granting an
        /// item.
        /// </summary>
        public void RefreshEvent()
        {
            for (int i = 0; i < ids.Length; i++)
            {
                Items3_Text[i].text = "" + Model.GetItemsNumById(ids[i]);
                FailBGItems3_Text[i].text = "" + Model.GetItemsNumById(ids[i]);
            }
        }

        public void VideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // In debug builds, or when the model's IsAllNotHave is true, the reward is granted at
            // once without any ad.
            if (NativeCodeGlobalInterface.IsDebug() || Singleton<IdiomModel>.Instance.IsAllNotHave)
            {
                Reward();
                return;
            }
            if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.showVideo(ShowVideoSuccess, ShowVideoFail);
            }
            else
            {
                // No video is ready, so this tap only asks for a reload and grants nothing. The
                // player has to tap again.
                IdiomSDKManager.reloadVideo();
            }
        }

        private void ShowVideoSuccess()
        {
            AllSDKManager.RewardReport("rewardSuccess", "buyTool");
            Reward();
        }

        private void ShowVideoFail()
        {
        }

        public void Reward()
        {
            // Passes 1 for the item in slot selecIndex, so the slot must be set before the video
            // flow starts.
            Model.SetItemsNum(ids[selecIndex], 1);
            RefreshEvent();
        }

        public void SelectEvent(int index)
        {
            // Items are locked below level 7, so taps there do nothing.
            if (Model.Level < 7)
            {
                return;
            }
            // With none of the item left, the tap is not a toggle: it remembers the slot and
            // offers a video that grants one.
            if (Model.GetItemsNumById(ids[index]) <= 0)
            {
                selecIndex = index;
                VideoEvent();
                return;
            }
            // On the guided level 7, the first valid selection moves the guide from the item to
            // Exit, and Exit is raised above the mask.
            if (Model.Level == 7)
            {
                GuideMask.transform.SetAsLastSibling();
                FingerItem.SetActive(false);
                Finger.SetActive(true);
                Guide.SetActive(false);
                Exit.transform.SetAsLastSibling();
            }
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // A second tap on the same slot deselects it. All four highlight images follow the
            // flag.
            Selecteds[index] = !Selecteds[index];
            Items3_Selected[index].gameObject.SetActive(Selecteds[index]);
            Items3_Selected1[index].gameObject.SetActive(Selecteds[index]);
            FailBGItems3_Selected[index].gameObject.SetActive(Selecteds[index]);
            FailBGItems3_Selected1[index].gameObject.SetActive(Selecteds[index]);
        }

        void ShowExtVideoSuccess()
        {
            AllSDKManager.FullScreenReport("show", "clickContinue");
            // Ends the 3D game, then queues opening the main screen with a true parameter together
            // with the loading screen, followed by an empty step. The loading screen closes when
            // the queue finishes.
            Singleton<EventRouterSingle>.Instance.Trigger(EventName.Game3D_Quit_Game);
            ManagerMediator.TaskQueueManager.Create(ToString()).AddTaskQueue(() =>
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomMain, ShowParams = new object[] { true } });
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomLoading });
            }, 3).AddTaskQueue(() =>
            {
            }, 1).Start(() =>
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.IdiomLoading);
            });
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Only failure mode reacts; in the other mode the button only plays its sound.
            if (isFail)
            {
                if (IdiomSDKManager.readyInterstitialAd())
                {
                    IdiomSDKManager.showInterstitialAd(() =>
                    {
                        // The exit to the main screen runs only from the interstitial callback. If
                        // that callback never fires, the screen stays put.
                        ShowExtVideoSuccess();
                    });
                }
                else
                {
                    LogManager.Log("====dont have interstitialAd====");
                    IdiomSDKManager.loadInterstitialAd(null);
                    // Without a ready interstitial, a load is requested for next time and the exit
                    // happens right away.
                    ShowExtVideoSuccess();
                }
            }
        }

        public void ExitEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            GotoMap();
        }

        public void GotoMap()
        {
            var level = Singleton<IdiomModel>.Instance.Level;
            // When energy is short, StartGame is called directly so it can show the shortage
            // prompt without the loading screen.
            if (Singleton<IdiomModel>.Instance.CheckEnergyLack())
            {
                StartGame(level);
                return;
            }
            // Otherwise the loading screen opens first, and StartGame runs in the next queued
            // step.
            ManagerMediator.TaskQueueManager.Create(ToString()).AddTaskQueue(() =>
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomLoading });
            }, 3).AddTaskQueue(() =>
            {
                StartGame(level);
            }, 1).Start(() =>
            {

            });
        }

        public void StartGame(int level)
        {
            // Levels above the saved progress cannot be started.
            if (level > Singleton<IdiomModel>.Instance.Level)
            {
                return;
            }

            // 体力不足
            if (Singleton<IdiomModel>.Instance.CheckEnergyLack() && !isFail)
            {
                // Reached only with energy short outside failure mode. It shows the prompt, closes
                // this screen and opens the video-for-item screen with parameter 2.
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.TiLiUseUp));
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.VideoForItem,ShowParams = new object[] {2} });
                return;
            }
            if (Singleton<IdiomModel>.Instance.CheckEnergyLack() && isFail)
            {
                // With energy short in failure mode, it shows the same prompt, closes this screen
                // and exits through CloseEvent.
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.TiLiUseUp));
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                CloseEvent();
                return;
            }

            // Starting any level marks the first-answer beginner flag once and saves.
            if (!UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstAnswer)
            {
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstAnswer = true;
                Singleton<IdiomModel>.Instance.SaveData();
            }

            // Playing the newest level saves it as both Level and CurLevel. Replaying an older one
            // changes only CurLevel and does not save.
            if (level == Singleton<IdiomModel>.Instance.Level)
            {
                Singleton<IdiomModel>.Instance.Level = level;
                Singleton<IdiomModel>.Instance.CurLevel = level;
                Singleton<IdiomModel>.Instance.SaveData();
            }
            else if (level < Singleton<IdiomModel>.Instance.Level)
            {
                Singleton<IdiomModel>.Instance.CurLevel = level;
            }
            // Same 200+ mapping as in GameFailInit, so the event carries a stage-table level.
            var realLevel = level;
            if (realLevel > 200)
            {
                realLevel = (realLevel - 200) % 70 + 131;
            }
            Model.RealLevel = realLevel;
            Model.SelectItems = Selecteds;
            // The event carries the mapped level and the three selection flags in slot order.
            Singleton<EventRouterSingle>.Instance.Trigger(EventName.Idiom_StartGame_Set, new ArrayList { Model.RealLevel, Selecteds[0], Selecteds[1], Selecteds[2] });
            // After a delay, the model's CurrentLevel is asked to load the level. Its callback
            // opens the fill-in screen and passes -1 for every selected item, so items are
            // consumed only if that callback runs.
            ManagerMediator.TaskQueueManager.DelayAction(()=> { Singleton<IdiomModel>.Instance.CurrentLevel(
                () =>
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomFillInTheBlank });
                for (int i = 0; i < 3; i++)
                {
                    if (Selecteds[i])
                        Model.SetItemsNum(ids[i], -1);
                }

            });}, 1);
            // ServerTime is divided by 1000 to compare in seconds. Energy is charged only once the
            // unlimited-energy end time has been reached.
            if (ManagerMediator.SystemTimeManager.ServerTime / 1000 >= Model.EnergyInfinityTime)
            {
                Singleton<IdiomModel>.Instance.AddEnergy(-IdiomModel.LevelEnergy);
            }
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainUIRefreshSignal.Dispatch();
        }
    }
}
