/*
 * Holds the fixed identifier string that DHClient returns from its GUID property.
 */
namespace NinjaPlayer
{
    public static class Constants
    {
        public const string DH_GUID = "DH_GUID";
    }
}
