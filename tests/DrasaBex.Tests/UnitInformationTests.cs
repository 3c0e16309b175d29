/*
 * Reads values the unit reports but these tests never set: identity strings, connection counts and
 * mounted-part flags, version quadruples, ADC rails, digital inputs, storage health and
 * diagnostics. Strings come back in fixed-size buffers padded with NUL characters and are trimmed
 * before comparison. Where a read is refused, the tests expect the out value to be an empty string
 * or a default DateTime. Only the last test changes state, by clearing the hardware error status.
 */
using System;
using System.Linq;
using Xunit;
using E = DrasaBex.CCAuxErrorCS.eErr;

namespace DrasaBex.Tests
{
    [Collection("unit")]
    public class UnitInformationTests
    {
        [Fact]
        public void AboutReadsTheIdentityStrings()
        {
            using (var about = new CCAboutCS())
            {
                string unit, pcb, art, date, hw, rev, prod;
                Assert.Equal(E.SUCCESS, about.getUnitSerial(out unit));
                Assert.Equal(E.SUCCESS, about.getMainPCBSerial(out pcb));
                Assert.Equal(E.SUCCESS, about.getMainPCBArt(out art));
                Assert.Equal(E.SUCCESS, about.getMainManufacturingDate(out date));
                Assert.Equal(E.SUCCESS, about.getMainHWversion(out hw));
                Assert.Equal(E.SUCCESS, about.getMainProdRev(out rev));
                Assert.Equal(E.SUCCESS, about.getMainProdArtNr(out prod));
                // The serial string is the whole 255-character buffer, NUL padding included, so
                // each string is trimmed in the Select before the comparison.
                Assert.Equal(255, unit.Length);
                Assert.Equal(new[] { "UNIT-7", "PCB-1001", "ART-200", "2024-03-15", "HW-3", "R-B", "PROD-55" },
                    new[] { unit, pcb, art, date, hw, rev, prod }.Select(s => s.TrimEnd('\0')));
            }
        }

        [Fact]
        public void AboutReadsConnectionCountsAndFlags()
        {
            using (var about = new CCAboutCS())
            {
                byte eth, can, video, usb, serial, dig;
                bool display, touch, wlan, gps, gprs, bt;
                Assert.Equal(E.SUCCESS, about.getNrOfETHConnections(out eth));
                about.getNrOfCANConnections(out can);
                about.getNrOfVideoConnections(out video);
                about.getNrOfUSBConnections(out usb);
                about.getNrOfSerialConnections(out serial);
                about.getNrOfDigIOConnections(out dig);
                // The counts are compared in the order ETH, CAN, video, USB, serial, digital I/O;
                // a count of zero, as for serial, still comes with SUCCESS.
                Assert.Equal(new byte[] { 2, 4, 1, 3, 0, 8 }, new[] { eth, can, video, usb, serial, dig });
                Assert.Equal(E.SUCCESS, about.getIsDisplayAvailable(out display));
                about.getIsTouchScreenAvailable(out touch);
                about.getIsWLANMounted(out wlan);
                about.getIsGPSMounted(out gps);
                about.getIsGPRSMounted(out gprs);
                about.getIsBTMounted(out bt);
                Assert.Equal(new[] { true, false, true, false, true, false }, new[] { display, touch, wlan, gps, gprs, bt });
            }
        }

        [Fact]
        public void AboutWithoutAddOnBoardOrWithCharBufferGivesNotSupported()
        {
            using (var about = new CCAboutCS())
            {
                string s;
                char c;
                // Without an add-on board, the add-on getters give NOT_SUPPORTED and an empty
                // string rather than null.
                Assert.Equal(E.NOT_SUPPORTED, about.getAddOnPCBSerial(out s));
                Assert.Equal("", s);
                Assert.Equal(E.NOT_SUPPORTED, about.getAddOnHWversion(out s));
                Assert.Equal("", s);
                // The char-buffer overload with a length of 10 is refused outright, even though
                // the string overload of the same getter succeeds.
                Assert.Equal(E.NOT_SUPPORTED, about.getUnitSerial(out c, 10));
            }
        }

        [Fact]
        public void AuxVersionReadsTheSixVersions()
        {
            using (var v = new CCAuxVersionCS())
            {
                byte a, b, c, d;
                // Each getter fills four bytes, in the order Program names major, minor, release
                // and build.
                Assert.Equal(E.SUCCESS, v.getFPGAVersion(out a, out b, out c, out d));
                Assert.Equal(new byte[] { 2, 1, 3, 0 }, new[] { a, b, c, d });
                v.getSSVersion(out a, out b, out c, out d);
                Assert.Equal(new byte[] { 1, 0, 9, 4 }, new[] { a, b, c, d });
                v.getFrontVersion(out a, out b, out c, out d);
                Assert.Equal(new byte[] { 3, 2, 1, 0 }, new[] { a, b, c, d });
                v.getCCAuxVersion(out a, out b, out c, out d);
                Assert.Equal(new byte[] { 2, 20, 0, 1 }, new[] { a, b, c, d });
                v.getOSVersion(out a, out b, out c, out d);
                Assert.Equal(new byte[] { 6, 0, 2, 0 }, new[] { a, b, c, d });
                v.getCCAuxDrvVersion(out a, out b, out c, out d);
                Assert.Equal(new byte[] { 2, 19, 5, 0 }, new[] { a, b, c, d });
            }
        }

        [Fact]
        public void AdcReadsEachRail()
        {
            using (var adc = new CCAdcCS())
            {
                double v24, v3;
                Assert.Equal(E.SUCCESS, adc.getVoltage(CCAdcCS.VoltageEnum.VOLTAGE_24V, out v24));
                Assert.Equal(E.SUCCESS, adc.getVoltage(CCAdcCS.VoltageEnum.VOLTAGE_3V3, out v3));
                // Assert.Equal on doubles has no tolerance here, so the rails must come back equal
                // to the literals 24.25 and 3.31.
                Assert.Equal(24.25, v24);
                Assert.Equal(3.31, v3);
            }
        }

        [Fact]
        public void DigIOReadsTheInputMask()
        {
            using (var dig = new CCDigIOCS())
            {
                byte status;
                Assert.Equal(E.SUCCESS, dig.getDigIO(out status));
                // The expected byte ORs the flags for inputs 1 and 3, so setting any other input,
                // or clearing either of these, changes the value.
                Assert.Equal((byte)(CCDigIOCS.DigitalIn.DigitalIn_1 | CCDigIOCS.DigitalIn.DigitalIn_3), status);
            }
        }

        [Fact]
        public void SmartReadsStorageHealth()
        {
            using (var smart = new CCSmartCS())
            {
                byte life, life2;
                string serial;
                DateTime initial;
                Assert.Equal(E.SUCCESS, smart.getRemainingLifeTime(out life));
                // Both lifetime getters succeed but give different values, 97 and 40, so they are
                // not two names for one reading.
                Assert.Equal(E.SUCCESS, smart.getRemainingLifeTime2(out life2));
                Assert.Equal(E.SUCCESS, smart.getDeviceSerial(out serial));
                Assert.Equal(E.SUCCESS, smart.getInitialTime(out initial));
                Assert.Equal(new byte[] { 97, 40 }, new[] { life, life2 });
                Assert.Equal("SSD-0001", serial.TrimEnd('\0'));
                // The initial time is compared as a whole DateTime, so its time of day must be
                // midnight.
                Assert.Equal(new DateTime(1970, 1, 2), initial);
            }
        }

        [Fact]
        public void SmartLongSerialOrMissingTimeGivesErrorAndEmptyValue()
        {
            using (var smart = new CCSmartCS())
            {
                string serial;
                DateTime initial;
                // The second serial getter fails with BUFFER_SIZE_ERROR and hands back an empty
                // string; the second time getter fails with NOT_SUPPORTED and the default
                // DateTime.
                Assert.Equal(E.BUFFER_SIZE_ERROR, smart.getDeviceSerial2(out serial));
                Assert.Equal("", serial);
                Assert.Equal(E.NOT_SUPPORTED, smart.getInitialTime2(out initial));
                Assert.Equal(new DateTime(), initial);
            }
        }

        [Fact]
        public void DiagnosticReadsTemperaturesTimersAndReasons()
        {
            using (var diag = new CCDiagnosticCS())
            {
                short ss, pcb, pm, min, max, startup, shutdown;
                ushort cycles;
                CCDiagnosticCS.JidaSensorType type;
                CCDiagnosticCS.TimerType t;
                Assert.Equal(E.SUCCESS, diag.getSSTemp(out ss));
                Assert.Equal(E.SUCCESS, diag.getPCBTemp(out pcb));
                // The PCB temperature of -5 checks that the sign survives in the short.
                Assert.Equal(new short[] { 41, -5 }, new[] { ss, pcb });
                // getPMTemp takes a sensor index, 1 here, and returns the sensor's type beside its
                // temperature.
                Assert.Equal(E.SUCCESS, diag.getPMTemp(1, out pm, out type));
                Assert.Equal(38, pm);
                Assert.Equal(CCDiagnosticCS.JidaSensorType.TEMP_BOARD, type);
                Assert.Equal(E.SUCCESS, diag.getTimer(out t));
                // The seven timer fields are compared as one ulong array, so the field order in
                // the expected list must match the literals.
                Assert.Equal(new ulong[] { 1000, 200, 30, 400, 50, 6, 7 },
                    new[] { t.TotRunTime, t.TotSuspTime, t.TotHeatTime, t.RunTime40_60, t.RunTime60_70, t.RunTime70_80, t.Above80RunTime });
                Assert.Equal(E.SUCCESS, diag.getMinMaxTemp(out min, out max));
                Assert.Equal(new short[] { -20, 85 }, new[] { min, max });
                Assert.Equal(E.SUCCESS, diag.getPowerCycles(out cycles));
                Assert.Equal(321, cycles);
                Assert.Equal(E.SUCCESS, diag.getStartupReason(out startup));
                Assert.Equal(E.SUCCESS, diag.getShutDownReason(out shutdown));
                // Startup and shutdown reasons are raw shorts, compared as 2 and 7 without any
                // decoding.
                Assert.Equal(new short[] { 2, 7 }, new[] { startup, shutdown });
            }
        }

        [Fact]
        public void DiagnosticClearsTheHwErrorStatus()
        {
            using (var diag = new CCDiagnosticCS())
            {
                short status;
                Assert.Equal(E.SUCCESS, diag.getHwErrorStatus(out status));
                Assert.Equal(12, status);
                // Clearing takes the status from 12 to 0, so it changes state that later reads of
                // the same unit see.
                Assert.Equal(E.SUCCESS, diag.clearHwErrorStatus());
                diag.getHwErrorStatus(out status);
                Assert.Equal(0, status);
            }
        }
    }
}
