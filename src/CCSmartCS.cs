/*
 * Reads device data through a native handle from GetSmart: remaining lifetime, device serial and
 * initial time, each in a plain and a second variant. Lifetime values pass through as bytes.
 * Serial and time are converted to managed types only when the native call reports ERR_NO_ERROR,
 * and are otherwise set to empty or default values. Dispose or the finalizer releases the handle
 * once.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DrasaBex
{
    public class CCSmartCS : IDisposable
    {
        /// <summary>
        /// Zeroed after release so Dispose runs the native release only once.
        /// </summary>
        private IntPtr m_pObject;

        #region Imports from CCAux2.DLL
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_getRemainingLifeTime(IntPtr pObj, out byte value);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_getRemainingLifeTime2(IntPtr pObj, out byte value);

        /// <summary>
        /// The byte array is marshalled as a pointer to its first element, and len is passed with
        /// it so the native side gets the buffer size.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_getDeviceSerial(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)]byte[] buff, int len);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_getDeviceSerial2(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)]byte[] buff, int len);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_getInitialTime(IntPtr pObj, out int time);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_getInitialTime2(IntPtr pObj, out int time);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Smart_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetSmart();
        #endregion

        public CCSmartCS()
        {
            m_pObject = GetSmart();
        }

        ~CCSmartCS()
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
                Smart_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// value crosses as a single byte and is returned without scaling.
        /// </summary>
        public CCAuxErrorCS.eErr getRemainingLifeTime(out byte value)
        {
            return Smart_getRemainingLifeTime(m_pObject, out value);
        }


        public CCAuxErrorCS.eErr getRemainingLifeTime2(out byte value)
        {
            return Smart_getRemainingLifeTime2(m_pObject, out value);
        }


        /// <summary>
        /// Uses a fixed 21-byte buffer and passes the same size as len. On success all 21 bytes are
        /// decoded as ASCII, so any trailing zero bytes stay in the string as '\0' characters and
        /// bytes above 127 become '?'. On failure strSerial is the empty string, never null.
        /// </summary>
        public CCAuxErrorCS.eErr getDeviceSerial(out String strSerial)
        {
            byte[] buff = new byte[21];
            CCAuxErrorCS.eErr err = Smart_getDeviceSerial(m_pObject, buff, 21);
            if (err == CCAuxErrorCS.eErr.ERR_NO_ERROR)
            {
                strSerial = System.Text.Encoding.ASCII.GetString(buff, 0, 21);
            }
            else
            {
                strSerial = "";
            }

            return err;
        }


        /// <summary>
        /// Same as getDeviceSerial, but calls the second serial export.
        /// </summary>
        public CCAuxErrorCS.eErr getDeviceSerial2(out String strSerial)
        {
            byte[] buff = new byte[21];
            CCAuxErrorCS.eErr err = Smart_getDeviceSerial2(m_pObject, buff, 21);
            if (err == CCAuxErrorCS.eErr.ERR_NO_ERROR)
            {
                strSerial = Encoding.ASCII.GetString(buff, 0, 21);
            }
            else
            {
                strSerial = "";
            }

            return err;
        }

        /// <summary>
        /// Treats the native int as seconds since the Unix epoch: an ldt of 86400 gives one day
        /// after it, and a negative ldt gives a time before it. The result has
        /// DateTimeKind.Unspecified. On failure, time is default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public CCAuxErrorCS.eErr getInitialTime(out DateTime time)
        {
            int ldt;
            CCAuxErrorCS.eErr err = Smart_getInitialTime(m_pObject, out ldt);

            if (err == CCAuxErrorCS.eErr.ERR_NO_ERROR)
            {
                time = new DateTime(1970, 1, 1).AddSeconds(ldt);
            }
            else
            {
                time = new DateTime();
            }

            return err;
        }


        /// <summary>
        /// Same conversion as getInitialTime, using the second initial-time export.
        /// </summary>
        public CCAuxErrorCS.eErr getInitialTime2(out DateTime time)
        {
            int ldt;
            CCAuxErrorCS.eErr err = Smart_getInitialTime2(m_pObject, out ldt);

            if (err == CCAuxErrorCS.eErr.ERR_NO_ERROR)
            {
                time = new DateTime(1970, 1, 1).AddSeconds(ldt);
            }
            else
            {
                time = new DateTime();
            }

            return err;
        }
    }
}
