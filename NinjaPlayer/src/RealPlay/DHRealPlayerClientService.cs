using RENMEREXCultures.Helpers;
using EventLogger;
using NinjaPlayer.Clients;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayer.DHNetSDK;
using NinjaPlayer.Views;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace NinjaPlayer.RealPlay
{
	/// <summary>
	/// 大华实时播放组件
	/// </summary>
	[Export(typeof(IRealPlayClientService))]
	public class DHRealPlayerClientService : IRealPlayClientService
	{
		/// <summary>
		/// The callbacks every RealStart hands to the native call, kept here so they stay reachable
		/// while native playback may still call them; the last one set for snapshots likewise.
		/// </summary>
		private fRealDataCallBackEx m_RealDataCallBack = (lRealHandle, dwDataType, pBuffer, dwBufSize, param, dwUser) => { };
		private fRealPlayDisConnectCallBack m_RealPlayDisConnectCallBack = (lRealHandle, dwEventType, param, dwUser) => { };
		private fSnapRevCallBack m_SnapRevCallBack;

		/// <summary>
		/// 唯一标识
		/// </summary>
		public string GUID => Constants.DH_GUID;

		/// <summary>
		/// 开始播放
		/// </summary>
		/// <param name="client"></param>
		/// <param name="uiElem"></param>
		/// <param name="setting"></param>
		/// <returns></returns>
		public RealPlayProcess RealStart(IClient client, UIElement uiElem, RealPlaySetting setting)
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
				throw new ArgumentException(string.Format("{0} is not a {1}", client.GetType(), nameof(DHClient)));
			}

			var nativePlayerView = uiElem as NativePlayerView;
			if (nativePlayerView == null)
			{
				throw new ArgumentException(string.Format("{0} is not a {1}", uiElem.GetType(), nameof(NativePlayerView)));
			}


            try
            {
                // The data and disconnect callbacks come from the fields above, so they stay
                // reachable while native playback may still call them.
                IntPtr realHandle = DHNETClient.StartRealPlay(dhClient.LoginHandle, setting.ChannelNo, nativePlayerView.PlayHandle, EM_RealPlayType.Realplay,
                    m_RealDataCallBack, m_RealPlayDisConnectCallBack, IntPtr.Zero, setting.TimeOut);

                // GUID is copied onto the process so callers can route it back to the service that
                // exports the same GUID.
                return new RealPlayProcess() { Info = new DHRealPlayDevice() { IP = dhClient.Setting.IPAddress, LoginID = dhClient.LoginHandle, ChannelCount = dhClient.DeviceInfo.nChanNum, ChannelNum = setting.ChannelNo, View = nativePlayerView, RealPlayHandle = realHandle }, GUID = this.GUID };
            }
            catch (DHNETClientException ex)
            {
                // Both catch blocks log and rethrow, so callers still see the original exception.
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(RealStart));
                throw;
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message, nameof(RealStart));
                throw;
            }
        }
		/// <summary>
		/// Serial number sent with each snapshot request; it starts at 1000 and only advances after
		/// SnapPictureEx reports success.
		/// </summary>
		uint m_SnapSerialNum = 1000;
		/// <summary>
		/// 获取通道数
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
			// This checks the same type as the cast above, so dhClient is non-null past this
			// point.
			if (!(client is DHClient))
			{
				throw new ArgumentException(string.Format("Invalid client {0}", client.GUID));
			}
			return dhClient.DeviceInfo.nChanNum;
		}

		/// <summary>
		/// 停止播放
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool RealStop(RealPlayProcess process)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			var devModel = process.Info as DHRealPlayDevice;
			// The null check runs after the cast, so a null Info raises ArgumentNullException
			// rather than the type-mismatch error below.
			if (process.Info == null)
			{
				throw new ArgumentNullException("Info");
			}

			if (devModel == null)
			{
				throw new InvalidOperationException(string.Format("The Info is not a {0}", nameof(DHRealPlayDevice)));
			}

			try
			{
				return DHNETClient.StopRealPlay(devModel.RealPlayHandle);
			}
			catch (DHNETClientException ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(RealStop));
				throw;
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(RealStop));
				throw;
			}
			finally
			{
				// Runs whether the stop succeeds or throws, so the view redraws after the stream
				// is released.
				devModel.View?.Refresh();
			}
		}

		/// <summary>
		/// 保存实时数据
		/// </summary>
		/// <param name="process"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool SaveRealData(RealPlayProcess process, string fileName)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}
			// Empty or whitespace names are rejected with ArgumentNullException, not
			// ArgumentException.
			if (string.IsNullOrWhiteSpace(fileName)) {
				throw new ArgumentNullException(nameof(fileName));
			}

			var devModel = process.Info as DHRealPlayDevice;
			if (devModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a valid {1}", nameof(process.Info), nameof(DHRealPlayDevice)));
			}

			try
			{
				return DHNETClient.SaveRealData(devModel.RealPlayHandle, fileName);
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SaveRealData));
				throw;
			}
		}

		/// <summary>
		/// 停止保存实时数据
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool StopSaveRealData(RealPlayProcess process)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			var devModel = process.Info as DHRealPlayDevice;
			if (devModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a valid {1}", nameof(process.Info), nameof(DHRealPlayDevice)));
			}

			try
			{
				return DHNETClient.StopSaveRealData(devModel.RealPlayHandle);
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(StopSaveRealData));
				throw;
			}
		}

		/// <summary>
		/// 抓拍
		/// </summary>
		/// <param name="process"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool Capture(RealPlayProcess process, string fileName)
		{
			if (process == null)
			{
				throw new ArgumentNullException(nameof(process));
			}

			if (string.IsNullOrWhiteSpace(fileName)) {
				throw new ArgumentNullException(nameof(fileName));
			}
			
			var devModel = process.Info as DHRealPlayDevice;
			if (devModel == null)
			{
				throw new InvalidOperationException(string.Format("{0} is not a {1}.", nameof(process.Info), nameof(DHRealPlayDevice)));
			}

			try
			{
				// The snapshot callback is registered again on every Capture call, and each
				// registration captures that call's fileName; the field keeps it reachable.
				DHNETClient.SetSnapRevCallBack(m_SnapRevCallBack = new fSnapRevCallBack((lLoginID, pBuf, RevLen, EncodeType, CmdSerial, dwUser) =>
				{
					var folder = "";
					try
					{
						// The folder is derived from fileName and created on demand before any
						// bytes are written.
						folder = IOPathHelper.GetPathFromUrl(fileName);
						if (!Directory.Exists(folder))
						{
							Directory.CreateDirectory(folder);
						}

                        // Only encode type 10 is written to disk; any other type is dropped
                        // without logging.
                        if (EncodeType == 10)
                        {
							// The picture goes to the file name the caller gave, inside the folder
							// created above.
							byte[] bpic = new byte[RevLen];
							// RevLen is cast to int for Marshal.Copy and is also the size of the
							// managed buffer.
							Marshal.Copy(pBuf, bpic, 0, (int)RevLen);
							File.WriteAllBytes(fileName, bpic);
                        }
                    }
					catch (Exception ex)
                    {
						// Exceptions inside the native callback are logged and swallowed so none
						// propagate back into native code.
						EventLogger.Logger.WriteCallerLine(ex.Message, nameof(Capture));
                    }
				}), IntPtr.Zero);


				NET_SNAP_PARAMS stuSnapParams = new NET_SNAP_PARAMS();
				stuSnapParams.Channel = (UInt32)devModel.ChannelNum;/*通道*/
				stuSnapParams.Quality = 6;/*画质*/
				stuSnapParams.ImageSize = 2;/*画面大小*/
				stuSnapParams.mode = 0;
				stuSnapParams.InterSnap = 0;
				stuSnapParams.CmdSerial = m_SnapSerialNum;

				// A true result only means the request was accepted; the file is written later, in
				// the callback.
				var ret = DHNETClient.SnapPictureEx(devModel.LoginID, stuSnapParams, IntPtr.Zero);
				if (ret)
				{
					m_SnapSerialNum++;
				}

				return ret;
			}
			catch (Exception ex)
			{
				EventLogger.Logger.WriteCallerLine(ex.Message, nameof(Capture));
				// Unlike the other methods, failures here are logged and reported as false instead
				// of rethrown.
				return false;
			}
		}

		/// <summary>
		/// 创建播放视图
		/// </summary>
		/// <returns></returns>
		public UIElement CreatePlayView()
		{
			return new NativePlayerView();
		}
	}

	/// <summary>
	/// 大华实时播放Model
	/// </summary>
	public class DHRealPlayDevice
    {
		/// <summary>
		/// 登陆句柄
		/// </summary>
		public IntPtr LoginID { get; set; }

		/// <summary>
		/// IP
		/// </summary>
		public string IP { get; set; }

		/// <summary>
		/// 通道总数
		/// </summary>
		public int ChannelCount { get; set; }

		/// <summary>
		/// 播放通道
		/// </summary>
		public int ChannelNum { get; set; }

		/// <summary>
		/// 视图
		/// </summary>
		public NativePlayerView View { get; set; }

		/// <summary>
		/// 播放句柄
		/// </summary>
		public IntPtr RealPlayHandle { get; set; }
	}
}
