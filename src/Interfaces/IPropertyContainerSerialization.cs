using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.ModelingFramework.Interfaces
{
    /// <summary>
    /// Saves and restores the layout of a property panel's controls, keyed by class name.
    /// </summary>
    public interface IPropertyContainerSerialization
    {
        bool Serialize(List<Control> controls, string className);

        bool Deserialize(List<Control> controls, string className);
    }
}
