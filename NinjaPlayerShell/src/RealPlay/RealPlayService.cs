/*
 * Routes live-view requests to the player provider whose GUID matches a client GUID. MEF imports
 * every IRealPlayClientService along with the client service. Each public call looks up a provider
 * with GetInstance, forwards to it, and turns missing input, a missing provider or an exception
 * into a logged null or false, sometimes with an error box. Login and logout events are bridged
 * into RealPlayLoadedEvent and RealPlayUnLoadedEvent, which ScreensLayerViewModel listens to. The
 * RealPlayProcess returned by RealStart carries the GUID that RealStop, SaveReal, StopSaveReal and
 * Capture use to find a provider again.
 */
using EventLogger;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.Client.Events;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayer.Contracts.RealPlay.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace NinjaPlayerShell.RealPlay
{
    /// <summary>
    /// 预览服务
    /// </summary>
    [Export(typeof(IRealPlayService))]
    class RealPlayService : IRealPlayService
    {
        /// <summary>
        /// All provider implementations MEF found; a provider is picked by comparing its GUID with
        /// the client GUID.
        /// </summary>
        IEnumerable<IRealPlayClientService> _playerProviders;
        IClientService _clientService;

        [ImportingConstructor]
        public RealPlayService([ImportMany]IEnumerable<IRealPlayClientService> playerProviders, IClientService clientService)
        {
            _playerProviders = playerProviders;
            _clientService = clientService;

            // The handlers are attached only after both fields are set, since they read them when
            // the events fire.
            InitializeEvents();
        }

        /// <summary>
        /// 开启实时预览，返回的实时预览进程非常重要，关闭预览和下一步处理都通过此实时预览进程信息
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="uiElem"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public RealPlayProcess RealStart(string guid, UIElement uiElem, RealPlaySetting setting)
        {
            if (_clientService == null)
            {
                Logger.WriteCallerLine($"{nameof(_clientService)} is null.");
                return null;
            }
            // The same guid selects both the provider here and the client passed to it below.
            var provider = GetInstance<IRealPlayClientService>(guid);
            if (provider == null)
            {
                Logger.WriteCallerLine($"{nameof(provider)} is null.");
                return null;
            }

            try
            {
                // The client found for the guid is handed to the provider as returned; any
                // exception thrown inside the provider ends as a logged null with no message box,
                // unlike the stop, save and capture paths.
                return provider.RealStart(_clientService.GetClientByGUID(guid), uiElem, setting);
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                return null;
            }

        }

        /// <summary>
        ///  关闭指定的实时预览
        /// </summary>
        /// <param name="process">开启实时预览服务返回的</param>
        /// <returns></returns>
        public bool RealStop(RealPlayProcess process)
        {
            if (process == null)
            {
                Logger.WriteCallerLine($"{nameof(process)} is null.");
                return false;
            }
            // The provider is found again from the GUID stored on the process.
            var provider = GetInstance<IRealPlayClientService>(process.GUID);
            if (provider == null)
            {
                Logger.WriteCallerLine($"{nameof(provider)} is null.");
                return false;
            }

            try
            {
                return provider.RealStop(process);
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                // The error box appears only if a message box service instance is currently set;
                // otherwise the failure is recorded only in the log.
                GenericServiceStaticInstance<IMessageBoxService>.Current?.ShowError(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// 获得预览服务实现
        /// </summary>
        /// <typeparam name="T">只能是IRealPlayService或IPlayerClientService</typeparam>
        /// <param name="guid">客户端ID</param>
        /// <returns></returns>
        public T GetInstance<T>(string guid) where T : class
        {
            // Only IRealPlayClientService is resolved; any other T yields null.
            if (typeof(T) == typeof(IRealPlayClientService))
            {
                // With duplicate GUIDs the first provider in import order wins; with no match the
                // result is null.
                return _playerProviders.FirstOrDefault(p => p.GUID == guid) as T;
            }
            return default(T);
        }

        /// <summary>
        /// 初始化事件.用于自动打开，自动显示视频流
        /// </summary>
        private void InitializeEvents()
        {
            // On login for a client GUID, the channel count is read from that client's provider
            // and broadcast together with the provider, so the screens view model can build play
            // views from it.
            PubEventHelper.Subscribe<LoginEvent, string>((guid) =>
            {
                var realPlayerClientService = GetInstance<IRealPlayClientService>(guid);
                var client = _clientService.GetClientByGUID(guid);
                // If either lookup fails, the handler returns without publishing, so the screens
                // stay as they were.
                if (realPlayerClientService == null)
                {
                    Logger.WriteCallerLine($"{nameof(realPlayerClientService)}({guid}) can't be null.");
                    return;
                }
                if (client == null)
                {
                    Logger.WriteCallerLine($"{nameof(client)}({guid}) can't be null.");
                    return;
                }
                var channelCount = realPlayerClientService.GetChannelCount(client);
                // Publishing is skipped silently when the event cannot be obtained.
                PubEventHelper.GetEvent<RealPlayLoadedEvent>()?.Publish((realPlayerClientService, new RealPlayInfo { ChannelCount = channelCount }));
            });

            // Logout carries no GUID, so it unloads the live view whichever client logged out.
            PubEventHelper.Subscribe<LogoutEvent>(() =>
            {
                PubEventHelper.Publish<RealPlayUnLoadedEvent>();
            });
        }

        /// <summary>
        /// 保存实时数据
        /// </summary>
        /// <param name="process"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool SaveReal(RealPlayProcess process, string fileName)
        {
            if (process == null)
            {
                Logger.WriteCallerLine($"{nameof(process)} can't be null.");
                // A null process is reported both in the log and to the user, whereas a missing
                // provider below is only logged.
                MsgBoxService.ShowError($"{nameof(process)} can't be null.");
                return false;
            }
            var provider = GetInstance<IRealPlayClientService>(process.GUID);
            if (provider == null)
            {
                Logger.WriteCallerLine($"{nameof(IRealPlayClientService)} for {process.GUID} could't be found.");
                return false;
            }

            try
            {
                // fileName is passed to the provider as given; provider exceptions are logged and
                // shown.
                return provider.SaveRealData(process, fileName);
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                MsgBoxService.ShowError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 停止保存实时数据
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        public bool StopSaveReal(RealPlayProcess process)
        {
            if (process == null)
            {
                Logger.WriteCallerLine($"{nameof(process)} can't be null.");
                MsgBoxService.ShowError($"{nameof(process)} can't be null.");
                return false;
            }
            var provider = GetInstance<IRealPlayClientService>(process.GUID);
            if (provider == null)
            {
                Logger.WriteCallerLine($"{nameof(IRealPlayClientService)} for {process.GUID} could't be found.");
                return false;
            }

            try
            {
                // Stops recording for the process that SaveReal was given; failures are handled as
                // in SaveReal.
                return provider.StopSaveRealData(process);
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                MsgBoxService.ShowError(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// 进行截屏
        /// </summary>
        /// <param name="process"></param>
        /// <param name="fileName"></param>
        public bool Capture(RealPlayProcess process, string fileName)
        {
            if (process == null)
            {
                Logger.WriteCallerLine($"{nameof(process)} can't be null.");
                MsgBoxService.ShowError($"{nameof(process)} can't be null.");
                return false;
            }
            // A null file name returns false with neither a log entry nor a message.
            if (fileName == null)
            {
                return false;
            }

            var provider = GetInstance<IRealPlayClientService>(process.GUID);
            if (provider == null)
            {
                Logger.WriteCallerLine($"{nameof(provider)} is null,{nameof(process.GUID)}:{process.GUID})");
                return false;
            }

            try
            {
                return provider.Capture(process, fileName);
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                MsgBoxService.ShowError(ex.Message);
                return false;
            }
        }
    }
}
