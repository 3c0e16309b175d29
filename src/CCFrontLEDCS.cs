/*
 * Drives the front LED through a native handle. It covers the blink signal as frequency and duty
 * cycle, on, off and idle times with a pulse count, the color as RGB bytes or a preset, switching
 * the LED off, and whether it is enabled during startup. The constructor takes the handle from
 * GetFrontLED, each public method forwards it to one native export and returns the status code
 * unchanged, and Dispose or the finalizer releases it once. Settings live only on the native side,
 * and the class caches none of them.
 */
using System;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    public class CCFrontLEDCS : IDisposable
    {
        /// <summary>
        /// Native handle used by every call; it becomes IntPtr.Zero once released, which prevents a
        /// second release.
        /// </summary>
        private IntPtr m_pObject;

        /// <summary>
        /// Preset colors marshalled as uint, from RED at 0 through YELLOW at 5; UNDEFINED_COLOR is
        /// 6.
        /// </summary>
        public enum CCAuxColor : uint
        {
            RED = 0,
            GREEN,
            BLUE,
            MAGENTA,
            PINK,
            YELLOW,
            UNDEFINED_COLOR
        }

        #region Imports from CCAux2.DLL
        /// <summary>
        /// Frequency crosses as a double and duty cycle as a byte, so the type alone limits duty
        /// cycle to 0 through 255.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getSignal(IntPtr pObj, out double frequency, out byte dutyCycle);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getOnTime(IntPtr pObj,out byte onTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getOffTime(IntPtr pObj, out byte offTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getIdleTime(IntPtr pObj, out byte idleTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getNrOfPulses(IntPtr pObj, out byte nrOfPulses);

        /// <summary>
        /// Three separate out bytes, one per channel, each 0 to 255.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getColor(IntPtr pObj, out byte red, out byte green, out byte blue);

        /// <summary>
        /// Reports the color as a CCAuxColor preset rather than RGB; both forms are exposed as
        /// getColor overloads below.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getStandardColor(IntPtr pObj, out CCAuxColor color);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_getEnabledDuringStartup(IntPtr pObj, out CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setSignal(IntPtr pObj, double frequency, byte dutyCycle);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setOnTime(IntPtr pObj, byte onTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setOffTime(IntPtr pObj, byte offTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setIdleTime(IntPtr pObj, byte idleTime);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setNrOfPulses(IntPtr pObj, byte nrOfPulses);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setColor(IntPtr pObj, byte red, byte green, byte blue);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setStandardColor(IntPtr pObj, CCAuxColor color);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setOff(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_setEnabledDuringStartup(IntPtr pObj, CCStatus status);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern CCAuxErrorCS.eErr FrontLED_release(IntPtr pObj);

        [DllImport("CCAux2.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetFrontLED();
        #endregion

        /// <summary>
        /// The returned handle is stored without a check; a zero handle makes Dispose skip the
        /// release.
        /// </summary>
        public CCFrontLEDCS()
        {
            m_pObject = GetFrontLED();
        }

        ~CCFrontLEDCS()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// bDisposing is true only when called from Dispose, and only then is finalization
        /// suppressed; the finalizer path just releases the handle.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pObject != IntPtr.Zero)
            {
                FrontLED_release(m_pObject);
                m_pObject = IntPtr.Zero;
            }

            if (bDisposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public CCAuxErrorCS.eErr getSignal(out double frequency, out byte dutyCycle)
        {
            return FrontLED_getSignal(m_pObject, out frequency, out dutyCycle);
        }


        public CCAuxErrorCS.eErr getOnTime(out byte onTime)
        {
            return FrontLED_getOnTime(m_pObject, out onTime);
        }


        public CCAuxErrorCS.eErr getOffTime(out byte offTime)
        {
            return FrontLED_getOffTime(m_pObject, out offTime);
        }


        public CCAuxErrorCS.eErr getIdleTime(out byte idleTime)
        {
            return FrontLED_getIdleTime(m_pObject, out idleTime);
        }


        public CCAuxErrorCS.eErr getNrOfPulses(out byte nrOfPulses)
        {
            return FrontLED_getNrOfPulses(m_pObject, out nrOfPulses);
        }

        /// <summary>
        /// RGB overload, chosen by its three out byte arguments; each channel comes back as a byte.
        /// </summary>
        public CCAuxErrorCS.eErr getColor(out byte red, out byte green, out byte blue)
        {
            return FrontLED_getColor(m_pObject, out red, out green, out blue);
        }

        /// <summary>
        /// Preset overload, chosen by its single out CCAuxColor argument; it calls the
        /// standard-color export instead of the RGB one.
        /// </summary>
        public CCAuxErrorCS.eErr getColor(out CCAuxColor color)
        {
            return FrontLED_getStandardColor(m_pObject, out color);
        }


        public CCAuxErrorCS.eErr getEnabledDuringStartup(out CCStatus status)
        {
            return FrontLED_getEnabledDuringStartup(m_pObject, out status);
        }

        /// <summary>
        /// Both values go to one native call, so frequency and duty cycle change together.
        /// </summary>
        public CCAuxErrorCS.eErr setSignal(double frequency, byte dutyCycle)
        {
            return FrontLED_setSignal(m_pObject, frequency, dutyCycle);
        }

        /// <summary>
        /// onTime, offTime, idleTime and nrOfPulses each have their own setter and are sent one
        /// call at a time, so a pattern built from several of them is applied in the order the
        /// caller makes those calls.
        /// </summary>
        public CCAuxErrorCS.eErr setOnTime(byte onTime)
        {
            return FrontLED_setOnTime(m_pObject, onTime);
        }

        public CCAuxErrorCS.eErr setOffTime(byte offTime)
        {
            return FrontLED_setOffTime(m_pObject, offTime);
        }

        public CCAuxErrorCS.eErr setIdleTime(byte idleTime)
        {
            return FrontLED_setIdleTime(m_pObject, idleTime);
        }

        public CCAuxErrorCS.eErr setNrOfPulses(byte nrOfPulses)
        {
            return FrontLED_setNrOfPulses(m_pObject, nrOfPulses);
        }

        /// <summary>
        /// Sends all three channels in one call; for example, setColor(255, 255, 0) passes full red
        /// and green with no blue.
        /// </summary>
        public CCAuxErrorCS.eErr setColor(byte red, byte green, byte blue)
        {
            return FrontLED_setColor(m_pObject, red, green, blue);
        }

        /// <summary>
        /// Passes the preset as its uint value; for example, BLUE is sent as 2.
        /// </summary>
        public CCAuxErrorCS.eErr setColor(CCAuxColor color)
        {
            return FrontLED_setStandardColor(m_pObject, color);
        }

        /// <summary>
        /// Only the handle is sent; this wrapper changes no color or timing value itself.
        /// </summary>
        public CCAuxErrorCS.eErr setOff()
        {
            return FrontLED_setOff(m_pObject);
        }

        /// <summary>
        /// CCStatus crosses as an int, so ENABLED and ON both send 1.
        /// </summary>
        public CCAuxErrorCS.eErr setEnabledDuringStartup(CCStatus status)
        {
            return FrontLED_setEnabledDuringStartup(m_pObject, status);
        }
    }
}
