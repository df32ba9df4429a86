/*
 * Defines an App class that follows the dispose pattern with empty bodies, and an interface whose
 * methods take native pointers and return booleans marshalled as one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace MXEH
{
    public class App : IDisposable
    {
        public App()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace Bentley.Civil.MX
{
    public interface ICivilHandler
    {
        /// <summary>
        /// U1 marshals the return as a single byte instead of the default four-byte Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetMXInfo(IntPtr elemHandle, out string model, out string stringName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool AddTopology(IntPtr viewcontext, IntPtr elemHandle, string modelName, string stringName, string subRef);
    }
}
