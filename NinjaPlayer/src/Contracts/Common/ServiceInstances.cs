using CommonServiceLocator;

namespace NinjaPlayer.Contracts.Common
{
    /// <summary>
    /// The one instance of a service for the process, set by the program's start.
    /// </summary>
    public static class GenericServiceStaticInstance<T> where T : class
    {
        public static T Current { get; set; }
    }

    /// <summary>
    /// 服务定位
    /// </summary>
    public static class ServiceProvider
    {
        public static IServiceLocator Current => ServiceLocator.Current;
    }
}
