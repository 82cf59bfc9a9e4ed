/*
 * Writes a typed value to the field selected in the monitor dialog. The slave, address and type
 * are read from that row through the column indexes of dlg_mon and passed to modb_mon.write_field
 * together with the raw text.
 */
using System;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    public partial class dlg_modbus_monitor_write : Form
    {

        modbus_monitor modb_mon;
        dlg_modbus_monitor dlg_mon;

        public dlg_modbus_monitor_write(dlg_modbus_monitor dlg, modbus_monitor mm)
        {
            InitializeComponent();
            modb_mon = mm;
            dlg_mon = dlg;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            int addr, slave;
            string type;


            if (dlg_mon != null && dlg_mon.fieldview.SelectedItems.Count > 0)
            {
                type = dlg_mon.fieldview.SelectedItems[0].SubItems[dlg_mon.col_type.Index].Text;
                slave = Convert.ToInt16(dlg_mon.fieldview.SelectedItems[0].SubItems[dlg_mon.col_slave.Index].Text);
                addr = Convert.ToInt32(dlg_mon.fieldview.SelectedItems[0].SubItems[dlg_mon.col_addr.Index].Text);

                // A return of 1 is shown as a write error; other results leave the message box
                // untouched.
                if (modb_mon.write_field(slave, addr, type, txtbox_value1.Text) == 1)
                    txtbox_message1.Text = "Error in write";
            }
            else
            {
                txtbox_message1.Text = "no Field selected for write";
                return;
            }

        }
    }
}
