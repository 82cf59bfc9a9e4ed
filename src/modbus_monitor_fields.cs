using System;
using rc5_modbus_updater;

public partial class modbus_monitor
{
    /// <summary>
    /// Runs on the worker thread: reads every field's register, one telegram a field. It works on
    /// a copy of the list, so fields added or deleted meanwhile do not disturb it.
    /// </summary>
    private unsafe void _refresh_fields()
    {
        modbus_field[] fields;
        lock (this.modbus_fields)
        {
            fields = this.modbus_fields.ToArray();
        }
        modb_tlg tlg = new modb_tlg();
        tlg.len = 1;
        foreach (modbus_field field in fields)
        {
            tlg.slave_id = field.slave;
            tlg.start_addr = field.addr;
            this.modbus.transfer(tlg, 3);
            if (tlg.transfer_ok)
            {
                field.value = (field.type == "uint16") ? (int)(ushort)tlg.buf[0] : (int)tlg.buf[0];
                field.err_cnt = 0;
            }
            else
            {
                field.err_cnt++;
                field.err = "no valid answer";
            }
        }
    }

    /// <summary>
    /// Writes text's value to one register with function 16. Returns 1 when the text does not fit
    /// the type (int16 or uint16) or the transfer fails, 0 when it was written.
    /// </summary>
    public unsafe int write_field(int slave, int addr, string type, string text)
    {
        int value;
        int min = (type == "uint16") ? 0 : short.MinValue;
        int max = (type == "uint16") ? (int)ushort.MaxValue : (int)short.MaxValue;
        if (!int.TryParse(text, out value) || value < min || value > max)
        {
            return 1;
        }
        modb_tlg tlg = new modb_tlg();
        tlg.slave_id = slave;
        tlg.start_addr = addr;
        tlg.len = 1;
        tlg.buf[0] = (short)value;
        // Holds the worker back from starting a refresh while the write is on the line.
        this.send_active = true;
        this.modbus.transfer(tlg, 16);
        this.send_active = false;
        return tlg.transfer_ok ? 0 : 1;
    }
}
