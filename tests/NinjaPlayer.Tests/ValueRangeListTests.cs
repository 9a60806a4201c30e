/*
 * Tests how ValueRangeList merges ranges added with Concatenate, and how GetRangeValuePosition
 * places a query range against them.
 */
using ElvaVex;
using System.Linq;
using Xunit;

namespace NinjaPlayer.Tests
{
    public class ValueRangeListTests
    {
        /// <summary>
        /// Bounds are read as start, end pairs and added in order.
        /// </summary>
        static ValueRangeList With(params ulong[] bounds)
        {
            var list = new ValueRangeList();
            for (int i = 0; i < bounds.Length; i += 2)
                list.Concatenate(bounds[i], bounds[i + 1]);
            return list;
        }

        /// <summary>
        /// Ranges are sorted by start, so the text does not depend on the order in which Ranges
        /// holds them.
        /// </summary>
        static string Show(ValueRangeList list) => string.Join(" ", list.Ranges.OrderBy(p => p.IniValue).Select(p => $"[{p.IniValue},{p.EndValue}]"));

        [Theory]
        [InlineData(new ulong[] { 1, 5, 6, 9 }, "[1,5] [6,9]")]            // no shared value: two ranges
        [InlineData(new ulong[] { 1, 5, 8, 12, 3, 10 }, "[1,12]")]         // bridges two ranges
        [InlineData(new ulong[] { 1, 5, 3, 8 }, "[1,8]")]                  // extends the end
        [InlineData(new ulong[] { 5, 9, 1, 6 }, "[1,9]")]                  // extends the start
        [InlineData(new ulong[] { 3, 4, 6, 7, 1, 9 }, "[1,9]")]            // swallows ranges inside
        [InlineData(new ulong[] { 1, 9, 2, 3 }, "[1,9]")]                  // already held
        public void Concatenate_MergesRangesThatShareAValue(ulong[] bounds, string expected)
        {
            Assert.Equal(expected, Show(With(bounds)));
        }

        [Fact]
        public void GetRangeValuePosition_TellsInsideOutsideAndPartial()
        {
            var list = With(10, 20, 30, 40);

            // True means the query lies inside one range, false that it lies in a gap, and null
            // that it crosses a boundary; 25–45 covers all of 30–40 but reaches past both of its
            // ends, so it is null too.
            Assert.True(list.GetRangeValuePosition(12, 18));
            Assert.False(list.GetRangeValuePosition(21, 29));
            Assert.Null(list.GetRangeValuePosition(15, 25));
            Assert.Null(list.GetRangeValuePosition(25, 45));
        }
    }
}
