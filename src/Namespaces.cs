// Namespaces of the library that its files import and of which nothing is used yet.
namespace Bentley.ModelingFramework.System
{
}

namespace Bentley.ModelingFramework.MicroStationTools
{
}
