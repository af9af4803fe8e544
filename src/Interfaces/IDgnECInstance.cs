using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// The EC instance that a tool works on, handed in by the library's caller.
    /// </summary>
    public interface IDgnECInstance
    {
        IECInstance EcInstance { get; }

        string ClassName { get; }

        IECSchema Schema { get; }
    }
}
