/*
 * Opens four unit wrappers at once, reads the unit serial, the FPGA version, two ADC rails and the
 * PCB temperature, and prints each as a labelled console line. Each read returns an error code,
 * and Show prints either the value or that code's name, so one failed read does not stop the rest.
 */
using System;
using DrasaBex;

namespace Example
{
    /// <summary>
    /// Prints a few of the unit's values; where a call fails, the name of its error code.
    /// </summary>
    public static class Program
    {
        static void Show(string what, CCAuxErrorCS.eErr err, object value)
        {
            Console.WriteLine("{0}: {1}", what, err == CCAuxErrorCS.eErr.SUCCESS ? value : CCAuxErrorCS.GetErrorString(err));
        }

        public static void Main()
        {
            using (var about = new CCAboutCS())
            using (var version = new CCAuxVersionCS())
            using (var adc = new CCAdcCS())
            using (var diagnostic = new CCDiagnosticCS())
            {
                string serial;
                byte major, minor, release, build;
                double volts;
                short temperature;

                var err = about.getUnitSerial(out serial);
                // The serial arrives padded with NUL characters to its buffer size, so they are
                // trimmed before printing.
                Show("Unit serial", err, serial.TrimEnd('\0'));
                err = version.getFPGAVersion(out major, out minor, out release, out build);
                Show("FPGA version", err, string.Format("{0}.{1}.{2}", major, minor, release));
                err = adc.getVoltage(CCAdcCS.VoltageEnum.VOLTAGE_24V, out volts);
                Show("24 V rail", err, volts + " V");
                err = diagnostic.getPCBTemp(out temperature);
                Show("PCB temperature", err, temperature + " C");
                err = adc.getVoltage(CCAdcCS.VoltageEnum.VOLTAGE_VREF_INT, out volts);
                Show("Internal reference", err, volts + " V");
            }
        }
    }
}
