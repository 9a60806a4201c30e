/*
 * Declares the integer codes used with the DH SDK: capability kinds, face attributes, file tags,
 * intelligent event kinds, alarm kinds, audio callback flags, scene classes, colors, seat roles
 * and attachment kinds. A member without an explicit value takes the previous member's value plus
 * one, and the first member defaults to 0. Most of these enums are therefore positional, and
 * inserting or reordering a member renumbers every later one. EM_EVENT_IVS_TYPE and EM_ALARM_TYPE
 * mix explicit hex and decimal values with implicit runs and leave gaps between ranges. Every enum
 * uses int as its underlying type, so any int, named or not, can be cast to them.
 */
namespace NinjaPlayer.DHNetSDK
{
    /// <summary>
    /// Purely positional: FTP is 0 and each later member adds one, giving 63 members numbered 0 to
    /// 62. IPV6, the 41st member, is 40. Anything that stores these numbers depends on the
    /// declaration order staying unchanged.
    /// </summary>
    public enum EM_DEV_ENABLE_TYPE
    {
        FTP = 0,
        SMTP,
        NTP,
        AUTO_MAINTAIN,
        VIDEO_COVER,
        AUTO_REGISTER,
        DHCP,
        UPNP,
        COMM_SNIFFER,
        NET_SNIFFER,
        BURN,
        VIDEO_MATRIX,
        AUDIO_DETECT,
        STORAGE_STATION,
        IPSSEARCH,
        SNAP,
        DEFAULTNIC,
        SHOWQUALITY,
        CONFIG_IMEXPORT,
        LOG,
        SCHEDULE,
        NETWORK_TYPE,
        MARK_IMPORTANTRECORD,
        ACFCONTROL,
        MULTIASSIOPTION,
        DAVINCIMODULE,
        GPS,
        MULTIETHERNET,
        LOGIN_ATTRIBUTE,
        RECORD_GENERAL,
        JSON_CONFIG,
        HIDE_FUNCTION,
        DISK_DAMAGE,
        PLAYBACK_SPEED_CTRL,
        HOLIDAYSCHEDULE,
        /// <summary>
        /// Counted from FTP = 0 this member is 35. Adding a member anywhere above it would shift it
        /// to 36, along with everything after it.
        /// </summary>
        FETCH_MONEY_TIMEOUT, /// ATM取钞超时告警
        BACKUP_VIDEO_FORMAT,
        QUERY_DISK_TYPE,
        CONFIG_DISPLAY_OUTPUT,
        SUBBITRATE_RECORD_CTRL,
        IPV6,
        SNMP,
        QUERY_URL,
        ISCSI,
        RAID,
        HARDDISK_INFO,
        PICINPIC,
        PLAYBACK_SPEED_CTRL_SUPPORT, /// 根据一代一路能力级下发，判断倒放是否支持
        LF_XDEV,
        DSP_ENCODE_CAP,
        MULTICAST,
        NET_LIMIT,
        COM422,
        PROTOCAL_FRAMEWORK, /// 协转框架通用模块能力查询
        WRITE_DISK_OSD, /// 写磁盘OSD叠加
        DYNAMIC_MULTI_CONNECT,// 动态连接最大用户数
        CLOUDSERVICE,
        RECORD_INFO,	// 录像信息
        DYNAMIC_REG,	//动态注册
        MULTI_PLAYBACK,	/// 多画面回放能力标识(支持4D1回放才支持)
        ENCODE_CHN,		/// HDCVR项目， 获取当前设备模块能力，进而得编码通道
        SEARCH_RECORD,	/// 判断设备是否支持快速录像查询
        /// <summary>
        /// Last member, value 62; the trailing comma is allowed and adds no member.
        /// </summary>
        UPDATE_MD5,		/// 在线升级MD5校验
    }


    /// <summary>
    /// UNKNOWN is 0, so a zero-initialized field of this type reads as UNKNOWN; MAN is 1 and WOMAN
    /// is 2.
    /// </summary>
    public enum EM_DEV_EVENT_FACEDETECT_SEX_TYPE
    {
        UNKNOWN = 0,                                /// 未知
        MAN,                                        /// 男性
        WOMAN                                       /// 女性
    }


    /// <summary>
    /// Sequential from UNKNOWN = 0 to NOGLASSES = 10 with no Flags attribute. Values cannot be
    /// OR-combined: WEAR_GLASSES | SMILE is 1 | 2 = 3, which is ANGER.
    /// </summary>
    public enum EM_DEV_EVENT_FACEDETECT_FEATURE_TYPE
    {
        UNKNOWN = 0,                /// 未知
        WEAR_GLASSES,               /// 戴眼镜
        SMILE,                      /// 微笑
        ANGER,                      /// 愤怒
        SADNESS,                    /// 悲伤
        DISGUST,                    /// 厌恶
        FEAR,                       /// 恐惧
        SURPRISE,                   /// 惊讶
        NEUTRAL,                    /// 中性
        LAUGH,                      /// 大笑
        NOGLASSES                   ///未戴眼睛
    }


    /// <summary>
    /// Only 1 and 2 are named, with no zero member, so default(EM_EVENT_FILETAG) is an unnamed 0.
    /// Because there is no Flags attribute, the combined value 3 prints as "3" rather than as both
    /// names.
    /// </summary>
    public enum EM_EVENT_FILETAG
    {
        NET_ATMBEFOREPASTE = 0x01,             /// ATM原始办理过程
        NET_ATMAFTERPASTE  = 0x02,             /// ATM防伪办理过程
    }


    /// <summary>
    /// 智能事件类型
    /// </summary>
    public enum EM_EVENT_IVS_TYPE
    {
        /// <summary>
        /// This enum has no zero member, so default(EM_EVENT_IVS_TYPE) is 0 with no name. The named
        /// codes start at ALL = 1.
        /// </summary>
        ALL = 0x01,                           /// 所有事件
        CROSSLINEDETECTION = 0x02,            /// 警戒线事件(球机行为分析)
        /// <summary>
        /// The explicit 3 restates what implicit numbering would give after 0x02. The implicit run
        /// then continues from it: PASTEDETECTION is 4, LEFTDETECTION is 5, and so on up to
        /// FACEDETECT at 26.
        /// </summary>
        CROSSREGIONDETECTION = 0x03,          /// 警戒区事件(球机行为分析)
        PASTEDETECTION,                       /// 黏贴事件
        LEFTDETECTION,                        /// 物品遗留事件(球机行为分析)
        STAYDETECTION,                        /// 停留事件
        WANDERDETECTION,                      /// 徘徊事件
        PRESERVATION,                         /// 物品保全事件(球机行为分析)
        MOVEDETECTION,                        /// 移动侦测事件
        TAILDETECTION,                        /// 尾随事件
        RIOTERDETECTION,                      /// 聚众事件
        FIREDETECTION,                        /// 火警事件
        SMOKEDETECTION,                       /// 烟雾事件
        FIGHTDETECTION,                       /// 斗殴检测
        FLOWSTAT,                             /// 流量统计事件(双目摄像机)
        NUMBERSTAT,                           /// 数量统计事件
        CAMERACOVERDDETECTION,                /// 区域遮挡检测
        CAMERAMOVEDDETECTION,                 /// 区域移动侦测
        VIDEOABNORMALDETECTION,               /// 视频异常检测
        VIDEOBADDETECTION,                    /// 视频坏图检测
        TRAFFICCONTROL,                       /// 交通管制事件(已废弃)
        TRAFFICACCIDENT,                      /// 交通事故事件(已废弃)
        TRAFFICJUNCTION,                      /// 交通路口事件(已废弃)
        TRAFFICGATE,                          /// 交通卡口事件
        TRAFFICSNAPSHOT,                      /// 交通抓拍事件(已删除)
        FACEDETECT,                           /// 人脸检测事件
        /// <summary>
        /// The explicit 27 equals the value implicit numbering gives after FACEDETECT (26), so
        /// codes 1 to 27 form one unbroken run.
        /// </summary>
        TRAFFICJAM = 27,                      /// 交通拥堵事件(已废弃)
        /// <summary>
        /// Starts a second implicit run at 256, reaching TRAFFIC_DRIVINGONSHOULDER at 268. The
        /// value 269 has no name.
        /// </summary>
        TRAFFIC_RUNREDLIGHT = 256,            /// 交通闯红灯事件
        TRAFFIC_OVERLINE,                     /// 交通压线事件
        TRAFFIC_RETROGRADE,                   /// 交通逆行事件
        TRAFFIC_TURNLEFT,                     /// 交通左转弯事件
        TRAFFIC_TURNRIGHT,                    /// 交通右转弯事件
        TRAFFIC_UTURN,                        /// 交通掉头事件
        TRAFFIC_OVERSPEED,                    /// 交通超速事件
        TRAFFIC_UNDERSPEED,                   /// 交通欠速事件
        TRAFFIC_PARKING,                      /// 交通停车事件
        TRAFFIC_WRONGROUTE,                   /// 交通不按车道行驶事件
        TRAFFIC_CROSSLANE,                    /// 交通违法变向事件
        TRAFFIC_OVERYELLOWLINE,               /// 交通违章占线行驶事件
        TRAFFIC_DRIVINGONSHOULDER,            /// 交通违章占道行驶事件
        /// <summary>
        /// Restarts at 270 after the unnamed 269, so TRAFFIC_PEDESTRAINPRIORITY is 271.
        /// </summary>
        TRAFFIC_YELLOWPLATEINLANE = 270,      /// 交通大车占小车道事件
        TRAFFIC_PEDESTRAINPRIORITY,           /// 交通不礼让行人事件
        /// <summary>
        /// Declared out of numeric order with its own explicit value. The next member does not
        /// count from 287; it sets 272 itself.
        /// </summary>
        CROSSFENCEDETECTION = 287,            /// 周界入侵事件
        /// <summary>
        /// Starts a run at 272: TRAFFIC_NOPASSING is 273, and the run ends at
        /// TRAFFIC_VEHICLEINROUTE with 283. The explicit 284 that follows continues it without a
        /// gap.
        /// </summary>
        ELECTROSPARKDETECTION = 272,          /// 触电检测事件
        TRAFFIC_NOPASSING,                    /// 交通违章禁止标志
        ABNORMALRUNDETECTION,                 /// 交通违章异常运行检测
        RETROGRADEDETECTION,                  /// 逆行事件(相对电警)
        INREGIONDETECTION,                    /// 区域内事件(相对电警)
        TAKENAWAYDETECTION,                   /// 物品拿取事件(相对电警)
        PARKINGDETECTION,                     /// 停车检测事件
        FACERECOGNITION,                      /// 人脸识别检测事件
        TRAFFIC_MANUALSNAP,                   /// 交通手动抓拍事件
        TRAFFIC_FLOWSTATE,                    /// 交通流量统计事件
        TRAFFIC_STAY,                         /// 交通驻车事件
        TRAFFIC_VEHICLEINROUTE,               /// 交通机动车占非机动车道事件
        /// <summary>
        /// From 284 to 316 every value is named once CROSSFENCEDETECTION (287), declared earlier,
        /// is counted in.
        /// </summary>
        ALARM_MOTIONDETECT = 284,             /// 本地移动侦测事件
        ALARM_LOCALALARM = 285,               /// 本地报警事件
        PRISONERRISEDETECTION = 286,          /// 看守所犯人起身事件
        TRAFFIC_TOLLGATE = 288,               /// 交通收费站事件
        DENSITYDETECTION = 289,               /// 停车场车位密度检测事件
        VIDEODIAGNOSIS = 290,                 /// 视频诊断事件
        QUEUEDETECTION = 291,                 /// 排队人数检测事件
        TRAFFIC_VEHICLEINBUSROUTE = 292,      /// 公交车道占道事件
        TRAFFIC_BACKING = 293,                /// 交通违章倒车事件
        AUDIO_ABNORMALDETECTION = 294,        /// 声音异常检测事件
        TRAFFIC_RUNYELLOWLIGHT = 295,         /// 交通黄灯闯红灯事件
        CLIMBDETECTION = 296,                 /// 攀高事件
        LEAVEDETECTION = 297,                 /// 离岗事件
        TRAFFIC_PARKINGONYELLOWBOX = 298,     /// 交通事件黄色网格线停车事件
        TRAFFIC_PARKINGSPACEPARKING = 299,    /// 交通车位有车事件
        TRAFFIC_PARKINGSPACENOPARKING = 300,  /// 交通车位无车事件
        TRAFFIC_PEDESTRAIN = 301,             /// 交通行人事件
        TRAFFIC_THROW = 302,                  /// 交通抛洒物事件
        TRAFFIC_IDLE = 303,                   /// 交通巡视事件
        ALARM_VEHICLEACC = 304,               /// 车辆ACC输入报警
        /// <summary>
        /// Several names here, such as ALARM_VEHICLE_TURNOVER at 305, also appear in EM_ALARM_TYPE
        /// with other values (0x2167 there). Values must only be compared within one enum, because
        /// the same name maps to different numbers.
        /// </summary>
        ALARM_VEHICLE_TURNOVER = 305,         /// 车辆侧翻报警
        ALARM_VEHICLE_COLLISION = 306,        /// 车辆碰撞报警
        ALARM_VEHICLE_LARGE_ANGLE = 307,      /// 超大角度变化报警
        TRAFFIC_PARKINGSPACEOVERLINE = 308,   /// 车位压线事件
        MULTISCENESWITCH = 309,               /// 场景变换事件
        TRAFFIC_RESTRICTED_PLATE = 310,       /// 交通限牌事件
        TRAFFIC_OVERSTOPLINE = 311,           /// 机动车未停在停止线内事件
        TRAFFIC_WITHOUT_SAFEBELT = 312,       /// 交通驾驶员未系安全带事件
        TRAFFIC_DRIVER_SMOKING = 313,         /// 交通驾驶员抽烟事件
        TRAFFIC_DRIVER_CALLING = 314,         /// 交通驾驶员打手机事件
        TRAFFIC_PEDESTRAINRUNREDLIGHT = 315,  /// 交通行人闯红灯事件
        TRAFFIC_PASSNOTINORDER = 316,         /// 交通不按序通行事件
        /// <summary>
        /// The values 317 to 320 have no name here; 321 is set explicitly.
        /// </summary>
        OBJECT_DETECTION = 321,               /// 物体检测事件
        /// <summary>
        /// Jumps over 322 to 335. From 336 up to SHOOTINGSCORERECOGNITION at 362 every value is
        /// named.
        /// </summary>
        ALARM_ANALOGALARM = 336,              /// 模拟量告警
        CROSSLINEDETECTION_EX = 337,          /// 警戒线事件(增加方向判断)
        ALARM_COMMON = 338,                   /// 一般告警-不带图片
        ALARM_VIDEOBLIND = 339,               /// 视频遮挡报警事件
        ALARM_VIDEOLOSS = 340,                /// 视频丢失报警事件
        GETOUTBEDDETECTION = 341,             /// 起床事件
        PATROLDETECTION = 342,                /// 巡更事件
        ONDUTYDETECTION = 343,                /// 在岗事件
        NOANSWERCALL = 344,                   /// 无应答呼叫事件
        STORAGENOTEXIST = 345,                // 无存储设备事件
        STORAGELOWSPACE = 346,                // 存储空间不足事件
        STORAGEFAILURE = 347,                 // 存储故障事件
        PROFILEALARMTRANSMIT = 348,           // 侧影仪透传报警事件
        VIDEOSTATIC = 349,                    // 视频静负检测事件
        VIDEOTIMING = 350,                    // 视频定位检测事件
        HEATMAP = 351,                        // 热度图事件
        CITIZENIDCARD = 352,                  // 居民身份证事件
        PICINFO = 353,                        // 图片信息
        NETPLAYCHECK = 354,                   // 网络质量
        TRAFFIC_JAM_FORBID_INTO = 355,        // 交通拥堵禁止驶入事件
        SNAPBYTIME = 356,                     // 定时抓图事件
        PTZ_PRESET = 357,                     // PTZ预置点事件 
        RFID_INFO = 358,                      // RFID信息事件
        STANDUPDETECTION = 359,               // 起身事件
        QSYTRAFFICCARWEIGHT = 360,            // 汽驿通轮轴重量识别交通事件
        TRAFFIC_COMPAREPLATE = 361,           // 交通违章车牌对比事件(公安违章车牌)
        SHOOTINGSCORERECOGNITION = 362,       // 射击成绩识别
        /// <summary>
        /// The values 363 to 367 have no name.
        /// </summary>
        TRAFFIC_ANALYSE_PRESNAP = 368,        // 视频分析事件抓拍事件前的视频状态
        /// <summary>
        /// 0x1FF is 511, one below VIDEOANALYSE at 0x200 (512).
        /// </summary>
        TRAFFIC_ALL = 0x1FF,
        VIDEOANALYSE = 0x200,                 /// 视频智能分析事件
        /// <summary>
        /// 0x201 is 513, between VIDEOANALYSE (512) and VEHICLEANALYSE (514). FLOWRATE at 0x203
        /// (515) is the largest value in this enum.
        /// </summary>
        LINKSD = 0x201,
        VEHICLEANALYSE = 0x202,               /// 车辆智能分析
        FLOWRATE = 0x203,                     /// 流量统计事件
    }


    public enum EM_ALARM_TYPE
    {
        /// <summary>
        /// This enum has no zero member, so default(EM_ALARM_TYPE) is an unnamed 0. COMM_ALARM
        /// opens at 0x1100, the next four members count implicitly to 0x1104, and
        /// ALARM_DECODER_ALARM restates 0x1105, the next implicit value.
        /// </summary>
        COMM_ALARM = 0x1100,            /// /< 通讯异常
        SHELTER_ALARM,                  /// /< 屏蔽
        DISK_FULL_ALARM,                /// /< 硬盘已满
        DISK_ERROR_ALARM,               /// /< 硬盘出错
        SOUND_DETECT_ALARM,             /// /< 音频输入异常
        ALARM_DECODER_ALARM = 0x1105,   /// /< 解码器报警
        /// <summary>
        /// Jumps to 0x2101; nothing between 0x1106 and 0x2100 is named. Every member from here on
        /// carries an explicit value.
        /// </summary>
        ALARM_ALARM_EX = 0x2101,        /// /< 外部报警扩展
        MOTION_ALARM_EX = 0x2102,       /// /< 动态侦测扩展
        VIDEOLOST_ALARM_EX = 0x2103,    /// /< 视频丢失扩展
        SHELTER_ALARM_EX = 0x2104,      /// /< 视频遮挡扩展
        SOUND_DETECT_ALARM_EX = 0x2105, /// /< 音频输入异常扩展
        DISKFULL_ALARM_EX = 0x2106,     /// /< 硬盘满扩展
        DISKERROR_ALARM_EX = 0x2107,    /// /< 坏硬盘扩展
        /// <summary>
        /// 0x2108 and 0x2109 fall between DISKERROR_ALARM_EX and this member without names. Casting
        /// 0x2108 to this enum is legal, but Enum.IsDefined returns false and ToString gives
        /// "8456".
        /// </summary>
        ENCODER_ALARM_EX = 0x210A,      /// /< 编码器报警扩展
        URGENCY_ALARM_EX = 0x210B,      /// /< 紧急报警扩展
        WIRELESS_ALARM_EX = 0x210C,     /// /< 无线报警扩展
        NEW_SOUND_DETECT_ALARM_EX = 0x210D, /// /< 声音输入异常扩展
        ALARM_DECODER_ALARM_EX = 0x210E,    /// /< 解码器报警扩展
        DECODER_DECODE_ABILITY = 0x210F,    /// /< 解码能力不足扩展
        FDDI_DECODER_ABILITY = 0x2110,      /// /< FDDI扩展接口不可用
        PANORAMA_SWITCH_ALARM_EX = 0x2111,  /// /< 全景切换报警扩展
        LOSTFOCUS_ALARM_EX = 0x2112,    /// /< 失焦报警扩展
        OEMSTATE_EX = 0x2113,   /// /< OEM状态扩展
        DSP_ALARM_EX = 0x2114,  /// /< DSP异常
        ATMPOS_BROKEN_EX = 0x2115,  /// /< ATM中断POS事件
        RECORD_CHANGED_EX = 0x2116,  /// /< 录像配置改变事件
        CONFIG_CHANGED_EX = 0x2117,  /// /< 配置改变事件
        DEVICE_REBOOT_EX = 0x2118,  /// /< 设备重启
        WINGDING_ALARM_EX = 0x2119,  /// /< 跳频报警事件
        TRAF_CONGESTION_ALARM_EX = 0x211A,  /// /< 交通拥堵报警事件
        TRAF_EXCEPTION_ALARM_EX = 0x211B,  /// /< 交通设备异常报警事件
        EQUIPMENT_FILL_ALARM_EX = 0x211C, /// /< 设备火警报警事件
        /// <summary>
        /// The description continues on the next source line as part of the same comment; the next
        /// member is ALARM_ACC_POWEROFF at 0x211E.
        /// </summary>
        ALARM_ARM_DISARM_STATE              = 0x211D,  /// /< 防盗报警布撤防扩展(扩展\CFG_WORKSTATE_INFO ,此处通过\n
    /// NET_WORKSTATE 带布撤防状态上传)
        ALARM_ACC_POWEROFF                  = 0x211E,	/// /< ACC报警通知
        ALARM_3GFLOW_EXCEED				    = 0x211F,	/// /< 3G流量超标报警
        ALARM_SPEED_LIMIT				    = 0x2120,	/// /< 报超速报警
        ALARM_VEHICLE_INFO_UPLOAD			= 0x2121,   /// /< 报车辆信息更新(汽车黑匣子需求)
        STATIC_ALARM_EX					    = 0x2122,   /// /< 视频静负检测事件
        PTZ_LOCATION_EX                     = 0x2123,   /// /< 球机报告自己的当前在监控场所中的位置
        ALARM_CARD_RECORD_UPLOAD			= 0x2124,   /// /< 报刷卡记录唯一称谓(汽车黑匣子需求)
        ALARM_ATM_INFO_UPLOAD				= 0x2125,	/// /< 信用卡刷卡上传;
        ALARM_ENCLOSURE						= 0x2126,	/// /< 车辆外壳报警
        ALARM_SIP_STATE						= 0x2127,	/// /< SIP注册状态
        ALARM_RAID_STATE					= 0x2128,	/// /< 阵列事件上报
        ALARM_CROSSING_SPEED_LIMIT		    = 0x2129,  	/// /< 汽驿通超速报警
        ALARM_OVER_LOADING				    = 0x212A,	/// /< 准载报警
        ALARM_HARD_BRAKING					= 0x212B,	/// /< 急刹车报警
        ALARM_SMOKE_SENSOR					= 0x212C,	/// /< 烟感报警
        ALARM_TRAFFIC_LIGHT_FAULT			= 0x212D,	/// /< 红绿灯故障报警
        ALARM_TRAFFIC_FLUX_STAT			    = 0x212E,	/// /< 路口流量统计事件
        ALARM_CAMERA_MOVE					= 0x212F,	/// /< 摄像头移动报警
        ALARM_DETAILEDMOTION				= 0x2130,	/// /< 细节运动报警	
        ALARM_STORAGE_FAILURE				= 0x2131,   /// /< 存储卡报警, 这一版本支持摄像存储设备状态检测，存储设备和存储卡使
    /// 用同一个报警项
        ALARM_FRONTDISCONNECT				= 0x2132,   /// /< 前端断线
        ALARM_ALARM_EX_REMOTE				= 0x2133,	/// /< 外部远程报警
        ALARM_BATTERYLOWPOWER				= 0x2134,	/// /< 电池低电压
        ALARM_TEMPERATURE					= 0x2135,	/// /< 温感
        ALARM_TIREDDRIVE					= 0x2136,	/// /< 疲劳驾驶报警
        ALARM_LOST_RECORD					= 0x2137,	/// /< 录像丢失
        ALARM_HIGH_CPU						= 0x2138,   /// /< CPU占用过高报警
        ALARM_LOST_NETPACKET				= 0x2139,	/// /< 丢包报警
        ALARM_HIGH_MEMORY					= 0x213A,	/// /< 内存占用过大报警
        LONG_TIME_NO_OPERATION				= 0x213B,	/// /< 长时间无操作报警
        BLACKLIST_SNAP						= 0x213C,	/// /< 黑名单规则集联动报警
        /// <summary>
        /// Skips 0x213D, which sits unnamed between BLACKLIST_SNAP (0x213C) and this member.
        /// </summary>
        ALARM_DISK							= 0x213E,	/// /< 磁盘报警(根据\CFG_STORAGE_FIRST)
        ALARM_FILE_SYSTEM					= 0x213F,	/// /< 文件系统报警

        ALARM_IVS						= 0x2140,   /// /< 智能事件过滤规则集联动报警
        /// <summary>
        /// The uppercase 0X prefix is the same hexadecimal literal as 0x, so this value is 0x2141.
        /// </summary>
        ALARM_GOODS_WEIGHT_UPLOAD           = 0X2141,   /// /< 报物品重量更新
        ALARM_GOODS_WEIGHT			        = 0X2142,   /// /< 物品重量报警
        GPS_STATUS					        = 0X2143,	/// /< Gps的状态信息，在线或不在线
        ALARM_DISKBURNED_FULL				= 0X2144,	// /< 光盘已满报警
        ALARM_STORAGE_LOW_SPACE				= 0X2145,	/// /< 存储设备存储容量低于阈值时上报此报警

        /// <summary>
        /// Jumps to 0x2160; 0x2146 to 0x215F have no names.
        /// </summary>
        ALARM_DISK_FLUX						= 0X2160,	/// /< 读写速度过高报警
        ALARM_NET_FLUX						= 0X2161,	/// /< 网络流量报警
        ALARM_FAN_SPEED						= 0X2162,	/// /< 风机转速过低报警
        ALARM_STORAGE_FAILURE_EX			= 0X2163,	/// /< 存储设备异常报警事件
        ALARM_RECORD_FAILED					= 0X2164,	/// /< 快速录像失败报警事件
        ALARM_STORAGE_BREAK_DOWN			= 0X2165,	// 存储设备掉线报警事件
        ALARM_VIDEO_ININVALID				= 0X2166,	/// /< 视频数据包无效报警事件
        ALARM_VEHICLE_TURNOVER              = 0X2167,   /// /<车辆侧翻报警，有报警上报图片
        ALARM_VEHICLE_COLLISION             = 0X2168,   /// /<车辆撞击报警，整车重力传感器感知瞬间升高
        ALARM_VEHICLE_CONFIRM               = 0X2169,   /// /<车辆侧翻，撞击报警中图片发送确认
        /// <summary>
        /// Follows 0x2169, but in hexadecimal 0x216A to 0x216F lie in between and are unnamed, so
        /// the step here is 7, not 1.
        /// </summary>
        ALARM_VEHICLE_LARGE_ANGLE           = 0X2170,	/// /< 车辆发生超大角度变化报警

        ALARM_TALKING_INVITE				= 0X2171,	/// /< 请求对讲的上报事件

        /// <summary>
        /// 0x2172 to 0x2174 have no names.
        /// </summary>
        ALARM_ALARM_EX2						= 0x2175,   /// /< 外部报警扩展

        ALARM_VIDEO_TIMING					= 0x2176,   /// /< 视频定位报警扩展
        ALARM_COMM_PORT						= 0X2177,   /// /< 串口通信报警事件
        ALARM_AUDIO_ANOMALY                 = 0x2178,   /// /< 音频异常报警事件
        ALARM_AUDIO_MUTATION                = 0x2179,   /// /< 音频突变报警事件
        /// <summary>
        /// Follows 0x2179, with 0x217A to 0x217F unnamed in between.
        /// </summary>
        EVENT_TYREINFO                      = 0X2180,   /// /< 轮胎信息上报事件
        ALARM_POWER_ABNORMAL                = 0x2181, ///电源异常报警事件
        EVENT_REGISTER_OFF                  = 0X2182,   /// /< 设备与注册服务器断线事件
        ALARM_NO_DISK						= 0X2183,	/// /< 无硬盘报警
        ALARM_FALLING						= 0X2184,	/// /< 跌落报警
        ALARM_PROTECTIVE_CAPSULE			= 0X2185, 	/// /< 防护舱开盖状态处于白天或晚上报警
        ALARM_NO_RESPONSE					= 0X2186,	/// /< 无应答报警
        ALARM_CONFIG_ENABLE_CHANGE			= 0X2187,	/// /< 报功能参数
        /// <summary>
        /// From here to ALARM_RIOTERDETECTION every value from 0x2188 to 0x2197 is named, 16
        /// members without descriptions.
        /// </summary>
        EVENT_CROSSLINE_DETECTION           = 0x2188,
        EVENT_CROSSREGION_DETECTION         = 0x2189,
        EVENT_LEFT_DETECTION                = 0x218A,
        EVENT_FACE_DETECTION                = 0x218B,
        ALARM_IPC                           = 0x218C,
        EVENT_TAKENAWAYDETECTION            = 0x218D,
        EVENT_VIDEOABNORMALDETECTION        = 0x218E,
        EVENT_MOTIONDETECT                  = 0x218F,
        ALARM_PIR                           = 0x2190,
        ALARM_STORAGE_HOT_PLUG              = 0x2191,
        ALARM_FLOW_RATE                     = 0x2192,
        ALARM_MOVEDETECTION                 = 0x2193,
        ALARM_WANDERDETECTION               = 0x2194,
        ALARM_CROSSFENCEDETECTION           = 0x2195,
        ALARM_PARKINGDETECTION              = 0x2196,
        ALARM_RIOTERDETECTION               = 0x2197,
        /// <summary>
        /// Jumps from 0x2197 to 0x3167. 0x3168 has no name before ALARM_NET_ABORT.
        /// </summary>
        ALARM_STORAGE_NOT_EXIST             = 0x3167,
        ALARM_NET_ABORT                     = 0x3169,
        /// <summary>
        /// Follows 0x3169, with 0x316A to 0x316F unnamed in between.
        /// </summary>
        ALARM_IP_CONFLICT                   = 0x3170,
        ALARM_MAC_CONFLICT                  = 0x3171,
        ALARM_POWERFAULT                    = 0x3172,
        ALARM_CHASSISINTRUDED               = 0x3173,
        ALARM_ALARMEXTENDED                 = 0x3174,
        ALARM_ARMMODE_CHANGE_EVENT          = 0x3175,
        ALARM_BYPASSMODE_CHANGE_EVENT       = 0x3176,
        ALARM_ACCESS_CTL_NOT_CLOSE          = 0x3177,
        ALARM_ACCESS_CTL_BREAK_IN           = 0x3178,
        ALARM_ACCESS_CTL_REPEAT_ENTER       = 0x3179,
        /// <summary>
        /// Follows 0x3179, with 0x317A to 0x317F unnamed in between.
        /// </summary>
        ALARM_ACCESS_CTL_DURESS             = 0x3180,
        ALARM_ACCESS_CTL_EVENT              = 0x3181,
        /// <summary>
        /// A separate code from URGENCY_ALARM_EX (0x210B); a handler matching one of them does not
        /// match the other.
        /// </summary>
        URGENCY_ALARM_EX2                   = 0x3182,
        ALARM_INPUT_SOURCE_SIGNAL           = 0x3183,
        ALARM_ANALOGALARM_EVENT             = 0x3184,
        ALARM_ACCESS_CTL_STATUS             = 0x3185,
        ALARM_ACCESS_SNAP                   = 0x3186,
        ALARM_ALARMCLEAR                    = 0x3187,
        ALARM_CIDEVENT                      = 0x3188,
        ALARM_TALKING_HANGUP                = 0x3189,
        ALARM_BANKCARDINSERT                = 0x318A,
        ALARM_RCEMERGENCY_CALL              = 0x318B,
        ALARM_OPENDOORGROUP                 = 0x318C,
        ALARM_FINGER_PRINT                  = 0x318D,
        ALARM_CARD_RECORD                   = 0x318E,
        ALARM_SUBSYSTEM_STATE_CHANGE        = 0x318F,
        ALARM_BATTERYPOWER_EVENT            = 0x3190,
        ALARM_BELLSTATUS_EVENT              = 0x3191,
        ALARM_DEFENCE_STATE_CHANGE_EVENT    = 0x3192,
        ALARM_TICKET_STATISTIC              = 0x3193,
        ALARM_LOGIN_FAILIUR                 = 0x3194,
        ALARM_MODULE_LOST                   = 0x3195,
        ALARM_PSTN_BREAK_LINE               = 0x3196,
        ALARM_ANALOG_PULSE                  = 0x3197,
        ALARM_MISSION_CONFIRM               = 0x3198,
        ALARM_DEVICE_MSG_NOTIFY             = 0x3199,
        ALARM_VEHICLE_STANDING_OVER_TIME    = 0x319A,
        ALARM_ENCLOSURE_ALARM               = 0x319B,
        ALARM_GUARD_DETECT                  = 0x319C,
        ALARM_GUARD_INFO_UPDATE             = 0x319D,
        ALARM_NODE_ACTIVE                   = 0x319E,
        ALARM_VIDEO_STATIC                  = 0x319F,
        ALARM_REGISTER_REONLINE             = 0x31A0,
        ALARM_ISCSI_STATUS                  = 0x31A1,
        ALARM_SCADA_DEV_ALARM               = 0x31A2,
        ALARM_AUXILIARY_DEV_STATE           = 0x31A3,
        ALARM_PARKING_CARD                  = 0x31A4,
        ALARM_PROFILE_ALARM_TRANSMIT        = 0x31A5,
        ALARM_VEHICLE_ACC                   = 0x31A6,
        ALARM_TRAFFIC_SUSPICIOUSCAR         = 0x31A7,
        ALARM_ACCESS_LOCK_STATUS            = 0x31A8,
        ALARM_FINACE_SCHEME                 = 0x31A9,
        ALARM_HEATIMG_TEMPER                = 0x31AA,
        ALARM_TALKING_IGNORE_INVITE         = 0x31AB,
        ALARM_BUS_SHARP_TURN                = 0x31AC,
        ALARM_BUS_SCRAM                     = 0x31AD,
        ALARM_BUS_SHARP_ACCELERATE          = 0x31AE,
        ALARM_BUS_SHARP_DECELERATE          = 0x31AF,
        ALARM_ACCESS_CARD_OPERATE           = 0x31B0,
        ALARM_POLICE_CHECK                  = 0x31B1,
        ALARM_NET                           = 0x31B2,
        ALARM_NEW_FILE                      = 0x31B3,
        /// <summary>
        /// 0x31B4 has no name between ALARM_NEW_FILE (0x31B3) and this member.
        /// </summary>
        ALARM_FIREWARNING                   = 0x31B5,
        ALARM_RECORD_LOSS                   = 0x31B6,
        ALARM_VIDEO_FRAME_LOSS              = 0x31B7,
        ALARM_RECORD_VOLUME_FAILURE         = 0x31B8,
        EVENT_SNAP_UPLOAD                   = 0x31B9,
        ALARM_AUDIO_DETECT                  = 0x31BA,
        ALARM_UPLOADPIC_FAILCOUNT           = 0x31BB,
        ALARM_POS_MANAGE                    = 0x31BC,
        ALARM_REMOTE_CTRL_STATUS            = 0x31BD,
        ALARM_PASSENGER_CARD_CHECK          = 0x31BE,
        ALARM_SOUND                         = 0x31BF,
        ALARM_LOCK_BREAK                    = 0x31C0,
        ALARM_HUMAN_INSIDE                  = 0x31C1,
        ALARM_HUMAN_TUMBLE_INSIDE           = 0x31C2,
        ALARM_DISABLE_LOCKIN                = 0x31C3,
        ALARM_DISABLE_LOCKOUT               = 0x31C4,
        ALARM_UPLOAD_PIC_FAILED             = 0x31C5,
        ALARM_FLOW_METER                    = 0x31C6,
        ALARM_WIFI_SEARCH                   = 0x31C7,
        ALARM_WIRELESSDEV_LOWPOWER          = 0x31C8,
        ALARM_PTZ_DIAGNOSES                 = 0x31C9,
        ALARM_FLASH_LIGHT_FAULT             = 0x31CA,
        ALARM_STROBOSCOPIC_LIGTHT_FAULT     = 0x31CB,
        ALARM_HUMAM_NUMBER_STATISTIC        = 0x31CC,
        /// <summary>
        /// Declared before 0x31CD, but explicit values make the order irrelevant to the numbers.
        /// Enum.GetValues lists members sorted by value, so ALARM_BUF_DROP_FRAME comes first there.
        /// </summary>
        ALARM_VIDEOUNFOCUS                  = 0x31CE,
        ALARM_BUF_DROP_FRAME                = 0x31CD,
        ALARM_DOUBLE_DEV_VERSION_ABNORMAL   = 0x31CF,
        ALARM_DCSSWITCH                     = 0x31D0,
        ALARM_RADAR_CONNECT_STATE           = 0x31D1,
        ALARM_DEFENCE_ARMMODE_CHANGE        = 0x31D2,
        ALARM_SUBSYSTEM_ARMMODE_CHANGE      = 0x31D3,
        ALARM_RFID_INFO                     = 0x31D4,
        ALARM_SMOKE_DETECTION               = 0x31D5,
        ALARM_BETWEENRULE_TEMP_DIFF         = 0x31D6,
        ALARM_TRAFFIC_PIC_ANALYSE           = 0x31D7,
        ALARM_HOTSPOT_WARNING               = 0x31D8,
        ALARM_COLDSPOT_WARNING              = 0x31D9,
        ALARM_FIREWARNING_INFO              = 0x31DA,
        ALARM_FACE_OVERHEATING              = 0x31DB,
        ALARM_SENSOR_ABNORMAL               = 0x31DC,
        /// <summary>
        /// 0x31DD has no name between ALARM_SENSOR_ABNORMAL (0x31DC) and this member.
        /// </summary>
        ALARM_PATIENTDETECTION              = 0x31DE,
        ALARM_RADAR_HIGH_SPEED              = 0x31DF,
        ALARM_POLLING_ALARM                 = 0x31E0,
        ALARM_ITC_HWS000                    = 0x31E1,
        ALARM_TRAFFICSTROBESTATE            = 0x31E2,
        ALARM_TELEPHONE_CHECK               = 0x31E3,
        ALARM_PASTE_DETECTION               = 0x31E4,
        ALARM_SHOOTINGSCORERECOGNITION      = 0x31E5,
        ALARM_SWIPEOVERTIME                 = 0x31E6,
        ALARM_DRIVING_WITHOUTCARD           = 0x31E7,
        ALARM_TRAFFIC_PEDESTRIAN_RUN_REDLIGHT_DETECTION = 0x31E8,
        /// <summary>
        /// 0x31E9, decimal 12777, is the largest value in this enum and fits easily in the int
        /// underlying type.
        /// </summary>
        ALARM_FIGHTDETECTION                = 0x31E9,
    }


    /// <summary>
    /// Positional from UNKNOWN = 0 to RING = 4, so a zero-initialized field reads as UNKNOWN.
    /// </summary>
    public enum EM_AUDIO_CB_FLAG
    {
        UNKNOWN = 0,
        NEWCALL,
        REMOTE_HANGUP,
        DISCONNECT,
        RING,
    }


    /// <summary>
    /// Positional from UNKNOWN = 0 to PERSON_FEATURE = 19. The numbers follow declaration order, so
    /// inserting a member shifts every later class.
    /// </summary>
    public enum EM_CLASS_TYPE
    {
        UNKNOWN = 0,
        VIDEO_SYNOPSIS,
        TRAFFIV_GATE,
        ELECTRONIC_POLICE,
        SINGLE_PTZ_PARKING,
        PTZ_PARKINBG,
        TRAFFIC,
        NORMAL,
        PRISON,
        ATM,
        METRO,
        FACE_DETECTION,
        FACE_RECOGNITION,
        NUMBER_STAT,
        HEAT_MAP,
        VIDEO_DIAGNOSIS,
        VIDEO_ENHANCE,
        SMOKEFIRE_DETECT,
        VEHICLE_ANALYSE,
        PERSON_FEATURE,
    }


    /// <summary>
    /// This enum has no UNKNOWN member. A zero-initialized field therefore reads as RED rather than
    /// as unset, and WHITE is 7.
    /// </summary>
    public enum EM_COLOR_TYPE
    {
        RED = 0,
        YELLOW,
        GREEN,
        CYAN,
        BLUE,
        PURPLE,
        BLACK,
        WHITE,
    }


    /// <summary>
    /// UNKNOWN is 0, MAIN is 1 and SLAVE is 2, so the default value reads as UNKNOWN.
    /// </summary>
    public enum EM_COMMON_SEAT_TYPE
    {
        UNKNOWN = 0,
        MAIN,
        SLAVE,
    }


    /// <summary>
    /// Positional from UNKNOWN = 0 to PERFUMEBOX = 5; DANGER is 4.
    /// </summary>
    public enum EM_COMM_ATTACHMENT_TYPE
    {
        UNKNOWN = 0,
        FURNITURE,
        PENDANT,
        TISSUEBOX,
        DANGER,
        PERFUMEBOX,
    }


}
