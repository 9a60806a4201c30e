/*
 * Packs a device date and time into one 32-bit word for exchange with the native network library.
 * Each property reads or writes its own bit field, and ToString prints the whole value as
 * year-month-day hour:minute:second.
 */
using System.Runtime.InteropServices;
using System.Windows;
using NinjaPlayer.Views;

namespace NinjaPlayer.DHNetSDK
{
    /// <summary>
    /// The explicit 4-byte layout keeps the struct the size of one unsigned integer, so it can
    /// cross to and from native code unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct NETDEVTIME
    {
        /// <summary>
        /// From low bits to high: second 0–5, minute 6–11, hour 12–16, day 17–21, month 22–25,
        /// years since 2000 in 26–31. Each setter masks its input and keeps all other bits, so Year
        /// covers 2000–2063 and stores 2024 as 24.
        /// </summary>
        [FieldOffset(0)]
        uint _value;        
        /// <summary>
        /// 秒。
        /// </summary>
        public uint Second { get { return _value & 0x3f; } set { _value = (value & 0x3f) | (_value & 0xffffffc0); } }
        /// <summary>
        /// 分。
        /// </summary>
        public uint Minute { get { return (_value >> 6) & 0x3f; } set { _value = ((value & 0x3f) << 6) | (_value & 0xfffff03f); } }
        /// <summary>
        /// 时。
        /// </summary>
        public uint Hour { get { return (_value >> 12) & 0x1f; } set { _value = ((value & 0x1f) << 12) | (_value & 0xfffe0fff); } }
        /// <summary>
        /// 日。
        /// </summary>
        public uint Day { get { return (_value >> 17) & 0x1f; } set { _value = ((value & 0x1f) << 17) | (_value & 0xffc1ffff); } }
        /// <summary>
        /// 月。
        /// </summary>
        public uint Month { get { return (_value >> 22) & 0x0f; } set { _value = ((value & 0x0f) << 22) | (_value & 0xfc3fffff); } }
        /// <summary>
        /// 年
        /// </summary>
        public uint Year { get { return ((_value >> 26) & 0x3f) + 2000; } set { _value = (((value - 2000) & 0x3f) << 26) | (_value & 0x3ffffff); } }

        public override string ToString()
        {
            // D4 and D2 zero-pad, so 5 March 2024 at 9:07:03 prints as 2024-03-05 09:07:03.
            return string.Format("{0}-{1}-{2} {3}:{4}:{5}", Year.ToString("D4"), Month.ToString("D2"), Day.ToString("D2"), Hour.ToString("D2"), Minute.ToString("D2"), Second.ToString("D2"));
        }
    }
}
