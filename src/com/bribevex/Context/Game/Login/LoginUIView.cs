/*
 * Login screen view. When shown, it allows the shell to be destroyed, initialises the SDKs and
 * anti-addiction, and offers the app download if the installed version is older than the
 * configured one. It sends the login message only when no update is due and a player id is stored.
 * The WeiXin button forwards to the SDK's WeiXin login.
 */
using System;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK.Message;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.ManagerMediator;

namespace com.bribevex.Context.Game.Login
{
    public class LoginUIView : LoginBaseUIView
    {
        [AutoUIInject()]
        public EventTriggerListener WeiXinLogin;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            ContextEntranceUtils.CanShellDestory = true;
            AllSDKManager.InitSDK();
            AntiAddictionManager.Instance.Init();
            CheckInstall();
            // IsRenewInstall runs again here and logs the versions a second time. An empty stored
            // player id skips the login message.
            if (!IsRenewInstall() && Singleton<NewerRedCoinModel>.Instance.GetPlayerID() != "")
            {
                NewerRedCoinMessage.Instance.SendLoginMsg();
            }
        }

        public void WeiXinLoginEvent()
        {
            SDKInteractionManager.weixinLogin();
        }

        
        private void CheckInstall()
        {
            if (IsRenewInstall())
            {
                //检查是否需要强制更新
                Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam(MessageBoxDictType.MessageBox3, () =>
                {
                    // The first callback given to the message box opens the configured download
                    // URL; the configured download info is passed to the box as well.
                    Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                },null, null, ConfigManager.AppInfoConfig.GetAppDownloadInfo()));
            }
        }
        
        /// <summary>
        /// Quits through the platform device only when the config reports a forced update;
        /// otherwise it only logs the flag.
        /// </summary>
        private void QuitApp()
        {
            bool isCanClose = ConfigManager.AppInfoConfig.IsForceUpdate();
            LogManager.LogWarning("close:", isCanClose);
            if (isCanClose)
            {
                UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
            }
        }
        
        /// <summary>
        /// Uses the same integer comparison as LoginModel: an installed version below the newest
        /// means an update is due.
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
