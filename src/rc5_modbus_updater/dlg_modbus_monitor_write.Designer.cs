namespace rc5_modbus_updater
{
    partial class dlg_modbus_monitor_write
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_ok = new System.Windows.Forms.Button();
            this.txtbox_value1 = new System.Windows.Forms.MaskedTextBox();
            this.lbl_value1 = new System.Windows.Forms.Label();
            this.lbl_writedlgtitle = new System.Windows.Forms.Label();
            this.txtbox_message1 = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.46535F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.53465F));
            this.tableLayoutPanel1.Controls.Add(this.btn_ok, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtbox_value1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_writedlgtitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_value1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtbox_message1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_ok.Location = new System.Drawing.Point(144, 74);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(48, 23);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "write";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // txtbox_value1
            // 
            this.txtbox_value1.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtbox_value1.Location = new System.Drawing.Point(138, 53);
            this.txtbox_value1.Name = "txtbox_value1";
            this.txtbox_value1.Size = new System.Drawing.Size(59, 20);
            this.txtbox_value1.TabIndex = 2;
            // 
            // lbl_value1
            // 
            this.lbl_value1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_value1.AutoSize = true;
            this.lbl_value1.Location = new System.Drawing.Point(3, 56);
            this.lbl_value1.Name = "lbl_value1";
            this.lbl_value1.Size = new System.Drawing.Size(34, 13);
            this.lbl_value1.TabIndex = 1;
            this.lbl_value1.Text = "value";
            // 
            // lbl_writedlgtitle
            // 
            this.lbl_writedlgtitle.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_writedlgtitle.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_writedlgtitle, 2);
            this.lbl_writedlgtitle.Location = new System.Drawing.Point(78, 12);
            this.lbl_writedlgtitle.Name = "lbl_writedlgtitle";
            this.lbl_writedlgtitle.Size = new System.Drawing.Size(44, 13);
            this.lbl_writedlgtitle.TabIndex = 0;
            this.lbl_writedlgtitle.Text = "write field";
            this.lbl_writedlgtitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtbox_message1
            // 
            this.txtbox_message1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.SetColumnSpan(this.txtbox_message1, 2);
            this.txtbox_message1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtbox_message1.Location = new System.Drawing.Point(3, 78);
            this.txtbox_message1.Name = "txtbox_message1";
            this.txtbox_message1.ReadOnly = true;
            this.txtbox_message1.Size = new System.Drawing.Size(194, 20);
            this.txtbox_message1.TabIndex = 4;
            // 
            // dlg_modbus_monitor_write
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 100);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "dlg_modbus_monitor_write";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Write value to the field";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.MaskedTextBox txtbox_value1;
        private System.Windows.Forms.Label lbl_value1;
        private System.Windows.Forms.Label lbl_writedlgtitle;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.TextBox txtbox_message1;
    }
}
