/*
 * Holds one span of unsigned 64-bit values, bounded by IniValue and EndValue.
 */
using System;

namespace ElvaVex.Models
{
    public class ValueRange
    {
        public UInt64 IniValue { get; set; }
        public UInt64 EndValue { get; set; }
    }
}
