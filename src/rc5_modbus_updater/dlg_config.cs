/*
 * Shows and edits one parameter table for the devices listed in the main window, talking to them
 * through the shared updater. The constructor turns each seven-field line of the parameter file
 * into a row, with the split fields kept in the row's Tag, and then reads every register of the
 * first selected device with function 3. A double-click hands the row's fields to dlg_config_edit
 * and writes the accepted value with function 16 to each selected device. The device list is the
 * main window's own control, so every read and write uses its selection at that moment.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    /// <summary>
    /// Lists the parameters of parameters.txt (register;name;description;min;max;standard;unit)
    /// with the values of the first device selected in the main window's list. A double-click
    /// edits one and writes it to every device selected in that list at that moment.
    /// </summary>
    public class dlg_config : Form
    {
        private ListView lstview_parameters;

        private ColumnHeader col_name;

        private ColumnHeader col_value;

        private ColumnHeader col_unit;

        private StatusStrip statusStrip1;

        private ToolStripStatusLabel status_info;

        private updater modb;

        private ListView lstview_modbus_devices;

        public dlg_config(updater modb, dlg_main main_dlg, ListView lstview_modbus_devices)
        {
            this.InitializeComponent();
            // An owned form stays above the main window and is minimized and closed with it.
            this.Owner = main_dlg;
            this.modb = modb;
            this.lstview_modbus_devices = lstview_modbus_devices;
            // ReadAllLines throws when the file is missing, so the dialog is never built without
            // it.
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "parameters.txt")))
            {
                string[] parameter = line.Split(';');
                // Blank lines, headers and lines whose description holds a ';' give another field
                // count and are skipped.
                if (parameter.Length == 7)
                {
                    ListViewItem row = this.lstview_parameters.Items.Add(parameter[1]);
                    row.SubItems.Add("");
                    row.SubItems.Add(parameter[6]);
                    // The Tag keeps all seven fields; field 0 (register) and field 5 (standard)
                    // are needed again when reading, formatting and writing.
                    row.Tag = parameter;
                }
            }
            // Runs in the constructor, so the dialog appears only after every register was asked,
            // each failed read costing up to modbus_timeout ms.
            this.read_values();
        }

        private unsafe void read_values()
        {
            if (!this.modb.connected)
            {
                this.status_info.Text = "not connected!";
                return;
            }
            if (this.lstview_modbus_devices.SelectedItems.Count == 0)
            {
                this.status_info.Text = "no device selected!";
                return;
            }
            modb_tlg tlg = new modb_tlg();
            // Only the first selected device is read, even when several are selected; a row text
            // that is not a number throws here.
            tlg.slave_id = Convert.ToInt32(this.lstview_modbus_devices.SelectedItems[0].Text);
            tlg.len = 1;
            foreach (ListViewItem row in this.lstview_parameters.Items)
            {
                string[] parameter = (string[])row.Tag;
                tlg.start_addr = Convert.ToInt32(parameter[0]);
                this.modb.transfer(tlg, 3);
                // For example, a read of 125 with standard "50.0" shows "12.5".
                row.SubItems[1].Text = tlg.transfer_ok ? format_value(tlg.buf[0], parameter[5]) : "error";
            }
            this.status_info.Text = "device " + tlg.slave_id;
        }

        /// <summary>
        /// A parameter whose standard holds a decimal separator shows a tenth of its register.
        /// </summary>
        private static string format_value(int value, string standard)
        {
            // Only the standard decides, not min or max; invariant culture gives a dot whichever
            // separator the standard uses, so 500 with standard "50,0" shows "50.0".
            if (standard.Contains(",") || standard.Contains("."))
            {
                return (value / 10.0).ToString("0.0", CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        private unsafe void lstview_parameters_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected.
            if (this.lstview_parameters.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem row = this.lstview_parameters.SelectedItems[0];
            string[] parameter = (string[])row.Tag;
            // The current text may be empty or "error" when the read failed or never ran.
            using (dlg_config_edit new_dlg = new dlg_config_edit(parameter[1], parameter[2], parameter[3], parameter[4], parameter[5], row.SubItems[1].Text, parameter[6]))
            {
                if (new_dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                modb_tlg tlg = new modb_tlg();
                tlg.start_addr = Convert.ToInt32(parameter[0]);
                tlg.len = 1;
                tlg.buf[0] = (short)new_dlg.val;
                // With no device selected no transfer is made and the status reads "write failed".
                bool all_ok = this.lstview_modbus_devices.SelectedItems.Count > 0;
                foreach (ListViewItem device in this.lstview_modbus_devices.SelectedItems)
                {
                    tlg.slave_id = Convert.ToInt32(device.Text);
                    this.modb.transfer(tlg, 16);
                    // The transfer runs before this test, so a failure on one device does not stop
                    // writes to the rest.
                    all_ok = all_ok && tlg.transfer_ok;
                }
                if (all_ok)
                {
                    // The row changes only when every device took the value; after a partial
                    // failure it keeps the old text although some devices hold the new value.
                    row.SubItems[1].Text = format_value(new_dlg.val, parameter[5]);
                }
                this.status_info.Text = all_ok ? parameter[1] + " written" : "write failed";
            }
        }

        private void InitializeComponent()
        {
            this.lstview_parameters = new ListView();
            this.col_name = new ColumnHeader();
            this.col_value = new ColumnHeader();
            this.col_unit = new ColumnHeader();
            this.statusStrip1 = new StatusStrip();
            this.status_info = new ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            this.lstview_parameters.Columns.AddRange(new ColumnHeader[]
            {
                this.col_name,
                this.col_value,
                this.col_unit
            });
            this.lstview_parameters.Dock = DockStyle.Fill;
            this.lstview_parameters.FullRowSelect = true;
            this.lstview_parameters.GridLines = true;
            this.lstview_parameters.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lstview_parameters.HideSelection = false;
            this.lstview_parameters.MultiSelect = false;
            this.lstview_parameters.Name = "lstview_parameters";
            this.lstview_parameters.TabIndex = 0;
            this.lstview_parameters.UseCompatibleStateImageBehavior = false;
            this.lstview_parameters.View = View.Details;
            this.lstview_parameters.DoubleClick += new EventHandler(this.lstview_parameters_DoubleClick);
            this.col_name.Text = "Parameter";
            this.col_name.Width = 160;
            this.col_value.Text = "Value";
            this.col_value.Width = 80;
            this.col_unit.Text = "Unit";
            this.col_unit.Width = 60;
            this.statusStrip1.Items.AddRange(new ToolStripItem[]
            {
                this.status_info
            });
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 1;
            this.status_info.Name = "status_info";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 260);
            this.Controls.Add(this.lstview_parameters);
            this.Controls.Add(this.statusStrip1);
            this.Name = "dlg_config";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "configuration editor";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
