/*
 * Wraps the native buzzer object from CCAux2.dll. The constructor obtains a handle with GetBuzzer,
 * and the getters and setters forward it to matching native calls and return their eErr status
 * unchanged. Dispose or the finalizer releases the handle once with Buzzer_release.
 */
namespace DrasaBex {
	using System;
	using System.Runtime.InteropServices;

    public class CCBuzzerCS : IDisposable {
        /// <summary>
        /// Native buzzer handle. It becomes zero after release, which guards against a second
        /// release.
        /// </summary>
        private IntPtr m_pObject;

        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_getFrequency(IntPtr pObj, out UInt16 frequency);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_getVolume(IntPtr pObj, out UInt16 volume);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_getTrigger(IntPtr pObj, out bool trigger);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_setFrequency(IntPtr pObj, UInt16 frequency);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_setVolume(IntPtr pObj, UInt16 volume);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_setTrigger(IntPtr pObj, bool trigger);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_buzze(IntPtr pObj, int time, bool blocking);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr Buzzer_release(IntPtr pObj);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern IntPtr GetBuzzer ();

		//Constructor
		public CCBuzzerCS () {
			// The handle is stored unchecked. If it is zero, Dispose skips the release and every
			// method passes zero to native code.
			m_pObject = GetBuzzer ();
		}

		//Destructor
		~CCBuzzerCS () {
			Dispose (false);
		}

		public void Dispose () {
			Dispose (true);
		}

		/// <summary>
		/// Releases the handle, then zeroes it so later calls skip the release. Finalization is
		/// suppressed only on the explicit path.
		/// </summary>
		protected virtual void Dispose (bool bDisposing) {
			if (m_pObject != System.IntPtr.Zero) {
				Buzzer_release (m_pObject);
				m_pObject = System.IntPtr.Zero;
			}

			if (bDisposing) {
				GC.SuppressFinalize (this);
			}
		}

		public CCAuxErrorCS.eErr getFrequency(out UInt16 frequency)
		{
			return (Buzzer_getFrequency(m_pObject, out frequency));
		}

		public CCAuxErrorCS.eErr getVolume(out UInt16 volume)
		{
			return (Buzzer_getVolume(m_pObject, out volume));
		}

		public CCAuxErrorCS.eErr getTrigger(out bool trigger)
		{
			return (Buzzer_getTrigger(m_pObject, out trigger));
		}

		/// <summary>
		/// No range check happens here, so any UInt16 value reaches native code as given. The same
		/// holds for setVolume.
		/// </summary>
		public CCAuxErrorCS.eErr setFrequency(UInt16 frequency)
		{
			return (Buzzer_setFrequency(m_pObject, frequency));
		}

		public CCAuxErrorCS.eErr setVolume(UInt16 volume)
		{
			return (Buzzer_setVolume(m_pObject, volume));
		}

		public CCAuxErrorCS.eErr setTrigger(bool trigger)
		{
			return (Buzzer_setTrigger(m_pObject, trigger));
		}

		/// <summary>
		/// Although it shares the setTrigger name, this overload calls Buzzer_buzze with the time
		/// and blocking flag, not Buzzer_setTrigger. Callers select it by passing two arguments.
		/// </summary>
		public CCAuxErrorCS.eErr setTrigger(int time, bool blocking)
		{
			return Buzzer_buzze(m_pObject, time, blocking);
		}
	}
}
