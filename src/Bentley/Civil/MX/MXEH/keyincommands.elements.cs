using System;
using System.Linq;
using Bentley.Internal.MicroStation.Elements;
using MXEH;

namespace Bentley.Civil.MX.MXEH
{
    public partial class KeyinCommands
    {
        /// <summary>
        /// Unlocks every element of the active model that carries an MX record.
        /// </summary>
        public static void Unlock(string scope)
        {
            foreach (Element element in ActiveModel.Elements.Where(element => element.AppData.OfType<MXRecord>().Any()))
            {
                element.IsLocked = false;
            }
        }

        /// <summary>
        /// Drops the MX records of every element of the active model.
        /// </summary>
        public static void Drop(string scope)
        {
            foreach (Element element in ActiveModel.Elements)
            {
                element.AppData.RemoveAll(data => data is MXRecord);
            }
        }

        /// <summary>
        /// "master" sends snaps at MX elements to their master strings, "geometry" to their own
        /// points, and "toggle" switches between the two.
        /// </summary>
        public static void Snap(string mode)
        {
            switch (mode)
            {
                case "master":
                    SnapHandler.SnapToMaster = true;
                    break;
                case "geometry":
                    SnapHandler.SnapToMaster = false;
                    break;
                case "toggle":
                    SnapHandler.SnapToMaster = !SnapHandler.SnapToMaster;
                    break;
            }
        }
    }
}
