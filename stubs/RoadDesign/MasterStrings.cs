// Stand-in for the road-design program that loads the add-in: its handler, over a small set of
// master strings.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Civil.MX;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using MXEH;

namespace RoadDesign
{
    /// <summary>
    /// Answers for the elements that carry a string record, and draws its master strings.
    /// </summary>
    public class MasterStrings : ICivilHandler
    {
        private Dictionary<(string, string), List<DPoint3d>> m_strings = new Dictionary<(string, string), List<DPoint3d>>();

        public void Add(string model, string stringName, IEnumerable<DPoint3d> points)
        {
            m_strings[(model, stringName)] = points.ToList();
        }

        /// <summary>
        /// The model and string name of the string record on the element, false where it has none.
        /// </summary>
        public bool GetMXInfo(IntPtr elemHandle, out string model, out string stringName)
        {
            MXStringRecord record = Element.FromHandle(elemHandle).AppData.OfType<MXStringRecord>().FirstOrDefault();
            model = record?.ModelName;
            stringName = record?.StringName;
            return null != record;
        }

        /// <summary>
        /// Adds the named master string's points to the view context, false where there is no
        /// such string.
        /// </summary>
        public bool AddTopology(IntPtr viewcontext, IntPtr elemHandle, string modelName, string stringName, string subRef)
        {
            List<DPoint3d> points;
            if (!m_strings.TryGetValue((modelName, stringName), out points))
            {
                return false;
            }
            ViewContext.FromHandle(viewcontext).Points.AddRange(points);
            return true;
        }
    }
}
