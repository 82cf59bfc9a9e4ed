/*
 * Loads and saves the serial line's settings as one key=value line per setting. load rebuilds
 * every field from the file, falling back per key, and save rewrites the file from the fields.
 * updater converts the string fields when it connects.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace rc5_modbus_updater
{
    /// <summary>
    /// The serial line's settings, kept as key=value lines in settings.txt beside the program.
    /// A missing file or key gives the settings dialog's defaults.
    /// </summary>
    public class settings : IDisposable
    {
        /// <summary>
        /// Kept as text; a value that cannot be converted fails only in updater.connect.
        /// </summary>
        public string comport;
        public string baudrate;
        public string databits;
        public string parity;
        public string stopbits;
        // Both in ms.
        public int modbus_timeout;
        public int modbus_send_delay;

        /// <summary>
        /// Taken from the program's folder, not the working directory.
        /// </summary>
        private static readonly string file_name = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");

        public void load()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(file_name))
            {
                foreach (string line in File.ReadAllLines(file_name))
                {
                    // pos > 0 skips lines without '=' and lines starting with it; "a=b=c" gives
                    // key "a" and value "b=c".
                    int pos = line.IndexOf('=');
                    if (pos > 0)
                    {
                        // Keys are matched exactly, with no trimming, so "comport = COM3" is
                        // ignored; a later duplicate replaces an earlier one.
                        values[line.Substring(0, pos)] = line.Substring(pos + 1);
                    }
                }
            }
            this.comport = get(values, "comport", "COM1");
            this.baudrate = get(values, "baudrate", "57600");
            this.databits = get(values, "databits", "8");
            this.parity = get(values, "parity", "None");
            this.stopbits = get(values, "stopbits", "1");
            // A non-numeric value in the file makes load throw FormatException.
            this.modbus_timeout = Convert.ToInt32(get(values, "modbus_timeout", "125"));
            this.modbus_send_delay = Convert.ToInt32(get(values, "modbus_send_delay", "10"));
        }

        public void save()
        {
            // Replaces the whole file, so lines with other keys are lost.
            File.WriteAllLines(file_name, new string[]
            {
                "comport=" + this.comport,
                "baudrate=" + this.baudrate,
                "databits=" + this.databits,
                "parity=" + this.parity,
                "stopbits=" + this.stopbits,
                "modbus_timeout=" + this.modbus_timeout,
                "modbus_send_delay=" + this.modbus_send_delay
            });
        }

        private static string get(Dictionary<string, string> values, string key, string standard)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : standard;
        }

        /// <summary>
        /// The file is read and written whole in load and save, so nothing stays open.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
