/*
 * Keeps a shared static registry of ICivilHandler objects: the list is created on the first
 * AddHandler and set back to null when RemoveHandler empties it, and Handlers returns that same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Bentley.Civil.CivilEntity;

namespace Bentley.Civil.MX
{
    public class CivilHandlerManager
    {
        private static List<ICivilHandler> m_civilHandlers;

        private CivilHandlerManager() { }

        public static void AddHandler(ICivilHandler handler)
        {
            if (m_civilHandlers == null) {
                m_civilHandlers = new List<ICivilHandler>();
            }
            // Duplicate adds are ignored, so each handler appears at most once.
            if (!m_civilHandlers.Contains(handler)) {
                m_civilHandlers.Add(handler);
            }
        }

        public static void RemoveHandler(ICivilHandler handler)
        {
            if (m_civilHandlers != null) {
                if (m_civilHandlers.Contains(handler)) {
                    m_civilHandlers.Remove(handler);
                }
                // Handlers therefore yields null, not an empty list.
                if (m_civilHandlers.Count == 0) {
                    m_civilHandlers = null;
                }
            }
        }

        public static List<ICivilHandler> Handlers
        {
            get { return m_civilHandlers; }
        }
    }
}
