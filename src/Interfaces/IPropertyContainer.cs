namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// A tool's property panel window, shown when the tool is installed and closed when it ends.
    /// </summary>
    public interface IPropertyContainer
    {
        void ShowTool();

        void CloseTool();
    }
}
