/*
 * Wraps a native object handle obtained from CCAux2.dll and exposes read-only queries about the
 * unit's hardware: identification strings for the main board and an add-on board, counts of
 * connectors, and presence flags for optional parts. The constructor fetches the handle with
 * GetAbout. Every public getter passes that handle to a matching native function and returns its
 * eErr status unchanged. Dispose or the finalizer hands the handle back with About_release. String
 * getters fill a fixed 255-byte buffer and decode it only when the status is OK, while the char
 * overloads never reach native code.
 */
namespace DrasaBex {
	using System;
	using System.Runtime.InteropServices;

	public class CCAboutCS : IDisposable {
		/// <summary>
		/// Native handle shared by every call. It is set once in the constructor and reset to
		/// IntPtr.Zero after release, which is how Dispose knows not to release it twice. Getters
		/// called after Dispose pass IntPtr.Zero on to the native functions.
		/// </summary>
		private IntPtr m_pObject;

		/// <summary>
		/// Each buffer import receives a managed byte array marshalled as a pointer to its first
		/// element, plus the capacity in len, and the native side writes into that array.
		/// SetLastError lets a caller read the native error code through Marshal.GetLastWin32Error,
		/// though the wrappers here return only the eErr value.
		/// </summary>
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getMainPCBSerial(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getUnitSerial(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getMainPCBArt(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getMainManufacturingDate(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getMainHWversion(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getMainProdRev(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getMainProdArtNr(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
		/// <summary>
		/// Counts come back as a single byte each, so their range is 0 to 255.
		/// </summary>
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getNrOfETHConnections(IntPtr pObj, out byte NrOfConnections);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getNrOfCANConnections(IntPtr pObj, out byte NrOfConnections);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getNrOfVideoConnections(IntPtr pObj, out byte NrOfConnections);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getNrOfUSBConnections(IntPtr pObj, out byte NrOfConnections);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getNrOfSerialConnections(IntPtr pObj, out byte NrOfConnections);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getNrOfDigIOConnections(IntPtr pObj, out byte NrOfConnections);
		/// <summary>
		/// Without a MarshalAs attribute an out bool is marshalled as a 4-byte Win32 BOOL, where
		/// any nonzero value reads as true.
		/// </summary>
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getIsDisplayAvailable(IntPtr pObj, out bool available);
		[DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern DrasaBex.CCAuxErrorCS.eErr About_getIsTouchScreenAvailable(IntPtr pObj, out bool available);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getAddOnPCBSerial(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getAddOnPCBArt(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getAddOnManufacturingDate(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getAddOnHWversion(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)] byte[] buff, int len);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getIsWLANMounted(IntPtr pObj, out bool mounted);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getIsGPSMounted(IntPtr pObj, out bool mounted);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getIsGPRSMounted(IntPtr pObj, out bool mounted);
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_getIsBTMounted(IntPtr pObj, out bool mounted);
        /// <summary>
        /// Hands the native object back. It is called only from Dispose(bool), and only while the
        /// handle is nonzero.
        /// </summary>
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern DrasaBex.CCAuxErrorCS.eErr About_release(IntPtr pObj);
        /// <summary>
        /// Returns the native object used by every other import. The constructor stores it without
        /// checking for IntPtr.Zero.
        /// </summary>
        [DllImport("CCAux2.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
		private static extern IntPtr GetAbout ();

		/// <summary>
		/// Explicit disposal releases the handle and suppresses the finalizer, so the release
		/// happens only once.
		/// </summary>
		public void Dispose () {
			Dispose (true);
		}

		/// <summary>
		/// Shared by Dispose() and the finalizer. Zeroing the handle right after the release makes
		/// a second Dispose skip the native call, as does a finalizer run after a Dispose.
		/// bDisposing is true only on the explicit path, so only that path calls
		/// GC.SuppressFinalize.
		/// </summary>
		protected virtual void Dispose (bool bDisposing) {
			if (m_pObject != System.IntPtr.Zero) {
				About_release (m_pObject);
				m_pObject = System.IntPtr.Zero;
			}

			if (bDisposing) {
				GC.SuppressFinalize (this);
			}
		}

        /// <summary>
        /// Copies text from native code into a fresh 255-byte buffer. On OK the whole buffer is
        /// decoded as ASCII, so the string is always 255 characters long: any bytes after the text,
        /// including zero bytes, stay in it, and bytes above 127 become '?'. On any other status
        /// the out value is an empty string and the status is returned as is.
        /// </summary>
        public CCAuxErrorCS.eErr getMainPCBSerial(out string strSerial)
		{
			byte[] buff = new byte[255];

			CCAuxErrorCS.eErr ret = About_getMainPCBSerial(m_pObject, buff, 255);

			if (ret == CCAuxErrorCS.eErr.OK)
			{
				strSerial = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
			}
			else
			{
				strSerial = "";
			}

			return ret;
		}

        /// <summary>
        /// Ignores len, sets buff to the character '0' and always returns NOT_SUPPORTED without
        /// calling native code. Every out char overload in this class behaves the same way.
        /// </summary>
        public CCAuxErrorCS.eErr getMainPCBSerial(out char buff, int len)
		{
			buff = '0';
			return CCAuxErrorCS.eErr.NOT_SUPPORTED;
		}

        /// <summary>
        /// Same buffer and decoding rules as getMainPCBSerial(out string): a 255-character ASCII
        /// string on OK, an empty string otherwise.
        /// </summary>
        public CCAuxErrorCS.eErr getUnitSerial(out string strSerial)
		{
			byte[] buff = new byte[255];

			CCAuxErrorCS.eErr ret = About_getUnitSerial(m_pObject, buff, 255);

			if (ret == CCAuxErrorCS.eErr.OK)
			{
				strSerial = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
			}
			else
			{
				strSerial = "";
			}

			return ret;
		}

        public CCAuxErrorCS.eErr getUnitSerial(out char buff, int len)
		{
			buff = '0';
			return CCAuxErrorCS.eErr.NOT_SUPPORTED;
		}

        /// <summary>
        /// Follows the getMainPCBSerial pattern: a 255-byte buffer, a full-buffer ASCII decode on
        /// OK, and an empty string on any other status.
        /// </summary>
        public CCAuxErrorCS.eErr getMainPCBArt(out string strArticleNumber)
		{
			byte[] buff = new byte[255];

			CCAuxErrorCS.eErr ret = About_getMainPCBArt(m_pObject, buff, 255);

			if (ret == CCAuxErrorCS.eErr.OK)
			{
				strArticleNumber = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
			}
			else
			{
				strArticleNumber = "";
			}

			return ret;
		}

        public CCAuxErrorCS.eErr getMainPCBArt(out char buff, int len)
		{
			buff = '0';
			return CCAuxErrorCS.eErr.NOT_SUPPORTED;
		}

        /// <summary>
        /// The date comes back as raw text from the native buffer. Nothing here parses it into a
        /// DateTime, so its format is whatever the native side wrote.
        /// </summary>
        public CCAuxErrorCS.eErr getMainManufacturingDate(out string strManufacturingDate)
		{
			byte[] buff = new byte[255];

			CCAuxErrorCS.eErr ret = About_getMainManufacturingDate(m_pObject, buff, 255);

			if (ret == CCAuxErrorCS.eErr.OK)
			{
				strManufacturingDate = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
			}
			else
			{
				strManufacturingDate = "";
			}

			return ret;
		}

        public CCAuxErrorCS.eErr getMainManufacturingDate(out char buff, int len)
		{
			buff = '0';
			return CCAuxErrorCS.eErr.NOT_SUPPORTED;
		}

        /// <summary>
        /// Same 255-byte buffer pattern, so the returned version string keeps the unused buffer
        /// bytes after the text.
        /// </summary>
        public CCAuxErrorCS.eErr getMainHWversion(out string strHwRev)
        {
            byte[] buff = new byte[255];

            CCAuxErrorCS.eErr ret = About_getMainHWversion(m_pObject, buff, 255);

            if (ret == CCAuxErrorCS.eErr.OK)
            {
                strHwRev = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
            }
            else
            {
                strHwRev = "";
            }

            return ret;
        }

        public CCAuxErrorCS.eErr getMainHWversion(out char buff, int len)
        {
            buff = '0';
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Same buffer pattern as the other main-board string getters.
        /// </summary>
        public CCAuxErrorCS.eErr getMainProdRev(out string strProdRev)
		{
			byte[] buff = new byte[255];

			CCAuxErrorCS.eErr ret = About_getMainProdRev(m_pObject, buff, 255);

			if (ret == CCAuxErrorCS.eErr.OK)
			{
				strProdRev = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
			}
			else
			{
				strProdRev = "";
			}

			return ret;
		}

        public CCAuxErrorCS.eErr getMainProdRev(out char buff, int len)
		{
			buff = '0';
			return CCAuxErrorCS.eErr.NOT_SUPPORTED;
		}

        /// <summary>
        /// Same buffer pattern. The out string is empty whenever the status is not OK.
        /// </summary>
        public CCAuxErrorCS.eErr getMainProdArtNr(out string strProdArt)
		{
			byte[] buff = new byte[255];

			CCAuxErrorCS.eErr ret = About_getMainProdArtNr(m_pObject, buff, 255);

			if (ret == CCAuxErrorCS.eErr.OK)
			{
				strProdArt = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
			}
			else
			{
				strProdArt = "";
			}

			return ret;
		}

        public CCAuxErrorCS.eErr getMainProdArtNr(out char buff, int len)
		{
			buff = '0';
			return CCAuxErrorCS.eErr.NOT_SUPPORTED;
		}

        /// <summary>
        /// Pure pass-through: the native status is returned, and the count is whatever the native
        /// call wrote into the out byte.
        /// </summary>
        public CCAuxErrorCS.eErr getNrOfETHConnections(out byte NrOfConnections)
		{
			return About_getNrOfETHConnections(m_pObject, out NrOfConnections);
		}

        public CCAuxErrorCS.eErr getNrOfCANConnections(out byte NrOfConnections)
		{
			return About_getNrOfCANConnections(m_pObject, out NrOfConnections);
		}

        public CCAuxErrorCS.eErr getNrOfVideoConnections(out byte NrOfConnections)
		{
			return About_getNrOfVideoConnections(m_pObject, out NrOfConnections);
		}

        public CCAuxErrorCS.eErr getNrOfUSBConnections(out byte NrOfConnections)
		{
			return About_getNrOfUSBConnections(m_pObject, out NrOfConnections);
		}

        public CCAuxErrorCS.eErr getNrOfSerialConnections(out byte NrOfConnections)
		{
			return About_getNrOfSerialConnections(m_pObject, out NrOfConnections);
		}

        /// <summary>
        /// Add-on board getters use the same 255-byte buffer pattern as the main-board ones. The
        /// status returned by native code decides between the decoded text and an empty string.
        /// </summary>
        public CCAuxErrorCS.eErr getAddOnPCBSerial(out string strAddOnPcbSerial)
        {
            byte[] buff = new byte[255];

            CCAuxErrorCS.eErr ret = About_getAddOnPCBSerial(m_pObject, buff, 255);

            if (ret == CCAuxErrorCS.eErr.OK)
            {
                strAddOnPcbSerial = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
            }
            else
            {
                strAddOnPcbSerial = "";
            }
            return ret;
        }

        public CCAuxErrorCS.eErr getAddOnPCBSerial(out char buff, int len)
        {
            buff = '0';
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        public CCAuxErrorCS.eErr getAddOnPCBArt(out string strAddOnPcbArt)
        {
            byte[] buff = new byte[255];

            CCAuxErrorCS.eErr ret = About_getAddOnPCBArt(m_pObject, buff, 255);

            if (ret == CCAuxErrorCS.eErr.OK)
            {
                strAddOnPcbArt = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
            }
            else
            {
                strAddOnPcbArt = "";
            }
            return ret;
        }

        public CCAuxErrorCS.eErr getAddOnPCBArt(out char buff, int len)
        {
            buff = '0';
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        public CCAuxErrorCS.eErr getAddOnManufacturingDate(out string strAddOnManufacturingDate)
        {
            byte[] buff = new byte[255];

            CCAuxErrorCS.eErr ret = About_getAddOnManufacturingDate(m_pObject, buff, 255);

            if (ret == CCAuxErrorCS.eErr.OK)
            {
                strAddOnManufacturingDate = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
            }
            else
            {
                strAddOnManufacturingDate = "";
            }
            return ret;
        }

        public CCAuxErrorCS.eErr getAddOnManufacturingDate(out char buff, int len)
        {
            buff = '0';
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        public CCAuxErrorCS.eErr getAddOnHWversion(out string strAddOnHwVersion)
        {
            byte[] buff = new byte[255];

            CCAuxErrorCS.eErr ret = About_getAddOnHWversion(m_pObject, buff, 255);

            if (ret == CCAuxErrorCS.eErr.OK)
            {
                strAddOnHwVersion = System.Text.Encoding.ASCII.GetString(buff, 0, 255);
            }
            else
            {
                strAddOnHwVersion = "";
            }
            return ret;
        }

        public CCAuxErrorCS.eErr getAddOnHWversion(out char buff, int len)
        {
            buff = '0';
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Presence flags are passed straight through. When the status is not OK, the value in
        /// mounted is whatever the native side left there.
        /// </summary>
        public CCAuxErrorCS.eErr getIsWLANMounted(out bool mounted)
        {
            return About_getIsWLANMounted(m_pObject, out mounted);
        }

        public CCAuxErrorCS.eErr getIsGPSMounted(out bool mounted)
        {
            return About_getIsGPSMounted(m_pObject, out mounted);
        }

        public CCAuxErrorCS.eErr getIsGPRSMounted(out bool mounted)
        {
            return About_getIsGPRSMounted(m_pObject, out mounted);
        }

        public CCAuxErrorCS.eErr getIsBTMounted(out bool mounted)
        {
            return About_getIsBTMounted(m_pObject, out mounted);
        }

        /// <summary>
        /// Same pass-through pattern as the other connection counts, including the 0 to 255 byte
        /// range.
        /// </summary>
        public CCAuxErrorCS.eErr getNrOfDigIOConnections(out byte NrOfConnections)
		{
			return About_getNrOfDigIOConnections(m_pObject, out NrOfConnections);
		}

		/// <summary>
		/// Availability flags use the same out bool marshalling as the mounted flags.
		/// </summary>
		public CCAuxErrorCS.eErr getIsDisplayAvailable(out bool available)
		{
			return About_getIsDisplayAvailable(m_pObject, out available);
		}

		public CCAuxErrorCS.eErr getIsTouchScreenAvailable(out bool available)
		{
			return About_getIsTouchScreenAvailable(m_pObject, out available);
		}


		//Constructor
		public CCAboutCS () {
			// The handle is stored unchecked. If GetAbout returns IntPtr.Zero, Dispose skips the
			// release and the getters pass zero to native code.
			m_pObject = GetAbout ();
		}

		//Destructor
		~CCAboutCS () {
			// Runs only if Dispose was never called, since explicit disposal suppresses
			// finalization. It passes false so that it does not call GC.SuppressFinalize on
			// itself.
			Dispose (false);
		}
	}
}
