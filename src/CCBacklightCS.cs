/*
 * Controls the display backlight through a native handle: manual intensity, automatic backlight
 * with its filter and sampling settings, and LED dimming. The constructor takes the handle from
 * GetBacklight. Each public method forwards that handle and its arguments to the matching native
 * export and returns the status code unchanged, and Dispose or the finalizer releases the handle.
 * No managed state is kept beyond the handle, so every getter reports what the native side returns
 * at that moment.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCBacklightCS : IDisposable
    {
        /// <summary>
        /// Native handle shared by every call; it is set to IntPtr.Zero on release, so a second
        /// Dispose skips the native release.
        /// </summary>
        private IntPtr m_pObject;

        #region Imports from CCAux2.DLL
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_getIntensity(IntPtr pObj, out byte intensity);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_setIntensity(IntPtr pObj, byte intensity);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_getStatus(IntPtr pObj, out byte status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_startAutomaticBL(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_stopAutomaticBL(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_getAutomaticBLStatus(IntPtr pObj, out byte status);

        /// <summary>
        /// The bool is marshalled with the default four-byte Win32 BOOL layout, as in the matching
        /// getter below.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_setAutomaticBLParams(IntPtr pObj, bool bSoftTransitions);

        /// <summary>
        /// Also reads back k, which the setter does not take, so k can only be read here.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_getAutomaticBLParams(IntPtr pObj, out bool bSoftTransitions,
                                                                               out double k);

        /// <summary>
        /// The sampling mode crosses as its uint value; LIGHTSENSOR_NUM_OF_MODES is a count, not a
        /// mode.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_setAutomaticBLFilter(IntPtr pObj,
                                                                               uint averageWndSize,
                                                                               uint rejectWndSize,
                                                                               uint rejectDeltaInLux,
                                                                               LightSensorSamplingMode mode);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_getAutomaticBLFilter(IntPtr pObj,
                                                                               out uint averageWndSize,
                                                                               out uint rejectWndSize,
                                                                               out uint rejectDeltaInLux,
                                                                               out LightSensorSamplingMode mode);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_getLedDimming(System.IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Backlight_setLedDimming(System.IntPtr pObj, CCStatus status);

        /// <summary>
        /// Declared void, unlike the other exports, so a release failure cannot be observed here.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void Backlight_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetBacklight();
        #endregion imports

        /// <summary>
        /// Values 0 to 2 are modes; LIGHTSENSOR_NUM_OF_MODES equals 3 and counts them.
        /// </summary>
        public enum LightSensorSamplingMode : uint
        {
            SamplingModeStandard = 0,
            SamplingModeExtended,
            SamplingModeAuto,
            LIGHTSENSOR_NUM_OF_MODES
        }

        /// <summary>
        /// The handle is stored as returned; if it is IntPtr.Zero, Dispose skips the release.
        /// </summary>
        public CCBacklightCS()
        {
            m_pObject = GetBacklight();
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose(true) suppresses finalization.
        /// </summary>
        ~CCBacklightCS()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Shared by Dispose and the finalizer. bDisposing is true only when called from Dispose,
        /// and only that path suppresses finalization, because after the release the finalizer has
        /// nothing left to do.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero)
            {
                Backlight_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public CCAuxErrorCS.eErr getIntensity(out byte intensity)
        {
            return Backlight_getIntensity(m_pObject, out intensity);
        }


        /// <summary>
        /// The byte type limits intensity to 0 through 255, and the value is passed on without any
        /// managed check.
        /// </summary>
        public CCAuxErrorCS.eErr setIntensity(byte intensity)
        {
            return Backlight_setIntensity(m_pObject, intensity);
        }

        public CCAuxErrorCS.eErr getStatus(out byte status)
        {
            return Backlight_getStatus(m_pObject, out status);
        }

        /// <summary>
        /// Forwards only the handle; no filter or parameters travel with this call, since they go
        /// through their own setters.
        /// </summary>
        public CCAuxErrorCS.eErr startAutomaticBL()
        {
            return Backlight_startAutomaticBL(m_pObject);
        }

        public CCAuxErrorCS.eErr stopAutomaticBL()
        {
            return Backlight_stopAutomaticBL(m_pObject);
        }


        public CCAuxErrorCS.eErr getAutomaticBLStatus(out byte status)
        {
            return Backlight_getAutomaticBLStatus(m_pObject, out status);
        }


        /// <summary>
        /// Only the soft-transition flag is sent; k has no setter here and can only be read through
        /// getAutomaticBLParams.
        /// </summary>
        public CCAuxErrorCS.eErr setAutomaticBLParams(bool bSoftTransitions)
        {
            return Backlight_setAutomaticBLParams(m_pObject, bSoftTransitions);
        }

        // getAutomaticBLParams()
        public CCAuxErrorCS.eErr getAutomaticBLParams(out bool bSoftTransitions, out double k)
        {
            // Fills both outputs from one native call: the transition flag and k.
            return Backlight_getAutomaticBLParams(m_pObject, out bSoftTransitions, out k);
        }

        // setAutomaticBLFilter()
        public CCAuxErrorCS.eErr setAutomaticBLFilter(uint averageWndSize,
                                                      uint rejectWndSize,
                                                      uint rejectDeltaInLux,
                                                      LightSensorSamplingMode mode)
        {
            // All four values are forwarded as given, with no range check on the managed side.
            return Backlight_setAutomaticBLFilter(m_pObject, averageWndSize, rejectWndSize, rejectDeltaInLux, mode);
        }

        // getAutomaticBLFilter()
        public CCAuxErrorCS.eErr getAutomaticBLFilter(out uint averageWndSize,
                                                      out uint rejectWndSize,
                                                      out uint rejectDeltaInLux,
                                                      out LightSensorSamplingMode mode)
        {
            // Fills all four outputs from one native call, in the same order as the setter's
            // arguments.
            return Backlight_getAutomaticBLFilter(m_pObject, 
                                                           out averageWndSize,
                                                           out rejectWndSize,
                                                           out rejectDeltaInLux,
                                                           out mode);
        }

        /// <summary>
        /// CCStatus is marshalled as its int value, so ENABLED/ON is 1 and DISABLED/OFF is 0.
        /// </summary>
        public CCAuxErrorCS.eErr getLedDimming(out CCStatus status)
        {
            return Backlight_getLedDimming(m_pObject, out status);
        }

        public CCAuxErrorCS.eErr setLedDimming(CCStatus status)
        {
            return Backlight_setLedDimming(m_pObject, status);
        }
    }
}
