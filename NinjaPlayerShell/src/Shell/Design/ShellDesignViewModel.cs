/*
 * Empty class with only a parameterless constructor and no other members.
 */
namespace NinjaPlayerShell.Shell.Design
{
    public class ShellDesignViewModel
    {
        public ShellDesignViewModel()
        {

        }
    }

}
