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
    public class CCLightsensorCS : IDisposable
    {
        /// <summary>
        /// The enum is uint-backed, so it crosses the native boundary as a 32-bit integer in both
        /// getOperatingRange and setOperatingRange. The values must match the native numbering.
        /// </summary>
        public enum LightSensorOperationRange : uint
        {
            RangeStandard = 0,
            RangeExtended = 1
        }

        /// <summary>
        /// This is passed by value as the last argument of Lightsensor_startAverageCalc, as a
        /// 32-bit integer.
        /// </summary>
        public enum LightSensorSamplingMode : uint
        {
            SamplingModeStandard = 0,
            SamplingModeExtended = 1,
            SamplingModeAuto = 2
        }

        public CCLightsensorCS()
        {
            // The handle is kept as returned. A zero handle is never passed to
            // Lightsensor_release.
            m_pObject = GetLightsensor();
        }

        ~CCLightsensorCS()
        {
            Dispose(false);
        }

        #region Native method declaration (Import from library)

        /// <summary>
        /// value is a ushort, so lux lies between 0 and 65535. ch0 and ch1 are single bytes, each
        /// between 0 and 255.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_getIlluminance(IntPtr pObj, out ushort value, out byte ch0, out byte ch1);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_getAverageIlluminance(IntPtr pObj, out ushort value);

        /// <summary>
        /// A C# ulong is always 64 bits, so each window size and the delta are pushed as 64-bit
        /// integers. The native parameters must have the same width, or mode arrives at the wrong
        /// position.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_startAverageCalc(IntPtr pObj, ulong averageWndSize, ulong rejectWndSize, ulong rejectDeltaInLux, LightSensorSamplingMode mode);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_stopAverageCalc(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_getOperatingRange(IntPtr pObj, out LightSensorOperationRange range);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_setOperatingRange(IntPtr pObj, LightSensorOperationRange range);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Lightsensor_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetLightsensor();

        #endregion

        #region Private members

        private IntPtr m_pObject;

        #endregion

        #region Public member functions

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only Lightsensor_release is called here. An average calculation started with
        /// startAverageCalc is not stopped by this method.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero)
            {
                CCLightsensorCS.Lightsensor_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if(bDisposing)
                GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Read luminous flux of the ambient light.
        /// </summary>
        /// <param name="value">Lux value</param>
        /// <param name="ch0">LightSensor sensor value for both visible and infrared light</param>
        /// <param name="ch1">LightSensor sensor value for infrared light</param>
        /// <returns>eErr\n	
        ///		CCAuxErrorCS.eErr.NO_ERROR = no error
        ///		CCAuxErrorCS.eErr.ERROR_NOT_AVAIL \n
        ///		CCAuxErrorCS.eErr.ERROR_TIMEOUT</returns>
        public CCAuxErrorCS.eErr getIlluminance(out ushort value, out byte ch0, out byte ch1)
        {
                return CCLightsensorCS.Lightsensor_getIlluminance(m_pObject, out value, out ch0, out ch1);
        }

        /// <summary>
        /// Combine with startAverageCalc and stopAverageCalc below. Read average luminous flux of the ambient light.
        /// </summary>
        /// <param name="value">Lux value</param>
        /// <returns>eErr\n	
        ///		CCAuxErrorCS.eErr.NO_ERROR = no error
        ///		CCAuxErrorCS.eErr.ERROR_NOT_AVAIL \n
        ///		CCAuxErrorCS.eErr.ERROR_TIMEOUT</returns>
        public CCAuxErrorCS.eErr getAverageIlluminance(out ushort value)
        {
                // The value comes from the calculation begun by startAverageCalc. Check the
                // returned eErr before using it.
                return CCLightsensorCS.Lightsensor_getAverageIlluminance(m_pObject, out value);
        }

        /// <summary>
        /// Starts a Average Calculation thread, This makes the class read lux (default could take up to 10ms), 
        /// so call this periodically if you where used to the sync method only (at most every 10ms).
        /// If samplingMode differ from SamplingModeAuto, read
        /// the document for more information.
        /// </summary>
        /// <param name="averageWndSize">Number of samples to average (the output from timer start milliseconds)</param>
        /// <param name="rejectWndSize">Maximum number of rejects in a row (in adition to the averageWndSize)</param>
        /// <param name="rejectDeltaInLux">Delta for when a measure should be rejected (if current avrage differ more, the measure is rejected)</param>
        /// <param name="mode">Mode used to acquire the samples</param>
        /// <returns>eErr</returns>
        public CCAuxErrorCS.eErr startAverageCalc(ulong averageWndSize, ulong rejectWndSize, ulong rejectDeltaInLux, LightSensorSamplingMode mode)
        {
            // The arguments reach the native side unchanged. No range check is made here, so zero
            // or very large window sizes are passed as they are.
            return CCLightsensorCS.Lightsensor_startAverageCalc(m_pObject, averageWndSize, rejectWndSize, rejectDeltaInLux, mode);
        }

        /// <summary>
        /// Stop the above thread
        /// </summary>
        /// <returns>eErr</returns>
        public CCAuxErrorCS.eErr stopAverageCalc()
        {
            return CCLightsensorCS.Lightsensor_stopAverageCalc(m_pObject);
        }

        /// <summary>
        /// Get current operating range (used when reading lux).
        /// </summary>
        /// <param name="range">OperationRange</param>
        /// <returns>eErr</returns>
        public CCAuxErrorCS.eErr getOperatingRange(out LightSensorOperationRange range)
        {
            return CCLightsensorCS.Lightsensor_getOperatingRange(m_pObject, out range);
        }

        /// <summary>
        /// Set operation range (range to use when reading lux).
        /// </summary>
        /// <param name="range">OperationRange</param>
        /// <returns>eErr</returns>
        public CCAuxErrorCS.eErr setOperatingRange(LightSensorOperationRange range)
        {
            return CCLightsensorCS.Lightsensor_setOperatingRange(m_pObject, range);
        }

        #endregion
    }
    /// @}
}
