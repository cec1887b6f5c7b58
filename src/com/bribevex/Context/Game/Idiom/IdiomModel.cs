using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game3D;


namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// One cell position in a level's layout.
    /// </summary>
    [System.Serializable]
    public class Tetris
    {
        public int X;
        public int Y;
    }
    /// <summary>
    /// Serialised data for one level; the cell list starts empty, never null.
    /// </summary>
    [System.Serializable]
    public class IdiomData : JsonData
    {
        public int Level;
        public int LineNum;
        public List<Tetris> Tetris=new List<Tetris>();
    }
    [System.Serializable]
    public class IdiomLevelData
    {
        /// <summary>
        /// All level layouts; the list starts empty, never null.
        /// </summary>
        public List<IdiomData> TetrisDatas=new List<IdiomData>();
    }

    /// <summary>
    /// Player progress (level, energy, items, saved as JSON under persistentDataPath) and the state
    /// of the level being played: score, moves, guide step.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class IdiomModel : Singleton<IdiomModel>, IModelSingleton
    {
        /// <summary>
        /// Energy a player starts with; one level costs 6.
        /// </summary>
        private const int StartEnergy = 30;
        public const int LevelEnergy = 6;

        /// <summary>
        /// Highest level the player may start; it goes up by one when that level is won.
        /// </summary>
        [JsonProperty]
        public int Level { get; set; } = 1;

        [JsonProperty]
        public int Energy { get; set; } = StartEnergy;

        /// <summary>
        /// Server time in seconds until which starting a level costs no energy.
        /// </summary>
        [JsonProperty]
        public long EnergyInfinityTime { get; set; }

        /// <summary>
        /// Item id to count.
        /// </summary>
        [JsonProperty]
        private Dictionary<int, int> itemsNum = new Dictionary<int, int>();

        public int CurLevel { get; set; } = 1;
        /// <summary>
        /// Stage table id of the level being started: above 200 the callers wrap it into 131..200.
        /// </summary>
        public int RealLevel { get; set; } = 1;
        public int CurScore { get; set; }
        public int CurMaxScore { get; set; }
        public int StepLeft { get; set; }
        /// <summary>
        /// World position of the move counter; the leftover moves fly from here on a win.
        /// </summary>
        public Vector3 StepPos { get; set; } = new Vector3(0, 5, 0);
        /// <summary>
        /// World position the UFO god skill starts from.
        /// </summary>
        public Vector3 UFOPos { get; set; } = new Vector3(3, 6, 0);
        public Vector3 FingerPos { get; private set; }
        /// <summary>
        /// Pre-game items chosen in the level-start dialog: missile, bomb, sphere.
        /// </summary>
        public bool[] SelectItems { get; set; } = new bool[3];
        public bool IsAllNotHave { get; set; }
        public bool IsNeedShowNative { get; set; }
        public TableTemplateGuide GuideInfo { get; set; }
        public int GuideStep { get; set; }

        /// <summary>
        /// Stars from the score ratio, as the win screen counts them.
        /// </summary>
        public int CurStar
        {
            get
            {
                float pro = CurScore / (float)CurMaxScore;
                return pro >= 1 ? 3 : pro > 0.7f ? 2 : pro > 0.3f ? 1 : 0;
            }
        }

        private string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "IdiomModel.json"); }
        }

        public IdiomModel()
        {
            // The win flow of the board ends with this signal; the model opens the win screen.
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomContinueGameSignal.AddListener(ContinueGame);
        }

        /// <summary>
        /// Loads the save file; without one the player starts at level 1 with full energy.
        /// </summary>
        public void Init()
        {
            Level = 1;
            Energy = StartEnergy;
            EnergyInfinityTime = 0;
            itemsNum.Clear();
            if (File.Exists(SavePath))
            {
                JsonConvert.PopulateObject(File.ReadAllText(SavePath), this);
            }
            CurLevel = Level;
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }

        public void SaveData()
        {
            File.WriteAllText(SavePath, JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// True when a level cannot be paid for: less than 6 energy and no unlimited-energy time.
        /// </summary>
        public bool CheckEnergyLack()
        {
            return Energy < LevelEnergy && ManagerMediator.SystemTimeManager.ServerTime / 1000 >= EnergyInfinityTime;
        }

        public void AddEnergy(int delta)
        {
            Energy += delta;
            SaveData();
        }

        public int GetItemsNumById(int id)
        {
            int num;
            itemsNum.TryGetValue(id, out num);
            return num;
        }

        /// <summary>
        /// Adds delta (negative to spend) to the item's count and saves.
        /// </summary>
        public void SetItemsNum(int id, int delta)
        {
            itemsNum[id] = GetItemsNumById(id) + delta;
            SaveData();
        }

        /// <summary>
        /// Plot rows of a level are numbered level * 1000 + type * 100 + 1, 2, ... (type 0 plays
        /// before the level, 1 after it is won).
        /// </summary>
        public List<TableTemplatePlot> GetLevelPlot(int level, int type)
        {
            var list = new List<TableTemplatePlot>();
            TableTemplatePlot plot;
            while ((plot = ManagerMediator.DataManager.GetTableData<TableTemplatePlot>(level * 1000 + type * 100 + list.Count + 1)) != null)
            {
                list.Add(plot);
            }
            return list;
        }

        public bool CheckPlot(int level, int type)
        {
            return GetLevelPlot(level, type).Count > 0;
        }

        /// <summary>
        /// The board guide of the level being started (guide rows are keyed by stage id), or null.
        /// </summary>
        public TableTemplateGuide GetGuideInfo()
        {
            GuideInfo = ManagerMediator.DataManager.GetTableData<TableTemplateGuide>(RealLevel);
            return GuideInfo;
        }

        /// <summary>
        /// Called after the board moved GuideStep on: after delay seconds the guide either ends
        /// (no ids for the step) or refreshes the elements of the finished and the new step.
        /// </summary>
        public void CheckGuideStep(float delay)
        {
            var guide = GuideInfo;
            if (guide == null)
            {
                return;
            }
            int step = GuideStep;
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                if (step >= guide.GIds.Length || guide.GIds[step] == null)
                {
                    GuideInfo = null;
                    EventRouterSingle.Instance.Trigger(EventName.Game3D_GuideCheckOver);
                    return;
                }
                var ids = new List<int>(guide.GIds[step - 1]);
                ids.AddRange(guide.GIds[step]);
                EventRouterSingle.Instance.Trigger(EventName.Game3D_GuideElementUpdate, new ArrayList { ids.ToArray() });
            }, delay);
        }

        /// <summary>
        /// Screen position of the guide finger (on the step's target element).
        /// </summary>
        public void SetFingerPos(Vector3 screenPos)
        {
            FingerPos = screenPos;
        }

        /// <summary>
        /// Plays a reaction of the cat of the play screen, if one is shown.
        /// </summary>
        public void PlayKCDog(string animationName)
        {
            var kc = UnityEngine.Object.FindObjectOfType<KC>();
            if (kc != null)
            {
                kc.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, animationName, false);
                kc.IdleAni();
            }
        }

        /// <summary>
        /// Called when a level ends; nothing reads the red-packet check period.
        /// </summary>
        public void RestartCheckRedPackageTime()
        {
        }

        /// <summary>
        /// Starts the board of RealLevel; once it is built, puts the selected pre-game items on it,
        /// closes the level-start dialog and the loading screen, and calls onLoaded.
        /// </summary>
        public void CurrentLevel(Action onLoaded)
        {
            EventRouterSingle.Instance.Trigger(EventName.Game3D_Start, new ArrayList { RealLevel });
            ContextEntranceUtils.StaticStartCoroutine(WaitLevelLoaded(onLoaded));
        }

        private IEnumerator WaitLevelLoaded(Action onLoaded)
        {
            yield return new WaitUntil(() => GameData.Instance.GameState == GameStates.Normal);
            // Position 0 and colour code 0: the items fly from the board's first cell onto random
            // bricks.
            EventRouterSingle.Instance.Trigger(EventName.Game3D_ReplaceBrickWithItem, new ArrayList { SelectItems, 0, 0 });
            // The level is in place: the dialog that started it and the loading screen go.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GameFail);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.IdiomLoading);
            onLoaded();
        }

        /// <summary>
        /// The board's win flow has ended: winning the newest level unlocks the next one, and the
        /// win screen opens.
        /// </summary>
        private void ContinueGame()
        {
            if (CurLevel == Level)
            {
                Level++;
                SaveData();
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.GameWin });
        }
    }
}
