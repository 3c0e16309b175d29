using System;
using System.Runtime.InteropServices;

/**
*	Managed C# wrapper of function in CCAux2.dll
*
*	@date 2010-01-05 
*	@version 2.0
*	@see CCAux2.dll
*/

namespace DrasaBex
{
    /// \addtogroup C#_Functions C#
    /// @{
    /// <summary>
    /// Every radio and the GPS are driven through one native handle. CCStatus, declared in
    /// CCStatus.cs, is int-backed with OFF = 0 and ON = 1. It crosses the native boundary as four
    /// bytes and is shared by the power and telematics wrappers, so its size and values must stay
    /// in step with the native library.
    /// </summary>
    public class CCTelematicsCS : IDisposable
    {
        #region Native method declaration (Import from library)

        /// <summary>
        /// No EntryPoint is given, so the managed names must match the exported names exactly.
        /// SetLastError lets Marshal.GetLastWin32Error read the native error right after a call.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getTelematicsAvailable(IntPtr pObj, out CCStatus status);

        /// <summary>
        /// Each radio has two independent states. Current power is handled by the PowerStatus calls
        /// and the power-on default by the StartUpPowerStatus calls. Each is a separate native
        /// call, and setting one never calls the other.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getGPRSPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getGPRSStartUpPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getWLANPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getWLANStartUpPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getBTPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getBTStartUpPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getGPSPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getGPSStartUpPowerStatus(IntPtr pObj, out CCStatus status);

        /// <summary>
        /// The antenna has only a getter here; no import sets it.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_getGPSAntennaStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setGPRSPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setGPRSStartUpPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setWLANPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setWLANStartUpPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setBTPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setBTStartUpPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setGPSPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_setGPSStartUpPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Telematics_release(IntPtr pObj);

        /// <summary>
        /// Returns the native object passed as pObj to every telematics import.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetTelematics();

        #endregion

        /// <summary>
        /// The native handle owned by this instance. IntPtr.Zero means it was never obtained or has
        /// already been released.
        /// </summary>
        private IntPtr m_pObject;

        public CCTelematicsCS()
        {
            // The handle is stored as returned. When it is IntPtr.Zero, Dispose skips
            // Telematics_release.
            m_pObject = GetTelematics();
        }

        ~CCTelematicsCS()
        {
            // This runs only if finalization was not suppressed. It passes false because this is
            // not the explicit Dispose path.
            Dispose(false);
        }

        public void Dispose()
        {
            // After this call the finalizer is suppressed and the handle is zero, so a second call
            // does nothing.
            Dispose(true);
        }

        /// <summary>
        /// Release comes first, then the handle is cleared, then finalization is suppressed.
        /// Clearing the handle is what stops a later call from releasing the same native object
        /// twice. If Telematics_release throws, the handle stays set and the finalizer tries again.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero)
            {
                CCTelematicsCS.Telematics_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if(bDisposing)
                GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Check if telematics is available.
        /// </summary>
        /// <param name="status"> status is ON if telematics powerstatus changes
        ///					telematics powerstatus is ON between 0 to 200 ticks after a power On signal
        ///					telematics powerstatus is OFF between 0 to 1000 ticks after a power Off signal.</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303, CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr getTelematicsAvailable(out CCStatus status)
        {
            // According to the documented timing, the reported status can lag a power signal by up
            // to 200 ticks after on and 1000 ticks after off. A read taken right after switching
            // may still show the previous state.
            return CCTelematicsCS.Telematics_getTelematicsAvailable(m_pObject, out status);
        }

        /// <summary>
        /// Get the status of the GPRS power.
        /// </summary>
        /// <param name="status"> Status of the GPRS power <br />
        ///					CCStatus.OFF = OFF <br />
        ///					CCStatus.ON = ON.</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303 *Controlled by startup bits. Always ON for CX303.</remarks>
        public CCAuxErrorCS.eErr getGPRSPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getGPRSPowerStatus(m_pObject,out status);
        }

        /// <summary>
        /// Get the startup status of the GPRS power.
        /// </summary>
        /// <param name="status"> StartUp status of the GPRS power<br />
        ///						CCStatus.OFF = OFF <br />
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303</remarks>
        public CCAuxErrorCS.eErr getGPRSStartUpPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getGPRSStartUpPowerStatus(m_pObject,out status);
        }

        /// <summary>
        /// Get the status of the WLAN power.
        /// </summary>
        /// <param name="status"> Status of the WLAN power<br />
        ///							CCStatus.OFF = OFF <br />
        ///							CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr getWLANPowerStatus(out CCStatus status)
        {
            // This reads current power only. Use getWLANStartUpPowerStatus for the power-on
            // default.
            return CCTelematicsCS.Telematics_getWLANPowerStatus(m_pObject,out status);
        }

        /// <summary>
        /// Get the startup status of the WLAN power.
        /// </summary>
        /// <param name="status"> StartUp Status of the WLAN power<br />
        ///							CCStatus.OFF = OFF <br />
        ///							CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr getWLANStartUpPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getWLANStartUpPowerStatus(m_pObject, out status);
        }

        /// <summary>
        /// Get the status of the BT power.
        /// </summary>
        /// <param name="status"> Status of the BT power \n
        ///					CCStatus.OFF = OFF <br />
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr getBTPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getBTPowerStatus(m_pObject, out status);
        }

        /// <summary>
        /// Get the startup status of the BT power.
        /// </summary>
        /// <param name="status"> StartUp status of the BT power \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr getBTStartUpPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getBTStartUpPowerStatus(m_pObject,out status);
        }

        /// <summary>
        /// Get the status of the GPS power.
        /// </summary>
        /// <param name="status"> Status of the GPS power \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303.*Controlled by startup bits. Always ON for CX303.</remarks>
        public CCAuxErrorCS.eErr getGPSPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getGPSPowerStatus(m_pObject,out status);
        }

        /// <summary>
        /// Get the startup status of the GPS power.
        /// </summary>
        /// <param name="status"> Status of the GPS power \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303 *Controlled by startup bits. Always ON for CX303.</remarks>
        public CCAuxErrorCS.eErr getGPSStartUpPowerStatus(out CCStatus status)
        {
            return CCTelematicsCS.Telematics_getGPSStartUpPowerStatus(m_pObject,out status);
        }

        /// <summary>
        /// Get the status of the GPS antenna.
        /// </summary>
        /// <param name="status"> Status of the GPS antenna \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303</remarks>
        public CCAuxErrorCS.eErr getGPSAntennaStatus(out CCStatus status)
        {
            // This reports antenna status, not GPS power. An antenna OFF can appear while
            // getGPSPowerStatus reports ON.
            return CCTelematicsCS.Telematics_getGPSAntennaStatus(m_pObject, out status);
        }

        /// <summary>
        /// Set the status of the GPRS power.
        /// </summary>
        /// <param name="status"> Status of the GPRS power \n
        ///					CCStatus.OFF = OFF \n
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303</remarks>
        public CCAuxErrorCS.eErr setGPRSPowerStatus(CCStatus status)
        {
            // The value is passed as a 4-byte int with no check here. A value cast to CCStatus other
            // than 0 or 1 reaches the native side unchanged.
            return CCTelematicsCS.Telematics_setGPRSPowerStatus(m_pObject,status);
        }

        /// <summary>
        /// Set the startup status of the GPRS power.
        /// </summary>
        /// <param name="status"> StartUp status of the GPRS power.\n
        ///					CCStatus.OFF= OFF\n
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303</remarks>
        public CCAuxErrorCS.eErr setGPRSStartUpPowerStatus(CCStatus status)
        {
            // This changes only the power-on default, not the current GPRS power. Use
            // setGPRSPowerStatus for an immediate change.
            return CCTelematicsCS.Telematics_setGPRSStartUpPowerStatus(m_pObject, status);
        }

        /// <summary>
        /// Set the status of the WLAN power.
        /// </summary>
        /// <param name="status"> Status of the WLAN power \n
        ///					CCStatus.OFF = OFF \n
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr setWLANPowerStatus(CCStatus  status)
        {
            return CCTelematicsCS.Telematics_setWLANPowerStatus(m_pObject, status);
        }

        /// <summary>
        /// Set the startup status of the WLAN power.
        /// </summary>
        /// <param name="status"> StartUp status of the WLAN power \n
        ///					CCStatus.OFF = OFF \n
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr setWLANStartUpPowerStatus(CCStatus status)
        {
            // This changes only the power-on default. The current WLAN power is left to
            // setWLANPowerStatus.
            return CCTelematicsCS.Telematics_setWLANStartUpPowerStatus(m_pObject,status);
        }

        /// <summary>
        /// Set the status of the BT power
        /// </summary>
        /// <param name="status"> status of the BT power\n
        ///				CCStatus.OFF= OFF\n
        ///				CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr setBTPowerStatus(CCStatus status)
        {
            return CCTelematicsCS.Telematics_setBTPowerStatus(m_pObject,status);
        }

        /// <summary>
        /// Set the startup status of the BT power.
        /// </summary>
        /// <param name="status"> StartUp status of the BT power \n
        ///					CCStatus.OFF = OFF \n
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2) & CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr setBTStartUpPowerStatus(CCStatus status)
        {
            // This changes only the power-on default. The current BT power is left to
            // setBTPowerStatus.
            return CCTelematicsCS.Telematics_setBTStartUpPowerStatus(m_pObject,status);
        }

        /// <summary>
        /// Set the status of the GPS power.
        /// </summary>
        /// <param name="status">Status of the GPS power \n
        ///					CCStatus.OFF = OFF \n
        ///					CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303</remarks>
        public CCAuxErrorCS.eErr setGPSPowerStatus(CCStatus status)
        {
            return CCTelematicsCS.Telematics_setGPSPowerStatus(m_pObject,status);
        }

        /// <summary>
        /// Set the startup status of the GPS power.
        /// </summary>
        /// <param name="status"> StartUp status of the GPS power \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303 & CC303</remarks>
        public CCAuxErrorCS.eErr setGPSStartUpPowerStatus(CCStatus status)
        {
            // This changes only the power-on default. The current GPS power is left to
            // setGPSPowerStatus.
            return CCTelematicsCS.Telematics_setGPSStartUpPowerStatus(m_pObject,status);
        }
    }
    /// @}
}
