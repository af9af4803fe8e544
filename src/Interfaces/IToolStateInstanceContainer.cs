namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// Holds a tool's state as an instance; AbstractPropertyContainer keeps none.
    /// </summary>
    public interface IToolStateInstanceContainer
    {
    }
}
