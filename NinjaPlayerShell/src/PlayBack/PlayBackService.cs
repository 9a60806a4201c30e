/*
 * Routes playback and download requests to the IPlayBackClientService whose GUID matches, and
 * announces playback providers on login and logout. The container supplies every exported client
 * service and option provider. On a login event the service combines the provider, its client and
 * any option provider into a PlayBackInfo and publishes it. Each public method resolves the
 * provider by GUID: either the one passed in, or the one stamped on a process by StartPlayBack or
 * StartDownload. So a process must come from one of those starts before it can be stopped or
 * controlled. Most failures are logged and turned into null or false; StartPlayBack and
 * SetPlaySpeed rethrow instead.
 */
using System;
using NinjaPlayer.Contracts.PlayBack;
using System.ComponentModel.Composition;
using NinjaPlayer.Contracts.Client;
using System.Windows;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.Client.Events;
using NinjaPlayer.Contracts.PlayBack.Events;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Common;
using System.Collections.Generic;
using System.Linq;

namespace NinjaPlayerShell.PlayBack
{
    /// <summary>
    /// MEF exports this class under the IPlayBackService contract, so consumers importing that
    /// interface receive this implementation.
    /// </summary>
    [Export(typeof(IPlayBackService))]
    /// <summary>
    /// 回放服务
    /// </summary>
    public class PlayBackService : IPlayBackService
    {
        /// <summary>
        /// All exported playback client services, searched by GUID on every call; nothing is cached
        /// per GUID.
        /// </summary>
        IEnumerable<IPlayBackClientService> _playBackClientServices;

        /// <summary>
        /// Supplies the logged-in client for a GUID, which is passed to the provider on each
        /// operation.
        /// </summary>
        IClientService _clientService;

        /// <summary>
        /// Optional per-GUID providers of record and stream types; a GUID with no match here still
        /// loads.
        /// </summary>
        IEnumerable<IPlayBackOptionProvider> _playBackOptionProviders;

        /// <summary>
        /// ImportMany lets any number of implementations be composed, including none, in which case
        /// every lookup returns null.
        /// </summary>
        [ImportingConstructor]
        public PlayBackService([ImportMany] IEnumerable<IPlayBackClientService> playBackClientServices,
             [ImportMany] IEnumerable<IPlayBackOptionProvider> playBackOptionProviders,
             IClientService clientService)
        {
            _clientService = clientService;

            _playBackClientServices = playBackClientServices;

            _playBackOptionProviders = playBackOptionProviders;

            // Subscribing here means the login and logout handlers are active as soon as the
            // container creates the service.
            InitializeEvents();
        }


        /// <summary>
        /// 初始化相关事件
        /// </summary>
        private void InitializeEvents()
        {
            //监听登录事件
            PubEventHelper.GetEvent<LoginEvent>()?.Subscribe(guid =>
            {
                // All three lookups run before any check, so the client and option lookups happen
                // even when no provider matches.
                var provider = GetInstance<IPlayBackClientService>(guid);

                var client = _clientService.GetClientByGUID(guid);
                
                var option = GetInstance<IPlayBackOptionProvider>(guid);

                // A missing provider is only logged, while a missing client also shows an error
                // box to the user.
                if(provider == null)
                {
                    EventLogger.Logger.WriteCallerLine($"{nameof(provider)} is null, ({nameof(guid)}):{guid}.", nameof(InitializeEvents));

                    return;
                }

                if(client==null)
                {
                    string msg = $"{nameof(client)} can't be null.({nameof(guid)}):{guid}.";

                    EventLogger.Logger.WriteCallerLine(msg,nameof(InitializeEvents));

                    GenericServiceStaticInstance<IMessageBoxService>.Current.ShowError(msg);

                    return;
                }

                // The channel count is asked of the provider at login time, so it reflects the
                // client as connected then.
                PlayBackInfo pbInfo = new PlayBackInfo()
                {
                    ChannelCount = provider.GetChannelCount(client)
                };

                // Without an option provider, RecordTypes and StreamTypes keep whatever values a
                // new PlayBackInfo starts with.
                if (option != null)
                {
                    pbInfo.RecordTypes = option.RecordTypes;

                    pbInfo.StreamTypes = option.StreamTypes;
                }

                // Subscribers receive the provider itself together with the info, so they can call
                // it directly.
                PubEventHelper.GetEvent<PlayBackProviderLoadedEvent>().Publish((provider, pbInfo));
                
            });

            //监听退出登录事件
            PubEventHelper.GetEvent<LogoutEvent>()?.Subscribe(() =>
            {
                // The logout event carries no GUID, so subscribers are told to unload without
                // being told which provider.
                PubEventHelper.GetEvent<PlayBackProviderUnLoadedEvent>().Publish();
            });
        }

        /// <summary>
        /// 利用泛型得到相应的回放服务
        /// </summary>
        /// <param name="guid">回放服务的GUID</param>
        /// <returns></returns>
        public T GetInstance<T>(string guid) where T: class
        {
            // Dispatch is on the exact type T, so a derived interface or any other type falls
            // through to null. Among services sharing a GUID, the first in import order wins.
            // Example: GetInstance<IPlayBackOptionProvider>("x") scans only the option providers
            // for GUID "x".
            if (typeof(T) == typeof(IPlayBackClientService))
                return _playBackClientServices.FirstOrDefault(p => p.GUID == guid) as T;
            else if (typeof(T) == typeof(IPlayBackOptionProvider))
                return _playBackOptionProviders.FirstOrDefault(p => p.GUID == guid) as T;
            else
                return default(T);
        }


        /// <summary>
        /// 启动回放
        /// </summary>
        /// <param name="uiElem"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public PlayBackProcess StartPlayBack(string guid, UIElement uiElem, PlayBackSetting setting)
        {
            // An unknown GUID is logged and gives null, the same result as a provider that starts
            // nothing.
            var playClientService = GetInstance<IPlayBackClientService>(guid);

            if (playClientService==null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(playClientService)} is null.({nameof(guid)}:{guid}", nameof(StartPlayBack));

                return null;
            }
            try
            {
                // The client is fetched again for each start and passed on as returned.
                var process = playClientService.StartPlayBack(_clientService.GetClientByGUID(guid), uiElem, setting);

                // Stamping the GUID lets StopPlayBack, Play, Pause, SetPlaySpeed and GetPlayedTime
                // find this same provider later.
                if (process != null)
                    process.GUID = guid;

                return process;
            }
            catch(Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StartPlayBack));

                // Unlike most methods here, the exception is rethrown after logging, so callers
                // must handle start failures.
                throw;
            }
        }

        /// <summary>
        /// 停止回放
        /// </summary>
        /// <returns></returns>
        public bool StopPlayBack(PlayBackProcess process)
        {
            // A null process is a caller error and throws rather than returning false.
            if (process == null) throw new ArgumentNullException(nameof(process));

            var playClientService = GetInstance<IPlayBackClientService>(process.GUID);

            // A process whose GUID matches no provider is reported as not stopped, without
            // logging.
            if (playClientService == null)
                return false;

            try
            {
                // The result is the provider's own answer; the process object itself is not
                // changed here.
                return playClientService.StopPlayBack(process);
            }
            catch(Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StopPlayBack));

                return false;
            }
        }

        /// <summary>
        /// 查询相应通道的回放时间段
        /// </summary>
        /// <param name="guid">回放服务的GUID</param>
        /// <param name="channelNo">通道号</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        public IEnumerable<TimeBlockArg> QueryTimeBlocks(string guid, int channelNo, DateTime startTime, DateTime endTime)
        {

            // Callers get null both for an unknown GUID and for a failed query, so they cannot
            // tell the two apart.
            var playClientService = GetInstance<IPlayBackClientService>(guid);

            if (playClientService==null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(playClientService)} is null.({nameof(guid)}:{guid}", nameof(QueryTimeBlocks));

                return null;
            }
            try
            {
                // The time range is passed through unchanged; any validation of start and end is
                // left to the provider.
                return playClientService.QueryTimeBlocks(_clientService.GetClientByGUID(guid), channelNo, startTime, endTime);
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(QueryTimeBlocks));

                return null;
            }
        }

        /// <summary>
        /// 获取当前回放的时间
        /// </summary>
        /// <param name="process">回放句柄与通道</param>
        /// <returns></returns>
        public TimeSpan? GetPlayedTime(PlayBackProcess process)
        {
            // Null means either no provider or a failed query, not zero elapsed time.
            if (process == null) throw new ArgumentNullException(nameof(process));

            var playClientService = GetInstance<IPlayBackClientService>(process.GUID);

            if (playClientService == null)
                return null;

            try
            {
                return playClientService.GetPlayedTime(process);
            }
            catch(Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(GetPlayedTime));

                return null;
            }
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public DownloadProcess StartDownload(string guid, DownloadSetting setting)
        {
            // Unlike StartPlayBack, the GUID and setting are checked up front and throw on null or
            // empty.
            if (string.IsNullOrEmpty(guid)) throw new ArgumentNullException(nameof(guid));

            if (setting == null) throw new ArgumentNullException(nameof(setting));

            var playClientService = GetInstance<IPlayBackClientService>(guid);

            if (playClientService == null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(playClientService)} is null.({nameof(guid)}:{guid}", nameof(StartDownload));

                return null;
            }
            try
            {
                // The provider gets the current client for the GUID together with the caller's
                // setting.
                var process = playClientService.StartDownload(_clientService.GetClientByGUID(guid), setting);

                // As with playback, the GUID is stamped so StopDownload can route back to the same
                // provider.
                if (process != null)
                    process.GUID = guid;
                
                return process;
            }
            catch(Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StartDownload));

                // Download start failures are swallowed after logging, so a null return covers
                // both failure kinds.
                return null;
            }

        }

        /// <summary>
        /// 停止下载
        /// </summary>
        /// <returns></returns>
        public bool StopDownload(DownloadProcess process)
        {
            if (process == null) throw new ArgumentNullException(nameof(process));

            var playClientService = GetInstance<IPlayBackClientService>(process.GUID);

            if (playClientService == null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(playClientService)} is null.({nameof(process.GUID)}:{process.GUID}", nameof(StopDownload));

                return false;
            }

            try
            {
                // The process is killed only after the provider reports success; on false or an
                // exception it is left as is.
                bool result = playClientService.StopDownload(process);

                if(result)
                {
                    process.Kill();
                }

                return result;
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StopDownload));

                return false;
            }
        }

        /// <summary>
        /// 根据句柄通道获取相应的回放控制服务
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        private IPlayBackClientService GetClientServiceByProcess(PlayBackProcess process)
        {
            // Shared by the control methods so that they resolve providers the same way
            // StopPlayBack does.
            if (process == null) throw new ArgumentNullException(nameof(process));

            return GetInstance<IPlayBackClientService>(process.GUID);
        }

        /// <summary>
        /// 设置回放控制
        /// </summary>
        /// <param name="process">回放句柄与通道</param>
        /// <param name="act">功能</param>
        /// <returns></returns>
        private bool SetPlayControl(PlayBackProcess process, Func<IPlayBackClientService, bool> act)
        {
            // Common wrapper for Play, Pause and Normal: it resolves the provider, runs the given
            // call against it and turns a missing provider or any exception into false.
            if (process == null) throw new ArgumentNullException(nameof(process));

            if (act == null) throw new ArgumentNullException(nameof(act));

            var playClientService = GetClientServiceByProcess(process);

            if (playClientService == null)
                return false;

            try
            {
                return act(playClientService);
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SetPlayControl));
                return false;
            }
        }


        /// <summary>
        /// 继续播放
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        public bool Play(PlayBackProcess process)
        {
            // For example, Play(p) resolves the provider for p.GUID and returns that provider's
            // Play(p) result.
            return SetPlayControl(process, cs => cs.Play(process));
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        public bool Pause(PlayBackProcess process)
        {
            return SetPlayControl(process, cs => cs.Pause(process));
        }

        /// <summary>
        /// 设置回放速度
        /// </summary>
        /// <param name="speed">速度等级</param>
        /// <returns>如果不成功返回null,否则返回相应的速度等级</returns>
        public PlaySpeed? SetPlaySpeed(PlayBackProcess process,PlaySpeed speed)
        {
            // Returns the speed the provider reports, which may differ from the one requested, or
            // null when no provider matches.
            if (process == null) throw new ArgumentNullException(nameof(process));

            var playClientService = GetClientServiceByProcess(process);

            if (playClientService == null)
                return null;

            try
            {

                return playClientService.SetPlaySpeed(process, speed);
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SetPlaySpeed));

                // Exceptions are rethrown here, unlike the bool control methods that go through
                // SetPlayControl.
                throw;
            }
        }

        /// <summary>
        /// 正常播放
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        public bool Normal(PlayBackProcess process)
        {
            // Goes through the same wrapper as Play and Pause, so failures surface as false.
            return SetPlayControl(process, cs => cs.Normal(process));
        }
    }
}
