// Stand-in for the CAD host's cell library lookup. Plain: it reads the library file as text, one
// cell name a line, and gives a descriptor of the named cell.
using System;
using System.IO;
using Bentley.DgnPlatform;

namespace Bentley.MstnPlatformNET
{
    public static class CellLibrary
    {
        /// <summary>
        /// The descriptor of the named cell. A missing library throws FileNotFoundException; a
        /// cell that is not in it throws ArgumentException.
        /// </summary>
        public static unsafe IntPtr FindCell(string cellFile, string cellName)
        {
            foreach (string line in File.ReadAllLines(cellFile))
            {
                if (line.Trim() == cellName)
                {
                    return new IntPtr(MSElementDescr.Create(cellName));
                }
            }
            throw new ArgumentException("Cell " + cellName + " is not in " + cellFile, "cellName");
        }
    }
}
