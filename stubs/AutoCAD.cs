// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.*): only what the plug-in uses.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Marks a method as an AutoCAD command; the host runs it by this name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; private set; }
    }
}

// imported by the plug-in, nothing in them used
namespace Autodesk.AutoCAD.EditorInput
{
}

namespace Autodesk.AutoCAD.DatabaseServices
{
}
