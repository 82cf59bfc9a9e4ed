/*
 * Modal editor for a range of fields. OK parses length, slave and address in turn and stops at the
 * first bad one, showing a message and selecting that box. Otherwise it stores the values in the
 * public fields that the caller reads and then closes.
 */
using System;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    public partial class dlg_modbus_monitor_fieldedit : Form
    {
        public int slave;
        public int addr;
        public int length;
        public string type;


        public dlg_modbus_monitor_fieldedit()
        {
            InitializeComponent();
        }

        private void cmbx_type_MeasureItem(object sender, MeasureItemEventArgs e)
        {           
        }  


        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void btn_ok_Click(object sender, EventArgs e)
        {            
            int val, new_length;
            
            // Length is only checked to be an integer; zero or negative passes here, and the
            // caller's loop then adds no rows.
            if (!Int32.TryParse(ntxtbx_length.Text, out new_length))
            {                
                txtbx_message1.Text = "error in field length";
                ntxtbx_length.Selected = true;
                ntxtbx_length.SelectAll();
                return;
            }


            if (Int32.TryParse(ntxtbx_slave.Text, out val))
            {
                // Slave must be in 1..247; e.g. 0 or 300 is rejected here.
                if (val < 1 || val > 247) { 
                    txtbx_message1.Text = "slave should be in range 1..247";
                    ntxtbx_slave.Selected = true;
                    ntxtbx_slave.SelectAll();
                    return;
                }
                slave = val;
            }
            else
            {
                ntxtbx_slave.Selected = true;
                ntxtbx_slave.SelectAll();
                txtbx_message1.Text = "error in slave";
                return;
            }

            // Any integer is accepted as the address.
            if (Int32.TryParse(ntxtbx_addr.Text, out val))
            {
                addr = val;
            }
            else
            {
                ntxtbx_addr.Selected = true;
                ntxtbx_addr.SelectAll();
                txtbx_message1.Text = "error in field address";
                return;
            }
            
            type = cmbx_type.Text;
            // The fields are assigned in order slave, addr, type, and a failure returns early, so
            // a later field can keep a stale value. length is set last, once all fields are valid.
            length = new_length;
            this.Close();
        }

        /// <summary>
        /// Gives live feedback for the slave box only. The message clears as soon as the text
        /// parses, even for an out-of-range number such as 300, which OK still rejects.
        /// </summary>
        private void ntxtbx_slave_TextChanged(object sender, EventArgs e)
        {
            int val;
            if(Int32.TryParse(ntxtbx_slave.Text, out val))
            {
                txtbx_message1.Text = "";
            }
            else
            {
                txtbx_message1.Text = "error in slave";
            }
        }
    }
}
