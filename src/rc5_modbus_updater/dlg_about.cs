/*
 * Builds a fixed-size box whose label joins the product name, VERSION and DATE; its one button is
 * both accept and cancel button, so Enter and Esc close it with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    /// <summary>
    /// Shows the program's name, version and date; the status bar shows VERSION and DATE too.
    /// </summary>
    public class dlg_about : Form
    {
        public const string VERSION = "V1.0";

        public const string DATE = "2026-12-13";

        private Label label_about;

        private Button btn_ok;

        public dlg_about()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label_about = new Label();
            this.btn_ok = new Button();
            this.SuspendLayout();
            this.label_about.Location = new Point(12, 12);
            this.label_about.Name = "label_about";
            this.label_about.Size = new Size(236, 40);
            this.label_about.TabIndex = 0;
            this.label_about.Text = Application.ProductName + "\n" + VERSION + " (" + DATE + ")";
            this.btn_ok.DialogResult = DialogResult.OK;
            this.btn_ok.Location = new Point(92, 60);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(75, 23);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_ok;
            this.ClientSize = new Size(260, 95);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.label_about);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "dlg_about";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "about";
            this.ResumeLayout(false);
        }
    }
}
