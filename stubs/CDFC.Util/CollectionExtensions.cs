// Stand-in for CDFC.Util (collection extensions): adds several items to a collection.
using System.Collections.Generic;

namespace CDFC.Util
{
    /// <summary>Extensions for collections.</summary>
    public static class CollectionExtensions
    {
        /// <summary>Adds each of <paramref name="items"/> to <paramref name="collection"/> in order.</summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
