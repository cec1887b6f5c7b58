/*
 * Holds login-side state and the startup flow. Init starts a download from the GuangBo URL and
 * records in IsGuangBoShow whether it finished without error. The server-choice helpers combine
 * the server list config with the account's saved per-server records to build
 * LoginChooseServerData rows. GotoLogin runs LoadAhead, which starts several recursive asset
 * chains that fill static Utils arrays from the highest id down to 0. It waits for the skill chain
 * to finish, opens the idiom main screen and initialises anti-addiction, then checks the installed
 * version two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.ManagerMediator;
using UnityEngine;
using UnityEngine.iOS;
using Random = System.Random;


namespace com.bribevex.Context.Game.Login
{
    public class LoginModel : Singleton<LoginModel>, IModelSingleton
    {        
        /// <summary>
        /// Login route ids; Default is the value that LoginLogicId starts with.
        /// </summary>
        public enum LoginLogic
        {
            YiJie=27,
            WX=41,
            QQ=58,
            Default=113
        }
        public SDKData SDKData;
        public string AccountId;
        
        public string Password;
        public int ServerId;
        public int ServerToId;
        public string Channel;
        public string AppId;
        public bool IsLoginSDK;

        /// <summary>
        /// Set by DownloadGuangBo. It is true only after the download finished without an error,
        /// and each Init resets it to false before the download starts.
        /// </summary>
        public bool IsGuangBoShow;
        public bool IsShowGongGaoAlready;

        public string ip;
        public string Stamp = "";

        /// <summary>
        /// One row of the server picker: the server's config entry and, when the account has a
        /// saved record on that server, its role name and level as text.
        /// </summary>
        public class LoginChooseServerData
        {
            public ServerListConfig.ServerInfo ServerInfo;
            public bool IsHaveData;
            public string PlayerName;
            public string PlayerLevel;
        }
        public LoginModel.LoginLogic LoginLogicId = LoginModel.LoginLogic.Default;
        
        /// <summary>
        /// Only starts the GuangBo check. The coroutine stops at its first yield, so IsGuangBoShow
        /// is still false when Init returns and is decided later.
        /// </summary>
        public void Init()
        {
            CheckIsAfficheShow();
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
            IsShowGongGaoAlready = false;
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

//---数据逻辑--
#region Logic Data

        //登录界面服务器及分组数据获取
        public Dictionary<int, List<ServerListConfig.ServerInfo>> GetLoginChooseGroupData()
        {
            // Uses AllGroupServerInfoDic and falls back to AllGroupServerDic only when the first
            // is null; an empty dictionary is returned as it is.
            var serverGroups = ManagerMediator.ConfigManager.ServerListConfig.AllGroupServerInfoDic;
            return serverGroups ?? ManagerMediator.ConfigManager.ServerListConfig.AllGroupServerDic;
        }

        public ServerListConfig.GroupInfo GetLoginChooseGroupData(int index)
        {
            // The index is a position among the dictionary's keys in enumeration order, not a
            // group id. For example, if the keys enumerate as 3 and 7, index 1 resolves group 7
            // and index 2 returns null.
            if (GetLoginChooseGroupData().Count <= index)
            {
                return null;
            }

            // Fetches the dictionary again and copies its keys into a list to pick the one at the
            // index.
            var groupId = GetLoginChooseGroupData().Keys.ToList()[index];
            return ManagerMediator.ConfigManager.ServerListConfig.GetGroupInfoById(groupId);
        }

        public List<LoginChooseServerData> GetLoginChooseServerDataList(int groupId)
        {
            List<LoginChooseServerData> dataList = new List<LoginChooseServerData>();
            var serverInfoList = GetLoginChooseGroupData();
            // An unknown group id gives an empty list, not null, so callers can iterate the result
            // directly.
            if (!serverInfoList.ContainsKey(groupId))
            {
                return dataList;
            }

            // Servers that the config marks as hidden come back null and are skipped, so the list
            // can be shorter than the group.
            foreach (var serverInfo in serverInfoList[groupId])
            {
                var data = GetLoginChooseServerDataById(serverInfo.Id);
                if (data != null)
                {
                    dataList.Add(data);
                }
            }

            return dataList;
        }

        public List<LoginChooseServerData> GetLoginChooseServerDataList(List<int> serverIds)
        {
            List<LoginChooseServerData> dataList = new List<LoginChooseServerData>();
            // A null id list gives an empty list. Ids keep the caller's order, with hidden servers
            // dropped.
            if (serverIds == null)
            {
                return dataList;
            }

            foreach (var serverId in serverIds)
            {
                var data = GetLoginChooseServerDataById(serverId);
                if (data != null)
                {
                    dataList.Add(data);
                }
            }

            return dataList;
        }

        public LoginChooseServerData GetLoginChooseServerDataById(int serverId)
        {
            // Looks the server up by id; whether the config shows it decides if any row is built
            // at all.
            ServerListConfig.ServerInfo info = ManagerMediator.ConfigManager.ServerListConfig.GetServerById(serverId);
            
            if (!ManagerMediator.ConfigManager.ServerListConfig.IsShowServerInfo(info))
            {
                return null;
            }

            // When the account has no saved record on this server, the row is marked as having no
            // data, with an empty name and level "0".
            if (!ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(serverId))
            {
                return new LoginChooseServerData()
                {
                    ServerInfo = info,
                    IsHaveData = false,
                    PlayerName = string.Empty,
                    PlayerLevel = 0.ToString()
                };
            }

            // Otherwise the role name and level are copied from the saved record; the level is
            // already stored as text there.
            var accountServerData = ManagerMediator.GameRecord.System.AccountServerInfoList[serverId];
            return new LoginChooseServerData()
            {
                ServerInfo = info,
                IsHaveData = true,
                PlayerName = accountServerData.RoleName,
                PlayerLevel = accountServerData.RoleLevel
            };
        }
        #endregion
        
        /// <summary>
        /// Resets the flag and starts the download coroutine on the shared coroutine runner; the
        /// flag is decided only when the request completes.
        /// </summary>
        private void CheckIsAfficheShow()
        {
            IsGuangBoShow = false;

            ContextEntranceUtils.StaticStartCoroutine(DownloadGuangBo());
        }

        private IEnumerator DownloadGuangBo()
        {
            // The coroutine resumes after this WWW request to PathUtils.GuangBoDownloadUrl has
            // finished.
            WWW www = new WWW(PathUtils.GuangBoDownloadUrl);
            yield return www;

            // Any request error leaves the flag false. The response body is never read, only
            // whether an error occurred.
            if (www.error == null)
            {
                IsGuangBoShow = true;
            }
            else
            {
                IsGuangBoShow = false;
            }
            // Releases the request on both the success path and the error path.
            www.Dispose();
        }


        /// <summary>
        /// Loads GodSkill prefabs one id at a time, from id down to 0. Each successful load stores
        /// the prefab in Utils.GodSkillGo[id] and only then requests id - 1, so a failed load ends
        /// the chain and the lower slots stay empty. LoadAhead starts this at 4, which fills slots
        /// 4, 3, 2, 1 and 0.
        /// </summary>
        private void LoadGodSkills(int id)
        {
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/GodSkill" + id + ".prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("GodSkillGo  " + id);
                    Utils.GodSkillGo[id] = go as GameObject;

                    if (id > 0)
                    {
                        LoadGodSkills(id - 1);
                    }
                }
            },false,LoaderMode.Sync);
        }
        
        
        /// <summary>
        /// Builds the same descending chain for BGFrame textures into Utils.BGFrame, starting at 5
        /// from LoadAhead. Nothing waits for this chain.
        /// </summary>
        private void LoadFrames(int id)
        {
            RSimpleResourceLoader<RTextureLoader, Texture>.Load($"UI/Texture/Frame/BGFrame{id}" + ".prefab", (ok, texture) =>
            {
                if (ok)
                {
                    Debug.LogError("BGFrame  " + id);
                    Utils.BGFrame[id] = texture as Texture2D;

                    if (id > 0)
                    {
                        LoadFrames(id - 1);
                    }
                }
            },false);
        }

        /// <summary>
        /// Loads Skill prefabs from id down to 0; only a successful load of Skill0 sets skillsLoaded,
        /// which LoadAhead waits on.
        /// </summary>
        private void LoadSkills(int id)
        {
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Skill" + id + ".prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("SkillGo  " + id);
                    Utils.SkillGo[id] = go as GameObject;

                    if (id > 0)
                    {
                        LoadSkills(id - 1);
                    }else if (id == 0)
                    {
                        // Only the final step of the chain gets here, so when LoadAhead starts at
                        // 9, this flag means slots 9 down to 0 all loaded.
                        skillsLoaded = true;
                    }
                }
            },false,LoaderMode.Sync);
        }
        
        /// <summary>
        /// Runs a two-stage step for each id. It loads the BG prefab into Utils.BGSkins[id], then
        /// the Spine material named by Utils.BGNames[id]. That material gets the Spine/Skeleton
        /// shader and is set on the MeshRenderer of the prefab's first child. The next lower id
        /// starts only after the material step succeeds.
        /// </summary>
        private void LoadBGSkins(int id)
        {
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/BG" + id + ".prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("BGSkins  " + id);
                    Utils.BGSkins[id] = go as GameObject;
                    
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load("Spine/KC/"+(Utils.BGNames[id])+".mat", (ok2, mat) =>
                    {
                        if (ok2)
                        {
                            mat.shader = Shader.Find("Spine/Skeleton");
                            Utils.BGSkins[id].transform.GetChild(0).GetComponent<MeshRenderer>().material = mat;

                            if (id > 0)
                            {
                                LoadBGSkins(id - 1);
                            }
                        }
                    },false);
                }
            },false,LoaderMode.Sync);
        }
        
        
        /// <summary>
        /// Runs the same prefab-then-material chain as LoadBGSkins for cat skins, using
        /// Utils.CatSkins and Utils.CatNames.
        /// </summary>
        private void LoadCatSkins(int id)
        {
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Cat" + id + ".prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("CatSkins  " + id);
                    Utils.CatSkins[id] = go as GameObject;
                    
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load("Spine/KC/"+(Utils.CatNames[id])+".mat", (ok2, mat) =>
                    {
                        if (ok2)
                        {
                            mat.shader = Shader.Find("Spine/Skeleton");
                            Utils.CatSkins[id].transform.GetChild(0).GetComponent<MeshRenderer>().material = mat;

                            if (id > 0)
                            {
                                LoadCatSkins(id - 1);
                            }
                        }
                    },false);
                }
            },false,LoaderMode.Sync);
        }
        
        
        /// <summary>
        /// Runs the same chain for cat head skins, using Utils.CatHeadSkins and Utils.CatHeadNames.
        /// </summary>
        private void LoadCatHeadSkins(int id)
        {
            RAssetFileLoader<GameObject>.Load("Prefabs/Game3D/Head" + id + ".prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("LoadCatHeadSkins  " + id);
                    Utils.CatHeadSkins[id] = go as GameObject;
                    
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load("Spine/KC/"+(Utils.CatHeadNames[id])+".mat", (ok2, mat) =>
                    {
                        if (ok2)
                        {
                            mat.shader = Shader.Find("Spine/Skeleton");
                            Utils.CatHeadSkins[id].transform.GetChild(0).GetComponent<MeshRenderer>().material = mat;

                            if (id > 0)
                            {
                                LoadCatHeadSkins(id - 1);
                            }
                        }
                    },false);
                }
            },false,LoaderMode.Sync);
        }
        
        /// <summary>
        /// Requests the fail dialog and loading screen prefabs; this method keeps no reference to
        /// them and only logs each success.
        /// </summary>
        private void LoadOtherPrefabs()
        {
            RAssetFileLoader<GameObject>.Load("Prefabs/UIs/Idiom/GameFailUIView.prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("LoadOtherPrefabs1  ");
                }
            },false,LoaderMode.Sync);
            RAssetFileLoader<GameObject>.Load("Prefabs/UIs/Idiom/IdiomLoadingUIView.prefab", (ok, go) =>
            {
                if (ok)
                {
                    Debug.LogError("LoadingUIView  ");
                }
            },false,LoaderMode.Sync);
        }

        /// <summary>
        /// Only LoadSkills sets this flag, when slot 0 loads, and it is never reset. A second
        /// LoadAhead on the same model therefore passes the wait at once.
        /// </summary>
        private bool skillsLoaded=false;
        /// <summary>
        /// Starts every preload, waits for the skills chain plus one second, opens the idiom main
        /// screen, and checks the version two seconds later.
        /// </summary>
        private IEnumerator LoadAhead( bool Reset = false, ArrayList arrayList = null)
        {
            Debug.LogError("jiaza   i yushe");
            // Every chain is started before the wait. Only the skill chain gates the main screen,
            // so the other chains may still be running when it opens.
            LoadOtherPrefabs();
            LoadGodSkills(4);
            LoadFrames(5);
            LoadBGSkins(5);
            LoadCatSkins(5);
            LoadCatHeadSkins(5);
            // Starting at 9 means ten skill prefabs, slots 9 to 0, must all load before
            // skillsLoaded turns true.
            LoadSkills(9);
            
            // If any skill load fails, skillsLoaded never turns true and the main screen never opens.
            yield return new WaitUntil(() => skillsLoaded);
            // Waits one more second after the skills are in before the main screen is requested.
            yield return new WaitForSeconds(1f);
            
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.IdiomMain
            });

            
            
            // The install check is queued on the task queue for two seconds later; it does not run
            // inside this coroutine.
            AntiAddictionManager.Instance.Init();
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                CheckInstall();
            },2);
        }
        
        /// <summary>
        /// Starts LoadAhead with its default arguments and returns at once while loading continues
        /// in the coroutine.
        /// </summary>
        public void GotoLogin()
        {
            ContextEntranceUtils.StaticStartCoroutine(LoadAhead());
        }

        
        /// <summary>
        /// Opens the update-version screen only when the installed build is older than the
        /// configured newest one; otherwise it does nothing.
        /// </summary>
        private void CheckInstall()
        {
            if (IsRenewInstall())
            {
                //检查是否需要强制更新
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.BrickUpdateVersion
                });
            }
        }
        
        /// <summary>
        /// Compares integer version numbers and logs both as a warning first. For example,
        /// installed 102 against newest 103 returns true, and 103 against 103 returns false.
        /// </summary>
        private bool IsRenewInstall()
        {
            int installedVersion = com.bribevex.Common.Version.GetVersionNum();
            int newestVersion = ConfigManager.AppInfoConfig.GetAppVersion();
            
            LogManager.LogWarning(installedVersion + "  " + newestVersion);
            return installedVersion < newestVersion;
        }
    }
}
