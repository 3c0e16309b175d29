/*
 * Wraps a native CAN settings object from CCAux2.dll. The constructor obtains its pointer once.
 * Every public get or set method forwards that pointer, together with a network number, to the
 * matching export and returns the library's eErr code unchanged. Dispose or the finalizer hands
 * the pointer back through CanSetting_release. Nothing here inspects the returned code, so callers
 * must check for eErr.SUCCESS before trusting an out value.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCCanSettingCS : IDisposable
    {
        /// <summary>
        /// Native object handle shared by every call; it is set to IntPtr.Zero after release so
        /// that a second Dispose skips releasing it again.
        /// </summary>
        private IntPtr m_pObject;
        public CCCanSettingCS() { this.m_pObject = GetCanSetting(); }

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr CanSetting_getBaudrate(IntPtr pObj, byte net, out UInt16 baudrate);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr CanSetting_getFrameType(IntPtr pObj, byte net, out CanFrameType frameType);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr CanSetting_setBaudrate(IntPtr pObj, byte net, UInt16 baudrate);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr CanSetting_setFrameType(IntPtr pObj, byte net, CanFrameType frameType);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr CanSetting_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern System.IntPtr GetCanSetting();

        ~CCCanSettingCS()
        {
            // dispose unmanaged resources
            Dispose(false);
        }

        public void Dispose() { Dispose(true); }

        /// <summary>
        /// Called with true from Dispose and false from the finalizer; only the true path
        /// suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != System.IntPtr.Zero)
            {
                CanSetting_release(this.m_pObject);
                m_pObject = System.IntPtr.Zero;
            }
            if (bDisposing)
            {
                // since we have done the cleanup already there is no need for the finalizer
                System.GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Backed by uint so it marshals as a 32-bit unsigned value; the implicit values are 0, 1
        /// and 2, so reordering the names would change the number sent and how a returned number is
        /// read.
        /// </summary>
        public enum CanFrameType :uint
        {
            FrameStandard, FrameExtended, FrameStandardExtended
        };

        public CCAuxErrorCS.eErr getBaudrate(byte net, out UInt16 baudrate) { return CanSetting_getBaudrate(this.m_pObject, net, out baudrate); }

        public CCAuxErrorCS.eErr getFrameType(byte net, out CanFrameType frameType) { return CanSetting_getFrameType(this.m_pObject, net, out frameType); }

        public CCAuxErrorCS.eErr setBaudrate(byte net, UInt16 baudrate) { return CanSetting_setBaudrate(this.m_pObject, net, baudrate); }

        public CCAuxErrorCS.eErr setFrameType(byte net, CanFrameType frameType) { return CanSetting_setFrameType(this.m_pObject, net, frameType); }
    }
}
