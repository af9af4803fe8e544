/*
 * Holds the views' texts as constants, and C# copies a const's value into every assembly that
 * reads it, so changing one means rebuilding those callers.
 */
namespace Bentley.ModelingFramework.Resources
{
    /// <summary>
    /// The texts that the views show.
    /// </summary>
    public static class CentralLocalized
    {
        public const string PROPERTIES_TITLE = "Properties";
        public const string ELEMENT_PREVIEW = "Element Preview";
        public const string SAVE_INSTANCE = "Save Instance";
        public const string LOAD_INSTANCE = "Load Instance";
        public const string APPLY = "Apply";
    }
}
