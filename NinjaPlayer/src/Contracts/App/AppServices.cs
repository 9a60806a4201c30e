using NinjaPlayer.Contracts.Common;

namespace NinjaPlayer.Contracts.App
{
    /// <summary>
    /// 资源查找
    /// </summary>
    public interface IResourceLocator
    {
        string FindResourceString(string key);
    }

    /// <summary>
    /// 语言服务
    /// </summary>
    public interface ILanguageService
    {
    }

    /// <summary>
    /// 消息框服务
    /// </summary>
    public interface IMessageBoxService
    {
        void Show(string error);

        void ShowError(string error);
    }

    /// <summary>
    /// Looks a string up through the current IResourceLocator; without one, the key comes back.
    /// </summary>
    public static class ResourceLocator
    {
        public static string FindResourceString(string key)
        {
            return GenericServiceStaticInstance<IResourceLocator>.Current?.FindResourceString(key) ?? key;
        }
    }

    /// <summary>
    /// Shows messages through the current IMessageBoxService.
    /// </summary>
    public static class MsgBoxService
    {
        public static void Show(string msg)
        {
            GenericServiceStaticInstance<IMessageBoxService>.Current?.Show(msg);
        }

        public static void ShowError(string msg)
        {
            GenericServiceStaticInstance<IMessageBoxService>.Current?.ShowError(msg);
        }
    }
}
