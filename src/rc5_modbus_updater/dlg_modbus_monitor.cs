/*
 * Lists Modbus fields as rows of slave, address, type and value, and keeps modb_mon in step with
 * them: each added row is registered with it, and a delete removes the row only once modb_mon
 * agrees. Values are refreshed by the button or by a timer whose interval comes from the text box.
 * One write window is made on first use and sits beside this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    public partial class dlg_modbus_monitor : Form
    {
        updater modbus_master = null;
        modbus_monitor modb_mon;

        /// <summary>
        /// Last parsed refresh interval in milliseconds; 0 marks an invalid entry and makes timer
        /// ticks do nothing.
        /// </summary>
        int field_refresh_time = 0;

        public dlg_modbus_monitor(updater modbus)
        {
            InitializeComponent();
            modbus_master = modbus;
            modb_mon = new modbus_monitor(modbus);
        }

        /// <summary>
        /// Opens the field editor modally and adds length consecutive rows from its address, e.g.
        /// addr 10 and length 3 give rows 10, 11 and 12 with the same slave and type. Each row's
        /// value column starts empty, and the row item itself is handed to modb_mon with its slave,
        /// address and type.
        /// </summary>
        private void add_field()
        {
            // The dialog sets length only when OK passes every check, so after Cancel or
            // closing the window, length keeps its default of 0 and nothing is added.
            using (dlg_modbus_monitor_fieldedit efrm = new dlg_modbus_monitor_fieldedit())
            {
                efrm.ShowDialog();
                int index;
                for (int i = 0; i < efrm.length; i++)
                {
                    index = fieldview.Items.Count;
                    fieldview.Items.Add(efrm.slave.ToString());
                    fieldview.Items[index].SubItems.Add(efrm.addr.ToString());
                    fieldview.Items[index].SubItems.Add(efrm.type);
                    fieldview.Items[index].SubItems.Add("");
                    modb_mon.add_field(efrm.slave, efrm.addr, efrm.type, fieldview.Items[index]);
                    efrm.addr++;
                }
            }

        }
        private void btn_settings_Click(object sender, EventArgs e)
        {

        }

        private void btn_add_field_Click(object sender, EventArgs e)
        {
            add_field();
        }

        private void btn_del_field_Click(object sender, EventArgs e)
        {
            if (fieldview.SelectedIndices.Count > 0)
            {
                int index = fieldview.SelectedIndices[0];
                // add_field appends rows and monitor fields in the same order, so the row index
                // doubles as the monitor's field index; the row stays if the monitor refuses.
                if (modb_mon.del_field(index))
                {
                    fieldview.Items.RemoveAt(index);
                }
            }
                                    
        }

        private void btn_edit_field_Click(object sender, EventArgs e)
        {

        }

        private void fieldview_DoubleClick(object sender, EventArgs e)
        {
            btn_send_field_Click(sender, e);
        }

        private void fieldview_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        dlg_modbus_monitor_write dlg_write_field;

        private void btn_send_field_Click(object sender, EventArgs e)
        {            
            // One write window is created lazily and reused; Hide then Show redisplays it whether
            // or not it was visible. It is disposed along with this form.
            if(dlg_write_field == null)
                dlg_write_field = new dlg_modbus_monitor_write(this, modb_mon);

            dlg_write_field.Hide();
            dlg_write_field.Show();
        }

        private void chkbx_refresh_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbx_refresh.Checked == true)
            {
                try
                {
                    // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767,
                    // and the Timer rejects an interval below 1, so e.g. 40000, 0 or -5 all end in
                    // the catch branch.
                    field_refresh_time = Convert.ToInt16(txtbox_refresh_time.Text);
                    txtbox_refresh_time.BackColor = Color.White;
                    btn_refresh.Enabled = false;
                    timer_refresh_fields.Interval = field_refresh_time;
                    timer_refresh_fields.Enabled = true;
                }
                catch (Exception)
                {                    
                    field_refresh_time = 0;
                    txtbox_refresh_time.BackColor = Color.Red;
                    timer_refresh_fields.Enabled = false;
                    // Unchecking raises CheckedChanged again, which then takes the else branch.
                    chkbx_refresh.Checked = false;
                    btn_refresh.Enabled = true;
                }
            }
            else
            {
                btn_refresh.Enabled = true;
                timer_refresh_fields.Enabled = false;
            }            
        }

        private void txtbox_refresh_time_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Reparses on every keystroke, so transient text such as an empty box turns red
                // and stops automatic refresh until the box is checked again.
                field_refresh_time = Convert.ToInt16(txtbox_refresh_time.Text);
                txtbox_refresh_time.BackColor = Color.White;                               
                timer_refresh_fields.Interval = field_refresh_time;                
            }
            catch (Exception)
            {                
                field_refresh_time = 0;
                txtbox_refresh_time.BackColor = Color.Red;
                timer_refresh_fields.Enabled = false;
                chkbx_refresh.Checked = false;
                btn_refresh.Enabled = true;
            }
        }

        private void btn_refresh_Click(object sender, EventArgs e)
        {
            if(modb_mon.refresh_is_active == false)
                modb_mon.refresh_fields();            
        }

        private void timer_refresh_fields_Tick(object sender, EventArgs e)
        {

            // Ticks do nothing unless refresh is checked and the interval parsed, and a tick that
            // arrives while modb_mon still reports an active refresh is dropped.
            if(chkbx_refresh.Checked == true && field_refresh_time != 0 && modb_mon.refresh_is_active == false)
                modb_mon.refresh_fields();
        }

        private void dlg_modbus_monitor_Move(object sender, EventArgs e)
        {
            if(dlg_write_field != null)
            {
                // Keeps the write window to the right of this form with a 3-pixel gap and tops
                // aligned, e.g. Left 100 and width 264 put it at 367.
                dlg_write_field.Top = this.Top;
                dlg_write_field.Left = Size.Width + this.Left + 3;
            }

        }
    }
 }
