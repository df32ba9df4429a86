using System;

using Bentley.Civil.MX;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.ElementHandler;

namespace MXEH
{
    /// <summary>
    /// In master mode, sends a snap at an element with MX string info to its master string.
    /// </summary>
    [Bentley.Properties.InstanceOnLoad]
    public class SnapHandler : ISnapHandler
    {
        private static SnapHandler s_instance = null;

        /// <summary>
        /// As with PropertyEnabler, only the first object constructed registers with the host.
        /// </summary>
        public SnapHandler()
        {
            if (null == s_instance)
            {
                SnapManager.AddSnapHandler(this);
                s_instance = this;
            }
        }

        /// <summary>
        /// False at the start, when snaps go to the element's own points.
        /// </summary>
        internal static bool SnapToMaster { get; set; }

        public bool AddTopology(IntPtr viewContext, Element element)
        {
            string model, stringName;
            if (!SnapToMaster || !PropertyEnabler.GetMXInfo(element, out model, out stringName))
            {
                return false;
            }
            string subRef = MXRecord.Get<MXStringRecord>(element)?.Subreference;
            foreach (ICivilHandler handler in CivilHandlerManager.Handlers)
            {
                if (handler.AddTopology(viewContext, element.Handle, model, stringName, subRef))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
