/*
 * Wraps the native touch screen object from CCAux2.dll, exposing its mode, its right-click time
 * and a set of advanced parameters selected by enum. The constructor takes the handle from
 * GetTouchScreen. Each method forwards that handle and returns the native eErr status. Dispose or
 * the finalizer releases the handle once with TouchScreen_release.
 */
namespace DrasaBex {
	using System;
	using System.Runtime.InteropServices;

	public class CCTouchScreenCS : IDisposable {
		private IntPtr m_pObject;

		/// <summary>
		/// Members have implicit values 0 to 3 and cross to native code as that uint, so reordering
		/// or inserting members changes what native code receives.
		/// </summary>
		public enum TouchScreenModeSettings : uint {
			MOUSE_NEXT_BOOT,
			TOUCH_NEXT_BOOT,
			MOUSE_NOW,
			TOUCH_NOW
		}

		/// <summary>
		/// One setter and one getter handle all of these by key. A member's value, 0 to 11 in
		/// declared order, selects the parameter, so changing the order changes which parameter
		/// native code reads or writes.
		/// </summary>
		public enum TSAdvancedSettingsParameter : uint {
			TS_RIGHT_CLICK_TIME,
			TS_LOW_LEVEL,
			TS_UNTOUCHLEVEL,
			TS_DEBOUNCE_TIME,
			TS_DEBOUNCE_TIMEOUT_TIME,
			TS_DOUBLECLICK_MAX_CLICK_TIME,
			TS_DOUBLE_CLICK_TIME,
			TS_MAX_RIGHTCLICK_DISTANCE,
			TS_USE_DEJITTER,
			TS_CALIBTATION_WIDTH,
			TS_CALIBRATION_MEASUREMENTS,
			TS_RESTORE_DEFAULT_SETTINGS
		}

		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_getMode (IntPtr pObj, out TouchScreenModeSettings config);
		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_getMouseRightClickTime (IntPtr pObj, out UInt16 time);
		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_setMode (IntPtr pObj, TouchScreenModeSettings config);
		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_setMouseRightClickTime (IntPtr pObj, UInt16 time);
		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_setAdvancedSetting (IntPtr pObj, TSAdvancedSettingsParameter param, UInt16 data);
		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_getAdvancedSetting (IntPtr pObj, TSAdvancedSettingsParameter param, out UInt16 data);
		[DllImport ("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr TouchScreen_release (IntPtr pObj);

        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern IntPtr GetTouchScreen ();

		//Constructor
		public CCTouchScreenCS () {
			// The handle is stored unchecked. A zero handle makes Dispose skip the release.
			m_pObject = GetTouchScreen ();
		}

		//Destructor
		~CCTouchScreenCS () {
			Dispose (false);
		}

		public void Dispose () {
			Dispose (true);
		}

		/// <summary>
		/// Releases the handle and zeroes it, so a later Dispose or the finalizer skips the native
		/// call. GC.SuppressFinalize runs only when disposing explicitly.
		/// </summary>
		protected virtual void Dispose (bool bDisposing) {
			if (m_pObject != System.IntPtr.Zero) {
				TouchScreen_release (m_pObject);
				m_pObject = System.IntPtr.Zero;
			}

			if (bDisposing) {
				GC.SuppressFinalize (this);
			}
		}
		
		public CCAuxErrorCS.eErr getMode(out TouchScreenModeSettings config)
		{
			return TouchScreen_getMode(m_pObject, out config);
		}

		public CCAuxErrorCS.eErr getMouseRightClickTime(out UInt16 time)
		{
			return TouchScreen_getMouseRightClickTime(m_pObject, out time);
		}

		public CCAuxErrorCS.eErr setMode(TouchScreenModeSettings config)
		{
			// Passes the enum value unchanged as a uint to native code. This wrapper does no
			// checking of it.
			return TouchScreen_setMode(m_pObject, config);
		}

		public CCAuxErrorCS.eErr setMouseRightClickTime(UInt16 time)
		{
			return TouchScreen_setMouseRightClickTime(m_pObject, time);
		}

		/// <summary>
		/// data is a raw UInt16 for whichever parameter is chosen. This wrapper does no
		/// per-parameter validation.
		/// </summary>
		public CCAuxErrorCS.eErr setAdvancedSetting(TSAdvancedSettingsParameter param, UInt16 data)
		{
			return TouchScreen_setAdvancedSetting(m_pObject, param, data);
		}

		/// <summary>
		/// Reads the same keyed parameters. data holds whatever native code wrote for that key.
		/// </summary>
		public CCAuxErrorCS.eErr getAdvancedSetting(TSAdvancedSettingsParameter param, out UInt16 data)
		{
			return TouchScreen_getAdvancedSetting(m_pObject, param, out data);
		}
	}
}
