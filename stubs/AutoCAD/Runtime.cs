// Stand-in for the CAD runtime (Autodesk.AutoCAD.Runtime): the command attribute, the start
// interface a plug-in implements, and the exception the drawing database throws.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Marks a method as the command the user runs by typing its global name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
            : this(globalName)
        {
        }

        public string GlobalName { get; }
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
    }

    /// <summary>
    /// Called when the host loads the plug-in and when it shuts down.
    /// </summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>
    /// A failure of the drawing database; the message is the error status name, such as
    /// eKeyNotFound.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(string errorStatus)
            : base(errorStatus)
        {
        }
    }
}
