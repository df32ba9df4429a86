// Stand-in for the CAD host: points, the elements of the active model, the view context, and the
// snap that hands both to the registered snap handlers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Geometry
{
    public struct DPoint3d
    {
        public double X;
        public double Y;
        public double Z;

        public DPoint3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return String.Format("{0}, {1}, {2}", X, Y, Z);
        }
    }
}

namespace Bentley.Internal.MicroStation.Elements
{
    public class Element
    {
        public Element(ulong id)
        {
            Id = id;
            // The native handle that the host hands to other programs maps back to this element.
            Handle = GCHandle.ToIntPtr(GCHandle.Alloc(this));
        }

        public ulong Id { get; }
        public IntPtr Handle { get; }
        public string Level { get; set; }
        public bool IsLocked { get; set; }
        public List<DPoint3d> Points { get; } = new List<DPoint3d>();

        /// <summary>
        /// Data that the programs that draw the element keep on it.
        /// </summary>
        public List<object> AppData { get; } = new List<object>();

        public static Element FromHandle(IntPtr handle)
        {
            return (Element)GCHandle.FromIntPtr(handle).Target;
        }
    }

    public static class ActiveModel
    {
        public static List<Element> Elements { get; } = new List<Element>();
    }
}

namespace Bentley.Internal.MicroStation
{
    /// <summary>
    /// Collects the points that snap handlers add for a snap.
    /// </summary>
    public class ViewContext
    {
        public List<DPoint3d> Points { get; } = new List<DPoint3d>();

        public static ViewContext FromHandle(IntPtr handle)
        {
            return (ViewContext)GCHandle.FromIntPtr(handle).Target;
        }
    }
}

namespace Bentley.Internal.MicroStation.ElementHandler
{
    public interface ISnapHandler
    {
        /// <summary>
        /// Adds the element's topology to the view context, and tells whether it did.
        /// </summary>
        bool AddTopology(IntPtr viewContext, Element element);
    }

    public static class SnapManager
    {
        private static List<ISnapHandler> s_handlers = new List<ISnapHandler>();

        public static void AddSnapHandler(ISnapHandler handler)
        {
            s_handlers.Add(handler);
        }

        /// <summary>
        /// The points of a snap at the element: the topology that a handler adds, else the
        /// element's own points.
        /// </summary>
        public static List<DPoint3d> Snap(Element element)
        {
            ViewContext context = new ViewContext();
            GCHandle handle = GCHandle.Alloc(context);
            try
            {
                foreach (ISnapHandler handler in s_handlers)
                {
                    if (handler.AddTopology(GCHandle.ToIntPtr(handle), element))
                    {
                        return context.Points;
                    }
                }
            }
            finally
            {
                handle.Free();
            }
            return element.Points;
        }
    }
}
