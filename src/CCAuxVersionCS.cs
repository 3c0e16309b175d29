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
   * Version Information
   */
    public class CCAuxVersionCS:IDisposable
    {
        #region Native method declaration (Import from library)

        /// <summary>
        /// All six version getters share one shape: four byte out parameters. Each part of a
        /// version therefore lies between 0 and 255.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_getFPGAVersion(IntPtr pObj, out byte major, out byte minor, out byte release, out byte build);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_getSSVersion(IntPtr pObj, out byte major, out byte minor, out byte release, out byte build);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_getFrontVersion(IntPtr pObj, out byte major, out byte minor, out byte release, out byte build);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_getCCAuxVersion(IntPtr pObj, out byte major, out byte minor, out byte release, out byte build);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_getOSVersion(IntPtr pObj, out byte major, out byte minor, out byte release, out byte build);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_getCCAuxDrvVersion(IntPtr pObj, out byte major, out byte minor, out byte release, out byte build);

        
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr AuxVersion_release(IntPtr pObj);

        /// <summary>
        /// Returns the native object passed as pObj to every import above.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetAuxVersion();

        #endregion

        /// <summary>
        /// The native handle owned by this instance. IntPtr.Zero marks it as released or never
        /// obtained.
        /// </summary>
        private IntPtr m_pObject;

        /// <summary>
        /// The handle is stored as returned. When it is IntPtr.Zero, Dispose skips
        /// AuxVersion_release.
        /// </summary>
        public CCAuxVersionCS()
        {
            m_pObject = GetAuxVersion();
        }

        ~CCAuxVersionCS()
        {
            // Passes false so that GC.SuppressFinalize is only called from the explicit Dispose
            // path.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The handle is cleared right after release, so Dispose followed by the finalizer, or two
        /// Dispose calls, release the native object only once.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero)
            {
                CCAuxVersionCS.AuxVersion_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if(bDisposing)
                GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get the FPGA version number in ByteArray(byte,byte,byte,byte).
        /// </summary>
        /// <param name="major">Major version, e.g. 2 if version 2.1.3</param>
        /// <param name="minor"> Minor version, e.g 1 if version 2.1.3</param>
        /// <param name="release">Release version, e.g 3 if version 2.1.3</param>
        /// <param name="build">Build version, OBSOLETE! Don't use, retained for legacy</param>
        /// <returns><code>eErr</code>.\n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// \remarks supported by: Data on the installed unit on aux\n\n
        /// Note! this returns the fpga version on aux inteface
        public CCAuxErrorCS.eErr getFPGAVersion(out byte major, out byte minor, out byte release, out byte build)
        {
            // To compare two versions, compare major, then minor, then release. For example, 2.1.3
            // is newer than 2.0.9 because minor 1 beats 0, even though release 3 is below 9. build
            // is documented as obsolete, so leave it out of comparisons.
            return AuxVersion_getFPGAVersion(m_pObject, out major, out minor, out release, out build);
        }

        /// <summary>
        /// Get the Software version number in ByteArray(byte,byte,byte,byte).
        /// </summary>
        /// <param name="major">Major version, e.g. 2 if version 2.1.3</param>
        /// <param name="minor"> Minor version, e.g 1 if version 2.1.3</param>
        /// <param name="release">Release version, e.g 3 if version 2.1.3</param>
        /// <param name="build">Build version, OBSOLETE! Don't use, retained for legacy</param>
        /// <returns><code>eErr</code>.\n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// \remarks supported by: Data on the installed unit on aux\n\n
        /// Note! this returns the ss aux inteface given in os field
        public CCAuxErrorCS.eErr getSSVersion(out byte major, out byte minor, out byte release, out byte build)
        {
            // Check the returned eErr before trusting the bytes. On an error code, their contents
            // depend on what the native side wrote.
            return AuxVersion_getSSVersion(m_pObject, out major, out minor, out release, out build);        
        }

        /// <summary>
        /// Get the Front version number in ByteArray(byte,byte,byte,byte).
        /// </summary>
        /// <param name="major">Major version, e.g. 2 if version 2.1.3</param>
        /// <param name="minor"> Minor version, e.g 1 if version 2.1.3</param>
        /// <param name="release">Release version, e.g 3 if version 2.1.3</param>
        /// <param name="build">Build version, OBSOLETE! Don't use, retained for legacy</param>
        /// <returns><code>eErr</code>.\n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        public CCAuxErrorCS.eErr getFrontVersion(out byte major, out byte minor, out byte release, out byte build)
        {
            return AuxVersion_getFrontVersion(m_pObject, out major, out minor, out release, out build);        
        }

        /// <summary>
        /// Get the CC Aux version number in ByteArray(byte,byte,byte,byte).
        /// </summary>
        /// <param name="major">Major version, e.g. 2 if version 2.1.3</param>
        /// <param name="minor"> Minor version, e.g 1 if version 2.1.3</param>
        /// <param name="release">Release version, e.g 3 if version 2.1.3</param>
        /// <param name="build">Build version, OBSOLETE! Don't use, retained for legacy</param>
        /// <returns><code>eErr</code>.\n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// \remarks supported by: Data on the CCAux version, so you dont need to hardcode this in your app.\n\n Application installed on the unit.
        public CCAuxErrorCS.eErr getCCAuxVersion(out byte major, out byte minor, out byte release, out byte build)
        {
            return AuxVersion_getCCAuxVersion(m_pObject, out major, out minor, out release, out build);
       
        }

        /// <summary>
        /// Get the OS version number in ByteArray(byte,byte,byte,byte).
        /// </summary>
        /// <param name="major">Major version, e.g. 2 if version 2.1.3</param>
        /// <param name="minor"> Minor version, e.g 1 if version 2.1.3</param>
        /// <param name="release">Release version, e.g 3 if version 2.1.3</param>
        /// <param name="build">Build version, OBSOLETE! Don't use, retained for legacy</param>
        /// <returns><code>eErr</code>.\n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>
        /// \remarks supported by: Data on the OS and OSversion installed on the unit.
        public CCAuxErrorCS.eErr getOSVersion(out byte major, out byte minor, out byte release, out byte build)
        {
            return AuxVersion_getOSVersion(m_pObject, out major, out minor, out release, out build);        
        }
        /// <summary>
        /// Get the CCAux driver version number in ByteArray(byte,byte,byte,byte).
        /// </summary>
        /// <param name="major">Major version, e.g. 2 if version 2.1.3</param>
        /// <param name="minor"> Minor version, e.g 1 if version 2.1.3</param>
        /// <param name="release">Release version, e.g 3 if version 2.1.3</param>
        /// <param name="build">Build version, OBSOLETE! Don't use, retained for legacy</param>
        /// <returns><code>eErr</code>.\n
        ///  CCAuxErrorCS.eErr.NO_ERROR = no error
        /// </returns>      
        public CCAuxErrorCS.eErr getCCAuxDrvVersion(out byte major, out byte minor, out byte release, out byte build)
        {
            // The driver version is separate from getCCAuxVersion, so the two can differ on one
            // unit.
            return AuxVersion_getCCAuxDrvVersion(m_pObject, out major, out minor, out release, out build);
        }
    }
    /// @}
} //end of namespace DrasaBex
