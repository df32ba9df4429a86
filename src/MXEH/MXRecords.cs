using System;
using System.Linq;

using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;

namespace MXEH
{
    /// <summary>
    /// Base of the records that the road-design program keeps on the elements it draws.
    /// </summary>
    public abstract class MXRecord
    {
        /// <summary>
        /// The element's record of the given kind, or null where it carries none.
        /// </summary>
        internal static T Get<T>(Element element) where T : MXRecord
        {
            return element.AppData.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// The record of an element that draws a master string.
    /// </summary>
    public class MXStringRecord : MXRecord
    {
        public string ModelName { get; set; }
        public string StringName { get; set; }
        public string DrawingObject { get; set; }
        public string Subreference { get; set; }
    }

    /// <summary>
    /// The profiled string's model and string name.
    /// </summary>
    public class MXString
    {
        public string ModelName { get; set; }
        public string StringName { get; set; }
    }

    public class QVAInfo
    {
        public DPoint3d Origin { get; set; }
        public bool IsRestricted { get; set; }
        public bool IsBaseline { get; set; }
        public bool IsReversed { get; set; }
        public double StartRestriction { get; set; }
        public double EndRestriction { get; set; }
        public double Datum { get; set; }
        public double Exaggeration { get; set; }
        public double Summit { get; set; }
        public double Sag { get; set; }
    }

    /// <summary>
    /// The record of an element that draws a vertical profile.
    /// </summary>
    public class QVARecord : MXRecord
    {
        public MXString MXString { get; set; }
        public QVAInfo QVAInfo { get; set; }
    }

    public class QVEInfo
    {
        public string SurfaceName { get; set; }
        public DPoint3d Origin { get; set; }
        public bool IsReversed { get; set; }
        public bool IsBaseline { get; set; }
        public double Exaggeration { get; set; }
        public double Datum { get; set; }
    }

    /// <summary>
    /// The record of an element that draws an existing profile.
    /// </summary>
    public class QVERecord : MXRecord
    {
        public MXString MXString { get; set; }
        public QVEInfo QVEInfo { get; set; }
    }
}
