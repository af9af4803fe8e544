namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// One view of a property panel; the panel shows its views by ascending Priority.
    /// </summary>
    public interface IPropertyView
    {
        int Priority { get; }
    }
}
