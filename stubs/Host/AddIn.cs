// Stand-in for the CAD host: the add-in base class, its attribute and the system add-in.
using System;

namespace Bentley.ResourceManagement
{
    /// <summary>
    /// An object whose lifetime others may share.
    /// </summary>
    public interface IMatchLifetime
    {
    }
}

namespace Bentley.MicroStation
{
    /// <summary>
    /// Names an add-in's task and the embedded resource that holds its key-in tree.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AddInAttribute : Attribute
    {
        public string MdlTaskID { get; set; }
        public string KeyinTree { get; set; }
    }

    /// <summary>
    /// Base of an add-in, which the host constructs with its native descriptor.
    /// </summary>
    public class AddIn
    {
        protected AddIn(IntPtr mdlDesc)
        {
        }
    }

    /// <summary>
    /// The host's own add-in, which lives as long as the host.
    /// </summary>
    public class SystemAddIn : Bentley.ResourceManagement.IMatchLifetime
    {
        public static SystemAddIn Instance { get; } = new SystemAddIn();
    }
}
