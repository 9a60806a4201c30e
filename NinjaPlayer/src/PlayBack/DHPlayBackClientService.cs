/*
 * Plays back and downloads recordings from DH devices through the DHNETClient wrapper, and is
 * exported through MEF as an IPlayBackClientService. A caller first gets a view from
 * CreatePlayView and passes it to StartPlayBack with a DHClient. The returned PlayBackProcess
 * carries a DHPlayBackDevice holding that view and the native playback handle, which Play, Pause,
 * Normal, SetPlaySpeed, GetPlayedTime and StopPlayBack read back. StartDownload likewise stores
 * the native file handle that StopDownload needs, and QueryTimeBlocks turns the record files in a
 * range into second offsets. Most native failures are logged and turned into false, null or
 * partial results, while StartPlayBack rethrows.
 */
using NinjaPlayer.Clients;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.PlayBack;
using NinjaPlayer.DHNetSDK;
using NinjaPlayer.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Windows;

namespace NinjaPlayer.PlayBack
{
	/// <summary>
	/// 大华回放客户端组件
	/// </summary>
	[Export(typeof(IPlayBackClientService))]
	public class DHPlayBackClientService : IPlayBackClientService
	{
		/// <summary>
		/// 唯一标识
		/// </summary>
		public string GUID => Constants.DH_GUID;

		/// <summary>
		/// The playback position callback, kept in a field so it stays reachable while native
		/// playback may call it.
		/// </summary>
		private readonly fDownLoadPosCallBack m_DownLoadPosCallBack = (lPlayHandle, dwTotalSize, dwDownLoadSize, dwUser) => { };

		/// <summary>
		/// 获取视频通道数
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
		public int GetChannelCount(IClient client)
		{
			if (client == null)
			{
				throw new ArgumentNullException(nameof(client));
			}

			var dhClient = client as DHClient;
			// A client of another type is rejected with ArgumentException, whereas the playback
			// and download methods throw InvalidOperationException for the same case.
			if (!(client is DHClient))
			{
				throw new ArgumentException(string.Format("Invalid client {0}", client.GUID));
			}
			return dhClient.DeviceInfo.nChanNum;
		}

		/// <summary>
		/// 创建播放视图
		/// </summary>
		/// <returns></returns>
		public UIElement CreatePlayView()
		{
			// A new view is made on each call; StartPlayBack accepts only this type, because it
			// passes the view's PlayHandle as the input's hWnd.
			return new NativePlayerView();
		}

		/// <summary>
		/// 开始回放
		/// </summary>
		/// <param name="client"></param>
		/// <param name="uiElem"></param>
		/// <param name="setting"></param>
		/// <returns></returns>
		public PlayBackProcess StartPlayBack(IClient client, UIElement uiElem, PlayBackSetting setting)
		{
			if (client == null)
			{
				throw new ArgumentNullException(nameof(client));
			}
			if (uiElem == null)
			{
				throw new ArgumentNullException(nameof(uiElem));
			}
			if (setting == null)
			{
				throw new ArgumentNullException(nameof(setting));
			}
		
			var dhClient = client as DHClient;
			if (dhClient == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a {1}.", nameof(client), nameof(DHClient)));
			}

			var nativePlayerView = uiElem as NativePlayerView;
			if (nativePlayerView == null) {
				throw new InvalidOperationException(string.Format("{0} is not a {1}", nameof(uiElem), nameof(NativePlayerView)));
			}

			var pDHInPlayBackByTimeInfo = new NET_IN_PLAY_BACK_BY_TIME_INFO();
			var pDHOutPlayBackByTimeInfo = new NET_OUT_PLAY_BACK_BY_TIME_INFO();
			// The window is always one full day from StartDate: a start at 08:00 stops at 08:00
			// the following day.
			pDHInPlayBackByTimeInfo.stStartTime = NET_TIME.FromDateTime(setting.StartDate);
			pDHInPlayBackByTimeInfo.stStopTime = NET_TIME.FromDateTime(setting.StartDate.AddDays(1));

			pDHInPlayBackByTimeInfo.hWnd = nativePlayerView.PlayHandle;
			// The position callback is an empty lambda held by this service, not only by the input
			// struct.
			pDHInPlayBackByTimeInfo.cbDownLoadPos = m_DownLoadPosCallBack;

			pDHInPlayBackByTimeInfo.dwPosUser = IntPtr.Zero;
			// No data callback or user pointers are passed; only the position callback is set.
			pDHInPlayBackByTimeInfo.fDownLoadDataCallBack = null;
			pDHInPlayBackByTimeInfo.dwDataUser = IntPtr.Zero;
			pDHInPlayBackByTimeInfo.nPlayDirection = 0;
			pDHInPlayBackByTimeInfo.nWaittime = 5000;

			EM_RECORD_TYPE emRecordType = EM_RECORD_TYPE.ALL;
			// The record type falls back to ALL when RecordType is null or its Info is not an
			// EM_RECORD_TYPE.
			var recordTypeInfo = setting.RecordType?.Info;
            if (recordTypeInfo is EM_RECORD_TYPE emrt)
            {
				emRecordType = emrt;
			}

			int nStreamType = 1;
			// The stream type falls back to 1 when StreamType is null or its Info is not an int.
			var streamTypeInfo = setting.StreamType?.Info;
			if (streamTypeInfo is int nst)
            {
				nStreamType = nst;
            }

			try
			{
				// The device modes are set for this login before playback starts. SetDeviceMode
				// catches its own errors and only shows a message box, so playback goes ahead even
				// when setting the modes fails.
				SetDeviceMode(nStreamType, emRecordType, dhClient.LoginHandle);

				var lPlayBackHandle = DHNETClient.PlayBackByTime(dhClient.LoginHandle, setting.ChannelNo,
						pDHInPlayBackByTimeInfo, ref pDHOutPlayBackByTimeInfo);
				// The other playback methods depend on Info being this DHPlayBackDevice; any other
				// Info makes them throw.
				return new PlayBackProcess()
				{
					Info = new DHPlayBackDevice() { PlayerView = nativePlayerView, PlayBackHandle = lPlayBackHandle }
				};
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StartPlayBack));
				// The failure is logged and then rethrown unchanged, so the caller still sees the
				// original exception.
				throw;
			}
		}

		//设置设备工作模式

		public void SetDeviceMode(int nStreamType, EM_RECORD_TYPE emRecordType , IntPtr loginHandle)
		{
            // Both pointers start at Zero so the finally block can free them on every path,
            // including when the first allocation or call throws.
            IntPtr unStreamType = IntPtr.Zero;
			IntPtr unRecordType = IntPtr.Zero;
			try
			{
				// The native call takes a pointer, so each int value is copied into its own
				// int-sized unmanaged buffer first.
				unStreamType = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
				Marshal.StructureToPtr(nStreamType, unStreamType, true); //码流类型
				DHNETClient.SetDeviceMode(loginHandle, EM_USEDEV_MODE.RECORD_STREAM_TYPE, unStreamType);


				unRecordType = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
				Marshal.StructureToPtr((int)emRecordType, unRecordType, true); //录像类型
				DHNETClient.SetDeviceMode(loginHandle, EM_USEDEV_MODE.RECORD_TYPE, unRecordType);

				return;
			}
			catch(DHNETClientException ex)
            {
				// Errors go only to a message box, not to the log or to the caller, so this method
				// returns normally either way.
				MessageBox.Show(ex.Message);
			}
            catch (Exception ex)
            {
				MessageBox.Show(ex.Message);
            }
			finally
			{
				Marshal.FreeHGlobal(unStreamType);
				Marshal.FreeHGlobal(unRecordType);
			}
		}

		/// <summary>
		/// 停止回放
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool StopPlayBack(PlayBackProcess process)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			var playDHModel = process.Info as DHPlayBackDevice;
			if (playDHModel == null)
			{
				// The suffix names the process by its GUID.
				throw new InvalidOperationException(string.Format("{0} is not a {1}.", nameof(process.Info), nameof(DHPlayBackDevice)) + $"({nameof(process.GUID)}):{process.GUID}");
			}

			// A view whose PlayHandle is zero is rejected before any native call.
			if (playDHModel.PlayerView?.PlayHandle == IntPtr.Zero)
			{
				throw new InvalidOperationException(string.Format("{0} can't be Zero.", nameof(playDHModel.PlayerView.PlayHandle)));
			}

			try
			{
				return DHNETClient.PlayBackControl(playDHModel.PlayBackHandle, PlayBackType.Stop);
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StopPlayBack));
				return false;
			}
			finally
			{
				// The view is refreshed whether the stop succeeded, returned false or threw.
				playDHModel.PlayerView.Refresh();
			}
		}

		/// <summary>
		/// 查询时间段
		/// </summary>
		/// <param name="client"></param>
		/// <param name="channelNo"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public IEnumerable<TimeBlockArg> QueryTimeBlocks(IClient client, int channelNo, DateTime startTime, DateTime endTime)
		{
			if (client == null) { throw new ArgumentNullException(nameof(client)); }

			var dhClient = client as DHClient;
			if (dhClient == null) { throw new InvalidOperationException(string.Format("{0} is not a {1}.", nameof(client), nameof(DHClient))); }

			var result = new List<TimeBlockArg>();
			try
			{
				// At most 2000 record files are read; the loop below also caps itself at the array
				// length, so extra entries reported in nFileCount are ignored.
				var fileInfos = new NET_RECORDFILE_INFO[2000];
				int nFileCount = 0;
				//查询回放录像
				DHNETClient.QueryRecordFile(dhClient.LoginHandle, channelNo, EM_QUERY_RECORD_TYPE.ALL, startTime, endTime, null, ref fileInfos, ref nFileCount);

				//对于重叠的时间段，调整开始时间，舍弃重叠段。
				for (int i = 0; i < Math.Min(nFileCount, fileInfos.Length); ++i)
				{
					// Each file is clipped to the requested range: its start is raised to
					// startTime and its end lowered to endTime.
					var _startTime = fileInfos[i].starttime.ToDateTime() < startTime ? NET_TIME.FromDateTime(startTime) : fileInfos[i].starttime;
					var _endTime = fileInfos[i].endtime.ToDateTime() > endTime ? NET_TIME.FromDateTime(endTime) : fileInfos[i].endtime;

					// Blocks are seconds since the midnight before their start; 01:02:03 gives 3723,
					// and an end at the next midnight gives 86400.
					var startSeconds = (int)_startTime.dwHour * 60 * 60 + (int)_startTime.dwMinute * 60 + (int)_startTime.dwSecond;
					// The end is measured from the midnight of the clipped start's day, so a block
					// that crosses midnight ends past 86400; for example, 23:00 to 01:00 gives
					// 82800 to 90000.
					var endSeconds = (int)(_endTime.ToDateTime() - _startTime.ToDateTime().Date).TotalSeconds;

					// Blocks left empty or inverted by the clipping are dropped.
					if (endSeconds > startSeconds)
					{
						result.Add(new TimeBlockArg(startSeconds, endSeconds));
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				// On failure, the blocks gathered so far are returned, which is an empty list if
				// the query itself threw.
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(QueryTimeBlocks));
				return result;
			}
		}

		/// <summary>
		/// 获取已播放时长
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public TimeSpan? GetPlayedTime(PlayBackProcess process)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			var playDHModel = process.Info as DHPlayBackDevice;
			if (playDHModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a valid {1}.", nameof(process.Info), nameof(DHPlayBackDevice)));
			}

			NET_TIME lpOsdTime = new NET_TIME();
			NET_TIME lpDrawTime = new NET_TIME();
			NET_TIME lpTotalTime = new NET_TIME();
			try
			{
				DHNETClient.GetPlayBackOsdTime(playDHModel.PlayBackHandle, ref lpOsdTime, ref lpDrawTime, ref lpTotalTime);
				// Only the hour, minute and second of the OSD time are counted and the date is
				// ignored; for example, 00:10:30 gives 630 seconds.
				var seconds = lpOsdTime.dwHour * 3600 + lpOsdTime.dwMinute * 60 + lpOsdTime.dwSecond;
				return TimeSpan.FromSeconds(seconds);
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(GetPlayedTime));
				// Null, rather than zero, signals that the time could not be read.
				return null;
			}
		}

		/// <summary>
		/// 开始下载
		/// </summary>
		/// <param name="client"></param>
		/// <param name="setting"></param>
		/// <returns></returns>
		public DownloadProcess StartDownload(IClient client, DownloadSetting setting)
		{
			if (client == null)
			{
				throw new ArgumentNullException(nameof(client));
			}

			var dhClient = client as DHClient;
			if (dhClient == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a {1}.", nameof(client), nameof(DHClient)));
			}

			// The setting is checked only after the client type, so a non-DH client with a null
			// setting reports the client error.
			if (setting == null)
			{
				throw new ArgumentNullException(nameof(setting));
			}

			try
			{
				// The process is created first so the DHDownloadDevice can be built around it.
				// That device's CbTimeDownLoadPos is passed to the native call, and Info is
				// assigned only after the call returns.
				var process = new DownloadProcess();
				var info = new DHDownloadDevice(process);
				// Every record type on the setting's channel between StartTime and EndTime is
				// downloaded to setting.Path.
				info._fileHandle = DHNETClient.DownloadByTime(dhClient.LoginHandle, setting.Channel, EM_QUERY_RECORD_TYPE.ALL, setting.StartTime, setting.EndTime, setting.Path, info.CbTimeDownLoadPos);
				process.Info = info;

				return process;
			}
			catch (Exception ex)
			{
				// Any failure, including one thrown by the native call, is logged and yields null.
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StartDownload));
				return null;
			}
		}

		/// <summary>
		/// 停止下载
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool StopDownload(DownloadProcess process)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			var dhModel = process.Info as DHDownloadDevice;
			if (dhModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a valid {1}.", nameof(process.Info), nameof(DHDownloadDevice)));
			}

			// A zero file handle is rejected before the native stop.
			if (dhModel._fileHandle == IntPtr.Zero)
			{
				throw new InvalidOperationException(string.Format("{0} can't be Zero.", nameof(dhModel._fileHandle)));
			}

			try
			{
				return DHNETClient.StopDownload(dhModel._fileHandle);
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StopDownload));
				return false;
			}
		}

		/// <summary>
		/// Shared by Play, Pause and Normal: it checks the process, sends a single command on the
		/// stored handle, and returns false if that command throws.
		/// </summary>
		private bool SetPlayControl(PlayBackProcess process, PlayBackType tp)
		{
			if (process == null) { throw new ArgumentNullException(nameof(process)); }

			var playDHModel = process.Info as DHPlayBackDevice;
			if (playDHModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a valid {1}.", nameof(process.Info), nameof(DHPlayBackDevice)));
			}

			try
			{
				return DHNETClient.PlayBackControl(playDHModel.PlayBackHandle, tp);
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SetPlayControl));
				return false;
			}
		}

		/// <summary>
		/// 播放
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool Play(PlayBackProcess process)
		{
			return SetPlayControl(process, PlayBackType.Play);
		}
		/// <summary>
		/// 暂停
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool Pause(PlayBackProcess process)
		{
			return SetPlayControl(process, PlayBackType.Pause);
		}

		public bool Normal(PlayBackProcess process)
		{
			return SetPlayControl(process, PlayBackType.Normal);
		}

		public PlaySpeed? SetPlaySpeed(PlayBackProcess process, PlaySpeed speed)
		{
			if (process == null) { throw new ArgumentNullException(nameof(process)); }

			var playDHModel = process.Info as DHPlayBackDevice;
			if (playDHModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a valid {1}.", nameof(process.Info), nameof(DHPlayBackDevice)));
			}

			// Playback is first reset to Normal, so speed steps are counted from Normal and not
			// from whatever speed was set before. If the reset fails, the method returns null.
			if (!Normal(process))
			{
				return null;
			}

			// Each successful Fast command moves curSpeed one enum step up; for example, a target
			// two steps above Normal sends two Fast commands.
			var curSpeed = PlaySpeed.Normal;
			if (curSpeed < speed)
			{
				while (curSpeed < speed)
				{
					try
					{
						var result = DHNETClient.PlayBackControl(playDHModel.PlayBackHandle, PlayBackType.Fast);
						if (!result)
						{
							break;
						}
						curSpeed++;
					}
					catch (Exception ex)
					{
						EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SetPlaySpeed));
						// After a refusal or an exception the loop stops, and the speed reached so
						// far is returned, not the speed requested.
						break;
					}
				}

			}
			else if (curSpeed > speed)
			{
				// This branch mirrors the one above: each successful Slow command moves curSpeed
				// one step down until the target is reached.
				while (curSpeed > speed)
				{
					try
					{
						var result = DHNETClient.PlayBackControl(playDHModel.PlayBackHandle, PlayBackType.Slow);
						if (!result)
						{
							break;
						}
						curSpeed--;
					}
					catch (Exception ex)
					{
						EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SetPlaySpeed));
						break;
					}
				}
			}

			// Returns Normal without sending any further command when the requested speed is
			// Normal.
			return curSpeed;
		}
	}
}
