// Markers of the host's and its libraries' namespaces that the library imports and of which it
// uses nothing: one internal class each, so that the namespace exists. The using aliases'
// targets (Actions, KeyinAction, TextInformationField) are markers too.

namespace Bentley.DgnPlatformNET.DgnEC
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.EC.Persistence.Operations
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.EC.Persistence.Query
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECClient
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECInterop
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.DataAccess
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.Helpers
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.IO
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.Performance
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.Query
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.Schema.ClassSchema
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECObjects.XML
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECPlatformNET
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.ECPointerNET
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.Geometry
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.GeometryNET
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.Internal.MicroStation.Mdl
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.Interop.MicroStationDGN
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.MicroStation.InteropServices
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.MicroStationECObjects
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.MstnPlatformNET.InteropServices
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.MstnPlatformNET.MathUtilities
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.Properties
{
    internal class NamespaceMarker
    {
    }
}

namespace PowerPlatform
{
    internal class NamespaceMarker
    {
    }
}

namespace Bentley.MstnPlatformNET
{
    internal class Actions
    {
    }

    internal class KeyinAction
    {
    }

    internal class TextInformationField
    {
    }
}
