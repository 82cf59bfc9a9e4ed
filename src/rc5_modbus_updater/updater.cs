using System;
using System.IO.Ports;
using System.Threading;

namespace rc5_modbus_updater
{
    /// <summary>
    /// Modbus RTU master on the serial line, shared by the main window, its dialogs and the
    /// monitor's worker thread. Sends one modb_tlg at a time: function 3 reads its registers into
    /// buf, function 16 writes them from buf; transfer_ok tells how it went.
    /// </summary>
    public class updater : IDisposable
    {
        private readonly settings config = new settings();

        private readonly object transfer_lock = new object();

        private SerialPort port;

        public updater(dlg_main main_dlg)
        {
            this.load_config();
        }

        public bool connected
        {
            get
            {
                return this.port != null && this.port.IsOpen;
            }
        }

        /// <summary>
        /// Rereads the port settings, the timeout and the send delay; a new port setting takes
        /// effect at the next connect.
        /// </summary>
        public void load_config()
        {
            this.config.load();
        }

        /// <summary>
        /// Opens the saved port; throws when it cannot be opened.
        /// </summary>
        public void connect()
        {
            SerialPort new_port = new SerialPort(this.config.comport, Convert.ToInt32(this.config.baudrate),
                (Parity)Enum.Parse(typeof(Parity), this.config.parity), Convert.ToInt32(this.config.databits),
                (StopBits)Convert.ToInt32(this.config.stopbits));
            new_port.Open();
            this.port = new_port;
        }

        public void disconnect()
        {
            lock (this.transfer_lock)
            {
                if (this.port != null)
                {
                    this.port.Close();
                    this.port = null;
                }
            }
        }

        public void Dispose()
        {
            this.disconnect();
        }

        /// <summary>
        /// Sends tlg with function 3 (read) or 16 (write) and waits up to modbus_timeout ms for the
        /// answer. No answer, a bad CRC and an exception answer leave transfer_ok false.
        /// </summary>
        internal unsafe void transfer(modb_tlg tlg, byte function)
        {
            int data_len = (function == 16) ? 2 * tlg.len : 0;
            byte[] request = new byte[((function == 16) ? 9 : 8) + data_len];
            request[0] = (byte)tlg.slave_id;
            request[1] = function;
            request[2] = (byte)(tlg.start_addr >> 8);
            request[3] = (byte)tlg.start_addr;
            request[4] = (byte)(tlg.len >> 8);
            request[5] = (byte)tlg.len;
            if (function == 16)
            {
                request[6] = (byte)data_len;
                for (int i = 0; i < tlg.len; i++)
                {
                    request[7 + 2 * i] = (byte)(tlg.buf[i] >> 8);
                    request[8 + 2 * i] = (byte)tlg.buf[i];
                }
            }
            ushort crc = crc16(request, request.Length - 2);
            request[request.Length - 2] = (byte)crc;
            request[request.Length - 1] = (byte)(crc >> 8);
            // The write answer echoes address, function, start and count; a read answer holds a
            // byte count and the registers.
            byte[] answer = new byte[(function == 16) ? 8 : 5 + 2 * tlg.len];
            int count = 0;
            lock (this.transfer_lock)
            {
                tlg.transfer_ok = false;
                if (!this.connected)
                {
                    return;
                }
                Thread.Sleep(this.config.modbus_send_delay);
                // A late answer to an earlier telegram must not be taken for this one's.
                this.port.DiscardInBuffer();
                this.port.Write(request, 0, request.Length);
                this.port.ReadTimeout = this.config.modbus_timeout;
                int expected = answer.Length;
                try
                {
                    while (count < expected)
                    {
                        count += this.port.Read(answer, count, expected - count);
                        // An exception answer is 5 bytes: address, function | 0x80, code, CRC.
                        if (count >= 2 && (answer[1] & 0x80) != 0)
                        {
                            expected = 5;
                        }
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            crc = crc16(answer, answer.Length - 2);
            tlg.transfer_ok = count == answer.Length && answer[0] == request[0] && answer[1] == function
                && answer[answer.Length - 2] == (byte)crc && answer[answer.Length - 1] == (byte)(crc >> 8);
            if (tlg.transfer_ok && function == 3)
            {
                for (int i = 0; i < tlg.len; i++)
                {
                    tlg.buf[i] = (short)((answer[3 + 2 * i] << 8) | answer[4 + 2 * i]);
                }
            }
        }

        /// <summary>
        /// CRC-16/Modbus of the first length bytes of data.
        /// </summary>
        public static ushort crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (ushort)(((crc & 1) != 0) ? ((crc >> 1) ^ 0xA001) : (crc >> 1));
                }
            }
            return crc;
        }
    }
}
