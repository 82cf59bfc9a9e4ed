/*
 * Settings dialog for the serial link (port, baud rate, stop bits, parity) and two Modbus timing
 * values. The constructor fills each combo box with fixed choices or the ports found on the
 * machine, then loads a settings object and selects its stored values. TextChanged handlers colour
 * a control red when its text is no list item or no integer. Save runs chk_all_settings, writes
 * the choices back to the settings object, saves and disposes it, and closes the form. Cancel
 * disposes the settings object without saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    public class dlg_settings : System.Windows.Forms.Form
    {
        private ComboBox cbbox_comport;
        private ComboBox cbbox_baud;
        private ComboBox cbbox_databits;
        private ComboBox cbbox_stopbits;
        private ComboBox cbbox_parity;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox txtbox_modb_timeout;
        private TextBox txtbox_resend_time;
        private Button btn_save;
        private Button btn_cancel;
        private Container components;
        private settings config;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.dispose_components();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        /// <summary>
        /// Defaults are put in place first: the first port, 57600 baud, 8 data bits, 1 stop bit, no
        /// parity, timeout 125 and resend time 10. The loaded settings then replace them.
        /// </summary>
        public dlg_settings()
        {
            // If any step below throws, finally disposes the half-built form, and the exception
            // still reaches the caller.
            bool constructed = false;
            try
            {
                this.InitializeComponent();
                this.cbbox_comport.Items.AddRange(SerialPort.GetPortNames());
                if (this.cbbox_comport.Items.Count > 0)
                {
                    this.cbbox_comport.SelectedIndex = 0;
                }
                this.cbbox_baud.Items.AddRange(new object[]
                {
                    "57600",
                    "38400",
                    "19200",
                    "9600"
                });
                this.cbbox_baud.SelectedIndex = 0;
                this.cbbox_databits.Items.Add("8");
                this.cbbox_databits.SelectedIndex = 0;
                this.cbbox_stopbits.Items.AddRange(new object[]
                {
                    "1",
                    "2"
                });
                this.cbbox_stopbits.SelectedIndex = 0;
                this.cbbox_stopbits.Enabled = true;
                this.cbbox_parity.Items.AddRange(new object[]
                {
                    "None",
                    "Even",
                    "Odd"
                });
                this.cbbox_parity.SelectedIndex = 0;
                this.cbbox_parity.Enabled = true;
                this.txtbox_modb_timeout.Text = "125";
                this.txtbox_resend_time.Text = "10";
                settings config = new settings();
                this.config = config;
                config.load();
                // IndexOf returns -1 when a stored value is not in the list, e.g. a port that no
                // longer exists, and index -1 leaves that box with no selection.
                this.cbbox_comport.SelectedIndex = this.cbbox_comport.Items.IndexOf(this.config.comport);
                this.cbbox_baud.SelectedIndex = this.cbbox_baud.Items.IndexOf(this.config.baudrate);
                this.cbbox_stopbits.SelectedIndex = this.cbbox_stopbits.Items.IndexOf(this.config.stopbits);
                this.cbbox_parity.SelectedIndex = this.cbbox_parity.Items.IndexOf(this.config.parity);
                this.txtbox_modb_timeout.Text = Convert.ToString(this.config.modbus_timeout);
                this.txtbox_resend_time.Text = Convert.ToString(this.config.modbus_send_delay);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }
        private void dispose_components()
        {
            IContainer container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
        }
        /// <summary>
        /// Designer layout. AcceptButton maps Enter to save and CancelButton maps Escape to cancel.
        /// Data bits stays disabled because it has only the one value "8".
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(dlg_settings));
            this.cbbox_comport = new ComboBox();
            this.cbbox_baud = new ComboBox();
            this.cbbox_databits = new ComboBox();
            this.cbbox_stopbits = new ComboBox();
            this.cbbox_parity = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.txtbox_modb_timeout = new TextBox();
            this.txtbox_resend_time = new TextBox();
            this.btn_save = new Button();
            this.btn_cancel = new Button();
            base.SuspendLayout();
            this.cbbox_comport.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbox_comport.FormattingEnabled = true;
            this.cbbox_comport.Location = new Point(81, 6);
            this.cbbox_comport.Name = "cbbox_comport";
            this.cbbox_comport.Size = new Size(121, 21);
            this.cbbox_comport.TabIndex = 0;
            this.cbbox_comport.TextChanged += new EventHandler(this.cbbox_comport_TextChanged);
            this.cbbox_baud.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbox_baud.FormattingEnabled = true;
            this.cbbox_baud.Location = new Point(81, 34);
            this.cbbox_baud.Name = "cbbox_baud";
            this.cbbox_baud.Size = new Size(121, 21);
            this.cbbox_baud.TabIndex = 1;
            this.cbbox_baud.TextChanged += new EventHandler(this.cbbox_baud_TextChanged);
            this.cbbox_databits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbox_databits.Enabled = false;
            this.cbbox_databits.FormattingEnabled = true;
            this.cbbox_databits.Location = new Point(81, 62);
            this.cbbox_databits.Name = "cbbox_databits";
            this.cbbox_databits.Size = new Size(121, 21);
            this.cbbox_databits.TabIndex = 2;
            this.cbbox_stopbits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbox_stopbits.FormattingEnabled = true;
            this.cbbox_stopbits.Location = new Point(81, 90);
            this.cbbox_stopbits.Name = "cbbox_stopbits";
            this.cbbox_stopbits.Size = new Size(121, 21);
            this.cbbox_stopbits.TabIndex = 3;
            this.cbbox_stopbits.TextChanged += new EventHandler(this.cbbox_stopbits_TextChanged);
            this.cbbox_parity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbox_parity.FormattingEnabled = true;
            this.cbbox_parity.Location = new Point(81, 118);
            this.cbbox_parity.Name = "cbbox_parity";
            this.cbbox_parity.Size = new Size(121, 21);
            this.cbbox_parity.TabIndex = 4;
            this.cbbox_parity.TextChanged += new EventHandler(this.cbbox_parity_TextChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(51, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "com port:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 37);
            this.label2.Name = "label2";
            this.label2.Size = new Size(52, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "baudrate:";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 65);
            this.label3.Name = "label3";
            this.label3.Size = new Size(50, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "data bits:";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new Size(49, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "stop bits:";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 121);
            this.label5.Name = "label5";
            this.label5.Size = new Size(35, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "parity:";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 176);
            this.label6.Name = "label6";
            this.label6.Size = new Size(61, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "resend time";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 149);
            this.label7.Name = "label7";
            this.label7.Size = new Size(81, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "modbus timeout";
            this.txtbox_modb_timeout.Location = new Point(101, 147);
            this.txtbox_modb_timeout.Name = "txtbox_modb_timeout";
            this.txtbox_modb_timeout.Size = new Size(100, 20);
            this.txtbox_modb_timeout.TabIndex = 12;
            this.txtbox_modb_timeout.TextChanged += new EventHandler(this.txtbox_modb_timeout_TextChanged);
            this.txtbox_resend_time.Location = new Point(102, 173);
            this.txtbox_resend_time.Name = "txtbox_resend_time";
            this.txtbox_resend_time.Size = new Size(100, 20);
            this.txtbox_resend_time.TabIndex = 13;
            this.txtbox_resend_time.TextChanged += new EventHandler(this.txtbox_resend_time_TextChanged);
            this.btn_save.Location = new Point(15, 210);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new Size(75, 23);
            this.btn_save.TabIndex = 14;
            this.btn_save.Text = "save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new EventHandler(this.btn_save_Click);
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Location = new Point(102, 210);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 23);
            this.btn_cancel.TabIndex = 15;
            this.btn_cancel.Text = "cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            this.AcceptButton = this.btn_save;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new Size(215, 246);
            base.Controls.Add(this.btn_cancel);
            base.Controls.Add(this.btn_save);
            base.Controls.Add(this.txtbox_resend_time);
            base.Controls.Add(this.txtbox_modb_timeout);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.cbbox_parity);
            base.Controls.Add(this.cbbox_stopbits);
            base.Controls.Add(this.cbbox_databits);
            base.Controls.Add(this.cbbox_baud);
            base.Controls.Add(this.cbbox_comport);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.Name = "dlg_settings";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SOLLANOR 400 Modbus Configurator - settings";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool chk_all_settings()
        {
            bool result;
            // FindStringExact ignores case and returns -1 when no item equals the text.
            if (this.cbbox_comport.FindStringExact(this.cbbox_comport.Text) == -1)
            {
                result = false;
            }
            else
            {
                this.cbbox_comport.SelectedIndex = this.cbbox_comport.FindStringExact(this.cbbox_comport.Text);
                if (this.cbbox_baud.FindStringExact(this.cbbox_baud.Text) == -1)
                {
                    result = false;
                }
                else
                {
                    this.cbbox_baud.SelectedIndex = this.cbbox_baud.FindStringExact(this.cbbox_baud.Text);
                    if (this.cbbox_stopbits.FindStringExact(this.cbbox_stopbits.Text) == -1)
                    {
                        result = false;
                    }
                    else
                    {
                        this.cbbox_stopbits.SelectedIndex = this.cbbox_stopbits.FindStringExact(this.cbbox_stopbits.Text);
                        if (this.cbbox_parity.FindStringExact(this.cbbox_parity.Text) == -1)
                        {
                            result = false;
                        }
                        else
                        {
                            this.cbbox_parity.SelectedIndex = this.cbbox_parity.FindStringExact(this.cbbox_parity.Text);
                            int num2;
                            try
                            {
                                // The parsed number is discarded. btn_save_Click parses the text
                                // again. Text such as "12a", "" or one beyond int range throws
                                // here and turns the box red. Negative numbers such as "-5" pass.
                                int num = Convert.ToInt32(this.txtbox_modb_timeout.Text);
                                Color white = Color.White;
                                this.txtbox_modb_timeout.BackColor = white;
                            }
                            catch (Exception)
                            {
                                Color red = Color.Red;
                                this.txtbox_modb_timeout.BackColor = red;
                                result = false;
                                return result;
                            }
                            try
                            {
                                num2 = Convert.ToInt32(this.txtbox_resend_time.Text);
                                Color white = Color.White;
                                this.txtbox_resend_time.BackColor = white;
                            }
                            catch (Exception)
                            {
                                Color red = Color.Red;
                                this.txtbox_resend_time.BackColor = red;
                                result = false;
                                return result;
                            }
                            result = true;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Nothing happens when validation fails. The controls coloured red show which value is
        /// wrong.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            if (this.chk_all_settings())
            {
                this.config.comport = this.cbbox_comport.SelectedItem.ToString();
                this.config.baudrate = this.cbbox_baud.SelectedItem.ToString();
                // Always stored as "8", the only choice the disabled box offers.
                this.config.databits = "8";
                this.config.stopbits = this.cbbox_stopbits.SelectedItem.ToString();
                this.config.parity = this.cbbox_parity.SelectedItem.ToString();
                this.config.modbus_timeout = Convert.ToInt32(this.txtbox_modb_timeout.Text);
                this.config.modbus_send_delay = Convert.ToInt32(this.txtbox_resend_time.Text);
                // Saved before Dispose, since the settings object is disposed straight after and
                // not used again.
                this.config.save();
                IDisposable disposable = this.config;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                this.Close();
            }
        }
        /// <summary>
        /// Discards every edit: the settings object is disposed without save, so the stored values
        /// stay as loaded.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            IDisposable disposable = this.config;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            this.Close();
        }
        /// <summary>
        /// Live feedback only: red when the text matches no item, white otherwise. These four combo
        /// boxes use DropDownList style, so their text normally comes from an item.
        /// </summary>
        private void cbbox_comport_TextChanged(object sender, EventArgs e)
        {
            if (this.cbbox_comport.FindStringExact(this.cbbox_comport.Text) == -1)
            {
                Color red = Color.Red;
                this.cbbox_comport.BackColor = red;
            }
            else
            {
                Color white = Color.White;
                this.cbbox_comport.BackColor = white;
            }
        }
        private void cbbox_baud_TextChanged(object sender, EventArgs e)
        {
            if (this.cbbox_baud.FindStringExact(this.cbbox_baud.Text) == -1)
            {
                Color red = Color.Red;
                this.cbbox_baud.BackColor = red;
            }
            else
            {
                Color white = Color.White;
                this.cbbox_baud.BackColor = white;
            }
        }
        private void cbbox_stopbits_TextChanged(object sender, EventArgs e)
        {
            if (this.cbbox_stopbits.FindStringExact(this.cbbox_stopbits.Text) == -1)
            {
                Color red = Color.Red;
                this.cbbox_stopbits.BackColor = red;
            }
            else
            {
                Color white = Color.White;
                this.cbbox_stopbits.BackColor = white;
            }
        }
        private void cbbox_parity_TextChanged(object sender, EventArgs e)
        {
            if (this.cbbox_parity.FindStringExact(this.cbbox_parity.Text) == -1)
            {
                Color red = Color.Red;
                this.cbbox_parity.BackColor = red;
            }
            else
            {
                Color white = Color.White;
                this.cbbox_parity.BackColor = white;
            }
        }
        /// <summary>
        /// Same integer check as chk_all_settings, run on each edit to recolour the box. Nothing is
        /// stored here.
        /// </summary>
        private void txtbox_modb_timeout_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int num = Convert.ToInt32(this.txtbox_modb_timeout.Text);
                Color white = Color.White;
                this.txtbox_modb_timeout.BackColor = white;
            }
            catch (Exception)
            {
                Color red = Color.Red;
                this.txtbox_modb_timeout.BackColor = red;
            }
        }
        /// <summary>
        /// Same check for the resend time. Any integer, zero or negative included, turns the box
        /// white.
        /// </summary>
        private void txtbox_resend_time_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int num = Convert.ToInt32(this.txtbox_resend_time.Text);
                Color white = Color.White;
                this.txtbox_resend_time.BackColor = white;
            }
            catch (Exception)
            {
                Color red = Color.Red;
                this.txtbox_resend_time.BackColor = red;
            }
        }
    }
}
