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

    /**
    *	The Power class path is used to control power to various modules.
    *
    */
    public class CCPowerCS : IDisposable
    {

        /// <summary>
        /// The enum is backed by uint, so the value read through the out parameter of
        /// Power_getButtonPowerTransitionStatus is a 32-bit integer. The member numbers must stay
        /// exactly as the native library reports them, so do not renumber or reorder them.
        /// </summary>
        public enum ButtonPowerTransitionStatus : uint
        {
            /// <summary>
            /// No change
            /// </summary>
            BPTS_No_Change = 0,

            /// <summary>
            /// ShutDown(5 seconds)
            /// </summary>
            BPTS_ShutDown = 1,

            /// <summary>
            /// Suspend(2 seconds)
            /// </summary>
            BPTS_Suspend = 2,

            /// <summary>
            /// Restart(10 seconds)
            /// </summary>
            BPTS_Restart = 3,

            /// <summary>
            /// Button pressed(0-200 milliseconds)
            /// </summary>
            BPTS_BtnPressed = 4,

            /// <summary>
            /// Button pressed long time(30-70 milliseconds)
            /// </summary>
            BPTS_BtnPressedLong = 5,

            /// <summary>
            /// Signal off
            /// </summary>
            BPTS_SignalOff = 6
        }

        #region Native method declaration (Import from library)
        /// <summary>
        /// No EntryPoint is given, so each managed name must match the exported function name
        /// exactly. SetLastError makes Marshal.GetLastWin32Error meaningful right after a call.
        /// Every import takes the handle from GetPower as pObj.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_getBLPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_getCanPowerStatus(IntPtr pObj, out CCStatus status);

        /// <summary>
        /// This is a plain byte rather than CCStatus because it carries a bit mask for two video
        /// units, not a single on/off value.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_getVideoPowerStatus(IntPtr pObj, out byte status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_getExtFanPowerStatus(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_getButtonPowerTransitionStatus(IntPtr pObj, out CCPowerCS.ButtonPowerTransitionStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_setBLPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_setCanPowerStatus(IntPtr pObj, CCStatus status);

        /// <summary>
        /// The whole byte is passed in one call, so both unit bits are written together.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_setVideoPowerStatus(IntPtr pObj, byte status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_setExtFanPowerStatus(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_ackPowerRequest(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Power_release(IntPtr pObj);

        /// <summary>
        /// Returns the native object that every other import in this class receives as pObj.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetPower();

        
        #endregion

        /// <summary>
        /// The native handle owned by this instance. IntPtr.Zero means nothing is held: either
        /// GetPower returned zero or the handle has already been released.
        /// </summary>
        private IntPtr m_pObject;

        /// <summary>
        /// This is the explicit release path. Once it completes, the finalizer no longer runs for
        /// this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose and the finalizer share this method. Clearing the handle right after release
        /// means a second Dispose, or Dispose followed by the finalizer, never releases the same
        /// native object twice. Overrides must keep the release-then-clear order.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero) 
            {
                CCPowerCS.Power_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            // If Power_release throws, this line is not reached and m_pObject is not cleared. The
            // finalizer then calls Power_release again.
            if(bDisposing)
                GC.SuppressFinalize(this);
        }

        #region Public member functions

        /// <summary>
        /// Get the status of the Backlight power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///									CCStatus.OFF = OFF \n
        ///									CCStatus.ON = ON};
        /// </param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CCIO-2, CC603, CX303</remarks>
        public CCAuxErrorCS.eErr getBLPowerStatus(out CCStatus status)
        {
            return CCPowerCS.Power_getBLPowerStatus(m_pObject, out status);
        }

        /// <summary>
        /// Get the status of the CAN INTF power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///								CCStatus.OFF = OFF \n
        ///								CCStatus.ON = ON};
        /// </param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX103x, CCIO-2, CC603, CX303(2&3) -J1939, CC303 w/CAN, CC103 x.</remarks>
        public CCAuxErrorCS.eErr getCanPowerStatus(out CCStatus status)
        {
            return CCPowerCS.Power_getCanPowerStatus(m_pObject, out status);
        }

        /// <summary>
        /// Get the status of the Video power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///							0 = OFF \n
        ///							1 = ON\n
        ///							Bit 0 = Video Unit 1\n
        ///							Bit 1 = Video Unit 2</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CCIO-2, CC103 x.</remarks>
        public CCAuxErrorCS.eErr getVideoPowerStatus(out byte status)
        {
            // Bit 0 is video unit 1 and bit 1 is video unit 2. For example, 0x03 means both are
            // on, 0x02 means only unit 2 and 0x00 means both are off.
            return CCPowerCS.Power_getVideoPowerStatus(m_pObject, out status);
        }

        /// <summary>
        /// Get the status of the External fan power.
        /// </summary>
        /// <param name="status">Status of the power \n
        ///					CCStatus.OFF = OFF \n
        ///					CCStatus.ON = ON.</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2&3) -J1939</remarks>
        public CCAuxErrorCS.eErr getExtFanPowerStatus(out CCStatus status)
        {
            return CCPowerCS.Power_getExtFanPowerStatus(m_pObject, out status);
        }

        /// <summary>
        /// Get the status of the Button power transition.
        /// </summary>
        /// <param name="status"> Status of the button power \n
        ///							BPTS_No_Change  = No change \n
        ///							BPTS_ShutDown  = ShutDown(5 seconds) \n
        ///							BPTS_Suspend  = Suspend(2 seconds) \n
        ///							BPTS_Restart  = Restart(10 seconds)\n
        ///							BPTS_BtnPressed  = Button pressed (0-200 milliseconds)\n
        ///							BPTS_BtnPressedLong  = Button pressed long time (30-70 milliseconds)\n
        ///							BPTS_SignalOff = Signal off</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CC603, CC303 w/CAN</remarks>
        public CCAuxErrorCS.eErr getButtonPowerTransitionStatus(out CCPowerCS.ButtonPowerTransitionStatus status)
        {
            // A transition read here stays pending until ackPowerRequest clears it.
            return CCPowerCS.Power_getButtonPowerTransitionStatus(m_pObject, out status);
        }

        /// <summary>
        /// Set the status of the Backlight power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CCIO-2, CC603, CX303</remarks>
        public CCAuxErrorCS.eErr setBLPowerStatus( CCStatus status)
        {
            return CCPowerCS.Power_setBLPowerStatus(m_pObject, status);
        }

        /// <summary>
        /// Set the status of the CAN INTF power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///						CCStatus.OFF = OFF \n
        ///						CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CCIO-2, CC603, CX303(2&3) -J1939</remarks>
        public CCAuxErrorCS.eErr setCanPowerStatus(CCStatus status)
        {
            return CCPowerCS.Power_setCanPowerStatus(m_pObject, status);
        }

        /// <summary>
        /// Set the status of the Video power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///							0 = OFF \n
        ///							1 = ON\n
        ///							Bit 0 = Video Unit 1\n
        ///							Bit 1 = Video Unit 2</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CCIO-2, CC103 x.</remarks>
        public CCAuxErrorCS.eErr setVideoPowerStatus(byte status)
        {
            // To switch one unit, read the mask first and change only its bit. For example, 0x01 |
            // 0x02 = 0x03 turns unit 2 on and keeps unit 1 on.
            return CCPowerCS.Power_setVideoPowerStatus(m_pObject, status);
        }

        /// <summary>
        /// Set the status of the External fan power.
        /// </summary>
        /// <param name="status"> Status of the power \n
        ///								CCStatus.OFF = OFF \n
        ///								CCStatus.ON = ON</param>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CX303(2&3) -J1939.</remarks>
        public CCAuxErrorCS.eErr setExtFanPowerStatus(CCStatus status)
        {
            return CCPowerCS.Power_setExtFanPowerStatus(m_pObject, status);
        }

        /// <summary>
        /// Clear that ButtonPowerTransition received before calling the property
        /// </summary>
        /// <returns><code>eErr</code>. \n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// <remarks>supported by: CC603, CC303 w/CAN.</remarks>
        public CCAuxErrorCS.eErr ackPowerRequest()
        {
            // Call this after handling a value from getButtonPowerTransitionStatus.
            return CCPowerCS.Power_ackPowerRequest(m_pObject);
        }

        #endregion
        #region Constructor / Destructor
        public CCPowerCS()
        {
            // The handle is stored as returned. When it is IntPtr.Zero, Dispose skips
            // Power_release.
            m_pObject = GetPower();
        }

        ~CCPowerCS()
        {
            // This runs only when finalization was not suppressed. It passes false because this is
            // not the explicit Dispose path.
            Dispose(false);
        }
        #endregion
    }
    /// @}
}
