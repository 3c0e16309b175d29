/*
 * Covers the video wrapper's settings, snapshots and YUV-to-bitmap conversion, and the firmware
 * wrapper's upgrade, verification and status calls. Expected snapshot lengths are built from a
 * 54-byte BMP header plus 3 bytes per pixel for 720×576 and 720×480 frames. Temporary files and
 * unmanaged buffers are made per test and released in finally blocks or right after use. File
 * names with accented letters check that non-ASCII paths reach the unit intact. The last test
 * collects the error codes for out-of-range values, short buffers, unopenable paths and char-array
 * overloads.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using E = DrasaBex.CCAuxErrorCS.eErr;

namespace DrasaBex.Tests
{
    [Collection("unit")]
    public class VideoAndFirmwareTests
    {
        /// <summary>
        /// 54 is the 14-byte file header plus the 40-byte info header, and 720 × 3 = 2160 is a
        /// multiple of 4, so rows need no padding: PalBmp = 54 + 1,244,160 = 1,244,214 and NtscBmp
        /// = 54 + 1,036,800 = 1,036,854.
        /// </summary>
        const int PalBmp = 54 + 720 * 576 * 3, NtscBmp = 54 + 720 * 480 * 3;

        [Fact]
        public void VideoSetsAndReadsBackItsSettings()
        {
            using (var video = new CCVideoCS())
            {
                CCVideoCS.DeInterlaceMode mode;
                CCStatus mirroring;
                CCVideoCS.VideoChannel channel;
                CCVideoCS.color_key key;
                byte r, g, b, status, reg, top, left, bottom, right;
                CCVideoCS.video_area area;
                ushort x1, y1, x2, y2;
                float sx, sy;
                // init accepts 4 here, and the last test shows 5 refused.
                Assert.Equal(E.SUCCESS, video.init(4));
                Assert.Equal(E.SUCCESS, video.setDeInterlaceMode(CCVideoCS.DeInterlaceMode.DeInterlace_BOB));
                video.setMirroring(CCStatus.ON);
                video.setActiveChannel(CCVideoCS.VideoChannel.Analog_Channel_3);
                video.getDeInterlaceMode(out mode);
                video.getMirroring(out mirroring);
                video.getActiveChannel(out channel);
                Assert.Equal(CCVideoCS.DeInterlaceMode.DeInterlace_BOB, mode);
                Assert.Equal(CCStatus.ON, mirroring);
                Assert.Equal(CCVideoCS.VideoChannel.Analog_Channel_3, channel);

                // Each setting has a struct overload and a separate-values overload; setting
                // through one and reading through the other shows that they share the stored
                // values.
                Assert.Equal(E.SUCCESS, video.setColorKeys(new CCVideoCS.color_key { color_key_red = 1, color_key_green = 2, color_key_blue = 3 }));
                video.getColorKeys(out r, out g, out b);
                Assert.Equal(new byte[] { 1, 2, 3 }, new[] { r, g, b });
                video.setColorKeys(4, 5, 6);
                Assert.Equal(E.SUCCESS, video.getColorKeys(out key));
                Assert.Equal(new byte[] { 4, 5, 6 }, new[] { key.color_key_red, key.color_key_green, key.color_key_blue });

                Assert.Equal(E.SUCCESS, video.setVideoArea(new CCVideoCS.video_area { top_left_x = 10, top_left_y = 20, bottom_right_x = 330, bottom_right_y = 260 }));
                video.getVideoArea(out x1, out y1, out x2, out y2);
                Assert.Equal(new ushort[] { 10, 20, 330, 260 }, new[] { x1, y1, x2, y2 });
                video.setVideoArea(1, 2, 3, 4);
                Assert.Equal(E.SUCCESS, video.getVideoArea(out area));
                Assert.Equal(new ushort[] { 1, 2, 3, 4 }, new[] { area.top_left_x, area.top_left_y, area.bottom_right_x, area.bottom_right_y });

                // 0.25 and 0.75 are exact in binary, so the float read-back can be compared
                // without tolerance; the last test shows a scale of 1.0 with 0.5 refused.
                Assert.Equal(E.SUCCESS, video.setScaling(0.25f, 0.75f));
                video.getScaling(out sx, out sy);
                Assert.Equal(new[] { 0.25f, 0.75f }, new[] { sx, sy });
                Assert.Equal(E.SUCCESS, video.setDecoderReg(0x20, 7));
                video.getDecoderReg(0x20, out reg);
                Assert.Equal(7, reg);
                // Register 0x10 was never written and reads 128, so writing 0x20 left other
                // addresses alone.
                video.getDecoderReg(0x10, out reg);
                Assert.Equal(128, reg);
                Assert.Equal(E.SUCCESS, video.setCropping(1, 2, 3, 4));
                video.getCropping(out top, out left, out bottom, out right);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { top, left, bottom, right });
                Assert.Equal(E.SUCCESS, video.getStatus(out status));
                Assert.Equal(105, status);
                Assert.Equal(E.SUCCESS, video.showVideo(true));
                Assert.Equal(E.SUCCESS, video.minimize());
                Assert.Equal(E.SUCCESS, video.restore());
            }
        }

        [Fact]
        public void RawImageSizeFollowsTheStandard()
        {
            using (var video = new CCVideoCS())
            {
                CCVideoCS.videoStandard standard;
                ushort width, height;
                float rate;
                // M-PAL uses 525-line timing at 29.97 frames per second, so the raw image is
                // 720×480 rather than the 576 lines of other PAL forms.
                Assert.Equal(E.SUCCESS, video.getVideoStandard(out standard));
                Assert.Equal(CCVideoCS.videoStandard.STD_M_PAL, standard);
                Assert.Equal(E.SUCCESS, video.getRawImage(out width, out height, out rate));
                Assert.Equal(new ushort[] { 720, 480 }, new[] { width, height });
                Assert.Equal(29.97f, rate);
            }
        }

        [Fact]
        public void TakeSnapshotWritesABmpFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "drasabex-snapshot.bmp");
            using (var video = new CCVideoCS())
            {
                Assert.Equal(E.SUCCESS, video.takeSnapshot(path, false));
                byte[] file = File.ReadAllBytes(path);
                File.Delete(path);
                Assert.Equal(NtscBmp, file.Length);
                // These are standard BMP header fields: the BM signature at offset 0, the file
                // size at 2, width and height at 18 and 22, and bits per pixel at 28.
                Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(file, 0, 2));
                Assert.Equal(NtscBmp, BitConverter.ToInt32(file, 2));
                Assert.Equal(new[] { 720, 480 }, new[] { BitConverter.ToInt32(file, 18), BitConverter.ToInt32(file, 22) });
                Assert.Equal(24, BitConverter.ToInt16(file, 28));

                // The accented name checks that a non-ASCII path is passed through to the file
                // system unchanged.
                string accented = Path.Combine(Path.GetTempPath(), "drasabex-snapshot-\u00e9t\u00e9.bmp");
                Assert.Equal(E.SUCCESS, video.takeSnapshot(accented, false));
                Assert.Equal(NtscBmp, new FileInfo(accented).Length);
                File.Delete(accented);
            }
        }

        [Fact]
        public void TakeSnapshotRawFillsTheCallersBuffer()
        {
            // At two bytes per pixel the frame is 720 × 480 × 2 = 691,200 bytes, and its last two
            // bytes are checked.
            const int size = 720 * 480 * 2;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                using (var video = new CCVideoCS())
                {
                    Assert.Equal(E.SUCCESS, video.takeSnapshotRaw(buffer, size, false));
                    Assert.Equal(new byte[] { 16, 128 }, new[] { Marshal.ReadByte(buffer, size - 2), Marshal.ReadByte(buffer, size - 1) });
                    // A buffer one byte short of the frame is refused with BUFFER_SIZE_ERROR, so
                    // the buffer must hold the full frame.
                    Assert.Equal(E.BUFFER_SIZE_ERROR, video.takeSnapshotRaw(buffer, size - 1, false));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void TakeSnapshotBmpSizesFollowTheFormat()
        {
            using (var video = new CCVideoCS())
            {
                byte[] ntsc, pal;
                // The third argument picks the size: true gives the 720×480 length, false the
                // 720×576 length.
                Assert.Equal(E.SUCCESS, video.takeSnapshotBmp(out ntsc, false, true));
                Assert.Equal(E.SUCCESS, video.takeSnapshotBmp(out pal, false, false));
                Assert.Equal(new[] { NtscBmp, PalBmp }, new[] { ntsc.Length, pal.Length });
            }
        }

        [Fact]
        public void CreateBitmapConvertsTheCallersFrame()
        {
            // 720 × 576 × 2 = 829,440 bytes; each 4-byte group carries two pixels that share one U
            // and one V.
            const int size = 720 * 576 * 2;
            IntPtr frame = Marshal.AllocHGlobal(size);
            try
            {
                // Y 81, U 90, V 240 is red in BT.601.
                for (int i = 0; i < size; i += 4)
                    Marshal.Copy(new byte[] { 81, 90, 81, 240 }, 0, frame + i, 4);
                using (var video = new CCVideoCS())
                {
                    byte[] bmp;
                    Assert.Equal(E.SUCCESS, video.createBitmap(out bmp, frame, size, false, false));
                    Assert.Equal(PalBmp, bmp.Length);
                    // The first pixel starts right after the 54-byte header, and BMP stores it as
                    // blue, green, red, so 0, 0, 255 is red.
                    Assert.Equal(new byte[] { 0, 0, 255 }, new[] { bmp[54], bmp[55], bmp[56] });
                }
            }
            finally
            {
                Marshal.FreeHGlobal(frame);
            }
        }

        [Fact]
        public void FirmwareUpgradeThenVerifiesTheSameImageAndFailsAnother()
        {
            // GetTempFileName creates both files; they are then given contents that differ only in
            // the last byte.
            string image = Path.GetTempFileName(), other = Path.GetTempFileName();
            File.WriteAllBytes(image, new byte[] { 1, 2, 3, 4 });
            File.WriteAllBytes(other, new byte[] { 1, 2, 3, 5 });
            try
            {
                using (var fw = new CCFirmwareUpgradeCS())
                {
                    CCFirmwareUpgradeCS.UpgradeStatus status;
                    // After startFrontUpgrade returns, the status already reports UPGRADE_COMPLETE
                    // at 100 percent.
                    Assert.Equal(E.SUCCESS, fw.startFrontUpgrade(image, false));
                    Assert.Equal(E.SUCCESS, fw.getUpgradeStatus(out status, false));
                    Assert.Equal(CCFirmwareUpgradeCS.UpgradeAction.UPGRADE_COMPLETE, status.currentAction);
                    Assert.Equal(100, status.percent);

                    Assert.Equal(E.SUCCESS, fw.startFrontVerification(image, false));
                    fw.getUpgradeStatus(out status, false);
                    Assert.Equal(CCFirmwareUpgradeCS.UpgradeAction.UPGRADE_COMPLETE, status.currentAction);
                    Assert.Equal(E.SUCCESS, status.errorCode);

                    // Verifying against the other image returns VERIFY_FAILED, and the status then
                    // carries the same code together with UPGRADE_COMPLETE_WITH_ERRORS.
                    Assert.Equal(E.VERIFY_FAILED, fw.startFrontVerification(other, true));
                    fw.getUpgradeStatus(out status, false);
                    Assert.Equal(CCFirmwareUpgradeCS.UpgradeAction.UPGRADE_COMPLETE_WITH_ERRORS, status.currentAction);
                    Assert.Equal(E.VERIFY_FAILED, status.errorCode);

                    string accented = Path.Combine(Path.GetTempPath(), "drasabex-firmware-\u00e9t\u00e9.rbf");
                    File.Copy(image, accented, true);
                    // The FPGA image is written from an accented copy and verified against the
                    // original path, so verification compares content, not file names.
                    Assert.Equal(E.SUCCESS, fw.startFpgaUpgrade(accented, true));
                    Assert.Equal(E.SUCCESS, fw.startFpgaVerification(image, true));
                    File.Delete(accented);
                    Assert.Equal(E.SUCCESS, fw.shutDown());
                }
            }
            finally
            {
                File.Delete(image);
                File.Delete(other);
            }
        }

        [Fact]
        public void VideoAndFirmwareRejectBadArguments()
        {
            string missingFolder = Path.Combine(Path.GetTempPath(), "drasabex-no-such-folder");
            using (var video = new CCVideoCS())
            using (var fw = new CCFirmwareUpgradeCS())
            {
                byte[] bmp;
                // Each refused call below names its error: a value out of range, a 16-byte buffer
                // far below a frame, a folder that does not exist, and char-array overloads that
                // are not supported.
                Assert.Equal(E.INVALID_PARAMETER, video.init(5));
                Assert.Equal(E.INVALID_PARAMETER, video.setScaling(1.0f, 0.5f));
                IntPtr small = Marshal.AllocHGlobal(16);
                Assert.Equal(E.BUFFER_SIZE_ERROR, video.createBitmap(out bmp, small, 16, false, true));
                Marshal.FreeHGlobal(small);
                // A refused createBitmap leaves the output array null.
                Assert.Null(bmp);
                Assert.Equal(E.OPEN_FAILED, video.takeSnapshot(Path.Combine(missingFolder, "s.bmp"), false));
                Assert.Equal(E.OPEN_FAILED, fw.startFpgaUpgrade(Path.Combine(missingFolder, "fw.rbf"), true));
                Assert.Equal(E.NOT_SUPPORTED, video.takeSnapshot("s.bmp".ToCharArray(), false));
                Assert.Equal(E.NOT_SUPPORTED, fw.startSSUpgrade("fw.bin".ToCharArray(), true));
            }
        }
    }
}
