using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    /// <summary>
    /// Wraps one native firmware-upgrade object with the same ownership rules as CCVideoCS. The
    /// handle from GetFirmwareUpgrade is released once, by Dispose or by the finalizer.
    /// </summary>
    public class CCFirmwareUpgradeCS : IDisposable
    {
        private IntPtr m_pObject = IntPtr.Zero;

        public CCFirmwareUpgradeCS()
        {
            // The handle is stored unchecked. A zero handle is never released.
            m_pObject = CCFirmwareUpgradeCS.GetFirmwareUpgrade();
        }

        /// <summary>
        /// CCFirmwareUpgrade Destructor
        /// </summary>
        ~CCFirmwareUpgradeCS()
        {
            Dispose(false);
        }


        /// <summary>
        /// Releases all resource used attached to this instance (managed and unmanaged)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose method, disposes the instance
        /// </summary>
        /// <param name="bDisposing"></param>
        protected virtual void Dispose(bool bDisposing)
        {
            // Releasing and zeroing together mean the native object is released at most once, even
            // if Dispose runs and then the finalizer runs.
            if (m_pObject != IntPtr.Zero)
            {
                CCFirmwareUpgradeCS.FirmwareUpgrade_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        #region Enums and structs
        /// <summary>
        /// These values are read from native memory inside UpgradeStatus, so both the numbers and
        /// the uint size must stay as they are. UPGRADE_COMPLETE and UPGRADE_COMPLETE_WITH_ERRORS
        /// are the two end states.
        /// </summary>
        public enum UpgradeAction : uint
        {
            UPGRADE_INIT =                    0,  //Initializing upgrade
            UPGRADE_PREP_COM =                1,  //Preparing for communication with settop box (fpga)
            UPGRADE_READING_FILE =            2,  //Reading from file (.fpga or .bin)
            UPGRADE_CONVERTING_FILE =         3,  //Converts from bin to rbf
            UPGRADE_FLASHING =                4,  //Flashing process
            UPGRADE_VERIFYING =               5,  //Verifying
            UPGRADE_COMPLETE =                6,  //Done
            UPGRADE_COMPLETE_WITH_ERRORS =    7   //Completed with errors
        }

        /// <summary>
        /// This struct is filled through an out parameter using the default sequential layout.
        /// Field order and field types therefore define the layout the native side writes into;
        /// reordering or resizing a field shifts what every later field reads.
        /// </summary>
        public struct UpgradeStatus
        {
            public UpgradeAction currentAction;
            public byte percent;
            public CCAuxErrorCS.eErr errorCode;
        }
        #endregion


        #region Functions
        /// <summary>
        /// Start FPGA Firmware Upgrade
        /// </summary>
        /// <param name="filename">Path to rbf or fpga file to upgrade</param>
        /// <param name="blocking">
        /// True to block further execution until firmware upgrade has finished and returned status.
        /// False to continue execution without waiting.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFpgaUpgrade(string filename, bool blocking)
        {
            // Any exception, including NullReferenceException from a null filename, is shown in a
            // message box and reported as OPEN_FAILED. The message box blocks the calling thread.
            try
            {
                // This builds a zero-terminated path in the system's ANSI code page. Example:
                // "fw.rbf" has 6 bytes, giving 7 bytes with byte 6 set to 0.
                byte[] strBytes = Encoding.Default.GetBytes(filename);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                // The byte array is pinned only while this call runs. With blocking false, the
                // summary says the call returns without waiting; progress is then read through
                // getUpgradeStatus.
                return CCFirmwareUpgradeCS.FirmwareUpgrade_startFpgaUpgrade(m_pObject, pathBytes, blocking);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Start FPGA Firmware Upgrade (not supported, use the string overload instead)
        /// </summary>
        /// <param name="filename">Path to rbf or fpga file to upgrade</param>
        /// <param name="blocking">
        /// True to block further execution until firmware upgrade has finished and returned status.
        /// False to continue execution without waiting.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFpgaUpgrade(char[] filename, bool blocking)
        {
            // This returns NOT_SUPPORTED without calling the native library. The arguments are
            // ignored.
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Start FPGA Firmware Upgrade verifying
        /// </summary>
        /// <param name="filename">Path to rbf or fpga file to verify against.</param>
        /// <param name="blocking">
        /// True blocks the function from returning until firmware verification has finished.
        /// False returns from the function directly and runs verification in background.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFpgaVerification(string filename, bool blocking)
        {
            try
            {
                // Same zero-terminated ANSI conversion and error handling as startFpgaUpgrade.
                byte[] strBytes = Encoding.Default.GetBytes(filename);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                return CCFirmwareUpgradeCS.FirmwareUpgrade_startFpgaVerification(m_pObject, pathBytes, blocking);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Start FPGA Firmware Upgrade verifying (not supported, use the string overload instead)
        /// </summary>
        /// <param name="filename">Path to rbf or fpga file to verify against.</param>
        /// <param name="blocking">
        /// True blocks the function from returning until firmware verification has finished.
        /// False returns from the function directly and runs verification in background.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFpgaVerification(char[] filename, bool blocking)
        {
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Start (optional) SS Upgrade [Optional, Connector Boxes Only]
        /// </summary>
        /// <param name="filename">Path to file to upgrade.</param>
        /// <param name="blocking">
        /// True to block further execution until firmware upgrade has finished and returned status.
        /// False to continue execution without waiting.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startSSUpgrade(string filename, bool blocking)
        {
            try
            {
                // Same zero-terminated ANSI conversion and error handling as startFpgaUpgrade.
                byte[] strBytes = Encoding.Default.GetBytes(filename);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                return CCFirmwareUpgradeCS.FirmwareUpgrade_startSSUpgrade(m_pObject, pathBytes, blocking);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Start (optional) SS Upgrade [Optional, Connector Boxes Only] (not supported, use the string overload instead)
        /// </summary>
        /// <param name="filename">Path to file to upgrade.</param>
        /// <param name="blocking">
        /// True to block further execution until firmware upgrade has finished and returned status.
        /// False to continue execution without waiting.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startSSUpgrade(char[] filename, bool blocking)
        {
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Start (optional) SS Upgrade verifying [Optional, Connector Boxes Only]
        /// </summary>
        /// <param name="filename">Path to file to verify against.</param>
        /// <param name="blocking">
        /// True blocks the function from returning until firmware verification has finished.
        /// False returns from the function directly and runs verification in background.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startSSVerification(string filename, bool blocking)
        {
            try
            {
                // Same zero-terminated ANSI conversion and error handling as startFpgaUpgrade.
                byte[] strBytes = Encoding.Default.GetBytes(filename);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                return CCFirmwareUpgradeCS.FirmwareUpgrade_startSSVerification(m_pObject, pathBytes, blocking);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Start (optional) SS Upgrade verifying [Optional, Connector Boxes Only] (not supported, use the string overload instead)
        /// </summary>
        /// <param name="filename">Path to file to verify against.</param>
        /// <param name="blocking">
        /// True blocks the function from returning until firmware verification has finished.
        /// False returns from the function directly and runs verification in background.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startSSVerification(char[] filename, bool blocking)
        {
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Start Front Upgrade [Optional, Connector Boxes Only]
        /// </summary>
        /// <param name="filename">Path to file to upgrade.</param>
        /// <param name="blocking">
        /// True to block further execution until firmware upgrade has finished and returned status.
        /// False to continue execution without waiting.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFrontUpgrade(string filename, bool blocking)
        {
            try
            {
                // Same zero-terminated ANSI conversion and error handling as startFpgaUpgrade.
                byte[] strBytes = Encoding.Default.GetBytes(filename);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                return CCFirmwareUpgradeCS.FirmwareUpgrade_startFrontUpgrade(m_pObject, pathBytes, blocking);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Start Front Upgrade [Optional, Connector Boxes Only] (not supported, use the string overload instead)
        /// </summary>
        /// <param name="filename">Path to file to upgrade.</param>
        /// <param name="blocking">
        /// True to block further execution until firmware upgrade has finished and returned status.
        /// False to continue execution without waiting.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFrontUpgrade(char[] filename, bool blocking)
        {
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Start (optional) Front Upgrade verifying [Optional, Connector Boxes Only]
        /// </summary>
        /// <param name="filename">Path to file to verify against.</param>
        /// <param name="blocking">
        /// True blocks the function from returning until firmware verification has finished.
        /// False returns from the function directly and runs verification in background.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFrontVerification(string filename, bool blocking)
        {
            try
            {
                // Same zero-terminated ANSI conversion and error handling as startFpgaUpgrade.
                byte[] strBytes = Encoding.Default.GetBytes(filename);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                return CCFirmwareUpgradeCS.FirmwareUpgrade_startFrontVerification(m_pObject, pathBytes, blocking);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Start (optional) Front Upgrade verifying [Optional, Connector Boxes Only] (not supported, use the string overload instead)
        /// </summary>
        /// <param name="filename">Path to file to verify against.</param>
        /// <param name="blocking">
        /// True blocks the function from returning until firmware verification has finished.
        /// False returns from the function directly and runs verification in background.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr startFrontVerification(char[] filename, bool blocking)
        {
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }
        
        /// <summary>
        /// Get firmware upgrade status.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="blocking"></param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getUpgradeStatus(out UpgradeStatus status, bool blocking)
        {
            // Poll this after a non-blocking start. A currentAction of UPGRADE_COMPLETE or
            // UPGRADE_COMPLETE_WITH_ERRORS marks the end of the sequence, and errorCode carries
            // the outcome.
            return CCFirmwareUpgradeCS.FirmwareUpgrade_getUpgradeStatus(m_pObject, out status, blocking);
        }

        ///<summary>
        ///Shut down videoalive box which is necessary to be able to perform an hard reboot of
        ///system. As fpga upgrade maintain previous writes to internal registers, fpga upgrade
        ///fails without this function.
        ///</summary>
        ///<returns>The status of the call</returns>
        public CCAuxErrorCS.eErr shutDown()
        {
            return CCFirmwareUpgradeCS.FirmwareUpgrade_shutDown(m_pObject);
        }
        #endregion


        #region Native Dll Imports
        /// <summary>
        /// LPArray passes only a pointer with no length, so the appended zero byte ends the path.
        /// bool is marshaled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_startFpgaUpgrade(IntPtr pObj,
            [MarshalAs(UnmanagedType.LPArray)]byte[] filename, bool blocking);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_startFpgaVerification(IntPtr pObj,
            [MarshalAs(UnmanagedType.LPArray)]byte[] filename, bool blocking);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_startSSUpgrade(IntPtr pObj,
            [MarshalAs(UnmanagedType.LPArray)]byte[] filename, bool blocking);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_startSSVerification(IntPtr pObj,
            [MarshalAs(UnmanagedType.LPArray)]byte[] filename, bool blocking);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_startFrontUpgrade(IntPtr pObj,
            [MarshalAs(UnmanagedType.LPArray)]byte[] filename, bool blocking);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_startFrontVerification(IntPtr pObj,
            [MarshalAs(UnmanagedType.LPArray)]byte[] filename, bool blocking);
        /// <summary>
        /// The struct is marshaled by layout, so UpgradeStatus must keep its field order and types.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_getUpgradeStatus(IntPtr pObj, out UpgradeStatus status, bool blocking);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_shutDown(IntPtr pObj);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr FirmwareUpgrade_release(IntPtr pObj);
        /// <summary>
        /// This is called once per constructor. Its matching release is FirmwareUpgrade_release in
        /// Dispose.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern IntPtr GetFirmwareUpgrade();
        #endregion
    }
}
