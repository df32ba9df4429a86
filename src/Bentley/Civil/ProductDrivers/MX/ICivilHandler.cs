/*
 * Defines what an external handler supplies: MX model and string names for an element, and adding
 * its topology to a view context.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;


namespace Bentley.Civil.ProductDrivers.MX 
    {

    /// <summary>
    /// external handler interface
    /// </summary>
    public interface ICivilHandler
        {
        /// <summary>
        /// The bool result is marshalled as a one-byte value for unmanaged callers.
        /// </summary>
        [return: MarshalAs (UnmanagedType.U1)]
        bool GetMXInfo(UInt64 modelId, UInt64 elemId, out string model, out string stringName);
        void AddTopology (IntPtr viewcontext, UInt64 modelId, UInt64 elemId,  string modelName, string stringName, string subRef);
        } // interface ICivilHandler
    }
