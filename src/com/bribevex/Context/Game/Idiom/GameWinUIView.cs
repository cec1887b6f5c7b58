/*
 * Builds the level-complete screen: it shows the stage target icons, awards zero to three stars
 * from the score ratio, and plays a cat animation chosen by the star count. Exiting may show an
 * interstitial every fourth level above 100. It then reopens the main screen and, when the model
 * reports a plot for the level before Model.Level, opens the plot screen instead of just closing
 * the loading screen.
 */
using com.bribevex.nativecode;
using com.bribevex.EncryptData.Report;
using com.bribevex.Common;
using com.bribevex.FileManager;
using IFix.Core;
using Newtonsoft.Json.Converters;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Ad;
using com.bribevex.SDK.Net;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using Pathfinding.Serialization.JsonFx;
using com.bribevex.EncryptData;
using com.bribevex.Context.Event;
using com.bribevex.Context.UI;
using com.bribevex.SDK.ThirdParty.mta;
using com.bribevex.Context.Game.Idiom.Event;

namespace com.bribevex.Context.Game.Idiom
{
    public class GameWinUIView : IdiomBaseUIView
    {
        [AutoUIInject("BG/Text")]
        public UnityEngine.UI.Text txt_Level;

        [AutoUIInject("Cat/CatAni")]
        public Transform CatAni;

        [AutoUIInject("Gold")]
        public Transform GoldTo;

        [AutoUIInject("BG/Exit")]
        public EventTriggerListener Exit;

        [AutoUIInject("BG/Next")]
        public EventTriggerListener Next;

        [AutoUIInject("BG/Star?/Star", 0, 3)]
        public GameObject[] Star;

        [AutoUIInject("BG/bg3/Item?", 0, 4)]
        public GameObject[] Items4;

        [AutoUIInject("BG/bg3/Item?/Right", 0, 4)]
        public Image[] Items4_Right;

        [AutoUIInject("BG/bg3/Item?/Icon", 0, 4)]
        public Image[] Items4_Icon;

        private int giftType;
        /// <summary>
        /// Set in GameWinInit. It keeps its previous value, 0 on a fresh view, when the ratio is
        /// 0.3 or less.
        /// </summary>
        private int starCount;
        public TableTemplateStage stageInfo;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            GameWinInit();
        }

        private void GameWinInit()
        {
            var toLevel = Model.CurLevel;
            stageInfo = ManagerMediator.DataManager.GetTableData<TableTemplateStage>(Model.RealLevel);
            var length = stageInfo.TargetId.Length;
            // Same width-preserving icon rescale as the fail screen: the width × scale is saved
            // before SetNativeSize, and the new scale is saved / new width.
            for (int i = 0; i < length; i++)
            {
                var sprite = ManagerMediator.DataManager.GetTableData<TableTemplateTarget>(stageInfo.TargetId[i]).TextureName;
                var scale = Items4_Icon[i].transform.localScale.x * Items4_Icon[i].GetComponent<RectTransform>().sizeDelta.x;
                Items4_Icon[i].SetSprite(sprite, false);
                Items4_Icon[i].SetNativeSize();
                Items4_Icon[i].transform.localScale = Vector3.one * scale / Items4_Icon[i].GetComponent<RectTransform>().sizeDelta.x;

            }
            // Hides target slots beyond the stage's target count.
            for (int i = length; i < 4; i++)
            {
                Items4[i].SetActive(false);
            }
            // max is a float, so the ratio uses float division. Example: score 80 of max 100 gives
            // 0.8, which earns 2 stars.
            float max = Model.CurMaxScore;
            var score = Model.CurScore;
            var scorePro = score / max;
            if (scorePro >= 1)
            {
                starCount = 3;
            }
            else if (scorePro > 0.7f)
            {
                starCount = 2;
            }
            else if (scorePro > 0.3f)
            {
                starCount = 1;
            }
            RSimpleResourceLoader<RMaterialLoader, Material>.Load("Spine/KC/cg_chenggong_Material.mat", (ok, material) =>
            {
                if (ok)
                {
                    material.shader = Shader.Find("Spine/Skeleton");
                    CatAni.GetComponent<MeshRenderer>().material = material;
                    // The looping animation name ends in the star count, so starCount must be set
                    // before the asynchronous load finishes.
                    CatAni.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "cg_chenggong" + starCount, true);
                }

            });
            // The label uses CurLevel, the level just played, which can be lower than Level on a
            // replay.
            txt_Level.text = "第" + toLevel + "关";
            Debug.Log(starCount);
            // Star slots from index starCount upward are hidden. For example, 1 star hides Star[1]
            // and Star[2].
            for (int i = 0; i < 3; i++)
            {
                if (i >= starCount)
                {
                    Star[i].SetActive(false);
                }
            }
            ManagerMediator.AudioManager.PlayAudio(AudioId.GameWinUI);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.RestartCheckRedPackageTime();
            Model.IsNeedShowNative = false;
            // Same hide handling as the fail screen: restart the red-package timer, clear the
            // native-ad request, and reload a showing native ad.
            if (IdiomSDKManager.isShowNative)
            {
                IdiomSDKManager.cleanNative();
                IdiomSDKManager.loadNative();
            }
        }

        public void ExitEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Model.IsNeedShowNative = false;
            // The interstitial runs only on levels above 100 that are multiples of 4 and only when
            // one is ready. Level 104 qualifies; levels 100 and 102 do not.
            if (Model.Level > 100 && Model.Level%4 == 0 && IdiomSDKManager.readyInterstitialAd())
            {
                IdiomSDKManager.showInterstitialAd(ShowExtVideoSuccess);
            }
            else
            {
                // Every other case logs, requests an interstitial for later and continues at once.
                LogManager.Log("====dont have interstitialAd====");
                IdiomSDKManager.loadInterstitialAd(null);
                ShowExtVideoSuccess();
            }
        }

        private void ShowExtVideoSuccess()
        {
            AllSDKManager.FullScreenReport("show", "clickContinue");
            ManagerMediator.TaskQueueManager.Create(ToString()).AddTaskQueue(() =>
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomMain, ShowParams = new object[] { true } });
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomLoading });
            }, 3).AddTaskQueue(() =>
            {
            }, 1).Start(() =>
            {
                // The plot check uses the level before Model.Level with parameter 1. When it
                // matches, the plot screen takes over and this branch does not close the loading
                // screen.
                if (Model.CheckPlot(Model.Level - 1, 1)) 
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Plot, ShowParams = new object[] { Model.Level - 1 , 1 } });
                }
                else
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.IdiomLoading);
                }
            });
        }

        public void NextEvent()
        {
        }

        private void ShowAdEnd()
        {

        }

        public void GiftEvent(int type)
        {

        }
        public void ShowVideoEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // In debug builds or when IsAllNotHave is true, the gift opens without a video;
            // otherwise a ready video is shown, or a reload is requested and nothing opens.
            if (NativeCodeGlobalInterface.IsDebug() || Singleton<IdiomModel>.Instance.IsAllNotHave)
            {
                OpenGift(giftType);
                return;
            }
            if (IdiomSDKManager.isVideoReady(true))
            {
                IdiomSDKManager.showVideo(ShowVideoSuccess, ShowVideoFail);
            }
            else
            {
                IdiomSDKManager.reloadVideo();
            }
        }
        public void ShowVideoSuccess()
        {
            OpenGift(giftType);
        }
        public void ShowVideoFail()
        {
        }

        public void OpenGift(int type)
        {
        }
    }
}
