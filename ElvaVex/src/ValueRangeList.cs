/*
 * Keeps a list of value spans, merging new spans into it or classifying a span against it. Each
 * method first finds the stored span holding the start value and the one holding the end value,
 * with both bounds inclusive.
 */
using ElvaVex.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaVex
{
    public class ValueRangeList
    {
        public List<ValueRange> Ranges { get; private set; } = new List<ValueRange>();

        public void Concatenate(ulong iniValue, ulong endValue)
        {
            var existingMinRange = Ranges.FirstOrDefault(p => p.IniValue <= iniValue && !(p.EndValue < iniValue));
            var existingMaxRange = Ranges.FirstOrDefault(p => p.IniValue <= endValue && !(p.EndValue < endValue));

            // Only spans strictly inside the new bounds are dropped, and neither match found above
            // can be among them, since each holds iniValue or endValue.
            Ranges.RemoveAll(p => p.IniValue > iniValue && p.EndValue < endValue);

            if (existingMaxRange == null && existingMinRange == null)
            {
                Ranges.Add(new ValueRange { IniValue = iniValue, EndValue = endValue });
                return;
            }

            if (existingMinRange == null)
            {
                existingMaxRange.IniValue = iniValue;
                return;
            }

            if (existingMaxRange == null)
            {
                existingMinRange.EndValue = endValue;
                return;
            }

            // Ends in different spans are joined; e.g. [1,5] and [10,15] with (3,12) leave [1,15].
            // If one span holds both ends, nothing changes.
            if (existingMaxRange != existingMinRange)
            {
                Ranges.Remove(existingMaxRange);
                existingMinRange.EndValue = existingMaxRange.EndValue;
            }
        }

        public bool? GetRangeValuePosition(ulong iniValue, ulong endValue)
        {
            var existingMinRange = Ranges.FirstOrDefault(p => p.IniValue <= iniValue && !(p.EndValue < iniValue));
            var existingMaxRange = Ranges.FirstOrDefault(p => p.IniValue <= endValue && !(p.EndValue < endValue));
            var existingBetweenRange = Ranges.Where(p => p.IniValue >= iniValue && !(p.EndValue > endValue));

            // Gives false when nothing stored is touched, and null when the span only encloses
            // stored spans.
            if (existingMaxRange == null && existingMinRange == null)
            {
                if (existingBetweenRange.Count() != 0)
                    return null;

                return false;
            }

            // True when a single stored span holds both ends; any partial overlap falls through to
            // null.
            if (existingMinRange == existingMaxRange)
            {
                return true;
            }

            return null;
        }
    }
}
