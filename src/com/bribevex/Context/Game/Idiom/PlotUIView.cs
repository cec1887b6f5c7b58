/*
 * Plays a level's scripted dialogue in two facing speaker slots, left (side 0) and right (side 1),
 * then closes itself. InitAfterShow loads the lines, and DialogInit resets both slots. DoDialog
 * shows the line at plotCount through one of three entry animations, and each entry ends by
 * playing the text, whose finish calls DialogEnd. DialogEnd records the line in lastPlot and per
 * side, and DialogEndWait advances plotCount half a second later. A Forward tap either finishes
 * the running entry at once or starts the next line; past the last line, SkipEvent slides both
 * speakers out and opens the follow-up screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using DG.Tweening;

namespace com.bribevex.Context.Game.Idiom
{
    public class PlotUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Skip")]
        public EventTriggerListener Skip;

        /// <summary>
        /// Forward and ForwardGo bind the same Panel/Forward object, one for its tap listener and
        /// one for showing or hiding it, so hiding ForwardGo also stops Forward from receiving
        /// taps.
        /// </summary>
        [AutoUIInject("Panel/Forward")]


        public EventTriggerListener Forward;

        [AutoUIInject("Panel/Forward")]
        public GameObject ForwardGo;


        [AutoUIInject("Panel/BG")]
        public Image BGImage;

        [AutoUIInject("Panel/BGChange")]
        public Image BGChangeImage;

        [AutoUIInject("Panel/BG/Gauss")]
        public GameObject BGGaussGo;

        /// <summary>
        /// Each array below is indexed by a line's Side; DialogInit touches indexes 0 and 1, and a
        /// Side above 0 parks the speaker at +210 on the right rather than -210 on the left.
        /// </summary>
        [AutoUIInject("Panel/Dialog/Role?",0,2)]
        public RectTransform[] RoleTf;

        [AutoUIInject("Panel/Dialog/Role?/RoleImage", 0, 2)]
        public Image[] RoleImage;

        [AutoUIInject("Panel/Dialog/Dialog?", 0, 2)]
        public Transform[] DialogTf;
        [AutoUIInject("Panel/Dialog/Dialog?/DialogBG", 0, 2)]
        public Transform[] DialogBGTf;
        [AutoUIInject("Panel/Dialog/Dialog?/DialogText", 0, 2)]
        public LinkImageText[] RoleText;
        [AutoUIInject("Panel/Dialog/Dialog?/DialogText", 0, 2)]
        public TrendsText[] TrendsText;
        [AutoUIInject("Panel/Dialog/Dialog?/NameBG", 0, 2)]
        public Image[] NameBGImage;
        [AutoUIInject("Panel/Dialog/Dialog?/NameText", 0, 2)]
        public LinkImageText[] NameText;

        [AutoUIInject("Panel/Dialog/Dialog?/Next", 0, 2)]
        public GameObject[] NextGo;


        /// <summary>
        /// Lines of the current level in play order, filled in InitAfterShow.
        /// </summary>
        private List<TableTemplatePlot> plotList = new List<TableTemplatePlot>();

        /// <summary>
        /// Index of the next line to show; it moves only in DialogEndWait, and once it equals
        /// plotList.Count the next DoDialog ends the scene.
        /// </summary>
        private int plotCount;

        TableTemplatePlot currentPlot;

        /// <summary>
        /// Last line that finished on either side; it stays null until the first DialogEnd, so
        /// BGChange and CheckSideChange do nothing for the first line.
        /// </summary>
        TableTemplatePlot lastPlot;

        /// <summary>
        /// Last finished line per side, indexed by Side; a null slot means that side has not spoken
        /// yet and sends DoDialog to RoleJoinDialog.
        /// </summary>
        TableTemplatePlot[] recordPlot = new TableTemplatePlot[2];

        /// <summary>
        /// Seconds per tween step; the entry animations chain two or three such steps.
        /// </summary>
        float tweenTime = 0.5f;

        /// <summary>
        /// Text colour for dialogue and names; fades change only its alpha, while red, green and
        /// blue stay fixed.
        /// </summary>
        Color fontColor = new Color(0.3f, 0, 0, 1);
        
        /// <summary>
        /// True from the start of a line's entry until DialogEnd; ForwardEvent uses it to choose
        /// between finishing the current line and starting the next.
        /// </summary>
        bool plotBusy = false;
        public bool Paused { get; set; }

        #region 方法
        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // Show parameters 0 and 1 select the lines, each defaulting to -1 when absent;
            // parameter 1 is read again in SkipEvent to choose the next screen.
            plotList = Model.GetLevelPlot(ShowParams.GetParam(0, -1), ShowParams.GetParam(1, -1));

            DialogInit();

            // Invoked by method name so that ForwardEvent can cancel it by the same name.
            Invoke("NextDialog", 0.5f);
        }

        public void DialogInit()
        {

            for (int i = 0; i < 2; i++)
            {
                // Each slot starts inactive, with its Next marker hidden and its avatar fully
                // transparent. RoleQuitDialog with Immediate then parks the avatar to its side and
                // shrinks the box to zero scale, which is the start state all three entry
                // animations expect.
                DialogTf[i].gameObject.SetActiveSilent(false);
                NextGo[i].SetActiveSilent(false);
                RoleImage[i].color = new Color(1, 1, 1, 0);

                RoleQuitDialog(i, true);
            }

            ForwardGo.SetActiveSilent(true);





            // The first background is set here because BGChange only compares against lastPlot,
            // which is null for the first line; this read needs plotList to hold at least one
            // entry.
            RSpriteLoader.SetSprite(BGImage, plotList[0].BGImage);


        }

        public void NextDialog()
        {

            // Started by string so that StopCoroutine("DoDialog") in ForwardEvent can stop it,
            // since Unity stops coroutines by name only when they were started by name.
            StartCoroutine("DoDialog");

        }


        /// <summary>
        /// Callback run when an entry animation finishes; it is given the side whose text should
        /// play.
        /// </summary>
        delegate void completeDelegate(int side);



        /// <summary>
        /// Everything up to the yield runs in the frame of the call, and the rest of the line is
        /// carried on by tween and text callbacks.
        /// </summary>
        public IEnumerator DoDialog()
        {


            if (plotCount < plotList.Count)
            {
                plotBusy = true;


                currentPlot = plotList[plotCount];


                var plot = plotList[plotCount];

                // The speaking side's Next marker is hidden while its line plays; DialogEndWait
                // shows it again.
                NextGo[currentPlot.Side].SetActiveSilent(false);

                // Plays the text of the line whose entry just ended.
                completeDelegate complete = delegate (int side)
                {
                    // Plays the captured plot rather than currentPlot, and the text's finish
                    // callback is what ends the line through DialogEnd.
                    TrendsText[side].Play(plot, delegate
                    {
                        DialogEnd();
                    });
                };



                // Cross-fades the background before the speaker animations start, but only if this
                // line's background differs from the previous line's.
                BGChange();

                // When the side switches, the previous speaker is greyed and its box collapsed
                // before this side enters; for example, lines on sides 0 then 1 grey side 0 when
                // the second line starts.
                if (CheckSideChange())
                {
                    Debug.Log("对话框隐藏");
                    RoleGoBack(lastPlot.Side);
                }


                // There are three cases: no finished line yet on this side, so the speaker enters;
                // a different name than this side's last line, so the avatar is swapped; or the
                // same name again.
                if (CheckRoleEmpty())
                {
                    Debug.Log("头像进入对话");
                    RoleJoinDialog(plotList[plotCount], delegate
                    {
                        complete(plot.Side);
                    });
                   
                }
                else
                {
                    if (CheckRoleChange())
                    {
                        Debug.Log("换边头像退出");
                        RoleChangeDialog(plotList[plotCount], delegate
                        {
                            complete(plot.Side);
                        });

                    }
                    else
                    {
                        Debug.Log("换边再次对话");
                        RoleDialogAgain(plotList[plotCount], delegate
                        {
                            complete(plot.Side);
                        });
                    }
                }
            }
            else
            {
                SkipEvent();
            }

            // The trailing log runs a frame later and is skipped if ForwardEvent stops the
            // coroutine first.
            yield return null;
            Debug.Log("DoDialog 完成");
           
        }

        /// <summary>
        /// 检查说话人是否变化
        /// </summary>
        /// <returns></returns>
        private bool CheckSideChange()
        {
            // Only sides are compared, not speakers, so two lines by different names on the same
            // side count as no change.
            if (lastPlot != null)
            {

                Debug.Log("CheckSideChange");

                Debug.Log(lastPlot);
                Debug.Log(currentPlot.Side);
                Debug.Log(lastPlot.Side);
                return !(currentPlot.Side == lastPlot.Side);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 检查是否还没有角色头像
        /// </summary>
        /// <returns></returns>
        private bool CheckRoleEmpty()
        {
            
            // A slot is filled only in DialogEnd, so a side counts as empty until one of its lines
            // has finished.
            return recordPlot[currentPlot.Side] == null;
        }


        /// <summary>
        /// 背景是否变化
        /// </summary>
        private void BGChange()
        {
            // The old background goes to BGChangeImage while BGImage takes the new sprite at zero
            // alpha and fades to white over one second, giving a cross-fade.
            if (lastPlot != null)
                if (currentPlot.BGImage != lastPlot.BGImage)
                {
                    RSpriteLoader.SetSprite(BGChangeImage, lastPlot.BGImage);

                    BGImage.color = new Color(1, 1, 1, 0);
                    RSpriteLoader.SetSprite(BGImage, currentPlot.BGImage);
                    BGImage.DOColor(Color.white, 1);
                }

        }


        /// <summary>
        /// 检查说话的人是否变化
        /// </summary>
        private bool CheckRoleChange()
        {
            // Compares the first DialogContent entry, the value shown as the name, with the last
            // finished line on the same side; that record is non-null because DoDialog calls this
            // only after CheckRoleEmpty returns false.
            return currentPlot.DialogContent[0] != recordPlot[currentPlot.Side].DialogContent[0];
        }


        /// <summary>
        /// 新角色出场
        /// </summary>
        /// <param name="plot"></param>
        private void RoleJoinDialog(TableTemplatePlot plot, Action completeAction)
        {
            // Avatar and name are set before the sequence starts. The avatar then slides from its
            // parked ±210 position to 0 while fading in, and after that the box, text and name
            // fade in as the box scales up from zero.
            RSpriteLoader.SetSprite(RoleImage[plot.Side], plot.AvatarImage);
            DialogTf[plot.Side].gameObject.SetActiveSilent(true);
            NameText[plot.Side].text = plot.DialogContent[0];

            Sequence se = DOTween.Sequence();

            //头像淡入
            se.Append(RoleImage[plot.Side].DOFade(1, tweenTime));
            se.Join(RoleTf[plot.Side].DOAnchorPosX(0, tweenTime));

            //对话框出现
            se.Append(DialogBGTf[plot.Side].GetComponent<Image>().DOFade(1, tweenTime));
            se.Join(RoleImage[plot.Side].DOColor(Color.white, tweenTime));

            se.Join(RoleText[plot.Side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, 1), tweenTime));

            se.Join(NameBGImage[plot.Side].GetComponent<Image>().DOFade(1, tweenTime));
            se.Join(NameText[plot.Side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, 1), tweenTime));

            // The line's text starts only after the box has scaled to full size. The whole entry
            // takes 2 × tweenTime.
            se.Join(DialogBGTf[plot.Side].DOScale(Vector3.one, tweenTime).OnComplete(delegate
            {
                completeAction();
            }));
        }


        private void RoleDialogAgain(TableTemplatePlot plot, Action completeAction)
        {
            // When the same side spoke the previous line, its box is still open, so the text plays
            // at once with no animation.
            if (lastPlot.Side==currentPlot.Side)
            {
                completeAction();
                return;

                
            }

            // Otherwise RoleGoBack greyed and collapsed this side when the other side spoke, so
            // the avatar brightens and the box reappears and scales back up, 2 × tweenTime in all.
            DialogTf[plot.Side].gameObject.SetActiveSilent(true);

            Sequence se = DOTween.Sequence();

            se.Append(RoleImage[plot.Side].DOColor(Color.white, tweenTime));
            //灰色方块显现
            se.Append(DialogBGTf[plot.Side].GetComponent<Image>().DOFade(1, tweenTime));

            se.Join(RoleImage[plot.Side].DOColor(Color.white, tweenTime));

            se.Join(RoleText[plot.Side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, 1), tweenTime));

            se.Join(NameBGImage[plot.Side].GetComponent<Image>().DOFade(1, tweenTime));
            se.Join(NameText[plot.Side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, 1), tweenTime));

            se.Join(DialogBGTf[plot.Side].DOScale(Vector3.one, tweenTime).OnComplete(delegate
            {
                completeAction();
            }));



        }


        /// <summary>
        /// 角色改变对话
        /// </summary>
        /// <param name="plot"></param>
        /// <param name="completeAction"></param>
        private void RoleChangeDialog(TableTemplatePlot plot, Action completeAction = null)
        {

            // The old box is hidden at once, which deactivates DialogTf; the slide-out callback
            // below reactivates it after the new avatar and name are set.
            DialogBoxFade(plot.Side, false, true);


            Sequence se = DOTween.Sequence();

            //头像图标淡化
            se.Append(RoleImage[plot.Side].DOFade(0, tweenTime));
            // The first step slides the old avatar out to ±210 as it fades, the second brings the
            // new avatar back to 0, and the third opens the box, so the swap takes 3 × tweenTime,
            // 1.5 s at 0.5.
            se.Join(RoleTf[plot.Side].DOAnchorPosX(plot.Side > 0 ? 210 : -210, tweenTime).OnComplete(delegate
            {
                //改变图片
                RSpriteLoader.SetSprite(RoleImage[plot.Side],plot.AvatarImage);
                DialogTf[plot.Side].gameObject.SetActiveSilent(true);
                NameText[plot.Side].text = plot.DialogContent[0];
            }));


            //头像图标显现
            se.Append(RoleImage[plot.Side].DOFade(1, tweenTime));

            //方块移动
            se.Join(RoleTf[plot.Side].DOAnchorPosX(0, tweenTime));
            //头像变亮
            se.Append(DialogBGTf[plot.Side].GetComponent<Image>().DOFade(1, tweenTime));

            se.Join(RoleImage[plot.Side].DOColor(Color.white, tweenTime));

            se.Join(RoleText[plot.Side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, 1), tweenTime));

            se.Join(NameBGImage[plot.Side].GetComponent<Image>().DOFade(1, tweenTime));
            se.Join(NameText[plot.Side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, 1), tweenTime));

            se.Join(DialogBGTf[plot.Side].DOScale(Vector3.one, tweenTime).OnComplete(delegate
             {
                 completeAction();
             }));
        }



        /// <summary>
        /// 角色退出
        /// </summary>
        /// <param name="side"></param>
        private void RoleQuitDialog(int side,bool Immediate=false,Action completeAction=null)
        {
            // Immediate jumps straight to the parked state: box transparent and inactive, avatar
            // at ±210, box scale zero. The tweened path deactivates the box only after the
            // scale-down ends, then calls completeAction.
            if (Immediate)
            {
                DialogBoxFade(side, false, true);
                RoleTf[side].anchoredPosition = new Vector2(side > 0 ? 210 : -210, 0);
                DialogBGTf[side].localScale = Vector3.zero;
            }
            else
            {
                DialogBoxFade(side, false, false);


                RoleTf[side].DOAnchorPosX(side > 0 ? 210 : -210, tweenTime);

                DialogBGTf[side].DOScale(Vector3.zero, tweenTime).OnComplete(delegate
                {
                    DialogTf[side].gameObject.SetActiveSilent(false);
                    completeAction();
                });
            }

        }




        /// <summary>
        /// 对话结束
        /// </summary>
        public void DialogEnd()
        {
            // Also called from ForwardEvent. recordPlot and lastPlot are updated before the
            // counter moves, so CheckSideChange and CheckRoleEmpty see this line; Forward is
            // hidden until DialogEndWait moves the counter.
            plotBusy = false;
            lastPlot = currentPlot;
            recordPlot[currentPlot.Side] = currentPlot;
            ForwardGo.SetActiveSilent(false);
            StartCoroutine(DialogEndWait(currentPlot.Side));
        }


        public void ForwardEvent()
        {
            if (plotBusy)
            {
                // Stops DoDialog while busy, so the current line's entry is finished, not run again.
                StopCoroutine("DoDialog");

                // Passing true fires each tween's OnComplete, so the entry's completeAction still
                // runs and starts the text playback before DoComplete below.
                DOTween.CompleteAll(true);

                TrendsText[currentPlot.Side].DoComplete();

                DialogEnd();

                ForwardGo.SetActiveSilent(false);

            }
            else
            {
                // A tap before the delayed first line starts it here instead.
                CancelInvoke("NextDialog");
                NextDialog();
            }
        }

        private IEnumerator DialogEndWait(int side)
        {
            // plotCount moves only after this delay; Forward stays hidden until then.
            yield return new WaitForSeconds(0.5f);
            plotCount++;
            Debug.Log("DialogEndWait plotCount = " + plotCount);
            // The Next marker and Forward return together, so a tap from here on starts the next
            // line.
            NextGo[side].SetActiveSilent(true);
            ForwardGo.SetActiveSilent(true);
        }

        /// <summary>
        /// 退回灰色状态
        /// </summary>
        /// <param name="side"></param>
        private void RoleGoBack(int side)
        {
            // Leaves the side in the state RoleDialogAgain restores when it speaks again: text
            // cleared, box hidden at once with zero scale, and the avatar tweening to grey.
            RoleText[side].text = "";
            DialogBoxFade(side, false, true);
            RoleImage[side].DOColor(Color.grey, tweenTime);
            NextGo[side].SetActiveSilent(false);
            DialogBGTf[side].localScale = Vector3.zero;
        }


        /// <summary>
        /// 显隐对话框
        /// </summary>
        /// <param name="side"></param>
        /// <param name="show"></param>
        private void DialogBoxFade(int side,bool show=true,bool Immediate=false)
        {
            //显示状态
            Color boxColor = show ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0);



            DialogTf[side].gameObject.SetActiveSilent(show);

            if (Immediate)
            {
                DialogBGTf[side].GetComponent<Image>().color = boxColor;

                RoleText[side].color = new Color(fontColor.r, fontColor.g, fontColor.b, boxColor.a);

                NameBGImage[side].GetComponent<Image>().color=boxColor;
                NameText[side].color = new Color(fontColor.r, fontColor.g, fontColor.b, boxColor.a);
            }
            else
            {
                //显示框体
                DialogBGTf[side].GetComponent<Image>().DOColor(boxColor, tweenTime);

                //文字响应颜色
                RoleText[side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, boxColor.a), tweenTime);
                //名字
                NameBGImage[side].GetComponent<Image>().DOColor(boxColor, tweenTime);
                NameText[side].DOColor(new Color(fontColor.r, fontColor.g, fontColor.b, boxColor.a), tweenTime);
            }
        }

        public void SkipEvent()
        {
            // Forward is hidden first so that no tap can start another line during the exit.
            Forward.gameObject.SetActiveSilent(false);


            DialogBoxFade(0, false, true);
            DialogBoxFade(1, false, true);


            // Both avatars fade and slide out together over one tweenTime, and closing plus
            // opening the next screen happens when the right avatar's slide completes.
            Sequence se = DOTween.Sequence();

            se.Append(RoleImage[0].DOFade(0, tweenTime));
            se.Join(RoleTf[0].DOAnchorPosX(-210, tweenTime));

            se.Join(RoleImage[1].DOFade(0, tweenTime));

            se.Join(RoleTf[1].DOAnchorPosX(210, tweenTime).OnComplete(delegate
            {


                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);

                // Parameter 1 picks what follows: 0 opens GameFail with argument 0, 1 opens
                // IdiomMain with true, and any other value, including the -1 default, only closes
                // this screen.
                if (ShowParams.GetParam(1, -1)==0)
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    { UIName = UIDefine.Name.GameFail, ShowParams = new object[]
                    { 0} });
                }
                else if (ShowParams.GetParam(1, -1) == 1)
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    { UIName = UIDefine.Name.IdiomMain, ShowParams = new object[]
                    { true} });
                }


            }));

   


        }



        #endregion
    }

}
