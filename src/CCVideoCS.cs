using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DrasaBex
{
    /// <summary>
    /// Wraps one native video object from CCAux2.dll. Every public method forwards the handle in
    /// m_pObject and returns the native CCAuxErrorCS.eErr as is. Dispose releases the native
    /// object at once; otherwise the finalizer releases it later.
    /// </summary>
    public class CCVideoCS : IDisposable
    {
        /// <summary>
        /// This is the native handle owned by this instance. IntPtr.Zero means there is nothing to
        /// release, either because GetVideo returned zero or because Dispose already ran.
        /// </summary>
        private IntPtr m_pObject = IntPtr.Zero;

        public CCVideoCS()
        {
            // The handle is stored as returned, without a check. A zero handle is simply never
            // released in Dispose.
            m_pObject = CCVideoCS.GetVideo();
        }

        /// <summary>
        /// CCVideo Destructor
        /// </summary>
        ~CCVideoCS()
        {
           // This runs only when Dispose() was not called, because Dispose(true) suppresses
           // finalization. Passing false skips GC.SuppressFinalize.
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
            // after repeated Dispose calls or Dispose followed by the finalizer.
            if (m_pObject != IntPtr.Zero)
            {
                CCVideoCS.Video_release(m_pObject);
                // Zeroing here is what prevents a second release. Methods called after Dispose
                // still pass this zero handle to the native library.
                m_pObject = IntPtr.Zero;
            }

            if(bDisposing)
            {
                // After an explicit Dispose the finalizer has nothing left to do, so it is
                // suppressed.
                GC.SuppressFinalize(this);
            }
        }

        #region Enums and classes
        /// <summary>
        /// The fields are passed to and from the native library one at a time. This class is
        /// therefore never marshaled itself and needs no fixed layout.
        /// </summary>
        public class color_key
        {
            public byte color_key_red;
            public byte color_key_green;
            public byte color_key_blue;
        }

        /// <summary>
        /// As with color_key, the fields are passed individually. Each coordinate is an unsigned
        /// 16-bit value, 0..65535.
        /// </summary>
        public class video_area
        {
            public ushort top_left_x;
            public ushort top_left_y;
            public ushort bottom_right_x;
            public ushort bottom_right_y;
        }

        public class video_scaling
        {
            public byte up_scale_x;
            public byte up_scale_y;
            public byte down_scale_x;
            public byte down_scale_y;
        }

        public class video_cropping
        {
            public byte top;
            public byte left;
            public byte bottom;
            public byte right;
        }

        /// <summary>
        /// These numbers are sent to the native library by value and read back through out
        /// parameters. Do not renumber them.
        /// </summary>
        public enum DeInterlaceMode : int
        {
            DeInterlace_Even = 0,
            DeInterlace_Odd = 1,
            DeInterlace_BOB = 2
        }

        /// <summary>
        /// The values are zero-based while the names are one-based: Analog_Channel_1 is sent as 0
        /// and Analog_Channel_4 as 3.
        /// </summary>
        public enum VideoChannel : int
        {
            Analog_Channel_1 = 0,
            Analog_Channel_2 = 1,
            Analog_Channel_3 = 2,
            Analog_Channel_4 = 3
        }

        /// <summary>
        /// getVideoStandard casts the native int straight to this enum. A value outside 0..5 still
        /// arrives, as an unnamed enum value.
        /// </summary>
        public enum videoStandard : int
        {
            STD_M_J_NTSC = 0,
            STD_B_D_G_H_I_N_PAL = 1,
            STD_M_PAL = 2,
            STD_PAL = 3,
            STD_NTSC = 4,
            STD_SECAM = 5
        }
        #endregion

        /// <summary>
        /// Init a settop box with the specified deviceNumber.
        /// </summary>
        /// <param name="deviceNr">The deviceNumber of the settopbox (CCAux handles up to five settopboxes)</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr init(byte deviceNr)
        {
            // deviceNr is forwarded without any range check here.
            return CCVideoCS.Video_init(m_pObject, deviceNr);
        }

        /// <summary>
        /// Determines whether active video signal is displayed in full screen size or not
        /// </summary>
        /// <param name="show">Set True: Show Video, Set False, Hides Video. Will release the device.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr showVideo(bool show)
        {
            return CCVideoCS.Video_showVideo(m_pObject, show);
        }


        /// <summary>
        /// Sets the deinterlacing mode
        /// </summary>
        /// <param name="mode">Sets the deinterlaceMode</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setDeInterlaceMode(DeInterlaceMode mode)
        {
            return CCVideoCS.Video_setDeInterlaceMode(m_pObject, mode);
        }

        /// <summary>
        /// Gets the deinterlacing mode
        /// </summary>
        /// <param name="mode">Returns the current deinterlaceMode</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getDeInterlaceMode(out DeInterlaceMode mode)
        {
            return CCVideoCS.Video_getDeInterlaceMode(m_pObject, out mode);
        }

        /// <summary>
        /// Set the video mirroring mode
        /// </summary>
        /// <param name="mode">disable, horizontal or vertical mirroring</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setMirroring(CCStatus mode)
        {
            return CCVideoCS.Video_setMirroring(m_pObject, mode);
        }

        /// <summary>
        /// Gets the mirroring mode
        /// </summary>
        /// <param name="mode">current mirroring mode</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getMirroring(out CCStatus mode)
        {
            return CCVideoCS.Video_getMirroring(m_pObject, out mode);
        }

        /// <summary>
        /// Sets the video source (if multiple video sources available.)
        /// </summary>
        /// <param name="channel">Sets the current video source.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setActiveChannel(VideoChannel channel)
        {
            return CCVideoCS.Video_setActiveChannel(m_pObject, channel);
        }

        /// <summary>
        /// Gets the video source (if multiple video sources available.)
        /// </summary>
        /// <param name="channel">Returns the current video source.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getActiveChannel(out VideoChannel channel)
        {
            return CCVideoCS.Video_getActiveChannel(m_pObject, out channel);
        }

        /// <summary>
        /// Sets Colorkey(s).
        /// </summary>
        /// <param name="rKey">Red Colorkey 256 values for how many shades of that color should be keyed, 0 is off.</param>
        /// <param name="gKey">Green Colorkey 256 values for how many shades of that color should be keyed, 0 is off.</param>
        /// <param name="bKey">Blue Colorkey 256 values for how many shades of that color should be keyed, 0 is off.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setColorKeys(byte rKey, byte gKey, byte bKey)
        {
            return CCVideoCS.Video_setColorKeys(m_pObject, rKey, gKey, bKey);
        }

        /// <summary>
        /// Sets Colorkey(s).
        /// </summary>
        /// <param name="color">The respective color values, 0 is off.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setColorKeys(color_key color)
        {
            // color is dereferenced without a null check, so a null argument throws
            // NullReferenceException instead of returning an error code.
            return CCVideoCS.Video_setColorKeys(m_pObject, color.color_key_red, color.color_key_green, color.color_key_blue);
        }

        /// <summary>
        /// Gets current colorkey(s).
        /// </summary>
        /// <param name="color">Returns the respective color values, 0 is off.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getColorKeys(out color_key color)
        {
            // The object is created before the native call, so the caller always gets a non-null
            // color_key, even on failure. Check the result before trusting its fields.
            color = new color_key();
            byte rKey, gKey, bKey;
            CCAuxErrorCS.eErr result = CCVideoCS.Video_getColorKeys(m_pObject, out rKey, out gKey, out bKey);
            color.color_key_blue = bKey;
            color.color_key_green = gKey;
            color.color_key_red = rKey;
            return result;
        }

        /// <summary>
        /// Gets current colorkey(s).
        /// </summary>
        /// <param name="rKey">Returns Red Colorkey 256 values for how many shades of that color should be keyed, 0 is off.</param>
        /// <param name="gKey">Returns Green Colorkey 256 values for how many shades of that color should be keyed, 0 is off.</param>
        /// <param name="bKey">Returns Blue Colorkey 256 values for how many shades of that color should be keyed, 0 is off.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getColorKeys(out byte rKey, out byte gKey, out byte bKey)
        {
            return CCVideoCS.Video_getColorKeys(m_pObject, out rKey, out gKey, out bKey);
        }

        /// <summary>
        /// Set size and placement of visible video on screen.
        /// </summary>
        /// <param name="videoArea">
        /// Top Left.X	    X coordinate for top left of video area (counted from left screen position.)
        /// Top Left.Y	    Y coordinate for top left of video area (counted from top screen position.)
        /// Bottom Right.X	X coordinate for bottom right of video area (counted from left screen position.)
        /// Bottom Right.Y	Y coordinate for bottom right of video area (counted from top screen position.)</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setVideoArea(video_area videoArea)
        {
            // videoArea is dereferenced without a null check, so null throws rather than returning
            // an error code.
            return CCVideoCS.Video_setVideoArea(m_pObject, videoArea.top_left_x, videoArea.top_left_y, videoArea.bottom_right_x, videoArea.bottom_right_y);
        }

        /// <summary>
        /// Set size and placement of visible video on screen.
        /// </summary>
        /// <param name="topLeftX">Top Left.X	X coordinate for top left of video area (counted from left screen position.)</param>
        /// <param name="topLeftY">Top Left.Y	Y coordinate for top left of video area (counted from top screen position.)</param>
        /// <param name="bottomRightX">Bottom Right.X	X coordinate for bottom right of video area (counted from left screen position.)</param>
        /// <param name="bottomRightY">Bottom Right.Y	Y coordinate for bottom right of video area (counted from top screen position.)</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setVideoArea(ushort topLeftX, ushort topLeftY, ushort bottomRightX, ushort bottomRightY)
        {
            return CCVideoCS.Video_setVideoArea(m_pObject, topLeftX, topLeftY, bottomRightX, bottomRightY);
        }

        /// <summary>
        /// Get information about video being decoded.
        /// </summary>
        /// <param name="width">Width of raw input video (720 for NTSC and 720 for PAL)</param>
        /// <param name="height">Height of raw input video (480 for NTSC and 576 for PAL)</param>
        /// <param name="frameRate">Frame Rate for raw input video (__FRAMERATE_NTSC__ for NTSC and __FRAMERATE_PAL__ for PAL).</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getRawImage(out ushort width, out ushort height, out float frameRate)
        {
            return CCVideoCS.Video_getRawImage(m_pObject, out width, out height, out frameRate);
        }

        /// <summary>
        /// What is the current video standard
        /// </summary>
        /// <param name="standard">Returns the current video standard.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getVideoStandard(out videoStandard standard)
        {
            return CCVideoCS.Video_getVideoStandard(m_pObject, out standard);
        }

        /// <summary>
        /// What is the current visible video area.
        /// </summary>
        /// <param name="videoArea">
        /// Top Left.X	    X coordinate for top left of video area (counted from left screen position.)
        /// Top Left.Y	    Y coordinate for top left of video area (counted from top screen position.)
        /// Bottom Right.X	X coordinate for bottom right of video area (counted from left screen position.)
        /// Bottom Right.Y	Y coordinate for bottom right of video area (counted from top screen position.)</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getVideoArea(out video_area videoArea)
        {
            // The object is created before the native call, so the caller always gets a non-null
            // video_area, even when the result is an error.
            videoArea = new video_area();
            ushort topLeftX, topLeftY, bottomRightX, bottomRightY;
            CCAuxErrorCS.eErr result = CCVideoCS.Video_getVideoArea(m_pObject, out topLeftX, out topLeftY, out bottomRightX, out bottomRightY);
            videoArea.top_left_x = topLeftX;
            videoArea.top_left_y = topLeftY;
            videoArea.bottom_right_x = bottomRightX;
            videoArea.bottom_right_y = bottomRightY;
            return result;
        }

        /// <summary>
        /// What is the current visible video area.
        /// </summary>
        /// <param name="topLeftX">Top Left.X	X coordinate for top left of video area (counted from left screen position.)</param>
        /// <param name="topLeftY">Top Left.Y	Y coordinate for top left of video area (counted from top screen position.)</param>
        /// <param name="bottomRigthX">Bottom Right.X	X coordinate for bottom right of video area (counted from left screen position.)</param>
        /// <param name="bottomRigthY">Bottom Right.Y	Y coordinate for bottom right of video area (counted from top screen position.)</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getVideoArea(out ushort topLeftX, out ushort topLeftY, out ushort bottomRigthX, out ushort bottomRigthY)
        {
            return CCVideoCS.Video_getVideoArea(m_pObject, out topLeftX, out topLeftY, out bottomRigthX, out bottomRigthY);
        }

        /// <summary>
        /// Get video decoder chip status register
        /// </summary>
        /// <param name="status">Returns the Status Register value.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getStatus(out byte status)
        {
            return CCVideoCS.Video_getStatus(m_pObject, out status);
        }

        /// <summary>
        /// Sets video scaling, values must be between 0.25 and 1 (1 not included)
        /// low values scale up (from small to large image) high values scale down (from large to small image)
        /// The decoder uses a filter when the value is higher than 0.5 causing blur on the scaled image)
        /// </summary>
        /// <param name="x">sets the X axis scale value.</param>
        /// <param name="y">sets the Y axis scale value.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setScaling(float x, float y)
        {
            // Both values are forwarded unchecked. The 0.25..1 range in the summary is not
            // enforced here.
            return CCVideoCS.Video_setScaling(m_pObject, x, y);
        }


        /// <summary>
        /// Gets the video scaling.
        /// </summary>
        /// <param name="x">gets the X axis scale value.</param>
        /// <param name="y">gets the Y axis scale value.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getScaling(out float x, out float y)
        {
            return CCVideoCS.Video_getScaling(m_pObject, out x, out y);
        }


        /// <summary>
        /// PRIVATE/INTERAl OpenCORE function, not intended to be used.
        /// </summary>
        /// <param name="activate"></param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr activateSnapshot(bool activate)
        {
            return CCVideoCS.Video_activateSnapshot(m_pObject, activate);
        }

        /// <summary>
        /// Saves a file (bmp) at specified path. Image resolution will be auto editted by the position and size of
        /// on-screen video. Tips: For best resolution on file sett the on-screen video to about 720x480 pixels.
        /// </summary>
        /// <param name="path">Path to desired location (should be char* .)</param>
        /// <param name="bInterlaced">True for viewans (Interlaced Mode), false for Frame by Frame Mode.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr takeSnapshot(string path, bool bInterlaced)
        {
            // Any exception, including NullReferenceException from a null path, is shown in a
            // message box and reported as OPEN_FAILED. The message box blocks the calling thread
            // until it is dismissed.
            try
            {
                // This builds a zero-terminated string in the system's ANSI code page for the native
                // char* parameter. Example: "C:\s.bmp" has 8 bytes, giving 9 bytes with byte 8 set to 0.
                byte[] strBytes = Encoding.Default.GetBytes(path);
                byte[] pathBytes = new byte[strBytes.Length + 1];
                pathBytes[strBytes.Length] = 0;
                Buffer.BlockCopy(strBytes, 0, pathBytes, 0, strBytes.Length);
                // The byte array is pinned only while this call runs.
                return CCVideoCS.Video_takeSnapshot(m_pObject, pathBytes, bInterlaced);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
                return CCAuxErrorCS.eErr.OPEN_FAILED;
            }
        }

        /// <summary>
        /// Not supported, use the string overload instead.
        /// </summary>
        /// <param name="path">Path to desired location.</param>
        /// <param name="bInterlaced">True for viewans (Interlaced Mode), false for Frame by Frame Mode.</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr takeSnapshot(char[] path, bool bInterlaced)
        {
            // This returns immediately without calling the native library; path and bInterlaced
            // are ignored.
            return CCAuxErrorCS.eErr.NOT_SUPPORTED;
        }

        /// <summary>
        /// Create a buffer containing raw video data (YUV 422)
        /// </summary>
        /// <param name="rawImgBuffer"></param>
        /// <param name="rawImgBufSize"></param>
        /// <param name="bInterlaced"></param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr takeSnapshotRaw(IntPtr rawImgBuffer, UInt32 rawImgBufSize, bool bInterlaced)
        {
            // The caller allocates and frees rawImgBuffer. Nothing in this wrapper releases it.
            return CCVideoCS.Video_takeSnapshotRaw(m_pObject, rawImgBuffer, rawImgBufSize, bInterlaced);
        }

        /// <summary>
        /// Create a bitmap-buffer from video settop box
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="bInterlaced"></param>
        /// <param name="bNTSCFormat"></param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr takeSnapshotBmp(out byte[] buf, bool bInterlaced, bool bNTSCFormat)
        {
            // buf stays null on every failure path, so callers can test it as well as the return
            // code.
            buf = null;
            UInt32 bmpBufSize;
            IntPtr bitmapBuffer = new IntPtr();
            // bitmapBuffer is treated as native-owned memory and is given back through
            // Video_freeBmpBuffer below.
            CCAuxErrorCS.eErr ret = CCVideoCS.Video_takeSnapshotBmp(m_pObject, out bitmapBuffer, out bmpBufSize, bInterlaced, bNTSCFormat);
            // When the native result is anything other than NO_ERR, nothing is copied and nothing
            // is freed here.
            if (ret == CCAuxErrorCS.eErr.NO_ERR)
            {
                try
                {
                    // The data is copied into managed memory so the native buffer can be freed
                    // before returning. The caller never sees the native pointer.
                    byte[] tmpBuf = new byte[bmpBufSize];
                    Marshal.Copy(bitmapBuffer, tmpBuf, 0, (Int32)bmpBufSize);

                    buf = tmpBuf;
                }
                catch (OutOfMemoryException)
                {
                    // A managed allocation that fails is reported as MEM_ALLOC_FAIL with buf left
                    // null. The native buffer is still freed below.
                    ret = CCAuxErrorCS.eErr.MEM_ALLOC_FAIL;
                }

                // This runs whether or not the copy succeeded, so each successful native call has
                // its buffer freed exactly once here.
                CCVideoCS.Video_freeBmpBuffer(m_pObject, bitmapBuffer);
            }

            return ret;
        }

        /// <summary>
        /// Create a buffer containing rgb888 bitmap.
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="rawImgBuffer"></param>
        /// <param name="rawImgBufSize"></param>
        /// <param name="bInterlaced"></param>
        /// <param name="bNTSCFormat"></param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr createBitmap(out byte[] buf, IntPtr rawImgBuffer, UInt32 rawImgBufSize, bool bInterlaced, bool bNTSCFormat)
        {
            buf = null;
            UInt32 bmpBufSize;
            IntPtr bitmapBuffer = new IntPtr();
            // This follows the same ownership pattern as takeSnapshotBmp. rawImgBuffer is only
            // read through the pointer and stays the caller's to free.
            CCAuxErrorCS.eErr ret = CCVideoCS.Video_createBitmap(m_pObject, out bitmapBuffer, out bmpBufSize, rawImgBuffer, rawImgBufSize, bInterlaced, bNTSCFormat);
            if (ret == CCAuxErrorCS.eErr.NO_ERR)
            {
                try
                {
                    byte[] tmpBuf = new byte[bmpBufSize];
                    Marshal.Copy(bitmapBuffer, tmpBuf, 0, (Int32)bmpBufSize);

                    buf = tmpBuf;
                }
                catch (OutOfMemoryException)
                {
                    ret = CCAuxErrorCS.eErr.MEM_ALLOC_FAIL;
                }

                CCVideoCS.Video_freeBmpBuffer(m_pObject, bitmapBuffer);
            }

            return ret;
        }

        /// <summary>
        /// Free memory allocted from other functions
        /// </summary>
        /// <param name="bmpBuffer"></param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr freeBmpBuffer(IntPtr bmpBuffer)
        {
            // takeSnapshotBmp and createBitmap already free their native buffers before returning,
            // so their byte[] results never need this call.
            return CCVideoCS.Video_freeBmpBuffer(m_pObject, bmpBuffer);
        }

        /// <summary>
        /// Minimize video window
        /// </summary>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr minimize()
        {
            return CCVideoCS.Video_minimize(m_pObject);
        }

        /// <summary>
        /// Restore video window
        /// </summary>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr restore()
        {
            return CCVideoCS.Video_restore(m_pObject);
        }

        /// <summary>
        /// Set video decoder chip register
        /// </summary>
        /// <param name="decoderRegister">Register to set</param>
        /// <param name="registerValue">Register value</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setDecoderReg(byte decoderRegister, byte registerValue)
        {
            // The register number and value are written as given, with no validation in this
            // wrapper.
            return CCVideoCS.Video_setDecoderReg(m_pObject, decoderRegister, registerValue);
        }

        /// <summary>
        /// Get video decoder chip register
        /// </summary>
        /// <param name="decoderRegister">Register address to get info from</param>
        /// <param name="registerValue">Register value</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getDecoderReg(byte decoderRegister, out byte registerValue)
        {
            return CCVideoCS.Video_getDecoderReg(m_pObject, decoderRegister, out registerValue);
        }

        /// <summary>
        /// Set a cropping area
        /// </summary>
        /// <param name="top">top</param>
        /// <param name="left">left</param>
        /// <param name="bottom">bottom</param>
        /// <param name="right">right</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr setCropping(byte top, byte left, byte bottom, byte right)
        {
            return CCVideoCS.Video_setCropping(m_pObject, top, left, bottom, right);
        }

        /// <summary>
        /// Gets a cropping area
        /// </summary>
        /// <param name="top">top</param>
        /// <param name="left">left</param>
        /// <param name="bottom">bottom</param>
        /// <param name="right">right</param>
        /// <returns>The status of the call</returns>
        public CCAuxErrorCS.eErr getCropping(out byte top, out byte left, out byte bottom, out byte right)
        {
            return CCVideoCS.Video_getCropping(m_pObject, out top, out left, out bottom, out right);
        }


        #region Native Dll Imports
        /// <summary>
        /// Every import uses the default Winapi calling convention, and plain bool is marshaled as
        /// a 4-byte Win32 BOOL. SetLastError makes the marshaler save the thread's last Win32 error
        /// after each call for Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_init(IntPtr pObj, byte deviceNr);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_showVideo(IntPtr pObj, bool show);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setDeInterlaceMode(IntPtr pObj, DeInterlaceMode mode);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getDeInterlaceMode(IntPtr pObj, out DeInterlaceMode mode);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setMirroring(IntPtr pObj, CCStatus mode);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getMirroring(IntPtr pObj, out CCStatus mode);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setActiveChannel(IntPtr pObj, CCVideoCS.VideoChannel channel);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getActiveChannel(IntPtr pObj, out CCVideoCS.VideoChannel channel);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setColorKeys(IntPtr pObj, byte rKey, byte gKey, byte bKey);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getColorKeys(IntPtr pObj, out byte rKey, out byte gKey, out byte bKey);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setVideoArea(IntPtr pObj, UInt16 topLeftX, UInt16 topLeftY, UInt16 bottomRightX, UInt16 bottomRightY);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getRawImage(IntPtr pObj, out UInt16 width, out UInt16 height, out float frameRate);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getVideoStandard(IntPtr pObj, out videoStandard standard);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getVideoArea(IntPtr pObj, out UInt16 topLeftX, out UInt16 topLeftY, out UInt16 bottomRigthX, out UInt16 bottomRigthY);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getStatus(IntPtr pObj, out byte status);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setScaling(IntPtr pObj, float x, float y);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getScaling(IntPtr pObj, out float x, out float y);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_activateSnapshot(IntPtr pObj, bool activate);
        /// <summary>
        /// LPArray passes only a pointer to the first element and no length. The zero byte appended
        /// in takeSnapshot is what marks the end of the path.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_takeSnapshot(IntPtr pObj, [MarshalAs(UnmanagedType.LPArray)]byte[] path, bool bInterlaced);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_takeSnapshotRaw(IntPtr pObj, IntPtr rawImgBuffer, UInt32 rawImgBufSize, bool bInterlaced);
        /// <summary>
        /// bmpBuffer and bmpBufSize are filled by the native side. The matching release is
        /// Video_freeBmpBuffer.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_takeSnapshotBmp(IntPtr pObj, out IntPtr bmpBuffer, out UInt32 bmpBufSize, bool bInterlaced, bool bNTSCFormat);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_createBitmap(IntPtr pObj, out IntPtr bmpBuffer, out UInt32 bmpBufSize, IntPtr rawImgBuffer, UInt32 rawImgBufSize, bool bInterlaced, bool bNTSCFormat);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_freeBmpBuffer(IntPtr pObj, IntPtr bmpBuffer);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_minimize(IntPtr pObj);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_restore(IntPtr pObj);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setDecoderReg(IntPtr pObj, byte decoderRegister, byte registerValue);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getDecoderReg(IntPtr pObj, byte decoderRegister, out byte registerValue);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_setCropping(IntPtr pObj, byte top, byte left, byte bottom, byte right);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_getCropping(IntPtr pObj, out byte top, out byte left, out byte bottom, out byte right);
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern CCAuxErrorCS.eErr Video_release(IntPtr pObj);
        /// <summary>
        /// This is called once per constructor. Its matching release is Video_release in Dispose.
        /// </summary>
        [DllImport("CCAux2.dll", SetLastError = true)]
        private static extern IntPtr GetVideo();
        #endregion
    }
}
