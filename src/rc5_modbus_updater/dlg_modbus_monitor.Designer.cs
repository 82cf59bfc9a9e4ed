namespace rc5_modbus_updater
{
    partial class dlg_modbus_monitor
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (dlg_write_field != null)
                {
                    dlg_write_field.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlg_modbus_monitor));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btn_settings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_add_field = new System.Windows.Forms.ToolStripButton();
            this.btn_del_field = new System.Windows.Forms.ToolStripButton();
            this.btn_edit_field = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btn_send_field = new System.Windows.Forms.ToolStripButton();
            this.fieldview = new custom_listview.mylistview();
            this.col_slave = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.col_addr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.col_type = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.col_value = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chkbx_refresh = new System.Windows.Forms.CheckBox();
            this.txtbox_refresh_time = new System.Windows.Forms.TextBox();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.timer_refresh_fields = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.statusStrip1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fieldview, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkbx_refresh, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtbox_refresh_time, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btn_refresh, 2, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(248, 352);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.statusStrip1, 3);
            this.statusStrip1.Location = new System.Drawing.Point(0, 330);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(248, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStrip1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.toolStrip1, 3);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_settings,
            this.toolStripSeparator2,
            this.btn_add_field,
            this.btn_del_field,
            this.btn_edit_field,
            this.toolStripSeparator1,
            this.btn_send_field});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(248, 35);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btn_settings
            // 
            this.btn_settings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_settings.Image = ((System.Drawing.Image)(resources.GetObject("btn_settings.Image")));
            this.btn_settings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_settings.Name = "btn_settings";
            this.btn_settings.Size = new System.Drawing.Size(36, 32);
            this.btn_settings.Text = "settings";
            this.btn_settings.Click += new System.EventHandler(this.btn_settings_Click);
            this.btn_settings.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            this.toolStripSeparator2.Visible = false;
            // 
            // btn_add_field
            // 
            this.btn_add_field.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_add_field.Image = ((System.Drawing.Image)(resources.GetObject("btn_add_field.Image")));
            this.btn_add_field.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_add_field.Name = "btn_add_field";
            this.btn_add_field.Size = new System.Drawing.Size(36, 32);
            this.btn_add_field.Text = "add";
            this.btn_add_field.Click += new System.EventHandler(this.btn_add_field_Click);
            // 
            // btn_del_field
            // 
            this.btn_del_field.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_del_field.Image = ((System.Drawing.Image)(resources.GetObject("btn_del_field.Image")));
            this.btn_del_field.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_del_field.Name = "btn_del_field";
            this.btn_del_field.Size = new System.Drawing.Size(36, 32);
            this.btn_del_field.Text = "delete";
            this.btn_del_field.Click += new System.EventHandler(this.btn_del_field_Click);
            // 
            // btn_edit_field
            // 
            this.btn_edit_field.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_edit_field.Image = ((System.Drawing.Image)(resources.GetObject("btn_edit_field.Image")));
            this.btn_edit_field.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_edit_field.Name = "btn_edit_field";
            this.btn_edit_field.Size = new System.Drawing.Size(36, 32);
            this.btn_edit_field.Text = "edit";
            this.btn_edit_field.Click += new System.EventHandler(this.btn_edit_field_Click);
            this.btn_edit_field.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // btn_send_field
            // 
            this.btn_send_field.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_send_field.Image = ((System.Drawing.Image)(resources.GetObject("btn_send_field.Image")));
            this.btn_send_field.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_send_field.Name = "btn_send_field";
            this.btn_send_field.Size = new System.Drawing.Size(36, 32);
            this.btn_send_field.Text = "write field";
            this.btn_send_field.Click += new System.EventHandler(this.btn_send_field_Click);
            // 
            // fieldview
            // 
            this.fieldview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_slave,
            this.col_addr,
            this.col_type,
            this.col_value});
            this.tableLayoutPanel1.SetColumnSpan(this.fieldview, 3);
            this.fieldview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldview.FullRowSelect = true;
            this.fieldview.GridLines = true;
            this.fieldview.Location = new System.Drawing.Point(3, 38);
            this.fieldview.MultiSelect = false;
            this.fieldview.Name = "fieldview";
            this.fieldview.Size = new System.Drawing.Size(242, 242);
            this.fieldview.TabIndex = 2;
            this.fieldview.UseCompatibleStateImageBehavior = false;
            this.fieldview.View = System.Windows.Forms.View.Details;
            this.fieldview.DoubleClick += new System.EventHandler(this.fieldview_DoubleClick);
            this.fieldview.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.fieldview_MouseDoubleClick);
            // 
            // col_slave
            // 
            this.col_slave.Text = "slave";
            this.col_slave.Width = 38;
            // 
            // col_addr
            // 
            this.col_addr.Text = "addr";
            this.col_addr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.col_addr.Width = 45;
            // 
            // col_type
            // 
            this.col_type.Text = "type";
            this.col_type.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.col_type.Width = 65;
            // 
            // col_value
            // 
            this.col_value.Text = "value";
            this.col_value.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.col_value.Width = 45;
            // 
            // chkbx_refresh
            // 
            this.chkbx_refresh.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkbx_refresh.AutoSize = true;
            this.chkbx_refresh.Location = new System.Drawing.Point(3, 297);
            this.chkbx_refresh.Name = "chkbx_refresh";
            this.chkbx_refresh.Size = new System.Drawing.Size(58, 17);
            this.chkbx_refresh.TabIndex = 3;
            this.chkbx_refresh.Text = "refresh";
            this.chkbx_refresh.UseVisualStyleBackColor = true;
            this.chkbx_refresh.CheckedChanged += new System.EventHandler(this.chkbx_refresh_CheckedChanged);
            // 
            // txtbox_refresh_time
            // 
            this.txtbox_refresh_time.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtbox_refresh_time.Location = new System.Drawing.Point(68, 296);
            this.txtbox_refresh_time.Name = "txtbox_refresh_time";
            this.txtbox_refresh_time.Size = new System.Drawing.Size(48, 20);
            this.txtbox_refresh_time.TabIndex = 4;
            this.txtbox_refresh_time.Text = "1000";
            this.txtbox_refresh_time.TextChanged += new System.EventHandler(this.txtbox_refresh_time_TextChanged);
            // 
            // btn_refresh
            // 
            this.btn_refresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_refresh.Image = ((System.Drawing.Image)(resources.GetObject("btn_refresh.Image")));
            this.btn_refresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_refresh.Location = new System.Drawing.Point(123, 286);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(38, 40);
            this.btn_refresh.TabIndex = 5;
            this.btn_refresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // timer_refresh_fields
            // 
            this.timer_refresh_fields.Tick += new System.EventHandler(this.timer_refresh_fields_Tick);
            // 
            // dlg_modbus_monitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(248, 352);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(264, 800);
            this.MinimumSize = new System.Drawing.Size(264, 390);
            this.Name = "dlg_modbus_monitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "modbus monitor";
            this.Move += new System.EventHandler(this.dlg_modbus_monitor_Move);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        internal custom_listview.mylistview fieldview;
        private System.Windows.Forms.ToolStripButton btn_add_field;
        private System.Windows.Forms.ToolStripButton btn_del_field;
        private System.Windows.Forms.ToolStripButton btn_edit_field;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btn_send_field;
        private System.Windows.Forms.CheckBox chkbx_refresh;
        private System.Windows.Forms.TextBox txtbox_refresh_time;
        private System.Windows.Forms.Button btn_refresh;
        private System.Windows.Forms.ToolStripButton btn_settings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        internal System.Windows.Forms.ColumnHeader col_slave;
        internal System.Windows.Forms.ColumnHeader col_addr;
        internal System.Windows.Forms.ColumnHeader col_type;
        private System.Windows.Forms.Timer timer_refresh_fields;
        private System.Windows.Forms.ColumnHeader col_value;
    }
}
