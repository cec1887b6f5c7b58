// 整个Game3D的控制器类
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using DG.Tweening;
using Wintellect.PowerCollections;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.SDK.Http;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.UI.Commands;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game3D
{
    /// <summary>
    /// Runs one board session as a scene singleton. Start subscribes to the game events.
    /// NewGameHandler clears the layers and, the first time, waits for LoadAhead to fill the shared
    /// Utils prefabs before GameData is rebuilt for the stage. Update turns a press into an
    /// ordinary element tap or a god-skill use, then sets canTap to false until a poll every tenth
    /// frame sees no skill colliders and no busy state. Elements, god skills and the win sequence
    /// all add to delayTriggerElements, which the trigger coroutines fire, clear and follow with a
    /// rebuild event. Game state lives in GameData.Instance.GameState, and non-forced changes
    /// cannot move it out of GameOver.
    /// </summary>
    public class GameController : SingletonMonoBehaviour<GameController>
    {
        #region 变量定义
        /// <summary>
        /// Parent for god-skill objects and for the missiles created in GameWin; the truck skill
        /// shakes the child named "Root" instead.
        /// </summary>
        public Transform root;
        /// <summary>
        /// RealClearOldData destroys every child of this layer and the next three; EffectsLayer is
        /// also where skill and win effects are spawned.
        /// </summary>
        public Transform BricksLayer;
        public Transform BubblesLayer;
        public Transform FramesLayer;
        public Transform EffectsLayer;
        /// <summary>
        /// Looked up from the stage table in RealClearOldData; WinDirectHandler reports its
        /// TemplateId, which for stage ids above 200 is the remapped id.
        /// </summary>
        public TableTemplateStage stageInfo;
        /// <summary>
        /// Non-null only while a guide is running for the current stage; Update then ignores taps
        /// on any element whose guideElement flag is false, and CheckGuideOver sets it back to
        /// null.
        /// </summary>
        public TableTemplateGuide GuideInfo;
        /// <summary>
        /// Elements waiting to go off at the end of a skill. Being a set, an element added twice is
        /// held once. Each trigger pass copies it to an array, fires or hurts the entries, then
        /// clears it.
        /// </summary>
        public Set<Element> delayTriggerElements = new Set<Element>();
        private SkillEffect DelayElementSkill = SkillEffect.None;
        /// <summary>
        /// GodSkill and GodTopState are set together by GodSkillStateHandler; while GodTopState is
        /// true, the next board tap uses GodSkill instead of tapping the element.
        /// </summary>
        private GodSkillEffect GodSkill = GodSkillEffect.None;
        private bool GodTopState = false;
        public float strength = 2f;
        public Vector3 up = new Vector3(0, 1, 0);
        /// <summary>
        /// On each ordinary tap this becomes Basic for an ExplodeAbleElement, and otherwise the
        /// color GameData reports for the tapped element.
        /// </summary>
        public ElementColor tapElementColor = ElementColor.Basic; //当前点击的Element颜色
        float idleTime = 0f;
        /// <summary>
        /// Set by TargetWaitHandler; while true Update returns at once, so no taps, hints or canTap
        /// polling happen until RealClearOldData resets it.
        /// </summary>
        private bool isTargetClearWait = false;
        private bool assetsLoaded = false;
        /// <summary>
        /// False from a tap or a god skill until the polling in Update finds CanTap true. That
        /// pairs each OnOperationStart with one OnOperationEnd and keeps a second tap from starting
        /// a new turn mid-effect.
        /// </summary>
        private bool canTap;
        #endregion

        #region 生命周期
        /// <summary>
        /// Registers every handler this controller answers and then ends one frame later. The four
        /// god-skill events share GodSkillTrigger, which reads an element id at index 0 and a
        /// GodSkillEffect at index 1.
        /// </summary>
        IEnumerator Start()
        {
            // The payload's first item must be the int stage id that RealClearOldData reads.
            EventRouterSingle.Instance.Listen(EventName.Game3D_Start, NewGameHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_SkillLastStep, GodSkillTrigger);
            EventRouterSingle.Instance.Listen(EventName.Game3D_SkillHammer, GodSkillTrigger);
            EventRouterSingle.Instance.Listen(EventName.Game3D_SkillCar, GodSkillTrigger);
            EventRouterSingle.Instance.Listen(EventName.Game3D_SkillUFO, GodSkillTrigger);
            EventRouterSingle.Instance.Listen(EventName.Game3D_SkillReorder, ReorderHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_GuideCheckOver, CheckGuideOver);
            EventRouterSingle.Instance.Listen(EventName.Game3D_GuideElementUpdate, CheckGuideElmentUpdate);
            EventRouterSingle.Instance.Listen(EventName.Game3D_Quit_Game, QuitGameHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_WIN_DIRECT, WinDirectHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_GodSkillState, GodSkillStateHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_TargetClear, TargetClearHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_TargetClearButNeedWait, TargetWaitHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_ReplaceBrickWithItem,ReplaceBrickWithItemHandler);
            EventRouterSingle.Instance.Listen(EventName.Game3D_ReBuild_Data,RebuildDataHandler);
            yield return null;
        }
        /// <summary>
        /// Clears with Reset set to true, so the state is not forced to GameOver, and with no
        /// payload, so nothing is rebuilt; GameData then restores its previous board. If assets are
        /// not loaded yet, the destroy is deferred to LoadAhead and runs after the restore.
        /// </summary>
        void ResetFromLast(ArrayList arrayList)
        {
            ClearOldData(true);
            GameData.Instance.ResetFromLast();
        }
        /// <summary>
        /// The payload is not read, so the tap path can pass a placeholder list.
        /// </summary>
        private void ReorderHandler(ArrayList arrayList)
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.GodReorder);
            GameData.Instance.ReOrderBricks();
            // Not forced, so a reorder arriving after GameOver leaves the state at GameOver.
            ChangeGameState(GameStates.Normal, false);
            
        }


        /// <summary>
        /// Order of checks: GameOver and the target wait stop everything; a press then resets
        /// idleTime and is filtered by UI, steps left, guide, obstacle type and god-skill rules
        /// before it reaches the element. An early return also skips the idle hint and the canTap
        /// poll for that frame.
        /// </summary>
        void Update()
        {
            if (GameData.Instance.GameState == GameStates.GameOver)
            {
                return;
            }
            if (isTargetClearWait)
            {
                return;
            }
            // idleTime counts the seconds since the last press, and after 5 idle seconds in
            // Normal state a brick group is shown as a hint.
            idleTime += Time.deltaTime;
            if (Input.GetMouseButtonDown(0))
            {
                idleTime = 0f;
                // A press over a UI element is consumed by the UI and never raycast into the
                // board.
                if (ClickOnUI())
                {
                    Debug.Log("点到了UI上面");
                    return;
                }
                Debug.Log("当前游戏状态:" + GameData.Instance.GameState);
                // canTap is the gate that keeps a second tap out until the current turn's effects
                // have finished.
                if (canTap && GameData.Instance.GameState != GameStates.GameOver)
                {
                    // With no steps left the press does nothing, not even the god-skill end event.
                    if (IdiomModel.Instance.StepLeft <= 0)
                    {
                        return;
                    }
                    // A zero direction with infinite distance makes the 2D raycast a point test:
                    // it returns the first collider on the Default layer under the press.
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity, 1 << LayerMask.NameToLayer("Default"));
                    if (hit)
                    {
                        Element tClickElement = hit.transform.GetComponent<Element>();
                        //if 引导 && 不是引导元素 ==> 不响应
                        if (GuideInfo != null && tClickElement != null && !tClickElement.guideElement)
                        {
                            Debug.Log("引导");
                            return;
                        }
                        // With no god skill chosen, only the obstacle types listed in
                        // CheckObstacle pass. A hit object without an Element component also stops
                        // here, because every type test on null is false.
                        if (GodSkill == GodSkillEffect.None && !CheckObstacle(tClickElement))
                        {
                            EventRouterSingle.Instance.Trigger(EventName.Game3D_GodSkillEnd);
                            return;
                        }
                        // Repeats the test with ExplodeAbleElement allowed. This lets an
                        // explodable through when a god skill is set, while any other type still
                        // ends the skill.
                        if (!CheckObstacle(tClickElement,true)){
                            EventRouterSingle.Instance.Trigger(EventName.Game3D_GodSkillEnd);
                            return;
                        }
                        // The last-step skill is refused when GameData reports no earlier board to
                        // restore.
                        if (GodSkill == GodSkillEffect.GodLastStep && !GameData.Instance.CheckResetFromLast())
                        {
                            EventRouterSingle.Instance.Trigger(EventName.Game3D_GodSkillEnd);
                            return;
                        }
                        // When a god skill is armed, the tap is spent on the skill and the element
                        // itself is not tapped.
                        if (GodTopState)
                        {
                            // Forced to GodMoment, which makes CanTap false until a skill handler
                            // sets Normal again. The reorder case below does that at once through
                            // ReorderHandler.
                            ChangeGameState(GameStates.GodMoment);
                            switch (GodSkill)
                            {
                                case GodSkillEffect.GodHammer:
                                case GodSkillEffect.GodTruck:
                                case GodSkillEffect.GodUFO:
                                case GodSkillEffect.GodLastStep:
                                    // Builds the same [element id, GodSkillEffect] payload that
                                    // the god-skill events carry, so GodSkillTrigger handles both
                                    // paths the same way.
                                    ArrayList al = new ArrayList();
                                    al.Add(tClickElement.Id);
                                    al.Add(GodSkill);
                                    GodSkillTrigger(al);
                                    break;
                                case GodSkillEffect.GodReorder:
                                    ArrayList rearr = new ArrayList();
                                    // ReorderHandler ignores its payload; -1 only fills the list.
                                    rearr.Add(-1);
                                    ReorderHandler(rearr);
                                    break;
                            }
                            EventRouterSingle.Instance.Trigger(EventName.Game3D_GodSkillTrigger);
                        }
                        else if (tClickElement.CanEliminate())
                        {
                            ITapAble tapAble = tClickElement as ITapAble;
                            if (tapAble != null)
                            {
                                // Elements drawn at sorting order 3 advance the guide by one step.
                                // The argument passed to CheckGuideStep depends on whether the
                                // element is a Sphere, a Brick or another kind.
                                if (tClickElement.GetComponentInChildren<SpriteRenderer>().sortingOrder == 3)
                                {
                                    if (tClickElement is Sphere)
                                    {
                                        IdiomModel.Instance.GuideStep++;
                                        IdiomModel.Instance.CheckGuideStep(5);
                                    }
                                    else if (tClickElement is Brick)
                                    {
                                        IdiomModel.Instance.GuideStep++;
                                        IdiomModel.Instance.CheckGuideStep(0.2f);
                                    }
                                    else
                                    {
                                        IdiomModel.Instance.GuideStep++;
                                        IdiomModel.Instance.CheckGuideStep(1.5f);
                                    }
                                }
                                Debug.LogFormat("开始新的回合:>>>>>>>>>");
                                // Marks the start of a turn; the matching OnOperationEnd comes
                                // from the canTap poll once effects settle.
                                GameData.Instance.OnOperationStart();
                                if (tClickElement is ExplodeAbleElement)
                                {
                                    tapElementColor = ElementColor.Basic;
                                }
                                else
                                {
                                    tapElementColor = GameData.Instance.GetElementColor(hit.transform.GetComponent<Element>());

                                }

                                // OnTap starts the element's own response, which can spawn skill
                                // colliders that keep CanTap false.
                                tapAble.OnTap();
                               
                                canTap = false;
                            }

                        }
                        else
                        {
                            //不能炸的话 给个抖动反馈
                            tClickElement.PlayShakeEffect();

                        }
                    }
                    else
                    {
                        // A press that hits nothing on the Default layer cancels any armed god
                        // skill.
                        EventRouterSingle.Instance.Trigger(EventName.Game3D_GodSkillEnd);
                    }
                }
            }
            if (idleTime >= 5f && GameData.Instance.GameState == GameStates.Normal && canTap)
            {
                GameData.Instance.RandomBrickGroup();
                idleTime = 0f;
            }
            // Polls every tenth frame, about six times a second at 60 fps, because CanTap searches
            // the child hierarchy. Once it passes, the turn ends and taps are accepted again.
            if (Time.frameCount % 10 == 0)
            {
                if (!canTap)
                {
                    if (CanTap())
                    {
                        canTap = true;
                        GameData.Instance.OnOperationEnd();
                        Debug.LogFormat("回合结束:>>>>>>>>>");
                    }
                }
            }
        }
        /// <summary>
        /// A turn is finished when no SkillCollider or GodSkillCollider is found under this object,
        /// the state is not FlashMoment, GodMoment or GameOver, and GameData has no element in a
        /// non-normal state.
        /// </summary>
        private bool CanTap()
        {
            if (GetComponentInChildren<SkillCollider>() != null)
                return false;
            if (GetComponentInChildren<GodSkillCollider>() != null)
                return false;
            if (GetGameState() == GameStates.FlashMoment || GetGameState() == GameStates.GodMoment || GetGameState() == GameStates.GameOver)
                return false;
            return !GameData.Instance.HaveNoneNormalElement(); 
        }
        /// <summary>
        /// Like CanTap, but it ignores GodSkillColliders and accepts GameOver. That lets GameWin,
        /// which forces GameOver first, wait with WaitUntil until the board is still.
        /// </summary>
        public bool CanGameOver()
        {
            if (GetComponentInChildren<SkillCollider>() != null)
                return false;
            if (GetGameState() == GameStates.FlashMoment || GetGameState() == GameStates.GodMoment)
                return false;
            return !GameData.Instance.HaveNoneNormalElement();
        }
        #endregion 生命周期

        #region 成员方法
        private bool ClickOnUI()
        {
            // On touch devices the first touch's finger id is tested; otherwise the mouse pointer
            // is tested.
            return  Input.touchCount > 0 ? EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) : EventSystem.current.IsPointerOverGameObject();

        }
        /// <summary>
        /// Fits the orthographic camera to the screen aspect. For a 1080x1920 screen the ratio is
        /// 16/9, so the size is 6 and Mask and Bg scale by 1. For 1080x2160 the ratio is 2, so the
        /// size is (2 - 1.778) * 3.6 + 6 = 6.8 and the scale is 2 / 1.778 = 1.125.
        /// </summary>
        private void ScreenReslution()
        {
            if (Camera.main != null)
            {
                float originWidth = 3.6f;  // 设计宽度
                Camera.main.orthographicSize = ((Screen.height / (float)Screen.width) - 16f / 9f) * originWidth + 6;
                float size = 1F * (Screen.height / (float)Screen.width) / (16f / 9f);
                transform.Find("Mask").gameObject.transform.localScale = new Vector3(size, size, size);
                transform.Find("Bg").gameObject.transform.localScale = new Vector3(size, size, size);
            }
        }
        /// <summary>
        /// Destroys the board's children and, when a stage payload is given, sets up that stage.
        /// Without a payload it only clears, which is what quit and last-step use.
        /// </summary>
        private void RealClearOldData(bool Reset = false, ArrayList arrayList = null)
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
            // inside the loop and each index still points at a live child.
            for (int i = 0; i < BricksLayer.childCount; i++)
            {
                Destroy(BricksLayer.GetChild(i).gameObject);
            }

            for (int i = 0; i < BubblesLayer.childCount; i++)
            {
                Destroy(BubblesLayer.GetChild(i).gameObject);
            }
            for (int i = 0; i < FramesLayer.childCount; i++)
            {
                Destroy(FramesLayer.GetChild(i).gameObject);
            }
            for (int i = 0; i < EffectsLayer.childCount; i++)
            {
                Destroy(EffectsLayer.GetChild(i).gameObject);
            }
            // A clear that is not a reset forces GameOver, which stops Update until GameData.Reset
            // sets up the new stage.
            if (!Reset)
            {
                GameData.Instance.GameState = GameStates.GameOver;
            }
            if (arrayList == null)
            {
                return;
            }
            ScreenReslution();
            SetBg();
            int stageId = (int)arrayList[0];
            // Ids above 200 cycle through the table rows 131 to 200. For example, 201 maps to 1 %
            // 70 + 131 = 132, 270 maps to 0 + 131 = 131, and 271 maps to 132 again.
            if (stageId > 200)
            {
                stageId = (stageId - 200) % 70 + 131;
            }
            stageInfo = ManagerMediator.DataManager.GetTableData<TableTemplateStage>(stageId);
            if (stageInfo == null)
            {
                // A stage id with no table row stops the setup before GameData is touched.
                throw new System.ArgumentException();
            }
            // The guide step is reset before the guide is fetched, so CheckGuideById starts from
            // the first entry of GIds and TIds.
            IdiomModel.Instance.GuideStep = 0;
            GuideInfo = IdiomModel.Instance.GetGuideInfo();
            // A guide applies only when its MapID equals the mapped stage id; otherwise it is
            // dropped and the mask hidden.
            if (GuideInfo != null && GuideInfo.MapID == stageId)
            {
                transform.Find("Mask").gameObject.SetActive(true);
            }
            else
            {
                GuideInfo = null;
                transform.Find("Mask").gameObject.SetActive(false);
            }
            GameData.Instance.Reset(stageInfo, this);
            // Reopens input and clears any target wait left from the previous stage.
            canTap = true;
            isTargetClearWait = false;
        }
        /// <summary>
        /// assetsLoaded is set only when the last prefab in LoadAhead has loaded. Until then every clear
        /// or new game goes through LoadAhead, so the shared Utils assets exist before the board is
        /// rebuilt.
        /// </summary>
        private void ClearOldData(bool Reset = false, ArrayList arrayList = null)
        {
            // After the first load finishes, clears run at once in the same frame.
            if(assetsLoaded){
                RealClearOldData(Reset, arrayList);
                return;
            }
             // Each call made before loading finishes starts its own LoadAhead, and each one ends
             // in its own RealClearOldData.
             StartCoroutine(LoadAhead(Reset, arrayList));
        }
        /// <summary>
        /// Loads a random skin texture numbered 1 to 10 (the int Range excludes 11). In the
        /// callback it builds a 720x1280 sprite centered on its pivot for the Bg renderer; on
        /// failure the old background stays.
        /// </summary>
        private void SetBg()
        {
            int img = UnityEngine.Random.Range(1, 11);
            RSimpleResourceLoader<RTexture2DLoader, Texture2D>.Load("UI/Texture/Skin/" + img, (bool ok, Texture2D obj) =>
            {
                if (ok)
                {
                    Sprite skin = Sprite.Create(obj, new Rect(0.0f, 0.0f, 720, 1280), new Vector2(0.5f, 0.5f));
                    transform.Find("Bg").transform.GetComponent<SpriteRenderer>().sprite = skin;
                }
            });
        }
        /// <summary>
        /// Passes Reset as false, so the state is GameOver until GameData.Reset runs for the stage
        /// given at payload index 0.
        /// </summary>
        public void NewGameHandler(ArrayList arrayList)
        {
            ClearOldData(false, arrayList);
        }
        /// <summary>
        /// Forced by default. Callers that pass false cannot move the state out of GameOver, which
        /// is how win and quit keep late skill handlers from reopening play.
        /// </summary>
        public void ChangeGameState(GameStates gamestate, bool isForce = true)
        {
            if (isForce || GameData.Instance.GameState != GameStates.GameOver)
            {
                GameData.Instance.GameState = gamestate;
            }
        }
        public GameStates GetGameState()
        {
            return GameData.Instance.GameState;
        }

        /// <summary>
        /// Spawns the skill prefab whose index is also its SkillEffect value at the given position,
        /// and stamps that color and skill onto its SkillCollider. Indices below 6 and the rest
        /// pass different arguments to PlayKCDog.
        /// </summary>
        public void SkillTrigger(int skill, Vector3 position, ElementColor color)
        {
            Debug.Log("技能触发 " + skill);
            GameObject obj = Instantiate(Utils.SkillGo[skill], EffectsLayer);
            obj.transform.position = position;
            obj.GetComponent<SkillCollider>().Color = color;
            obj.GetComponent<SkillCollider>().skill = (SkillEffect)skill;
            if (skill < 6)
            {
                IdiomModel.Instance.PlayKCDog("lianji");
            }
            else
            {
                IdiomModel.Instance.PlayKCDog("texiao");
            }
        }

        /// <summary>
        /// Reads the position before any combining, so the skill spawns where the tapped element
        /// stood. The coroutine never waits and finishes within the frame it starts.
        /// </summary>
        public IEnumerator SkillTrigger(int Id, bool isUnited = true)
        {
            Vector3 position = GameData.Instance.GetElementAt(Id).transform.position;
            if (isUnited)
            {
                Group group = GameData.Instance.GetElementAt(Id).Group;

                // GetExplodeEffect returns the skill index at [0] and the color value at [1]; the
                // group is eliminated before the skill object is spawned.
                AfterCombine afterCombine = () =>
                {
                    int[] effect = group.GetExplodeEffect<ExplodeAbleElement>();
                    ElementColor color = (ElementColor)effect[1];
                    group.Eliminate();

                    SkillTrigger(effect[0], position, color);
                };
                // A group of more than one element is first combined onto the tapped element, and
                // the callback runs when that ends; a single element fires at once.
                if (group.Count() > 1)
                {
                    group.CombineTo(GameData.Instance.GetElementAt(Id), afterCombine);
                }else{
                    afterCombine();
                }
               
            }
            else
            {
                // Without the group, only the single element's own effect is read and fired.
                int[] effect = GameData.Instance.GetExplodeEffectAt<ExplodeAbleElement>(Id);
                SkillTrigger(effect[0], position, (ElementColor)effect[1]);
            }
            yield break;



        }
        public void DelayElementAdd(Element element)
        {
            delayTriggerElements.Add(element);
        }
        /// <summary>
        /// 这个才是真正的DelaySkillEffect
        /// </summary>
        /// <param name="skill">技能效果</param>
        public void DelayElementSkillEffect(SkillEffect skill)
        {
            this.DelayElementSkill = skill;
        }

        /// <summary>
        /// 这个才是真正的DelaySkillEffect
        /// </summary>
        /// <param name="skill">技能效果</param>
        public IEnumerator DelayElementTrigger(SkillEffect skill)
        {
            // Sphere hurts the whole set in one call, while SphereBomb and SphereMissile fire each
            // element with 0.1 s between them. Other skills fire nothing, but the set is still
            // cleared below.
            if (delayTriggerElements.Count > 0)
            {
                if (skill == SkillEffect.Sphere)
                {
                    GameData.Instance.HurtElements(delayTriggerElements, this.gameObject);
                }
                else if (skill == SkillEffect.SphereBomb)
                {
                    // The set is copied so that the loop does not enumerate it while triggered
                    // elements act; entries already destroyed compare equal to null in Unity and
                    // are skipped.
                    Element[] elements = delayTriggerElements.ToArray();
                    for (int i = 0; i < elements.Length; i++)
                    {
                        Debug.Log(elements[i]);
                        if (elements[i] != null)
                        {
                            elements[i].DelayTrigger();
                            yield return new WaitForSeconds(0.1f);
                        }

                    }
                }else if(skill == SkillEffect.SphereMissile){
                    Element[] elements = delayTriggerElements.ToArray();
                    for (int i = 0; i < elements.Length; i++)
                    {
                        Debug.Log(elements[i]);
                        if (elements[i] != null)
                        {
                            elements[i].DelayTrigger();
                            yield return new WaitForSeconds(0.1f);
                        }

                    }
                }
            }
            // Clears, rebuilds GameData through RebuildDataHandler, then sets Normal. Normal is
            // not forced, so this does not reopen a game already over.
            delayTriggerElements.Clear();
            EventRouterSingle.Instance.Trigger(EventName.Game3D_ReBuild_Data);
            ChangeGameState(GameStates.Normal, false);
            yield return new WaitForEndOfFrame();
        }




        /// <summary>
        /// Spawns the god-skill prefab indexed by the GodSkillEffect value under root, using the
        /// position GameData gives for the element. canTap stays false while its GodSkillCollider
        /// exists.
        /// </summary>
        private void GodSkillTrigger(ArrayList arrayList)
        {
            canTap = false;
            int Id = (int)arrayList[0];
            GodSkillEffect skill = (GodSkillEffect)arrayList[1];
            GameObject obj = Instantiate(Utils.GodSkillGo[(int)skill], root);
            Vector3 pos = GameData.Instance.GetPositionForGodSkill(Id);
            if (skill == GodSkillEffect.GodHammer)
            {
                obj.transform.position = pos;
            }
            else if (skill == GodSkillEffect.GodTruck)
            {
                // The truck runs across the tapped row, centered at x = 0, while Root shakes for
                // 1.5 s after a 0.2 s delay.
                pos = new Vector2(0, pos.y);
                transform.Find("Root").DOShakePosition(1.5f, 0.1f, 10, 90, false, true).SetDelay(0.2f);
                obj.transform.position = pos;
            }
            else if (skill == GodSkillEffect.GodUFO)
            {
                // Timeline: over 0 to 0.5 s the UFO flies to 2.5 units above the column top and
                // grows from 0.4 to full size. At 1 s it drops 1 unit over 1 s. At 4 s it moves 3
                // units up and right while shrinking to nothing over 0.5 s.
                Vector3 top = GameData.Instance.GetColumnTop(Id);
                top = top + 2.5f * Vector3.up;
                obj.transform.localScale = Vector3.one * 0.4f;
                Sequence sequence = DOTween.Sequence();
                sequence.Append(obj.transform.DOMove(new Vector3(pos.x, top.y), 0.5f));
                sequence.Insert(0, obj.transform.DOScale(Vector3.one, 0.5f));
                sequence.Insert(1, obj.transform.DOMove(new Vector3(pos.x, top.y - 1), 1f));
                sequence.Insert(4, obj.transform.DOMove(new Vector3(3 + pos.x, 3 + top.y), 0.5f));
                sequence.Insert(4, obj.transform.DOScale(Vector3.zero, 0.5f));
                // The position is set after the sequence is built. DOTween reads a move's start
                // value when the tween begins, so the flight starts from UFOPos.
                obj.transform.position = IdiomModel.Instance.UFOPos;
            }
            else if (skill == GodSkillEffect.GodLastStep)
            {
                obj.transform.position = Vector3.zero;
            }
            // The collider needs the skill type because DelayElementTriggerGod branches on it.
            obj.GetComponent<GodSkillCollider>().skill = skill;
        }

        /// <summary>
        /// Finishes a god skill with the collected delayTriggerElements and destroys the skill
        /// object go. Every branch except reorder returns the state to Normal without forcing it.
        /// </summary>
        public IEnumerator DelayElementTriggerGod(GodSkillEffect skill, GameObject go)
        {
            if (skill == GodSkillEffect.GodHammer)
            {
                if (delayTriggerElements.Count > 0)
                {
                    Element[] elements = delayTriggerElements.ToArray();
                    for (int i = 0; i < elements.Length; i++)
                    {
                        if (elements[i] != null)
                        {
                            // Each entry is looked up again by Id in GameData, so whatever element
                            // currently holds that id is hurt.
                            GameData.Instance.HurtElements(new Set<Element>{ GameData.Instance.elements[elements[i].Id]}, this.gameObject);
                        }

                    }
                }
                AllSDKManager.Vibrate();
                EventRouterSingle.Instance.Trigger(EventName.Game3D_ReBuild_Data);
                delayTriggerElements.Clear();
                // The hammer object is kept for 0.8 s after the hit. Destroying it removes its
                // GodSkillCollider, which lets CanTap pass.
                yield return new WaitForSeconds(0.8f);
                ChangeGameState(GameStates.Normal, false);
                Destroy(go);
            }
            else if (skill == GodSkillEffect.GodTruck)
            {
                // The truck hurts nothing here; it only rebuilds data and returns to Normal.
                EventRouterSingle.Instance.Trigger(EventName.Game3D_ReBuild_Data);
                delayTriggerElements.Clear();
                ChangeGameState(GameStates.Normal, false);
                Destroy(go);
            }
            else if (skill == GodSkillEffect.GodUFO)
            {
                if (delayTriggerElements.Count > 0)
                {
                    List<Element> elements = delayTriggerElements.ToList();
                    // Sorted by ascending Id; the fade point sits one unit above the column top of
                    // the lowest id, and DestroyFade stays on while the elements are hurt.
                    elements.Sort((a,b) => a.Id.CompareTo(b.Id));
                    GameData.Instance.DestroyFadePos = GameData.Instance.GetColumnTop(elements[0].Id) + Vector3.up;
                    GameData.Instance.DestroyFade = true;
                    // Walks from the highest id down. Each non-explodable is hurt at once and
                    // removed, and the 0.1 s wait runs for every entry. For three elements with
                    // one explodable this takes 0.3 s before the 0.5 s settle.
                    for (int i = elements.Count - 1; i >= 0; i--)
                    {
                        
                        if (!(elements[i] is ExplodeAbleElement))
                        {
                            GameData.Instance.HurtElements(new Set<Element>{ elements[i] }, this.gameObject);
                                elements.RemoveAt(i);
                        }
                        yield return new WaitForSeconds(0.1f);
                    }
                    yield return new WaitForSeconds(0.5f);
                    GameData.Instance.DestroyFade = false;
                    EventRouterSingle.Instance.Trigger(EventName.Game3D_ReBuild_Data);
                    delayTriggerElements.Clear();
                    ChangeGameState(GameStates.Normal, false);
                    yield return new WaitForSeconds(0.5f);
                    // Explodables left in the list are hurt 0.5 s after the state returns to
                    // Normal, once the column has been rebuilt.
                    for (int i = 0; i < elements.Count; i++)
                    {
                        GameData.Instance.HurtElements(new Set<Element>{ elements[i] }, this.gameObject);
                    }

                }
                Destroy(go);
            }else if(skill == GodSkillEffect.GodReorder){
                ManagerMediator.AudioManager.PlayAudio(AudioId.GodReorder);
            }
            else if (skill == GodSkillEffect.GodLastStep)
            {
                // Clears with Reset set to true and no payload, so the state is not forced to
                // GameOver and no stage is rebuilt; GameData then restores the earlier board.
                ClearOldData(true, null);
                GameData.Instance.ResetFromLast();
                yield return new WaitForSeconds(1f);
                ChangeGameState(GameStates.Normal, false);
                Destroy(go);
            }
        }
        #endregion

        /// <summary>
        /// Returns true for the listed blocker and brick types. With includeExplode, any
        /// ExplodeAbleElement also counts. Null and every other type give false.
        /// </summary>
        public bool CheckObstacle(Element element, bool includeExplode = false)
        {
            if (element is Brick || element is Box || element is Balloon || element is DogToy || element is Bulb || element is PoolTable || element is ColorCrayon || element is MagicBox || element is Doll || element is SugerBowl || element is Mussel || element is LampBelt || element is Jelly || element is SteelBox || element is Sheep || element is Bubble || element is Cage || element is Helicopter)
            {
                return true;
            }
            else
            {
                if (includeExplode)
                {
                    if(element is ExplodeAbleElement){
                        return true;
                    }
                }
                return false;
            }
        }
        public void CheckGuideOver(ArrayList arrayList)
        {
            // Hides the guide mask and drops GuideInfo, which lets Update accept taps on any
            // element again.
            transform.Find("Mask").gameObject.SetActive(false);
            GuideInfo = null;
        }
        public void CheckGuideElmentUpdate(ArrayList arrayList)
        {
            // Payload index 0 is an int array of element ids; each element, and its bubble when
            // one is stored under the same id, refreshes its guide marking.
            int[] updateElements = (int[])arrayList[0];
            for (int i = 0; i < updateElements.Length; i++)
            {
                GameData.Instance.elements[updateElements[i]].InitGuide();
                if (GameData.Instance._bubbles.ContainsKey(updateElements[i]))
                {
                    GameData.Instance._bubbles[updateElements[i]].InitGuide();
                }

            }
        }
        /// <summary>
        /// 每点击一个元素就触发一次
        /// </summary>
        /// <returns>
        /// 0 无响应
        /// 1 戳到了引导区域内
        /// 2 戳中当前引导元素
        /// </returns>
        public int CheckGuideById(int id, Transform transp)
        {
            int result = 0;//无响应
            // Only the current step's entries are used; with no guide or no ids for this step the
            // result stays 0.
            if (GuideInfo != null && GuideInfo.GIds[IdiomModel.Instance.GuideStep] != null)
            {
                int[] gids = GuideInfo.GIds[IdiomModel.Instance.GuideStep];
                for (int i = 0; i < gids.Length; i++)
                {
                    // An id scores 2 only when it is the step's target and also in the step's id
                    // list; other ids in the list score 1. With gids {4, 5} and target 5, id 5
                    // gives 2, id 4 gives 1, and id 9 gives 0.
                    if (id == GuideInfo.TIds[IdiomModel.Instance.GuideStep] && gids[i] == id)
                    {
                        Vector3 screenPos = Camera.main.WorldToScreenPoint(transp.position);
                        IdiomModel.Instance.SetFingerPos(screenPos);
                        result = 2;//正确手指光效
                        return result;
                    }
                    else if (gids[i] == id)
                    {
                        result = 1;//戳到了引导区域内
                        return result;
                    }
                }
            }
            return result;
        }

        public void GameOver()
        {
            Debug.LogFormat("游戏结束了");
        }

        public void GameWin()
        {
            Debug.LogFormat("闯关成功");
        }


        /// <summary>
        /// Uses the defaults: it destroys the board, forces GameOver and does not rebuild.
        /// </summary>
        public void QuitGameHandler(ArrayList arrayList)
        {
            ClearOldData();
        }
        public void GodSkillStateHandler(ArrayList arrayList)
        {
            // Payload: index 0 is the armed flag and index 1 the GodSkillEffect the next tap will
            // use.
            GodTopState = (bool)arrayList[0];
            GodSkill = (GodSkillEffect)arrayList[1];

        }
        public void TargetWaitHandler(ArrayList arrayList)
        {
            isTargetClearWait = true;
        }
        public void TargetClearHandler(ArrayList arrayList)
        {
            // Steps left and StepPos are read now and passed to GameWin as the missile count and
            // start point.
            StartCoroutine(GameWin(IdiomModel.Instance.StepLeft,IdiomModel.Instance.StepPos));
        }

        /// <summary>
        /// Win sequence, once the target is cleared. First every explodable on the board is fired.
        /// Then each remaining step becomes a missile launched at a random uncaged brick, and those
        /// missiles are fired. Finally the fade is shown and the clear is reported.
        /// </summary>
        public IEnumerator GameWin(int count,Vector3 start)
        {

            // Forcing GameOver stops Update from taking taps, and every non-forced Normal from
            // skill handlers is ignored from here on.
            ChangeGameState(GameStates.GameOver);
            yield return new WaitUntil(CanGameOver);
            yield return new WaitForSeconds(1f);
            Debug.Log("结束流程第一阶段");
            Debug.Log("1结束流程delayTriggerElements.Count"+delayTriggerElements.Count);
            // Collects the explodables at ids 0 to Count-1 into the delay set, so they go off in
            // turn below.
            for (int i = 0; i < GameData.Instance.elements.Count; i++)
            {
                if (GameData.Instance.elements[i] != null)
                {
                    if (GameData.Instance.elements[i] is ExplodeAbleElement)
                    {
                        DelayElementAdd(GameData.Instance.elements[i]);
                    }
                }
                
            }
            Debug.Log("2结束流程delayTriggerElements.Count"+delayTriggerElements.Count);
          if(delayTriggerElements.Count > 0){
                Element[] elements = delayTriggerElements.ToArray();
                for (int i = 0; i < elements.Length; i++)
                {
                    if (elements[i] != null)
                    {
                        // Hurt one at a time, 0.3 s apart; the WaitUntil afterwards lets any chain
                        // reaction settle before the rebuild.
                        GameData.Instance.HurtElements(new Set<Element>{elements[i]}, this.gameObject);
                        yield return new WaitForSeconds(0.3f);
                    }

                }
                yield return new WaitUntil(CanGameOver);
                EventRouterSingle.Instance.Trigger(EventName.Game3D_ReBuild_Data);
                delayTriggerElements.Clear();
                yield return new WaitForSeconds(0.5f);
                elements = null;
            }

            Debug.Log("结束流程第二阶段");
            Debug.Log("1结束流程delayTriggerElements.Count"+delayTriggerElements.Count);
            // Only bricks without a cage can become missiles.
            List<Element> uncagedBricks = new List<Element>();
            foreach (var item in GameData.Instance.elements.Values)
            {
                if (item is Brick)
                {
                    if (!((item as Brick).HaveCage()))
                        uncagedBricks.Add(item);
                }
            }
            // No more missiles than target bricks: with 7 steps left and 4 uncaged bricks, 4
            // missiles fly.
            if (count > uncagedBricks.Count)
            {
                count = uncagedBricks.Count;
            }
            List<Element> missileBricks = new List<Element>();
            // Draws without replacement, so no brick is picked twice.
            for (int i = 0; i < count; i++)
            {
                int t = Random.Range(0,uncagedBricks.Count);
                missileBricks.Add(uncagedBricks[t]);
                uncagedBricks.RemoveAt(t);
            }
            for (int i = 0; i < missileBricks.Count; i++){
                // Sound plays on odd indices only: for five missiles, on the second and fourth.
                if(i % 2 == 1){
                    ManagerMediator.AudioManager.PlayAudio(AudioId.LastStep, true);
                }
                // Each loaded effect takes one step. It flies from the step counter to its brick
                // in 0.8 s, then hurts the brick and creates a random missile element with that
                // brick's id and position. The missile gets a fresh Group, is added to the delay
                // set, pops to 1.8 times its scale and settles back.
                RInstancePrefabLoader.Load("Prefabs/Effects/prefab/vfx_xinxin_fasan.prefab", true, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer, (bool ok, Object go) =>
               {
                   if (ok)
                   {
                       IdiomModel.Instance.StepLeft--;
                       GameObject g = (GameObject)go;
                       g.transform.eulerAngles = transform.eulerAngles;
                       g.transform.position = start;
                       int index = i;
                       g.transform.DOMove(missileBricks[index].transform.position, 0.8f)
                           .OnComplete(() =>
                           {
                               GameData.Instance.HurtElements(new Set<Element>{ missileBricks[index]}, this.gameObject);
                               Element missile = ElementFactory.CreateRandomMissile(missileBricks[index].Id, missileBricks[index].transform.position, this.root);
                               missile.Group = new Group();
                               DelayElementAdd(missile);
                               missile.transform.DOScale(Utils.BrickScale * 1.8f, 0.06f);
                               missile.transform.DOScale(Utils.BrickScale, 0.12f).SetDelay(0.18f);
                               RInstancePrefabLoader.Load("Prefabs/Effects/prefab/vfx_hecheng_daodan.prefab", true, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer, (bool ok1, Object go1) =>
                               {
                                   if (ok1)
                                   {
                                       GameObject g1 = (GameObject)go1;
                                       g1.transform.eulerAngles = transform.eulerAngles;
                                       g1.transform.position = missile.transform.position;
                                       Destroy(g1,1f);
                                   }
                               });
                                Debug.Log("2 "+missile.transform.parent);
                           });
                       // 0.85 s outlives the 0.8 s flight, so the effect is removed right after it
                       // lands.
                       Destroy(g,0.85f);
                   }

               });
                yield return new WaitForSeconds(0.08f);
            }
            // Any steps not spent by a missile are zeroed here.
            IdiomModel.Instance.StepLeft = 0;
            // Covers the last launch plus its flight: with 4 missiles this waits 0.8 + 4 * 0.08 =
            // 1.12 s.
            yield return new WaitForSeconds(0.8f + missileBricks.Count * 0.08f);
            Debug.Log("2结束流程delayTriggerElements.Count"+delayTriggerElements.Count);
            if (delayTriggerElements.Count > 0)
            {
                // The new missiles were added by the landing callbacks; each fires 0.5 s after the
                // previous one.
                Element[] missiles = delayTriggerElements.ToArray();
                for (int i = 0; i < missiles.Length; i++)
                {
                    if (missiles[i] != null)
                    {
                        missiles[i].DelayTrigger();
                        yield return new WaitForSeconds(0.5f);
                    }
                }
                EventRouterSingle.Instance.Trigger(EventName.Game3D_ReBuild_Data);
                delayTriggerElements.Clear();
                missiles = null;
            }

            
            Debug.Log("结束流程结束");
            yield return new WaitUntil(CanGameOver);
            yield return new WaitForSeconds(1f);
            // The fade is placed at a random point from GameData, and the continue signal is
            // dispatched after the clear report.
            WinDestroyFade();
            yield return new WaitForSeconds(1f);
            WinDirectHandler(null);
            IdiomSignalManager.Instance.ViewSignalManager.IdiomContinueGameSignal.Dispatch();
            yield break;

        }
        /// <summary>
        /// The payload is ignored; it reports a single-stage clear with the current star count and
        /// the stage's TemplateId.
        /// </summary>
        public void WinDirectHandler(ArrayList arrayList)
        {
            int star = IdiomModel.Instance.CurStar;
            EventRouterSingle.Instance.Trigger(EventName.Medal_UpdateMission, new ArrayList { MissionType.Stage_Clear_Single, stageInfo.TemplateId, star });
        }
        private void RebuildDataHandler(ArrayList arrayList){
            GameData.Instance.ReBuildData();
        }

        public void WinDestroyFade()
        {
            // Instantiated without a parent, so it is not among the layer children that a clear
            // destroys.
            GameObject go = Instantiate(Utils.DestroyFade);
            go.transform.position = GameData.Instance.RandomDestroyFadePosition();
        }
        /// <summary>
        /// 将砖块全部祈祷某个地方    和随机的位置。然后生成道具
        /// </summary>
        /// <param name="targetNums">{3 3 3} 三个数字分别代表火箭 炸弹 毛线球结果</param>
        /// <param name="position">起始地点发射</param>
        /// <param name="rgb">0:随机 1,2,3 123  4:无</param>
        private void ReplaceBrickWithItemHandler(ArrayList arrayList){
            // Arguments: bool flags for missile, bomb and sphere, a start position, and a color
            // code (1 to 3 picks that color, any other a random one).
            bool[] selectedItems = (bool[])arrayList[0];
            int position = (int)arrayList[1];
            int rgb = (int)arrayList[2];
            // Each chosen item type is placed on its own call, with the same start position and
            // color code.
            if(selectedItems[0] == true){
                GameData.Instance.RandomReplaceBrickTo(ElementType.MissileHorizon,position,rgb);
            }
            if(selectedItems[1] == true){
                GameData.Instance.RandomReplaceBrickTo(ElementType.Bomb,position,rgb);
            }
            if(selectedItems[2] == true){
                GameData.Instance.RandomReplaceBrickTo(ElementType.Sphere,position,rgb);
            }
            // The mission update and the regroup happen only when at least one item was chosen.
            if(selectedItems[0] == true || selectedItems[1] == true || selectedItems[2] == true){
                EventRouterSingle.Instance.Trigger(EventName.Medal_UpdateMission,new ArrayList {MissionType.Use_Item_Before_Game});
                GameData.Instance.ReGroup();
            }
        }
        /// <summary>
        /// Loads the shared prefabs and materials into Utils in sync mode, then waits for
        /// assetsLoaded and one more second before running the clear it was started for.
        /// </summary>
        IEnumerator LoadAhead(bool Reset = false, ArrayList arrayList = null){
            Debug.LogError("jiazai yushe");
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Frame.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Frame = go as GameObject;
                    // The same Element material is loaded for Frame and for the element prototype;
                    // each callback swaps its shader to Sprites/Default before assigning it.
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load("Materials/Element.mat", (bool ok2, Material material) =>
                    {
                        if (ok2)
                        {
                            material.shader = Shader.Find("Sprites/Default");
                            Utils.EleMatl = material;
                            Utils.Frame.transform.GetComponent<SpriteRenderer>().material = material;
                        }
                    });
                }
            }, false,
                    LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Element.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.PrototypeElement = go as GameObject;
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load("Materials/Element.mat", (bool ok2, Material material) =>
                    {
                        if (ok2)
                        {
                            material.shader = Shader.Find("Sprites/Default");
                            Utils.PrototypeElement.transform.GetChild(0).GetComponent<SpriteRenderer>().material = material;
                        }
                    });
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/PoolTableBall.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.PoolTableBall = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Fish.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Fish = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Lock.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Lock = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/ColorCrayon.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.ColorCrayon = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/DestroyFade.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyFade = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_hecheng_daodan.prefab", (bool ok, Object go) =>
             {
                 if (ok)
                 {
                     Utils.DaoDanHCVFX = go as GameObject;
                 }
             },
             false,
            LoaderMode.Sync);
            // Each path appends the enum name, giving for example BrickDestroyRed.prefab, and the
            // result is stored at the color's integer index. Brick effects skip Basic, while
            // balloon and box effects include it.
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BrickDestroy" + ElementColor.Red + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyPrefab[(int)ElementColor.Red] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BrickDestroy" + ElementColor.Orange + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyPrefab[(int)ElementColor.Orange] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BrickDestroy" + ElementColor.Purple + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyPrefab[(int)ElementColor.Purple] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BrickDestroy" + ElementColor.Yellow + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyPrefab[(int)ElementColor.Yellow] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BrickDestroy" + ElementColor.Blue + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyPrefab[(int)ElementColor.Blue] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BrickDestroy" + ElementColor.Green + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DestroyPrefab[(int)ElementColor.Green] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/ResultCat.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Debug.LogError("LoadOtherSpines  ");
                    Utils.RecultCat = go as GameObject;
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load("Spine/KC/jiesuan_Material.mat", (bool ok2, Material material) =>
                    {
                        if (ok2)
                        {
                            // The result prefab's first child gets the Spine/Skeleton shader on
                            // its MeshRenderer.
                            material.shader = Shader.Find("Spine/Skeleton");
                            Utils.RecultCat.transform.GetChild(0).GetComponent<MeshRenderer>().material = material;
                        }
                    });
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_tishizi_awsome.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.AsomeVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_tishizi_amazing.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.AmazingVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_tishizi_lovely.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.LovelyVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_tishizi_nice.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.NiceVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_zuhetishi.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.ZuheVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Basic + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Basic] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Red + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Red] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Orange + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Orange] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Purple + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Purple] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Yellow + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Yellow] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Blue + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Blue] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BalloonDestroy" + ElementColor.Green + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BalloonDestroyPrefab[(int)ElementColor.Green] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            //BoxDestroy
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Basic + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Basic] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Red + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Red] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Orange + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Orange] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Purple + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Purple] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Yellow + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Yellow] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Blue + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Blue] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/BoxDestroy" + ElementColor.Green + ".prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BoxDestroyPrefab[(int)ElementColor.Green] = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_qipao.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.QipaoVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_deng_dianliang.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Deng_dianliangVFX = go as GameObject;
                }
            },
            false,
                    LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_dengpao_sui.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Dengpao_suiVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_taowa.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.TaowaVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_tongyong_huantu.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Tongyong_huantuVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_dainjixiaoguo.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.DainjixiaoguoVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_guodong_posui.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Guodong_posuiVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_beike.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.BeikeVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_mofang_jieshu.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Mofang_jieshuVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_mianyang.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.MianyangVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_SteelBox.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.SteelBoxVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_boliguan_posui.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.Boliguan_posuiVFX = go as GameObject;
                }
            },
            false,
            LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/Effects/prefab/vfx_muma.prefab", (bool ok, Object go) =>
            {
                if (ok)
                {
                    Utils.MumaVFX = go as GameObject;
                    // This is the last load in the chain. Setting assetsLoaded here releases the
                    // WaitUntil below and sends later clears straight to RealClearOldData.
                    assetsLoaded = true;
                }
            },
            false,
            LoaderMode.Sync);
            // If the last load reports failure, assetsLoaded stays false and this coroutine keeps
            // waiting here, so no board is built.
            yield return new WaitUntil(()=>assetsLoaded);
            yield return new WaitForSeconds(1f);
            RealClearOldData(Reset, arrayList);
            yield break;
        }

    }

}
