/*
 * Writes settings through the backlight, buzzer, CAN, config, front LED, light sensor, power,
 * telematics and touch screen wrappers and reads them back through the matching getters. Each
 * class joins the "unit" collection, whose UnitFile fixture points CCAUX2_UNIT at unit.txt before
 * any wrapper is made. xUnit runs a collection's tests one at a time, which matters because every
 * test changes the same unit. Usually only one or two setters per test have their result code
 * asserted; the rest are judged by the values read back. The last test covers refused arguments,
 * NOT_RUNNING answers and the acknowledged power request.
 */
using System.Diagnostics;
using Xunit;
using E = DrasaBex.CCAuxErrorCS.eErr;

namespace DrasaBex.Tests
{
    [Collection("unit")]
    public class SettingsTests
    {
        [Fact]
        public void BacklightSetsIntensityDimmingAndAutomaticBacklight()
        {
            using (var bl = new CCBacklightCS())
            {
                byte intensity, status;
                CCStatus dimming;
                bool soft;
                double k;
                uint avg, reject, delta;
                CCBacklightCS.LightSensorSamplingMode mode;
                // The byte read back must be exactly 90, so any rescaling between setIntensity and
                // getIntensity shows up here.
                Assert.Equal(E.SUCCESS, bl.setIntensity(90));
                bl.getIntensity(out intensity);
                Assert.Equal(90, intensity);
                Assert.Equal(E.SUCCESS, bl.setLedDimming(CCStatus.ENABLED));
                bl.getLedDimming(out dimming);
                Assert.Equal(CCStatus.ENABLED, dimming);
                // Status is never set in this test; the unit is expected to report 1 at this
                // point.
                Assert.Equal(E.SUCCESS, bl.getStatus(out status));
                Assert.Equal(1, status);

                // Stop is checked after start, so the test both sees the status flip from 1 to 0
                // and leaves automatic backlight off for the other tests in the collection.
                Assert.Equal(E.SUCCESS, bl.startAutomaticBL());
                bl.getAutomaticBLStatus(out status);
                Assert.Equal(1, status);
                Assert.Equal(E.SUCCESS, bl.stopAutomaticBL());
                bl.getAutomaticBLStatus(out status);
                Assert.Equal(0, status);

                // setAutomaticBLParams takes only the soft flag, yet the getter also returns k;
                // the expected 0.75 is set nowhere in this test, so it comes from the unit's
                // current state.
                Assert.Equal(E.SUCCESS, bl.setAutomaticBLParams(true));
                Assert.Equal(E.SUCCESS, bl.getAutomaticBLParams(out soft, out k));
                Assert.True(soft);
                Assert.Equal(0.75, k);
                // The arguments go in as average, reject and delta, and the read-back compares
                // them as one array in that order, so a getter that swaps two of them fails.
                Assert.Equal(E.SUCCESS, bl.setAutomaticBLFilter(16, 4, 75, CCBacklightCS.LightSensorSamplingMode.SamplingModeAuto));
                bl.getAutomaticBLFilter(out avg, out reject, out delta, out mode);
                Assert.Equal(new uint[] { 16, 4, 75 }, new[] { avg, reject, delta });
                Assert.Equal(CCBacklightCS.LightSensorSamplingMode.SamplingModeAuto, mode);
            }
        }

        [Fact]
        public void BuzzerSetsItsValuesAndBuzzesBlocking()
        {
            using (var buzzer = new CCBuzzerCS())
            {
                ushort frequency, volume;
                bool trigger;
                // The one-argument setTrigger stores a flag that getTrigger returns; the
                // two-argument overload used below also takes a time.
                Assert.Equal(E.SUCCESS, buzzer.setFrequency(3000));
                Assert.Equal(E.SUCCESS, buzzer.setVolume(40));
                Assert.Equal(E.SUCCESS, buzzer.setTrigger(true));
                buzzer.getFrequency(out frequency);
                buzzer.getVolume(out volume);
                buzzer.getTrigger(out trigger);
                Assert.Equal(new ushort[] { 3000, 40 }, new[] { frequency, volume });
                Assert.True(trigger);

                // The call is expected to return only after the buzz, so at least 45 ms must pass
                // for the time of 50, allowing 5 ms for timer resolution.
                var watch = Stopwatch.StartNew();
                Assert.Equal(E.SUCCESS, buzzer.setTrigger(50, true));
                Assert.True(watch.ElapsedMilliseconds >= 45);
            }
        }

        [Fact]
        public void CanSettingKeepsEachNetApart()
        {
            using (var can = new CCCanSettingCS())
            {
                ushort baud0, baud1;
                CCCanSettingCS.CanFrameType type0, type1;
                // The two nets get different baud rates and frame types, so a setter that ignores
                // the net index, or writes both nets, leaves one pair mismatched on read-back.
                Assert.Equal(E.SUCCESS, can.setBaudrate(0, 125));
                Assert.Equal(E.SUCCESS, can.setBaudrate(1, 1000));
                Assert.Equal(E.SUCCESS, can.setFrameType(0, CCCanSettingCS.CanFrameType.FrameExtended));
                Assert.Equal(E.SUCCESS, can.setFrameType(1, CCCanSettingCS.CanFrameType.FrameStandardExtended));
                can.getBaudrate(0, out baud0);
                can.getBaudrate(1, out baud1);
                can.getFrameType(0, out type0);
                can.getFrameType(1, out type1);
                Assert.Equal(new ushort[] { 125, 1000 }, new[] { baud0, baud1 });
                Assert.Equal(CCCanSettingCS.CanFrameType.FrameExtended, type0);
                Assert.Equal(CCCanSettingCS.CanFrameType.FrameStandardExtended, type1);
            }
        }

        [Fact]
        public void ConfigSetsTheStartupConfig()
        {
            using (var config = new CCConfigCS())
            {
                CCConfigCS.TriggerConf trigger;
                ushort front, ext, maxTime;
                CCStatus suspend, can, fan, powerOn;
                byte video;
                double voltage;
                short heating;
                CCConfigCS.PowerAction longPress, signal, shortPress;
                // Only three of the thirteen setters have their result asserted; the others are
                // judged by the read-back values below.
                Assert.Equal(E.SUCCESS, config.setStartupTriggerConfig(CCConfigCS.TriggerConf.Both_Button_And_Signal_Enabled));
                config.setFrontBtnTrigTime(150);
                config.setExtOnOffSigTrigTime(250);
                // One call sets both the suspend status and its maximum time, which the getter
                // returns as the pair ENABLED and 300.
                Assert.Equal(E.SUCCESS, config.setSuspendMaxTime(CCStatus.ENABLED, 300));
                config.setCanStartupPowerConfig(CCStatus.DISABLED);
                config.setVideoStartupPowerConfig(2);
                config.setExtFanStartupPowerConfig(CCStatus.ENABLED);
                Assert.Equal(E.SUCCESS, config.setStartupVoltageConfig(9.5));
                // A negative limit checks that the sign survives the round trip through a short.
                config.setHeatingTempLimit(-40);
                config.setPowerOnStartup(CCStatus.DISABLED);
                config.setLongButtonPressAction(CCConfigCS.PowerAction.ActionSuspend);
                config.setOnOffSigAction(CCConfigCS.PowerAction.NoAction);
                config.setShortButtonPressAction(CCConfigCS.PowerAction.ActionShutDown);

                Assert.Equal(E.SUCCESS, config.getStartupTriggerConfig(out trigger));
                config.getFrontBtnTrigTime(out front);
                config.getExtOnOffSigTrigTime(out ext);
                config.getSuspendMaxTime(out suspend, out maxTime);
                config.getCanStartupPowerConfig(out can);
                config.getVideoStartupPowerConfig(out video);
                config.getExtFanStartupPowerConfig(out fan);
                config.getStartupVoltageConfig(out voltage);
                config.getHeatingTempLimit(out heating);
                config.getPowerOnStartup(out powerOn);
                config.getLongButtonPressAction(out longPress);
                config.getOnOffSigAction(out signal);
                config.getShortButtonPressAction(out shortPress);
                Assert.Equal(CCConfigCS.TriggerConf.Both_Button_And_Signal_Enabled, trigger);
                // Front button, signal and suspend times are compared as one array: 150, 250 and
                // 300 as set above.
                Assert.Equal(new ushort[] { 150, 250, 300 }, new[] { front, ext, maxTime });
                // The order is suspend, CAN, fan, power-on, matching the ENABLED, DISABLED,
                // ENABLED, DISABLED written by the setters.
                Assert.Equal(new[] { CCStatus.ENABLED, CCStatus.DISABLED, CCStatus.ENABLED, CCStatus.DISABLED }, new[] { suspend, can, fan, powerOn });
                Assert.Equal(2, video);
                Assert.Equal(9.5, voltage);
                Assert.Equal(-40, heating);
                Assert.Equal(new[] { CCConfigCS.PowerAction.ActionSuspend, CCConfigCS.PowerAction.NoAction, CCConfigCS.PowerAction.ActionShutDown },
                    new[] { longPress, signal, shortPress });
            }
        }

        [Fact]
        public void FrontLEDSetsSignalTimesColoursAndOff()
        {
            using (var led = new CCFrontLEDCS())
            {
                double frequency;
                byte duty, on, off, idle, pulses, r, g, b;
                CCFrontLEDCS.CCAuxColor color;
                CCStatus startup;
                // A duty of 100 is accepted here, while the last test shows 101 refused, so 100 is
                // the upper edge.
                Assert.Equal(E.SUCCESS, led.setSignal(2.5, 100));
                led.getSignal(out frequency, out duty);
                Assert.Equal(2.5, frequency);
                Assert.Equal(100, duty);
                // These four setters are read back as one array in the order on, off, idle,
                // pulses.
                led.setOnTime(7);
                led.setOffTime(8);
                led.setIdleTime(9);
                led.setNrOfPulses(4);
                Assert.Equal(E.SUCCESS, led.setEnabledDuringStartup(CCStatus.DISABLED));
                led.getOnTime(out on);
                led.getOffTime(out off);
                led.getIdleTime(out idle);
                led.getNrOfPulses(out pulses);
                led.getEnabledDuringStartup(out startup);
                Assert.Equal(new byte[] { 7, 8, 9, 4 }, new[] { on, off, idle, pulses });
                Assert.Equal(CCStatus.DISABLED, startup);

                Assert.Equal(E.SUCCESS, led.setColor(10, 20, 30));
                led.getColor(out r, out g, out b);
                Assert.Equal(new byte[] { 10, 20, 30 }, new[] { r, g, b });
                // The named-colour overload is read back through the enum overload of getColor,
                // not as RGB bytes.
                Assert.Equal(E.SUCCESS, led.setColor(CCFrontLEDCS.CCAuxColor.MAGENTA));
                led.getColor(out color);
                Assert.Equal(CCFrontLEDCS.CCAuxColor.MAGENTA, color);
                // After setOff the RGB getter gives 0, 0, 0, so off shows as black whatever colour
                // was set before.
                Assert.Equal(E.SUCCESS, led.setOff());
                led.getColor(out r, out g, out b);
                Assert.Equal(new byte[] { 0, 0, 0 }, new[] { r, g, b });
            }
        }

        [Fact]
        public void LightsensorSetsRangeAndAveragesIlluminance()
        {
            using (var sensor = new CCLightsensorCS())
            {
                ushort lux, average;
                byte ch0, ch1;
                CCLightsensorCS.LightSensorOperationRange range;
                // The channel bytes are checked after the range is set to extended; the lux value
                // itself is not checked.
                Assert.Equal(E.SUCCESS, sensor.setOperatingRange(CCLightsensorCS.LightSensorOperationRange.RangeExtended));
                sensor.getOperatingRange(out range);
                Assert.Equal(CCLightsensorCS.LightSensorOperationRange.RangeExtended, range);
                Assert.Equal(E.SUCCESS, sensor.getIlluminance(out lux, out ch0, out ch1));
                // The bytes are widened into an int array so both sides of Assert.Equal have the
                // same element type as the int literals.
                Assert.Equal(new[] { 140, 30 }, new int[] { ch0, ch1 });

                // Only the resulting average of 320 is asserted; the four arguments are passed,
                // but their separate effects are not checked.
                Assert.Equal(E.SUCCESS, sensor.startAverageCalc(100, 5, 1000, CCLightsensorCS.LightSensorSamplingMode.SamplingModeAuto));
                Assert.Equal(E.SUCCESS, sensor.getAverageIlluminance(out average));
                Assert.Equal(320, average);
                // Stopping matters beyond this test: once stopped, getAverageIlluminance reports
                // NOT_RUNNING, which the last test expects without ever starting an average.
                Assert.Equal(E.SUCCESS, sensor.stopAverageCalc());
                Assert.Equal(E.NOT_RUNNING, sensor.getAverageIlluminance(out average));
            }
        }

        [Fact]
        public void PowerSetsStatusesAndTheVideoMask()
        {
            using (var power = new CCPowerCS())
            {
                CCStatus bl, can, fan;
                byte video;
                // The video power status takes a byte mask, 0x02 here, and reads back exactly; the
                // other three take CCStatus values.
                Assert.Equal(E.SUCCESS, power.setBLPowerStatus(CCStatus.OFF));
                power.setCanPowerStatus(CCStatus.ON);
                power.setExtFanPowerStatus(CCStatus.ON);
                Assert.Equal(E.SUCCESS, power.setVideoPowerStatus(0x02));
                power.getBLPowerStatus(out bl);
                power.getCanPowerStatus(out can);
                power.getExtFanPowerStatus(out fan);
                Assert.Equal(E.SUCCESS, power.getVideoPowerStatus(out video));
                Assert.Equal(new[] { CCStatus.OFF, CCStatus.ON, CCStatus.ON }, new[] { bl, can, fan });
                Assert.Equal(0x02, video);
            }
        }

        [Fact]
        public void TelematicsSetsPowerAndStartUpPower()
        {
            using (var tm = new CCTelematicsCS())
            {
                CCStatus available, antenna, gprs, gprsStart, wlan, wlanStart, bt, btStart, gps, gpsStart;
                // Availability and antenna status are only read, never set; the expected ON and
                // OFF are what the unit reports.
                Assert.Equal(E.SUCCESS, tm.getTelematicsAvailable(out available));
                tm.getGPSAntennaStatus(out antenna);
                Assert.Equal(new[] { CCStatus.ON, CCStatus.OFF }, new[] { available, antenna });
                Assert.Equal(E.SUCCESS, tm.setGPRSPowerStatus(CCStatus.ON));
                tm.setGPRSStartUpPowerStatus(CCStatus.OFF);
                tm.setWLANPowerStatus(CCStatus.OFF);
                tm.setWLANStartUpPowerStatus(CCStatus.ON);
                tm.setBTPowerStatus(CCStatus.ON);
                tm.setBTStartUpPowerStatus(CCStatus.ON);
                tm.setGPSPowerStatus(CCStatus.OFF);
                Assert.Equal(E.SUCCESS, tm.setGPSStartUpPowerStatus(CCStatus.OFF));
                tm.getGPRSPowerStatus(out gprs);
                tm.getGPRSStartUpPowerStatus(out gprsStart);
                tm.getWLANPowerStatus(out wlan);
                tm.getWLANStartUpPowerStatus(out wlanStart);
                tm.getBTPowerStatus(out bt);
                tm.getBTStartUpPowerStatus(out btStart);
                tm.getGPSPowerStatus(out gps);
                tm.getGPSStartUpPowerStatus(out gpsStart);
                // Each power status sits beside its start-up status, and the expected values
                // repeat the eight setters above in the same order.
                Assert.Equal(new[] { CCStatus.ON, CCStatus.OFF, CCStatus.OFF, CCStatus.ON, CCStatus.ON, CCStatus.ON, CCStatus.OFF, CCStatus.OFF },
                    new[] { gprs, gprsStart, wlan, wlanStart, bt, btStart, gps, gpsStart });
            }
        }

        [Fact]
        public void TouchScreenSetsModeRightClickAndAdvancedSettings()
        {
            using (var ts = new CCTouchScreenCS())
            {
                CCTouchScreenCS.TouchScreenModeSettings mode;
                ushort time, debounce, lowLevel;
                // Only the debounce time is set among the advanced settings; the low level of 40
                // is read without being set, showing that one parameter change leaves another
                // untouched.
                Assert.Equal(E.SUCCESS, ts.setMode(CCTouchScreenCS.TouchScreenModeSettings.MOUSE_NOW));
                Assert.Equal(E.SUCCESS, ts.setMouseRightClickTime(1200));
                Assert.Equal(E.SUCCESS, ts.setAdvancedSetting(CCTouchScreenCS.TSAdvancedSettingsParameter.TS_DEBOUNCE_TIME, 30));
                ts.getMode(out mode);
                ts.getMouseRightClickTime(out time);
                ts.getAdvancedSetting(CCTouchScreenCS.TSAdvancedSettingsParameter.TS_DEBOUNCE_TIME, out debounce);
                ts.getAdvancedSetting(CCTouchScreenCS.TSAdvancedSettingsParameter.TS_LOW_LEVEL, out lowLevel);
                Assert.Equal(CCTouchScreenCS.TouchScreenModeSettings.MOUSE_NOW, mode);
                Assert.Equal(new ushort[] { 1200, 30, 40 }, new[] { time, debounce, lowLevel });
            }
        }

        [Fact]
        public void SettingsRejectInvalidValuesAndReportWhatIsNotRunning()
        {
            using (var config = new CCConfigCS())
            using (var led = new CCFrontLEDCS())
            using (var buzzer = new CCBuzzerCS())
            using (var sensor = new CCLightsensorCS())
            using (var power = new CCPowerCS())
            {
                CCConfigCS.TriggerConf before, after;
                ushort average;
                CCPowerCS.ButtonPowerTransitionStatus transition;
                // The trigger config is read before and after the refused calls to show that a
                // refused value leaves the stored one unchanged.
                config.getStartupTriggerConfig(out before);
                // Values cast from 4 and 0 must both be refused with INVALID_PARAMETER.
                Assert.Equal(E.INVALID_PARAMETER, config.setStartupTriggerConfig((CCConfigCS.TriggerConf)4));
                Assert.Equal(E.INVALID_PARAMETER, config.setStartupTriggerConfig((CCConfigCS.TriggerConf)0));
                config.getStartupTriggerConfig(out after);
                Assert.Equal(before, after);
                // Duty 101 is one past the 100 accepted in the front LED test.
                Assert.Equal(E.INVALID_PARAMETER, led.setSignal(1.0, 101));
                Assert.Equal(E.INVALID_PARAMETER, buzzer.setTrigger(-1, false));

                // With no average running, both reading and stopping it report NOT_RUNNING; this
                // depends on the light sensor test having stopped its average.
                Assert.Equal(E.NOT_RUNNING, sensor.getAverageIlluminance(out average));
                Assert.Equal(E.NOT_RUNNING, sensor.stopAverageCalc());

                // A pending shutdown transition stays reported until ackPowerRequest, after which
                // the status is BPTS_No_Change.
                Assert.Equal(E.SUCCESS, power.getButtonPowerTransitionStatus(out transition));
                Assert.Equal(CCPowerCS.ButtonPowerTransitionStatus.BPTS_ShutDown, transition);
                Assert.Equal(E.SUCCESS, power.ackPowerRequest());
                power.getButtonPowerTransitionStatus(out transition);
                Assert.Equal(CCPowerCS.ButtonPowerTransitionStatus.BPTS_No_Change, transition);
            }
        }
    }
}
