/*
 * Connects the application to a DH device through the DHNETClient wrapper and exposes it as an
 * exported IClient. The constructor initializes the SDK with a static disconnect callback. Login
 * then opens a TCP session and stores the returned handle and device info, and Logout closes that
 * session. LoginHandle and Setting are the shared session state: both are set after a non-zero
 * handle and cleared only after a successful logout, so Logout needs a prior successful Login.
 * Failures in Login and Logout are logged and rethrown, while constructor and callback failures
 * are only logged and reported.
 */
using NinjaPlayer.DHNetSDK;
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.Common;
using EventLogger;

namespace NinjaPlayer.Clients
{
    /// <summary>
    /// MEF exports this class under the IClient contract, so the composition container builds it
    /// through the parameterless constructor below.
    /// </summary>
    [Export(typeof(IClient))]
    public class DHClient : IClient
    {

        /// <summary>
        /// 断线通知回调函数的引用
        /// </summary>
        fDisConnectCallBack m_DisConnectHandle = new fDisConnectCallBack(DisConnectCallBack);

        
        /// <summary>
        /// Backing field for DeviceInfo, which Login passes by ref so the SDK can fill it in place;
        /// a property cannot be passed as a ref argument.
        /// </summary>
        NET_DEVICEINFO_Ex _deviceInfo;

        readonly fDownLoadPosCallBack m_DownLoadPosHandle;
        readonly fTimeDownLoadPosCallBack m_TimeDownLoadPosHandle;

        /// <summary>
        /// 记录下载文件句柄
        /// </summary>
        IntPtr m_FileHandle = IntPtr.Zero;

        bool initializeSucceed = false;

        /// <summary>
        /// DH基础构造方法
        /// 设置服务器断线回调函数
        /// </summary>
        public DHClient()
        {
            // Init receives the delegate held in m_DisConnectHandle, and keeping it in a field
            // keeps it reachable for as long as this client lives. Any exception is logged and
            // shown but not rethrown, so construction still completes and initializeSucceed stays
            // false.
            try
            {
                // 设置断线回调函数
                initializeSucceed = DHNETClient.Init(m_DisConnectHandle, IntPtr.Zero, null);
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                GenericServiceStaticInstance<IMessageBoxService>.Current?.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 等陆句柄
        /// </summary>
        public IntPtr LoginHandle { get; private set; }

        /// <summary>
        /// 设备信息扩展结构体
        /// </summary>
        public NET_DEVICEINFO_Ex DeviceInfo
        {
            get
            {
                return _deviceInfo;
            }

            private set
            {
                _deviceInfo = value;
            }
        }

        /// <summary>
        /// 断线回调函数（当价值设备断线时出发，该函数不能执行耗时或者与界面相关的操作）
        /// </summary>
        /// <param name="lLoginID">服务器句柄</param>
        /// <param name="pchDVRIP">服务器IP地址</param>
        /// <param name="nDVRPort">断线的端口</param>
        /// <param name="dwUser">用户数据</param>
        private static void DisConnectCallBack(IntPtr lLoginID, IntPtr pchDVRIP, int nDVRPort, IntPtr dwUser)
        {
            // Catches everything so that no exception leaves the callback into whatever invoked
            // it.
            try
            {
                // PtrToStringAnsi reads the address text up to its terminating zero. A zero
                // pointer yields null, which string.Format inserts as an empty string.
                GenericServiceStaticInstance<IMessageBoxService>.Current?.ShowError(string.Format(ResourceLocator.FindResourceString("ID_DISCONNECT"), Marshal.PtrToStringAnsi(pchDVRIP)));
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
            }
        }


        /// <summary>
        /// 标签
        /// </summary>
        public string Label
        {
            get
            {
                return GenericServiceStaticInstance<IResourceLocator>.Current.FindResourceString("Label_DH");
            }
        }

        /// <summary>
        /// 设备登陆
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public bool Login(LoginSetting setting)
        {
            try
            {
                // On success the SDK fills _deviceInfo through the ref argument. If this call
                // throws, LoginHandle and Setting keep their earlier values.
                LoginHandle = DHNETClient.Login(setting.IPAddress, setting.Port, setting.UserName, setting.PassWord,
                                                                   EM_LOGIN_SPAC_CAP_TYPE.TCP, IntPtr.Zero, ref _deviceInfo);
                
                // Setting is stored only when the device returns a non-zero handle and cleared
                // otherwise, so Setting is non-null only while a login is held.
                if (LoginHandle != IntPtr.Zero)
                {
                    this.Setting = setting;
                }
                else
                {
                    this.Setting = null;
                }

                return LoginHandle != IntPtr.Zero;
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                // A bare throw rethrows the same exception with its original stack trace after it
                // has been logged.
                throw;
            }
        }

        /// <summary>
        /// 注销登陆
        /// </summary>
        /// <returns></returns>
        public bool Logout()
        {
            try
            {
                // The exception raised here is caught below, logged and rethrown in the same way
                // as an SDK failure.
                if (LoginHandle == IntPtr.Zero)
                {
                    throw new InvalidOperationException(string.Format("{0} can't be null!", LoginHandle));
                }

                var success = DHNETClient.Logout(LoginHandle);

                // After a failed logout the handle and Setting stay set, so the caller can retry
                // on the same session.
                if (success)
                {
                    LoginHandle = IntPtr.Zero;
                    this.Setting = null;
                }

                return success;
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message);
                throw;
            }
        }

        public string GUID
        {
            get
            {
                return Constants.DH_GUID;
            }
        }

        public LoginSetting Setting { get; private set; }
    }
}
