/*
 * A dialog for editing one numeric parameter. The constructor shows the name, description and
 * min/max with unit. It parses the bounds through myconvert.toInt32 and marks the parameter as
 * decimal when the standard value has a comma or dot. Each text change re-parses the box into val,
 * sets val_ok and colours the box. OK closes with DialogResult.OK only while val_ok holds, so
 * callers read val only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    public partial class dlg_config_edit : Form
    {
        private TextBox txtbx_value;

        private Label label_name;

        private Label label_minmax_txt;

        private Label label_discription;

        private RichTextBox label_discription_txt;

        private Button btn_ok;

        private Button btn_cancel;

        private Label label_minmax;

        private Container components;

        public int val;

        private int min;

        private int max;

        private bool val_ok;

        private bool is_float;

        public dlg_config_edit(string name, string discription, string min, string max, string standard, string value, string unit)
        {
            this.val_ok = false;
            this.is_float = false;
            // flag stays false if InitializeComponent or a parse throws, so finally disposes the
            // half-built form before the exception leaves the constructor.
            bool flag = false;
            try
            {
                this.InitializeComponent();
                this.label_name.Text = name + ":";
                this.label_discription_txt.Text = discription;
                string str = " ";
                this.label_minmax_txt.Text = "( " + min + str + unit + " / " + max + str + unit + " )";
                this.min = myconvert.toInt32(min);
                this.max = myconvert.toInt32(max);
                // Only the standard value decides this: "12.5" or "12,5" makes the parameter
                // decimal, whatever value, min or max look like.
                if ((standard.Contains(",") ? true : standard.Contains(".")))
                {
                    this.is_float = true;
                }
                // TextChanged is already wired, so this assignment validates the initial value; a
                // value equal to the current text raises no event and val_ok stays false.
                this.txtbx_value.Text = value;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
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

        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(dlg_config_edit));
            this.txtbx_value = new TextBox();
            this.label_name = new Label();
            this.label_minmax_txt = new Label();
            this.label_discription = new Label();
            this.label_discription_txt = new RichTextBox();
            this.btn_ok = new Button();
            this.btn_cancel = new Button();
            this.label_minmax = new Label();
            this.SuspendLayout();
            this.txtbx_value.Location = new Point(107, 6);
            this.txtbx_value.Name = "txtbx_value";
            this.txtbx_value.Size = new Size(124, 20);
            this.txtbx_value.TabIndex = 0;
            this.txtbx_value.TextChanged += this.txtbx_value_TextChanged;
            this.label_name.AutoSize = true;
            this.label_name.Location = new Point(12, 9);
            this.label_name.Name = "label_name";
            this.label_name.Size = new Size(36, 13);
            this.label_name.TabIndex = 1;
            this.label_name.Text = "name:";
            this.label_minmax_txt.AutoSize = true;
            this.label_minmax_txt.Location = new Point(104, 38);
            this.label_minmax_txt.Name = "label_minmax_txt";
            this.label_minmax_txt.Size = new Size(88, 13);
            this.label_minmax_txt.TabIndex = 1;
            this.label_minmax_txt.Text = "( xx.x % / xx.x % )";
            this.label_discription.AutoSize = true;
            this.label_discription.Location = new Point(12, 68);
            this.label_discription.Name = "label_discription";
            this.label_discription.Size = new Size(57, 13);
            this.label_discription.TabIndex = 1;
            this.label_discription.Text = "discription:";
            this.label_discription_txt.BackColor = SystemColors.Control;
            this.label_discription_txt.BorderStyle = BorderStyle.None;
            this.label_discription_txt.Location = new Point(107, 68);
            this.label_discription_txt.Name = "label_discription_txt";
            this.label_discription_txt.ReadOnly = true;
            this.label_discription_txt.ScrollBars = RichTextBoxScrollBars.None;
            this.label_discription_txt.Size = new Size(276, 96);
            this.label_discription_txt.TabIndex = 2;
            this.label_discription_txt.Text = "";
            this.btn_ok.Image = (Image)componentResourceManager.GetObject("btn_ok.Image");
            this.btn_ok.Location = new Point(12, 178);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(98, 55);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = " ok";
            this.btn_ok.TextAlign = ContentAlignment.MiddleLeft;
            this.btn_ok.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += this.btn_ok_Click;
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Image = (Image)componentResourceManager.GetObject("btn_cancel.Image");
            this.btn_cancel.Location = new Point(132, 178);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(98, 55);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "cancel";
            this.btn_cancel.TextAlign = ContentAlignment.MiddleLeft;
            this.btn_cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += this.btn_cancel_Click;
            this.label_minmax.AutoSize = true;
            this.label_minmax.Location = new Point(12, 38);
            this.label_minmax.Name = "label_minmax";
            this.label_minmax.Size = new Size(56, 13);
            this.label_minmax.TabIndex = 1;
            this.label_minmax.Text = "min / max:";
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new Size(395, 241);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label_discription_txt);
            this.Controls.Add(this.txtbx_value);
            this.Controls.Add(this.label_minmax_txt);
            this.Controls.Add(this.label_discription);
            this.Controls.Add(this.label_minmax);
            this.Controls.Add(this.label_name);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.Name = "dlg_config_edit";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SOLLANOR 400 Modbus Configurator - parameter Edit";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Enter also lands here through AcceptButton, so an invalid entry just keeps the
            // dialog open.
            if (this.val_ok)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so the caller sees Cancel here and on Escape.
            this.Close();
        }

        /// <summary>
        /// val takes the register's value of the text, in the units myconvert.toInt32 gives for min
        /// and max; a parameter with a decimal takes a whole number too (12 is 12.0), one without
        /// takes no decimal.
        /// </summary>
        private void txtbx_value_TextChanged(object sender, EventArgs e)
        {
            string text = this.txtbx_value.Text;
            bool has_decimal = text.Contains(",") || text.Contains(".");
            try
            {
                this.val = myconvert.toInt32((this.is_float && !has_decimal) ? text + ".0" : text);
                // Bounds are inclusive; text with a decimal for a whole-number parameter fails
                // even when in range.
                this.val_ok = (this.is_float || !has_decimal) && this.val >= this.min && this.val <= this.max;
            }
            catch (Exception)
            {
                // On any exception val keeps its previous value, so only val_ok shows the failure.
                this.val_ok = false;
            }
            this.txtbx_value.BackColor = this.val_ok ? Color.White : Color.Red;
        }
    }
}
