/*
 * Key-in handlers that ignore their string argument and call Unlock, Drop or Snap with a fixed
 * mode such as "all" or "toggle", while Dummy does nothing.
 */
using Bentley.Civil.CivilEntity;
using Bentley.Civil.MX;
using Bentley.MicroStation.XmlObjectModels;

namespace Bentley.Civil.MX.MXEH
{
    public partial class KeyinCommands
    {
        public static void Dummy(string arg) { }

        public static void UnlockAll(string arg) { Unlock("all"); }
        public static void DropAll(string arg) { Drop("all"); }

        public static void SnapToggle(string arg) { Snap("toggle"); }
        public static void SnapMaster(string arg) { Snap("master"); }
        public static void SnapGeometry(string arg) { Snap("geometry"); }
    }
}
