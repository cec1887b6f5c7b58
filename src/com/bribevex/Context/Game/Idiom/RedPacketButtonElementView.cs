/*
 * Drives a red-packet button group made of a cash button, an ad button with a wobbling icon and a
 * short red-packet animation. Init must run first: it hides the whole element when the app config
 * reports the next version, hides each part, builds the paused wobble sequence and routes both
 * taps to RedPacketManager. Refresh then shows either the cash button or the ad button based on
 * the manager's isHaveRedCash flag, copies the cash text and plays or pauses the wobble to match.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.ManagerMediator;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Options for Refresh: the first allows the one-off animation and the second allows the
    /// buttons to be updated; both are false by default.
    /// </summary>
    public class RedPacketButtonParameter
    {
        public bool IsCanPlayRedPacketAnimation = false;
        public bool IsRefreshButton = false;
    }

    public class RedPacketButtonElementView: com.bribevex.Context.UI.UIElementView
    {
        [AutoUIInject("GetCash")]
        public EventTriggerListener GetCash = null;

        [AutoUIInject("GetAD/Icon")]
        public EventTriggerListener GetAD = null;

        [AutoUIInject("GetAD/Icon")]
        public Image GetADIcon = null;

        [AutoUIInject("GetCash/Text")]
        public Text GetCashText = null;

        [AutoUIInject("RedPacketAnimation")]
        public GameObject RedPacketAnimation = null;


        /// <summary>
        /// Built in Init, which must run before Refresh plays or pauses it.
        /// </summary>
        private Sequence getADAnim = null;
        private const float animEuler = 30;
        private const float animTime = 0.05f;
        public RedPacketButtonElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh(RedPacketButtonParameter parameter)
        {
            // Nothing changes unless IsAllNotHave is false and the red-packet manager initialised
            // successfully.
            if (!IdiomModel.Instance.IsAllNotHave && SDK.RedPacket.RedPacketManager.IsInitSuccess)
            {
                if (parameter.IsCanPlayRedPacketAnimation && SDK.RedPacket.RedPacketManager.Instance.isHaveRedCash)
                {
                    // Shown only when there is red cash, then hidden by a delayed action after 1.3
                    // s.
                    RedPacketAnimation.SetActiveSilent(true);
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        RedPacketAnimation.SetActiveSilent(false);
                    }, 1.3f);
                }

                if (!parameter.IsRefreshButton) return;
                bool isHaveCash = SDK.RedPacket.RedPacketManager.Instance.isHaveRedCash;
                // Exactly one button is shown: the cash button when there is no red cash, and the
                // ad button's parent when there is.
                GetCash.gameObject.SetActiveSilent(!isHaveCash);
                GetAD.transform.parent.gameObject.SetActiveSilent(isHaveCash);

                GetCashText.text = SDK.RedPacket.RedPacketManager.Instance.cashNum.text;
                if (SDK.RedPacket.RedPacketManager.Instance.isHaveRedCash)
                {
                    getADAnim.Play();
                }
                else
                {
                    getADAnim.Pause();
                }
            }

        }
        public void Init()
        {


            Transform.gameObject.SetActiveSilent(!ConfigManager.AppInfoConfig.IsNextVersion());

            GetCash.gameObject.SetActiveSilent(false);
            GetAD.transform.parent.gameObject.SetActiveSilent(false);
            RedPacketAnimation.SetActiveSilent(false);
            getADAnim = DOTween.Sequence();
            // Seven 0.05 s rotations swing the icon between -30 and 15 degrees and settle at -11,
            // 0.35 s in all, followed by a 1 s pause; the loops are infinite Yoyo, so each loop
            // reverses direction.
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler * 0.5f), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler * 0.5f), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -animEuler), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, animEuler * 0.5f), animTime));
            getADAnim.Append(GetADIcon.transform.DORotate(new Vector3(0, 0, -11f), animTime));
            getADAnim.AppendInterval(1f).SetLoops(-1, LoopType.Yoyo);
            // Paused until Refresh finds red cash.
            getADAnim.Pause();
            GetCash.OnClickDelegate = (go, data) =>
            {
                SDK.RedPacket.RedPacketManager.Instance.GetCashHandler();
            };
            GetAD.OnClickDelegate = (go, data) =>
            {
                SDK.RedPacket.RedPacketManager.Instance.GetADHandler(true);
            };
        }
        
         



    }
   
}
