using System;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Play screen shown over the board while a level is played: the moves left and, for each
    /// goal of the stage, its icon and the count still to clear, at the points the goal bricks
    /// fly to.
    /// </summary>
    public class IdiomFillInTheBlankUIView : IdiomBaseUIView
    {
        [AutoUIInject("Step")]
        public Text txt_Step;

        [AutoUIInject("Target/Item?", 0, 4)]
        public GameObject[] Items4;

        [AutoUIInject("Target/Item?/Value", 0, 4)]
        public Text[] Items4_Text;

        [AutoUIInject("Target/Item?/Icon", 0, 4)]
        public Image[] Items4_Icon;

        public TableTemplateStage stageInfo;
        private int[] targetLeft;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            stageInfo = ManagerMediator.DataManager.GetTableData<TableTemplateStage>(Model.RealLevel);
            targetLeft = (int[])stageInfo.TargetNum.Clone();
            for (int i = 0; i < 4; i++)
            {
                if (i < targetLeft.Length)
                {
                    Items4_Icon[i].SetSprite(ManagerMediator.DataManager.GetTableData<TableTemplateTarget>(stageInfo.TargetId[i]).TextureName, false);
                    Items4_Text[i].text = "" + targetLeft[i];
                    // Opened before any board was built, the counters keep their prefab places.
                    if (SingletonMonoBehaviour<Game3D.GameController>.Instance.stageInfo != null)
                    {
                        Items4[i].transform.position = Utils.GetFlyPositionByTargetId(stageInfo.TargetId[i]);
                    }
                }
                else
                {
                    Items4[i].SetActive(false);
                }
            }
            txt_Step.transform.position = Model.StepPos;
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.UpdateTargetIdNum.AddListener(UpdateTargetNum);
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.ResetTargetIdNum.AddListener(ResetTargetNum);
        }

        /// <summary>
        /// The moves change with every tap, skill and undo; the counter follows them each frame.
        /// </summary>
        private void Update()
        {
            txt_Step.text = "" + Model.StepLeft;
        }

        /// <summary>
        /// A goal brick reached its counter: one fewer of that goal is left.
        /// </summary>
        private void UpdateTargetNum(int targetId)
        {
            int index = Array.IndexOf(stageInfo.TargetId, targetId);
            if (index >= 0 && targetLeft[index] > 0)
            {
                targetLeft[index]--;
                Items4_Text[index].text = "" + targetLeft[index];
            }
        }

        /// <summary>
        /// The last step put the board back: the goal shows the count the game has again.
        /// </summary>
        private void ResetTargetNum(int targetId, int left)
        {
            int index = Array.IndexOf(stageInfo.TargetId, targetId);
            targetLeft[index] = left;
            Items4_Text[index].text = "" + left;
        }

        protected override void OnHide()
        {
            base.OnHide();
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.UpdateTargetIdNum.RemoveListener(UpdateTargetNum);
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.ResetTargetIdNum.RemoveListener(ResetTargetNum);
        }
    }
}
