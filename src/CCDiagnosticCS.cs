/*
 * Reads diagnostic data from CCAux2.dll: temperatures, startup and shutdown reasons, hardware
 * error status, usage timers and power cycle count. It also defines the eErr result codes and the
 * text lookup used by every wrapper here. CCDiagnosticCS follows the same lifetime as the other
 * wrappers: it takes one native pointer in the constructor, passes it to every call and releases
 * it once through Dispose or the finalizer. The static CCAuxErrorCS holds no handle, so
 * GetErrorString can be called at any time.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCDiagnosticCS : IDisposable
    {
        private IntPtr m_pObject;
        public CCDiagnosticCS() { this.m_pObject = GetDiagnostic(); }

        /// <summary>
        /// Implicit values 0 to 7 as uint; getPMTemp reports which of these applies to the sensor
        /// at a given index, so reordering the names changes how a returned number is named.
        /// </summary>
        public enum JidaSensorType : uint
        {
            TEMP_CPU, TEMP_BOX, TEMP_ENV, TEMP_BOARD, TEMP_BACKPLANE, TEMP_CHIPSETS, TEMP_VIDEO, TEMP_OTHER
        };

        /// <summary>
        /// Seven UInt64 fields, 56 bytes, in default sequential layout, filled by getTimer in one
        /// call in declaration order; reordering or adding fields changes what each field receives.
        /// </summary>
        public struct TimerType
        {
            public UInt64 TotRunTime;
            public UInt64 TotSuspTime;
            public UInt64 TotHeatTime;
            public UInt64 RunTime40_60;
            public UInt64 RunTime60_70;
            public UInt64 RunTime70_80;
            public UInt64 Above80RunTime;
        };

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getSSTemp(IntPtr pObj, out Int16 temperature);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getPCBTemp(IntPtr pObj, out Int16 temperature);

        /// <summary>
        /// Unlike the single-sensor temperature calls, this takes a byte index and returns the
        /// reading together with the JidaSensorType that labels it.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getPMTemp(IntPtr pObj, byte index, out Int16 temperature, out JidaSensorType jst);

        /// <summary>
        /// Reasons and the hardware error code arrive as raw Int16 numbers; nothing here maps them
        /// to names.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getStartupReason(IntPtr pObj, out Int16 reason);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getShutDownReason(IntPtr pObj, out Int16 reason);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getHwErrorStatus(IntPtr pObj, out Int16 errorCode);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getTimer(IntPtr pObj, out TimerType times);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getMinMaxTemp(IntPtr pObj, out Int16 minTemp, out Int16 maxTemp);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_getPowerCycles(IntPtr pObj, out UInt16 powerCycles);

        /// <summary>
        /// Takes only the handle and returns only an eErr, unlike every other Diagnostic_ call
        /// here, each of which returns data through out parameters.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_clearHwErrorStatus(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Diagnostic_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern System.IntPtr GetDiagnostic();

        ~CCDiagnosticCS()
        {
            // dispose unmanaged resources
            Dispose(false);
        }

        public void Dispose() { Dispose(true); }

        /// <summary>
        /// Releases the pointer once and zeroes it, so a second Dispose skips the release; only the
        /// Dispose path suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != System.IntPtr.Zero)
            {
                Diagnostic_release(this.m_pObject);
                m_pObject = System.IntPtr.Zero;
            }
            if (bDisposing)
            {
                // since we have done the cleanup already there is no need for the finalizer
                System.GC.SuppressFinalize(this);
            }
        }

        public CCAuxErrorCS.eErr getSSTemp(out Int16 temperature) { return Diagnostic_getSSTemp(this.m_pObject, out temperature); }

        public CCAuxErrorCS.eErr getPCBTemp(out Int16 temperature) { return Diagnostic_getPCBTemp(this.m_pObject, out temperature); }

        public CCAuxErrorCS.eErr getPMTemp(byte index, out Int16 temperature, out JidaSensorType jst)
        { return Diagnostic_getPMTemp(this.m_pObject, index, out temperature, out jst); }

        public CCAuxErrorCS.eErr getStartupReason(out Int16 reason) { return Diagnostic_getStartupReason(this.m_pObject, out reason); }

        public CCAuxErrorCS.eErr getShutDownReason(out Int16 reason) { return Diagnostic_getShutDownReason(this.m_pObject, out reason); }

        public CCAuxErrorCS.eErr getHwErrorStatus(out Int16 errorCode) { return Diagnostic_getHwErrorStatus(this.m_pObject, out errorCode); }

        /// <summary>
        /// TimerType is a value type written through out, so the caller gets its own copy of all
        /// seven counters from a single native call.
        /// </summary>
        public CCAuxErrorCS.eErr getTimer(out TimerType times) { return Diagnostic_getTimer(this.m_pObject, out times); }

        public CCAuxErrorCS.eErr getMinMaxTemp(out Int16 minTemp, out Int16 maxTemp) { return Diagnostic_getMinMaxTemp(this.m_pObject, out minTemp, out maxTemp); }

        public CCAuxErrorCS.eErr getPowerCycles(out UInt16 powerCycles) { return Diagnostic_getPowerCycles(this.m_pObject, out powerCycles); }

        public CCAuxErrorCS.eErr clearHwErrorStatus() { return Diagnostic_clearHwErrorStatus(this.m_pObject); }
    }

    /// <summary>
    /// Static helpers with no handle, shared by every wrapper: the common result enum and the
    /// lookup of its text.
    /// </summary>
    public static class CCAuxErrorCS
    {
        /// <summary>
        /// Int-backed codes numbered by position: SUCCESS is 0, OPEN_FAILED is 1, and so on up to
        /// MEM_ALLOC_FAIL at 32. Inserting or reordering a member shifts every later value and
        /// breaks the match with the numbers the library returns.
        /// </summary>
        public enum eErr
        {
            SUCCESS, // == Success !!!
            OPEN_FAILED,
            NOT_SUPPORTED,
            UNKNOWN_FEATURE,
            DATATYPE_MISMATCH,
            CODE_NOT_EXIST,
            BUFFER_SIZE_ERROR,
            IOCTRL_FAIL,
            INVALID_DATA,
            INVALID_PARAMETER,
            CREATE_THREAD_ERROR,
            IN_PROGRESS,
            CHECKSUM,
            INIT_FAILED,
            VERIFY_FAILED,
            DEVICE_READ_DATA_FAILED,
            DEVICE_WRITE_DATA_FAILED,
            COMMAND_FAILED,
            EEPROM_ERROR,
            JIDA_TEMP_ERROR,
            AVERAGE_CALC_STARTED,
            NOT_RUNNING,
            I2C_EXPANDER_READ_FAILED,
            I2C_EXPANDER_WRITE_FAILED,
            I2C_EXPANDER_INIT_FAILED,
            NEWER_SS_VERSION_REQUIRED,
            NEWER_FPGA_VERSION_REQUIRED,
            NEWER_FRONT_VERSION_REQUIRED,
            TELEMATICS_GPRS_NOT_AVAILABLE,
            TELEMATICS_WLAN_NOT_AVAILABLE,
            TELEMATICS_BT_NOT_AVAILABLE,
            TELEMATICS_GPS_NOT_AVAILABLE,
            MEM_ALLOC_FAIL,
            /// <summary>
            /// These three aliases all equal 0, so each compares equal to SUCCESS; ToString on a
            /// zero value may print any of the four names, so compare values, not strings.
            /// </summary>
            OK = SUCCESS,
            ERR_NO_ERROR = SUCCESS,
            NO_ERR = SUCCESS
        };

        /// <summary>
        /// The returned text is the library's own constant ANSI string, which the A suffix of the
        /// export name matches; it is copied and never freed here.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetErrorStringA(eErr err);

        /// <summary>
        /// Marshal.PtrToStringAnsi copies the native text into a managed string and returns null
        /// when the pointer is IntPtr.Zero, so callers should allow for a null result.
        /// </summary>
        public static string GetErrorString(eErr err) { return Marshal.PtrToStringAnsi(GetErrorStringA(err)); }
    }
}
