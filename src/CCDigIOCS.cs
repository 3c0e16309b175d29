/*
 * Reads the state of the digital inputs as one byte through a native handle taken from GetDigIO
 * and released by Dispose or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCDigIOCS : IDisposable
    {
        /// <summary>
        /// Zeroed on release so a repeated Dispose skips the native release.
        /// </summary>
        private IntPtr m_pObject;

        #region Imports from CCAux2.DLL
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr DigIO_getDigIO(IntPtr pObj, out byte status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr DigIO_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetDigIO();
        #endregion

        /// <summary>
        /// Single-bit masks for testing the byte from getDigIO. For example, with status 0x05,
        /// DigitalIn_1 (0x01) and DigitalIn_3 (0x04) are set while 2 and 4 are clear.
        /// </summary>
        public enum DigitalIn : byte
        {
            DigitalIn_1 = 0x01,
            DigitalIn_2 = 0x02,
            DigitalIn_3 = 0x04,
            DigitalIn_4 = 0x08
        }

        public CCDigIOCS()
        {
            m_pObject = GetDigIO();
        }

        ~CCDigIOCS()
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
                DigIO_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// All inputs come back packed into status; test each one with the DigitalIn masks, and
        /// only after checking the returned code.
        /// </summary>
        public CCAuxErrorCS.eErr getDigIO(out byte status)
        {
            return DigIO_getDigIO(m_pObject, out status);
        }
    }
}
