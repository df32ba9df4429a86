/*
 * Keeps one shared ICivilHandler in a static field that any code can set or read through Handler;
 * it stays null until something assigns it.
 */
namespace Bentley.Civil.ProductDrivers.MX
    {
    public class CivilHandlerManager
        {
        #region Variables
        static ICivilHandler m_civilHandler;
        #endregion
        /// <summary>
        /// This constructor is private by default, so callers use the static Handler instead of
        /// creating instances.
        /// </summary>
        CivilHandlerManager ()            
           {
            }

        public static ICivilHandler Handler
            {
            get
                {
                return m_civilHandler;
                }
            set 
                {
                m_civilHandler = value;
                }
            }
        } //class CivilHandlerManager
    }
