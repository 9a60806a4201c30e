// Stand-in for CDFC.Util (GenericStaticInstance): a lazily created shared instance per type.
using System;

namespace CDFC.Util
{
    /// <summary>Gives <typeparamref name="T"/> one shared instance, created on first use.</summary>
    public abstract class GenericStaticInstance<T> where T : class, new()
    {
        private static readonly Lazy<T> Instance = new Lazy<T>(() => new T());

        /// <summary>The shared instance.</summary>
        public static T StaticInstance => Instance.Value;
    }
}
