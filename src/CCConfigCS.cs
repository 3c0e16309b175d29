/*
 * Exposes the device's stored configuration from CCAux2.dll as paired get and set methods. The
 * constructor obtains one native config pointer, and each public method passes it with its
 * arguments to the matching Config_ export. Every method returns the eErr result as is, and
 * Dispose or the finalizer releases the pointer once. Out values are written by the native call,
 * and the wrapper never checks the returned code, so a value read after a failed call should not
 * be used. Each getter and its setter take the same type, so a value that was read can be written
 * back unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCConfigCS : IDisposable
    {
        /// <summary>
        /// Pointer shared by all Config_ calls; it is zeroed after release so that a repeated
        /// Dispose or a later finalizer does not release it twice.
        /// </summary>
        private IntPtr m_pObject;
        public CCConfigCS() { this.m_pObject = GetConfig(); }

        /// <summary>
        /// Has no explicit base type, so it marshals as a 32-bit int; the values are given
        /// explicitly because they are sent to the library as numbers.
        /// </summary>
        public enum TriggerConf
        {
            Front_Button_Enabled = 1,
            OnOff_Signal_Enabled = 2,
            /// <summary>
            /// Equals 1 | 2, the bitwise union of the two values above, so a bit test such as (conf
            /// &amp; TriggerConf.OnOff_Signal_Enabled) != 0 is true for both of those bits on this
            /// value.
            /// </summary>
            Both_Button_And_Signal_Enabled = 3
        };

        /// <summary>
        /// Implicit values 0, 1 and 2, marshalled as uint; the same enum serves the long press,
        /// short press and on/off signal actions.
        /// </summary>
        public enum PowerAction : uint
        {
            NoAction, ActionSuspend, ActionShutDown
        };

        /// <summary>
        /// SetLastError makes the runtime save the Win32 last error after each of these calls; it
        /// can be read through Marshal.GetLastWin32Error right after the call, before another
        /// P/Invoke overwrites it.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getStartupTriggerConfig(IntPtr pObj, out TriggerConf config);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getFrontBtnTrigTime(IntPtr pObj, out UInt16 triggertime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getExtOnOffSigTrigTime(IntPtr pObj, out UInt16 triggertime);

        /// <summary>
        /// Returns two values from one call, a status and a maximum time, which setSuspendMaxTime
        /// takes back in the same order.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getSuspendMaxTime(IntPtr pObj, out CCStatus status, out UInt16 maxTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getCanStartupPowerConfig(IntPtr pObj, out CCStatus status);

        /// <summary>
        /// Unlike the CAN and fan startup settings, which use CCStatus, the video startup setting
        /// travels as a raw byte.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getVideoStartupPowerConfig(IntPtr pObj, out byte config);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getExtFanStartupPowerConfig(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getStartupVoltageConfig(IntPtr pObj, out double voltage);

        /// <summary>
        /// Int16 is signed, so the limit can hold values from -32768 to 32767, negatives included.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getHeatingTempLimit(IntPtr pObj, out Int16 temperature);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getPowerOnStartup(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getLongButtonPressAction(IntPtr pObj, out CCConfigCS.PowerAction action);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getOnOffSigAction(IntPtr pObj, out CCConfigCS.PowerAction action);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_getShortButtonPressAction(IntPtr pObj, out CCConfigCS.PowerAction action);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setStartupTriggerConfig(IntPtr pObj, CCConfigCS.TriggerConf conf);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setFrontBtnTrigTime(IntPtr pObj, UInt16 triggertime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setExtOnOffSigTrigTime(IntPtr pObj, UInt16 triggertime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setSuspendMaxTime(IntPtr pObj, CCStatus status, UInt16 maxTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setCanStartupPowerConfig(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setVideoStartupPowerConfig(IntPtr pObj, byte config);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setExtFanStartupPowerConfig(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setStartupVoltageConfig(IntPtr pObj, double voltage);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setHeatingTempLimit(IntPtr pObj, Int16 temperature);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setPowerOnStartup(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setLongButtonPressAction(IntPtr pObj, CCConfigCS.PowerAction action);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setOnOffSigAction(IntPtr pObj, CCConfigCS.PowerAction action);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_setShortButtonPressAction(IntPtr pObj, CCConfigCS.PowerAction action);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr Config_release(IntPtr pObj);

        /// <summary>
        /// Called once per instance by the constructor; if it returns IntPtr.Zero, Dispose has
        /// nothing to release.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern System.IntPtr GetConfig();

        /// <summary>
        /// Runs on the finalizer thread only when Dispose was never called, because Dispose(true)
        /// suppresses it; it still releases the native pointer.
        /// </summary>
        ~CCConfigCS()
        {
            // dispose unmanaged resources
            Dispose(false);
        }

        public void Dispose() { Dispose(true); }

        /// <summary>
        /// Derived classes that override this must call it so that the pointer is released; with
        /// bDisposing false only the native release runs, since finalization is already under way.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != System.IntPtr.Zero)
            {
                Config_release(this.m_pObject);
                m_pObject = System.IntPtr.Zero;
            }
            if (bDisposing)
            {
                // since we have done the cleanup already there is no need for the finalizer
                System.GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Each getter below writes its out argument through the native call and returns the eErr
        /// unchanged; callers compare the result with eErr.SUCCESS or pass it to
        /// CCAuxErrorCS.GetErrorString for text.
        /// </summary>
        public CCAuxErrorCS.eErr getStartupTriggerConfig(out CCConfigCS.TriggerConf config) { return Config_getStartupTriggerConfig(this.m_pObject, out config); }

        /// <summary>
        /// The trigger time is read as an unsigned 16-bit value, 0 to 65535; the same range applies
        /// to setFrontBtnTrigTime.
        /// </summary>
        public CCAuxErrorCS.eErr getFrontBtnTrigTime(out UInt16 triggertime) { return Config_getFrontBtnTrigTime(this.m_pObject, out triggertime); }

        public CCAuxErrorCS.eErr getExtOnOffSigTrigTime(out UInt16 triggertime) { return Config_getExtOnOffSigTrigTime(this.m_pObject, out triggertime); }

        /// <summary>
        /// Both out values come from one native call, so status and maxTime come from the same
        /// read.
        /// </summary>
        public CCAuxErrorCS.eErr getSuspendMaxTime(out CCStatus status, out UInt16 maxTime) { return Config_getSuspendMaxTime(this.m_pObject, out status, out maxTime); }

        public CCAuxErrorCS.eErr getCanStartupPowerConfig(out CCStatus status) { return Config_getCanStartupPowerConfig(this.m_pObject, out status); }

        public CCAuxErrorCS.eErr getVideoStartupPowerConfig(out byte config) { return Config_getVideoStartupPowerConfig(this.m_pObject, out config); }

        public CCAuxErrorCS.eErr getExtFanStartupPowerConfig(out CCStatus status) { return Config_getExtFanStartupPowerConfig(this.m_pObject, out status); }

        public CCAuxErrorCS.eErr getStartupVoltageConfig(out double voltage) { return Config_getStartupVoltageConfig(this.m_pObject, out voltage); }

        public CCAuxErrorCS.eErr getHeatingTempLimit(out Int16 temperature) { return Config_getHeatingTempLimit(this.m_pObject, out temperature); }

        public CCAuxErrorCS.eErr getPowerOnStartup(out CCStatus status) { return Config_getPowerOnStartup(this.m_pObject, out status); }

        /// <summary>
        /// The three action getters share PowerAction; a number outside 0 to 2 that the library
        /// returns still lands in the enum, because C# does not check enum ranges on assignment.
        /// </summary>
        public CCAuxErrorCS.eErr getLongButtonPressAction(out CCConfigCS.PowerAction action) { return Config_getLongButtonPressAction(this.m_pObject, out action); }

        public CCAuxErrorCS.eErr getOnOffSigAction(out CCConfigCS.PowerAction action) { return Config_getOnOffSigAction(this.m_pObject, out action); }

        public CCAuxErrorCS.eErr getShortButtonPressAction(out CCConfigCS.PowerAction action) { return Config_getShortButtonPressAction(this.m_pObject, out action); }

        /// <summary>
        /// Each setter below passes its argument by value to the native export and returns its
        /// eErr. Nothing is validated on this side, so an out-of-range value reaches the library as
        /// given, and any rejection comes back as the eErr.
        /// </summary>
        public CCAuxErrorCS.eErr setStartupTriggerConfig(CCConfigCS.TriggerConf conf) { return Config_setStartupTriggerConfig(this.m_pObject, conf); }

        public CCAuxErrorCS.eErr setFrontBtnTrigTime(UInt16 triggertime) { return Config_setFrontBtnTrigTime(this.m_pObject, triggertime); }

        public CCAuxErrorCS.eErr setExtOnOffSigTrigTime(UInt16 triggertime) { return Config_setExtOnOffSigTrigTime(this.m_pObject, triggertime); }

        public CCAuxErrorCS.eErr setSuspendMaxTime(CCStatus status, UInt16 maxTime) { return Config_setSuspendMaxTime(this.m_pObject, status, maxTime); }

        public CCAuxErrorCS.eErr setCanStartupPowerConfig(CCStatus status) { return Config_setCanStartupPowerConfig(this.m_pObject, status); }

        public CCAuxErrorCS.eErr setVideoStartupPowerConfig(byte config) { return Config_setVideoStartupPowerConfig(this.m_pObject, config); }

        public CCAuxErrorCS.eErr setExtFanStartupPowerConfig(CCStatus status) { return Config_setExtFanStartupPowerConfig(this.m_pObject, status); }

        /// <summary>
        /// The voltage is passed as an 8-byte double, so a fractional value such as 12.5 is sent
        /// exactly as given.
        /// </summary>
        public CCAuxErrorCS.eErr setStartupVoltageConfig(double voltage) { return Config_setStartupVoltageConfig(this.m_pObject, voltage); }

        /// <summary>
        /// An int such as 40000 does not convert implicitly to Int16; it needs an explicit cast,
        /// which in the default unchecked context wraps it to -25536 before it is sent.
        /// </summary>
        public CCAuxErrorCS.eErr setHeatingTempLimit(Int16 temperature) { return Config_setHeatingTempLimit(this.m_pObject, temperature); }

        public CCAuxErrorCS.eErr setPowerOnStartup(CCStatus status) { return Config_setPowerOnStartup(this.m_pObject, status); }

        public CCAuxErrorCS.eErr setLongButtonPressAction(CCConfigCS.PowerAction action) { return Config_setLongButtonPressAction(this.m_pObject, action); }

        public CCAuxErrorCS.eErr setOnOffSigAction(CCConfigCS.PowerAction action) { return Config_setOnOffSigAction(this.m_pObject, action); }

        public CCAuxErrorCS.eErr setShortButtonPressAction(CCConfigCS.PowerAction action) { return Config_setShortButtonPressAction(this.m_pObject, action); }

    }
}
