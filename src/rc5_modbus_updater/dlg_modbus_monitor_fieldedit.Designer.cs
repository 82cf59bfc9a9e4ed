namespace rc5_modbus_updater
{
    partial class dlg_modbus_monitor_fieldedit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_slave = new System.Windows.Forms.Label();
            this.lbl_addr = new System.Windows.Forms.Label();
            this.lbl_length = new System.Windows.Forms.Label();
            this.lbl_type = new System.Windows.Forms.Label();
            this.ntxtbx_slave = new custom_textbox.mytextbox();
            this.ntxtbx_addr = new custom_textbox.mytextbox();
            this.ntxtbx_length = new custom_textbox.mytextbox();
            this.cmbx_type = new System.Windows.Forms.ComboBox();
            this.txtbx_message1 = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_slave
            // 
            this.lbl_slave.AutoSize = true;
            this.lbl_slave.Location = new System.Drawing.Point(12, 15);
            this.lbl_slave.Name = "lbl_slave";
            this.lbl_slave.Size = new System.Drawing.Size(32, 13);
            this.lbl_slave.TabIndex = 0;
            this.lbl_slave.Text = "slave";
            // 
            // lbl_addr
            // 
            this.lbl_addr.AutoSize = true;
            this.lbl_addr.Location = new System.Drawing.Point(12, 41);
            this.lbl_addr.Name = "lbl_addr";
            this.lbl_addr.Size = new System.Drawing.Size(44, 13);
            this.lbl_addr.TabIndex = 2;
            this.lbl_addr.Text = "address";
            // 
            // lbl_length
            // 
            this.lbl_length.AutoSize = true;
            this.lbl_length.Location = new System.Drawing.Point(12, 67);
            this.lbl_length.Name = "lbl_length";
            this.lbl_length.Size = new System.Drawing.Size(36, 13);
            this.lbl_length.TabIndex = 4;
            this.lbl_length.Text = "length";
            // 
            // lbl_type
            // 
            this.lbl_type.AutoSize = true;
            this.lbl_type.Location = new System.Drawing.Point(12, 93);
            this.lbl_type.Name = "lbl_type";
            this.lbl_type.Size = new System.Drawing.Size(27, 13);
            this.lbl_type.TabIndex = 6;
            this.lbl_type.Text = "type";
            // 
            // ntxtbx_slave
            // 
            this.ntxtbx_slave.Location = new System.Drawing.Point(70, 12);
            this.ntxtbx_slave.Name = "ntxtbx_slave";
            this.ntxtbx_slave.Size = new System.Drawing.Size(100, 20);
            this.ntxtbx_slave.TabIndex = 1;
            this.ntxtbx_slave.Text = "1";
            this.ntxtbx_slave.TextChanged += new System.EventHandler(this.ntxtbx_slave_TextChanged);
            // 
            // ntxtbx_addr
            // 
            this.ntxtbx_addr.Location = new System.Drawing.Point(70, 38);
            this.ntxtbx_addr.Name = "ntxtbx_addr";
            this.ntxtbx_addr.Size = new System.Drawing.Size(100, 20);
            this.ntxtbx_addr.TabIndex = 3;
            this.ntxtbx_addr.Text = "0";
            // 
            // ntxtbx_length
            // 
            this.ntxtbx_length.Location = new System.Drawing.Point(70, 64);
            this.ntxtbx_length.Name = "ntxtbx_length";
            this.ntxtbx_length.Size = new System.Drawing.Size(100, 20);
            this.ntxtbx_length.TabIndex = 5;
            this.ntxtbx_length.Text = "1";
            // 
            // cmbx_type
            // 
            this.cmbx_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbx_type.FormattingEnabled = true;
            this.cmbx_type.Items.AddRange(new object[] {
            "int16",
            "uint16"});
            this.cmbx_type.Location = new System.Drawing.Point(70, 90);
            this.cmbx_type.Name = "cmbx_type";
            this.cmbx_type.Size = new System.Drawing.Size(100, 21);
            this.cmbx_type.TabIndex = 7;
            this.cmbx_type.SelectedIndex = 0;
            this.cmbx_type.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.cmbx_type_MeasureItem);
            // 
            // txtbx_message1
            // 
            this.txtbx_message1.Location = new System.Drawing.Point(12, 120);
            this.txtbx_message1.Name = "txtbx_message1";
            this.txtbx_message1.ReadOnly = true;
            this.txtbx_message1.Size = new System.Drawing.Size(158, 20);
            this.txtbx_message1.TabIndex = 8;
            this.txtbx_message1.TabStop = false;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(12, 150);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 9;
            this.btn_ok.Text = "ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(95, 150);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 10;
            this.btn_cancel.Text = "cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // dlg_modbus_monitor_fieldedit
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(182, 185);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.txtbx_message1);
            this.Controls.Add(this.cmbx_type);
            this.Controls.Add(this.ntxtbx_length);
            this.Controls.Add(this.ntxtbx_addr);
            this.Controls.Add(this.ntxtbx_slave);
            this.Controls.Add(this.lbl_type);
            this.Controls.Add(this.lbl_length);
            this.Controls.Add(this.lbl_addr);
            this.Controls.Add(this.lbl_slave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "dlg_modbus_monitor_fieldedit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "add field";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_slave;
        private System.Windows.Forms.Label lbl_addr;
        private System.Windows.Forms.Label lbl_length;
        private System.Windows.Forms.Label lbl_type;
        private custom_textbox.mytextbox ntxtbx_slave;
        private custom_textbox.mytextbox ntxtbx_addr;
        private custom_textbox.mytextbox ntxtbx_length;
        private System.Windows.Forms.ComboBox cmbx_type;
        private System.Windows.Forms.TextBox txtbx_message1;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
    }
}
