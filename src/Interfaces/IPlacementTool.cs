namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// A tool that places a new instance while its property panel is shown.
    /// </summary>
    public interface IPlacementTool
    {
        IPropertyContainer PropertyViewsContainer { get; set; }
    }
}
