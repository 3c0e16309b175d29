/*
 * Reads selected supply voltages through a native handle taken from GetAdc. The constructor
 * acquires the handle, getVoltage forwards it with a VoltageEnum selector, and Dispose or the
 * finalizer releases it once, zeroing the field so any later release is skipped.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCAdcCS : IDisposable
    {
        /// <summary>
        /// Native handle from GetAdc; it is set to IntPtr.Zero after release, and Dispose checks
        /// for that to avoid releasing twice.
        /// </summary>
        private IntPtr m_pObject;

        /// <summary>
        /// Marshalled as uint, with values running 0 to 15 in declared order; for example
        /// VOLTAGE_5V is 4 and VOLTAGE_VREF_INT is 15.
        /// </summary>
        public enum VoltageEnum : uint
        {
            VOLTAGE_24VIN = 0,
            VOLTAGE_24V,
            VOLTAGE_12V,
            VOLTAGE_12VID,
            VOLTAGE_5V,
            VOLTAGE_3V3,
            VOLTAGE_VTFT,
            VOLTAGE_5VSTB,
            VOLTAGE_1V9,
            VOLTAGE_1V8,
            VOLTAGE_1V5,
            VOLTAGE_1V2,
            VOLTAGE_1V05,
            VOLTAGE_1V0,
            VOLTAGE_0V9,
            VOLTAGE_VREF_INT
        }

        #region Imports from CCAux2.DLL
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Adc_getVoltage(IntPtr pObj, VoltageEnum selection, out double value);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Adc_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetAdc();
        #endregion

        public CCAdcCS()
        {
            m_pObject = GetAdc();
        }

        ~CCAdcCS()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero)
            {
                Adc_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Returns the native status code unchanged, so callers should check it before using value.
        /// </summary>
        public CCAuxErrorCS.eErr getVoltage(VoltageEnum selection, out double value)
        {
            return Adc_getVoltage(m_pObject, selection, out value);
        }
    }
}
