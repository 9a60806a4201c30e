namespace NinjaPlayerShell
{
    /// <summary>
    /// 确保工程不为空
    /// </summary>
    public class Dummy
    {
        /// <summary>
        /// Empty on purpose; the type only keeps the project from having no code.
        /// </summary>
        public Dummy()
        {

        }
    }
}
