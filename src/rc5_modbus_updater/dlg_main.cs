/*
 * The main window of a Modbus configuration tool. A toolbar, a device list and a status bar all
 * work through one shared updater object that owns the serial link, and a settings object supplies
 * the port parameters shown in the status bar. The user connects first; a scan then fills the list
 * with each address that answers a read of register 0. Update, set time and config then act on the
 * selected rows, addressing each device by its row text. Context-menu entries and the dropdown
 * double-click forward to toolbar buttons through PerformClick, so each path runs the same checks.
 * Long loops call Application.DoEvents, so other handlers can run while a scan or update is in
 * progress.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace rc5_modbus_updater
{
    public partial class dlg_main : Form
    {
        private ToolStrip toolStrip1;

        private ToolStripButton btn_settings;

        private StatusStrip statusStrip1;

        private ToolStripStatusLabel status_connect_state;

        private ListView lstview_modbus_devices;

        private ColumnHeader col_modb_addr;

        private ColumnHeader col_state;

        private ColumnHeader col_fw_version;

        private ToolStripButton btn_update;

        private ToolStripButton btn_exit;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripSeparator toolStripSeparator2;

        private ToolStripButton btn_connect;

        private ToolStripSeparator toolStripSeparator3;

        private ToolStripSeparator toolStripSeparator4;

        private ToolStripStatusLabel status_info;

        private ToolStripStatusLabel version_info;

        /// <summary>
        /// The dropdown holds the two scan-range boxes and the scan item; their TextChanged
        /// handlers keep both values in 1..247 with the minimum not above the maximum.
        /// </summary>
        private ToolStripDropDownButton btn_dropdown_scan_devices;
        private ToolStripTextBox txtbox_scan_min_addr;
        private ToolStripTextBox txtbox_scan_max_addr;
        private ToolStripMenuItem btn_scan_devices;

        private PictureBox pictureBox1;

        private ToolStripButton btn_config;

        private ToolStripSeparator toolStripSeparator5;

        private ContextMenuStrip lstview_contextmenu;

        private ToolStripMenuItem contextmenu_update;

        private ToolStripMenuItem contextmenu_config;

        private ToolStripSeparator toolStripSeparator6;

        private ToolStripMenuItem contextmenu_refresh;

        private ToolStripButton btn_set_time;

        private ToolStripSeparator toolStripSeparator7;

        /// <summary>
        /// These buttons sit beyond the 501-pixel client width and only hold the connected and
        /// disconnected icons; btn_connect_Click copies their Image into the status label.
        /// </summary>
        private Button connect_state_connected;

        private Button connect_state_disconnected;
        private ToolStripMenuItem contextmenu_settime;

        private ToolStripButton btn_modbus_monitor;
        private ToolStripSeparator toolStripSeparator8;
        private PictureBox pictureBox2;

        private IContainer components;

        /// <summary>
        /// Loaded at start and reloaded after the settings dialog closes; the port text in the
        /// status bar is built from it.
        /// </summary>
        private settings config;

        /// <summary>
        /// Public and handed to the config and monitor dialogs, so every action talks through this
        /// one instance, and its connected flag gates most of them.
        /// </summary>
        public updater modb;

        public dlg_main()
        {
            this.InitializeComponent();
            // The list's right-click menu, whose device entries lstview_modbus_devices_MouseUp
            // enables or disables.
            this.lstview_modbus_devices.ContextMenuStrip = this.lstview_contextmenu;
            this.modb = new updater(this);
            settings settings2 = new settings();
            this.config = settings2;
            settings2.load();
            // The baud rate is shown in "57k6" form: 57600 gives num2 = 57 and a remainder of 600,
            // whose hundreds digit 6 follows the k; 9600 gives "9k6" and 115200 gives "115k2".
            // Only the first letter of parity is shown.
            int num = Convert.ToInt32(this.config.baudrate);
            int num2 = num / 1000;
            num = num - num2 * 1000;
            int num3 = num / 100;
            int num4 = num2;
            settings settings = this.config;
            string text = ", ";
            this.status_connect_state.Text = string.Concat(new string[]
            {
                this.config.comport,
                " | ",
                num4.ToString(),
                "k",
                num3.ToString(),
                text,
                this.config.databits,
                text,
                settings.parity.Substring(0, 1),
                ", ",
                settings.stopbits
            });
            this.pictureBox2.Visible = true;
        }

        /// <summary>
        /// Disposes the settings, the updater and the designer components, each only when it is not
        /// null.
        /// </summary>
        private void release_resources()
        {
            IDisposable disposable = this.config;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            IDisposable disposable2 = this.modb;
            if (disposable2 != null)
            {
                disposable2.Dispose();
            }
            IContainer container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        /// <summary>
        /// With disposing true, owned resources are released first and the base form is still
        /// disposed in finally if that throws; on the finalizer path only the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.release_resources();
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
        /// Designer layout: builds the toolbar in display order, the status bar, the three-column
        /// detail list that fills the free space, and the context menu. It also places two logos at
        /// the top right, which both open the about box. Icons come from the form's resources by
        /// name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(dlg_main));
            this.toolStrip1 = new ToolStrip();
            this.btn_settings = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btn_connect = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btn_dropdown_scan_devices = new ToolStripDropDownButton();
            txtbox_scan_min_addr = new ToolStripTextBox();
            txtbox_scan_max_addr = new ToolStripTextBox();
            btn_scan_devices = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.btn_update = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btn_config = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.btn_set_time = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.btn_modbus_monitor = new ToolStripButton();
            toolStripSeparator8 = new ToolStripSeparator();
            this.btn_exit = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.status_connect_state = new ToolStripStatusLabel();
            this.status_info = new ToolStripStatusLabel();
            this.version_info = new ToolStripStatusLabel();
            this.lstview_modbus_devices = new ListView();
            this.col_modb_addr = new ColumnHeader();
            this.col_state = new ColumnHeader();
            this.col_fw_version = new ColumnHeader();
            this.pictureBox1 = new PictureBox();
            this.lstview_contextmenu = new ContextMenuStrip(this.components);
            this.contextmenu_update = new ToolStripMenuItem();
            this.contextmenu_config = new ToolStripMenuItem();
            this.contextmenu_settime = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.contextmenu_refresh = new ToolStripMenuItem();
            this.connect_state_connected = new Button();
            this.connect_state_disconnected = new Button();
            this.pictureBox2 = new PictureBox();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.lstview_contextmenu.SuspendLayout();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            base.SuspendLayout();

            this.toolStrip1.BackColor = SystemColors.Control;
            this.toolStrip1.ImageScalingSize = new Size(32, 32);
            this.toolStrip1.Items.AddRange(new ToolStripItem[]
            {
                this.btn_settings,
                this.toolStripSeparator1,
                this.btn_connect,
                this.toolStripSeparator3,
                this.btn_dropdown_scan_devices,
                this.toolStripSeparator4,
                this.btn_update,
                this.toolStripSeparator2,
                this.btn_config,
                this.toolStripSeparator5,
                this.btn_set_time,
                this.toolStripSeparator7,
                this.btn_modbus_monitor,
                toolStripSeparator8,
                this.btn_exit
            });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(501, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";

            this.btn_settings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_settings.Image = (Image)componentResourceManager.GetObject("btn_settings.Image");
            this.btn_settings.ImageTransparentColor = Color.Magenta;
            this.btn_settings.Name = "btn_settings";
            this.btn_settings.Size = new Size(36, 36);
            this.btn_settings.Text = "com settings";
            this.btn_settings.Click += new EventHandler(this.btn_settings_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 39);
            this.btn_connect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_connect.Image = (Image)componentResourceManager.GetObject("btn_connect.Image");
            this.btn_connect.ImageTransparentColor = Color.Magenta;
            this.btn_connect.Name = "btn_connect";
            this.btn_connect.Size = new Size(36, 36);
            this.btn_connect.Text = "connect";
            this.btn_connect.Click += new EventHandler(this.btn_connect_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 39);
            this.btn_dropdown_scan_devices.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_dropdown_scan_devices.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.txtbox_scan_min_addr,
                this.txtbox_scan_max_addr,
                this.btn_scan_devices
            });
            this.btn_dropdown_scan_devices.Image = (Image)componentResourceManager.GetObject("btn_dropdown_scan_devices.Image");
            this.btn_dropdown_scan_devices.ImageTransparentColor = Color.Magenta;
            this.btn_dropdown_scan_devices.Name = "btn_dropdown_scan_devices";
            this.btn_dropdown_scan_devices.Size = new Size(45, 36);
            this.btn_dropdown_scan_devices.Text = "scan devices";
            this.btn_dropdown_scan_devices.DoubleClick += new EventHandler(this.btn_dropdown_scan_devices_DoubleClick);
            this.txtbox_scan_min_addr.Name = "txtbox_scan_min_addr";
            this.txtbox_scan_min_addr.Size = new Size(100, 23);
            this.txtbox_scan_min_addr.Text = "1";
            this.txtbox_scan_min_addr.TextChanged += new EventHandler(this.txtbox_scan_min_addr_TextChanged);
            this.txtbox_scan_max_addr.Name = "txtbox_scan_max_addr";
            this.txtbox_scan_max_addr.Size = new Size(100, 23);
            this.txtbox_scan_max_addr.Text = "3";
            this.txtbox_scan_max_addr.TextChanged += new EventHandler(this.txtbox_scan_max_addr_TextChanged);
            this.btn_scan_devices.Name = "btn_scan_devices";
            this.btn_scan_devices.Size = new Size(160, 22);
            this.btn_scan_devices.Text = "scan devices";
            this.btn_scan_devices.Click += new EventHandler(this.btn_scan_devices_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 39);
            this.btn_update.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_update.Image = (Image)componentResourceManager.GetObject("btn_update.Image");
            this.btn_update.ImageTransparentColor = Color.Magenta;
            this.btn_update.Name = "btn_update";
            this.btn_update.Size = new Size(36, 36);
            this.btn_update.Text = "update";
            this.btn_update.Click += new EventHandler(this.btn_update_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 39);
            this.btn_config.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_config.Image = (Image)componentResourceManager.GetObject("btn_config.Image");
            this.btn_config.ImageTransparentColor = Color.Magenta;
            this.btn_config.Name = "btn_config";
            this.btn_config.Size = new Size(36, 36);
            this.btn_config.Text = "configuration editor";
            this.btn_config.Click += new EventHandler(this.btn_config_Click);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 39);
            this.btn_set_time.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_set_time.Image = (Image)componentResourceManager.GetObject("btn_set_time.Image");
            this.btn_set_time.ImageTransparentColor = Color.Magenta;
            this.btn_set_time.Name = "btn_set_time";
            this.btn_set_time.Size = new Size(36, 36);
            this.btn_set_time.Text = "set time";
            this.btn_set_time.Click += new EventHandler(this.btn_set_time_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(6, 39);
            this.btn_modbus_monitor.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_modbus_monitor.Image = (Image)componentResourceManager.GetObject("btn_modbus_monitor.Image");
            this.btn_modbus_monitor.ImageTransparentColor = Color.Magenta;
            this.btn_modbus_monitor.Name = "btn_modbus_monitor";
            this.btn_modbus_monitor.Size = new Size(36, 36);
            this.btn_modbus_monitor.Text = "modbus monitor";
            this.btn_modbus_monitor.Click += new EventHandler(this.btn_modbus_monitor_Click);
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(6, 39);
            this.btn_exit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btn_exit.Image = (Image)componentResourceManager.GetObject("btn_exit.Image");
            this.btn_exit.ImageScaling = ToolStripItemImageScaling.None;
            this.btn_exit.ImageTransparentColor = Color.Magenta;
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new Size(36, 36);
            this.btn_exit.Text = "exit";
            this.btn_exit.Click += new EventHandler(this.btn_exit_Click);
            this.statusStrip1.GripMargin = new Padding(10);
            this.statusStrip1.Items.AddRange(new ToolStripItem[]
            {
                this.status_connect_state,
                this.status_info,
                this.version_info
            });
            this.statusStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new Point(0, 280);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(501, 22);
            this.statusStrip1.TabIndex = 1;
            this.status_connect_state.AutoSize = false;
            this.status_connect_state.BackColor = SystemColors.Control;
            this.status_connect_state.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.status_connect_state.Image = (Image)componentResourceManager.GetObject("status_connect_state.Image");
            this.status_connect_state.ImageAlign = ContentAlignment.MiddleLeft;
            this.status_connect_state.MergeIndex = 1;
            this.status_connect_state.Name = "status_connect_state";
            this.status_connect_state.Size = new Size(140, 17);
            this.status_connect_state.Text = "COMx | 57k6, 8, N, 1";
            this.status_connect_state.TextAlign = ContentAlignment.MiddleLeft;
            this.status_info.AutoSize = false;
            this.status_info.BackColor = SystemColors.Control;
            this.status_info.Name = "status_info";
            this.status_info.Size = new Size(200, 17);
            this.version_info.AutoSize = true;
            this.version_info.BackColor = SystemColors.Control;
            this.version_info.Name = "version_info";
            this.version_info.Text = dlg_about.VERSION + " (" + dlg_about.DATE + ")";
            this.version_info.Alignment = ToolStripItemAlignment.Right;
            this.lstview_modbus_devices.Columns.AddRange(new ColumnHeader[]
            {
                this.col_modb_addr,
                this.col_state,
                this.col_fw_version
            });
            this.lstview_modbus_devices.Dock = DockStyle.Fill;
            this.lstview_modbus_devices.FullRowSelect = true;
            this.lstview_modbus_devices.GridLines = true;
            this.lstview_modbus_devices.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lstview_modbus_devices.HideSelection = false;
            this.lstview_modbus_devices.Location = new Point(0, 39);
            this.lstview_modbus_devices.Name = "lstview_modbus_devices";
            this.lstview_modbus_devices.Size = new Size(501, 241);
            this.lstview_modbus_devices.TabIndex = 6;
            this.lstview_modbus_devices.UseCompatibleStateImageBehavior = false;
            this.lstview_modbus_devices.View = View.Details;
            this.lstview_modbus_devices.KeyPress += new KeyPressEventHandler(this.lstview_modbus_devices_KeyPress);
            this.lstview_modbus_devices.MouseUp += new MouseEventHandler(this.lstview_modbus_devices_MouseUp);
            this.col_modb_addr.Text = "Modbus Addr.";
            this.col_modb_addr.Width = 85;
            this.col_state.Text = "State";
            this.col_state.Width = 111;
            this.col_fw_version.Text = "Version";
            this.col_fw_version.Width = 107;
            this.pictureBox1.BackColor = SystemColors.Control;
            this.pictureBox1.ErrorImage = (Image)componentResourceManager.GetObject("pictureBox1.ErrorImage");
            this.pictureBox1.Image = (Image)componentResourceManager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(372, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(140, 39);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            this.lstview_contextmenu.Items.AddRange(new ToolStripItem[]
            {
                this.contextmenu_update,
                this.contextmenu_config,
                this.contextmenu_settime,
                this.toolStripSeparator6,
                this.contextmenu_refresh
            });
            this.lstview_contextmenu.Name = "contextMenuStrip1";
            this.lstview_contextmenu.Size = new Size(117, 98);
            this.contextmenu_update.Image = (Image)componentResourceManager.GetObject("contextmenu_update.Image");
            this.contextmenu_update.Name = "contextmenu_update";
            this.contextmenu_update.Size = new Size(116, 22);
            this.contextmenu_update.Text = "update";
            this.contextmenu_update.Click += new EventHandler(this.contextmenu_update_Click);
            this.contextmenu_config.Image = (Image)componentResourceManager.GetObject("contextmenu_config.Image");
            this.contextmenu_config.Name = "contextmenu_config";
            this.contextmenu_config.Size = new Size(116, 22);
            this.contextmenu_config.Text = "config";
            this.contextmenu_config.Click += new EventHandler(this.contextmenu_config_Click);
            this.contextmenu_settime.Image = (Image)componentResourceManager.GetObject("contextmenu_settime.Image");
            this.contextmenu_settime.Name = "contextmenu_settime";
            this.contextmenu_settime.Size = new Size(116, 22);
            this.contextmenu_settime.Text = "set time";
            this.contextmenu_settime.Click += new EventHandler(this.contextmenu_settime_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(113, 6);
            this.contextmenu_refresh.Image = (Image)componentResourceManager.GetObject("contextmenu_refresh.Image");
            this.contextmenu_refresh.Name = "contextmenu_refresh";
            this.contextmenu_refresh.Size = new Size(116, 22);
            this.contextmenu_refresh.Text = "refresh";
            this.contextmenu_refresh.Click += new EventHandler(this.contextmenu_refresh_Click);
            this.connect_state_connected.Image = (Image)componentResourceManager.GetObject("connect_state_connected.Image");
            this.connect_state_connected.Location = new Point(538, 105);
            this.connect_state_connected.Name = "connect_state_connected";
            this.connect_state_connected.Size = new Size(221, 23);
            this.connect_state_connected.TabIndex = 8;
            this.connect_state_connected.Text = "dummy button for image resource";
            this.connect_state_connected.UseVisualStyleBackColor = true;
            this.connect_state_disconnected.Image = (Image)componentResourceManager.GetObject("connect_state_disconnected.Image");
            this.connect_state_disconnected.Location = new Point(538, 153);
            this.connect_state_disconnected.Name = "connect_state_disconnected";
            this.connect_state_disconnected.Size = new Size(221, 23);
            this.connect_state_disconnected.TabIndex = 9;
            this.connect_state_disconnected.Text = "dummy button for image resource";
            this.connect_state_disconnected.UseVisualStyleBackColor = true;
            this.pictureBox2.BackColor = SystemColors.Control;
            this.pictureBox2.ErrorImage = (Image)componentResourceManager.GetObject("pictureBox2.ErrorImage");
            this.pictureBox2.Image = (Image)componentResourceManager.GetObject("pictureBox2.Image");
            this.pictureBox2.Location = new Point(361, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(140, 39);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler(this.pictureBox1_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ActiveBorder;
            base.ClientSize = new Size(501, 302);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.lstview_modbus_devices);
            base.Controls.Add(this.connect_state_disconnected);
            base.Controls.Add(this.connect_state_connected);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.statusStrip1);
            base.Controls.Add(this.toolStrip1);
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.MinimumSize = new Size(517, 340);
            base.Name = "dlg_main";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RYMASKON 400 Modbus Configurator";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.lstview_contextmenu.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox2).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        /// <summary>
        /// Settings can only change while disconnected; when connected, the click does nothing. The
        /// window hides during the modal dialog. Afterwards the config is reloaded, the status text
        /// is rebuilt the same way as in the constructor, and the updater reloads its own copy.
        /// </summary>
        public void btn_settings_Click(object sender, EventArgs e)
        {
            if (!this.modb.connected)
            {
                dlg_settings new_dlg = new dlg_settings();
                this.Visible = false;
                new_dlg.ShowDialog();
                this.Visible = true;
                new_dlg.Dispose();
                this.config.load();
                int num = Convert.ToInt32(this.config.baudrate);
                int num2 = num / 1000;
                num = (num - num2 * 1000) / 100;
                int num3 = num2;
                settings settings = this.config;
                string text = ", ";
                this.status_connect_state.Text = string.Concat(new string[]
                {
                    this.config.comport,
                    " | ",
                    num3.ToString(),
                    "k",
                    num.ToString(),
                    text,
                    this.config.databits,
                    text,
                    settings.parity.Substring(0, 1),
                    ", ",
                    settings.stopbits
                });
                this.modb.load_config();
            }
        }
        public void btn_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// An empty box is left alone so the user can clear it while typing. Setting Text raises
        /// this handler again; the second pass finds the value unchanged and stops. Example: "0" or
        /// "abc" becomes "1".
        /// </summary>
        public void txtbox_scan_min_addr_TextChanged(object sender, EventArgs e)
        {
            if (this.txtbox_scan_min_addr.Text.Length != 0)
            {
                // Text that is no number reads as 0, and so becomes 1 below.
                int num = this.scan_addr(this.txtbox_scan_min_addr);
                if (num <= 0)
                {
                    num = 1;
                }
                else
                {
                    num = ((num > 247) ? 247 : num);
                }
                // Raising the maximum here runs the max handler at once, before the minimum box is
                // rewritten below.
                if (num > this.scan_addr(this.txtbox_scan_max_addr))
                {
                    this.txtbox_scan_max_addr.Text = Convert.ToString(num);
                }
                if (num != this.scan_addr(this.txtbox_scan_min_addr))
                {
                    this.txtbox_scan_min_addr.Text = Convert.ToString(num);
                }
            }
        }
        /// <summary>
        /// Example: with a minimum of 5, typing "2" gives 2 &lt; 5, so the box becomes "5"; "0" or
        /// "x" reads as 0, becomes 1 and is then lifted to the minimum.
        /// </summary>
        public void txtbox_scan_max_addr_TextChanged(object sender, EventArgs e)
        {
            if (this.txtbox_scan_max_addr.Text.Length != 0)
            {
                int num = this.scan_addr(this.txtbox_scan_max_addr);
                if (num <= 0)
                {
                    num = 1;
                }
                else
                {
                    num = ((num > 247) ? 247 : num);
                }
                // The maximum is never allowed below the minimum; it is lifted to the minimum
                // instead of lowering the minimum, but not above 247: while the minimum handler
                // pushes the maximum up, the minimum box still holds the value before clamping.
                if (num < this.scan_addr(this.txtbox_scan_min_addr))
                {
                    num = Math.Min(this.scan_addr(this.txtbox_scan_min_addr), 247);
                }
                if (num != this.scan_addr(this.txtbox_scan_max_addr))
                {
                    this.txtbox_scan_max_addr.Text = Convert.ToString(num);
                }
            }
        }
        /// <summary>
        /// The address in a scan box; an empty box or text that is no number reads as 0.
        /// </summary>
        private int scan_addr(ToolStripTextBox box)
        {
            int num;
            // TryParse also fails, leaving 0, for text beyond the int range such as "99999999999";
            // the handlers then turn that into 1.
            Int32.TryParse(box.Text, out num);
            return num;
        }
        /// <summary>
        /// Double-clicking the dropdown runs the scan with the range currently in the boxes.
        /// </summary>
        public void btn_dropdown_scan_devices_DoubleClick(object sender, EventArgs e)
        {
            this.btn_scan_devices.PerformClick();
        }
        /// <summary>
        /// Shared by both logos; the about box is modal and disposed once it closes.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            dlg_about new_dlg = new dlg_about();
            new_dlg.ShowDialog();
            new_dlg.Dispose();
        }
        /// <summary>
        /// Opens a modeless editor with no connection or selection check here, and does not dispose
        /// it, so several can be open at once.
        /// </summary>
        private void btn_config_Click(object sender, EventArgs e)
        {
            dlg_config new_dlg = new dlg_config(this.modb, this, this.lstview_modbus_devices);
            new_dlg.Show();
        }
        private void lstview_modbus_devices_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress delivers Ctrl+A as character 1; every row is then selected.
            if (e.KeyChar == '\u0001')
            {
                foreach (ListViewItem listViewItem in this.lstview_modbus_devices.Items)
                {
                    listViewItem.Selected = true;
                    listViewItem.Focused = true;
                }
            }
        }
        /// <summary>
        /// A right-click enables update, config and set time only when rows are selected; refresh
        /// stays enabled because a scan needs no selection.
        /// </summary>
        private void lstview_modbus_devices_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (0 == this.lstview_modbus_devices.SelectedIndices.Count)
                {
                    this.contextmenu_update.Enabled = false;
                    this.contextmenu_config.Enabled = false;
                    this.contextmenu_settime.Enabled = false;
                    return;
                }
                this.contextmenu_update.Enabled = true;
                this.contextmenu_config.Enabled = true;
                this.contextmenu_settime.Enabled = true;
            }
        }
        /// <summary>
        /// These menu entries forward to the toolbar buttons, so the connection and selection
        /// checks stay in one place.
        /// </summary>
        private void contextmenu_update_Click(object sender, EventArgs e)
        {
            this.btn_update.PerformClick();
        }
        private void contextmenu_config_Click(object sender, EventArgs e)
        {
            this.btn_config.PerformClick();
        }
        private void contextmenu_refresh_Click(object sender, EventArgs e)
        {
            this.btn_scan_devices.PerformClick();
        }
        private void contextmenu_settime_Click(object sender, EventArgs e)
        {
            this.btn_set_time.PerformClick();
        }
        /// <summary>
        /// The main window is hidden while the monitor runs modally on the shared updater, and
        /// shown again before the dialog is disposed.
        /// </summary>
        private void btn_modbus_monitor_Click(object sender, EventArgs e)
        {
            if (!this.modb.connected)
            {
                this.status_info.Text = "not connected!";
            }
            else
            {
                this.Hide();
                dlg_modbus_monitor new_dlg = new dlg_modbus_monitor(this.modb);
                new_dlg.ShowDialog();
                this.Show();
                new_dlg.Dispose();
            }
        }
        /// <summary>
        /// Toggles the link. A failed connect leaves the icon as it was and shows the exception
        /// message instead.
        /// </summary>
        private void btn_connect_Click(object sender, EventArgs e)
        {
            if (this.modb.connected)
            {
                this.modb.disconnect();
                this.status_connect_state.Image = this.connect_state_disconnected.Image;
                this.status_info.Text = "disconnected";
                return;
            }
            try
            {
                this.modb.connect();
                this.status_connect_state.Image = this.connect_state_connected.Image;
                this.status_info.Text = "connected";
            }
            catch (Exception ex)
            {
                this.status_info.Text = ex.Message;
            }
        }
        /// <summary>
        /// Reads register 0, the firmware version, of every address from the min to the max box;
        /// each device that answers becomes a row.
        /// </summary>
        private unsafe void btn_scan_devices_Click(object sender, EventArgs e)
        {
            if (!this.modb.connected)
            {
                this.status_info.Text = "not connected!";
                return;
            }
            this.lstview_modbus_devices.Items.Clear();
            // One register at address 0 is read from each device; function 3 is the Modbus
            // read-holding-registers code, and 1..247 is the Modbus unicast address range.
            modb_tlg tlg = new modb_tlg();
            tlg.start_addr = 0;
            tlg.len = 1;
            int max = this.scan_addr(this.txtbox_scan_max_addr);
            // An empty box reads as 0: with no minimum the scan starts at 1, with no maximum it
            // finds nothing.
            for (tlg.slave_id = Math.Max(1, this.scan_addr(this.txtbox_scan_min_addr)); tlg.slave_id <= max; tlg.slave_id++)
            {
                this.status_info.Text = "scanning " + tlg.slave_id;
                // The same telegram is reused; only slave_id changes each pass, and transfer_ok
                // reports whether that address answered.
                this.modb.transfer(tlg, 3);
                if (tlg.transfer_ok)
                {
                    // 0x0105 is shown as "1.05".
                    ListViewItem item = this.lstview_modbus_devices.Items.Add(tlg.slave_id.ToString());
                    item.SubItems.Add("online");
                    // buf holds shorts, so masking with 0xFF keeps both bytes right even when the
                    // top bit is set; 0x020A gives "2.10".
                    item.SubItems.Add(string.Format("{0}.{1:D2}", (tlg.buf[0] >> 8) & 0xFF, tlg.buf[0] & 0xFF));
                }
                // Lets the list and status text repaint between addresses; other handlers can also
                // run at this point.
                Application.DoEvents();
            }
            this.status_info.Text = this.lstview_modbus_devices.Items.Count + " device(s) found";
        }
        /// <summary>
        /// True when connected and a device is selected; otherwise the status bar says why not.
        /// </summary>
        private bool devices_ready()
        {
            if (!this.modb.connected)
            {
                this.status_info.Text = "not connected!";
            }
            else if (this.lstview_modbus_devices.SelectedItems.Count == 0)
            {
                this.status_info.Text = "no device selected!";
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The clock is read once, so every selected device gets the same time. Registers 10..15
        /// receive year, month, day, hour, minute and second through function 16, write multiple
        /// registers.
        /// </summary>
        private unsafe void btn_set_time_Click(object sender, EventArgs e)
        {
            if (!this.devices_ready())
            {
                return;
            }
            DateTime now = DateTime.Now;
            modb_tlg tlg = new modb_tlg();
            tlg.start_addr = 10;
            tlg.len = 6;
            tlg.buf[0] = (short)now.Year;
            tlg.buf[1] = (short)now.Month;
            tlg.buf[2] = (short)now.Day;
            tlg.buf[3] = (short)now.Hour;
            tlg.buf[4] = (short)now.Minute;
            tlg.buf[5] = (short)now.Second;
            foreach (ListViewItem item in this.lstview_modbus_devices.SelectedItems)
            {
                tlg.slave_id = Convert.ToInt32(item.Text);
                this.modb.transfer(tlg, 16);
                // SubItems[1] is the State column.
                item.SubItems[1].Text = tlg.transfer_ok ? "time set" : "error";
            }
        }
        /// <summary>
        /// Sends the chosen file to every selected device in blocks of 128 bytes to registers
        /// 2000-2064, then its length and CRC to 1990-1992, which the device checks.
        /// </summary>
        private unsafe void btn_update_Click(object sender, EventArgs e)
        {
            if (!this.devices_ready())
            {
                return;
            }
            byte[] image;
            using (OpenFileDialog new_dlg = new OpenFileDialog())
            {
                if (new_dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                image = File.ReadAllBytes(new_dlg.FileName);
            }
            // Rounds up: a 300-byte file makes 3 blocks, and the last one holds bytes 256..299
            // plus 84 bytes of 0xFF.
            int blocks = (image.Length + 127) / 128;
            modb_tlg tlg = new modb_tlg();
            // A copy: the window keeps handling input while the update runs.
            foreach (ListViewItem item in new ArrayList(this.lstview_modbus_devices.SelectedItems))
            {
                tlg.slave_id = Convert.ToInt32(item.Text);
                // Address and length are reset for each device because the trailer below changes
                // them to 1990 and 3. transfer_ok is reset so a failure on one device does not
                // skip the next.
                tlg.start_addr = 2000;
                tlg.len = 65;
                tlg.transfer_ok = true;
                // Stops at the first failed block, which also skips the trailer. An empty file has
                // no blocks, so only a length of 0 and its CRC are sent.
                for (int block = 0; block < blocks && tlg.transfer_ok; block++)
                {
                    // buf[0] carries the block number and buf[1..64] carry 64 words, or 128 bytes,
                    // which makes 65 registers.
                    tlg.buf[0] = (short)block;
                    for (int i = 0; i < 64; i++)
                    {
                        // Big-endian byte pairs; the last block is padded with 0xFF.
                        int pos = block * 128 + 2 * i;
                        int high = (pos < image.Length) ? image[pos] : 0xFF;
                        int low = (pos + 1 < image.Length) ? image[pos + 1] : 0xFF;
                        tlg.buf[1 + i] = (short)((high << 8) | low);
                    }
                    this.modb.transfer(tlg, 16);
                    // With 3 blocks this shows 33 %, 66 % and 100 %. The figure also appears for a
                    // failed block until the final state replaces it.
                    item.SubItems[1].Text = (100 * (block + 1) / blocks) + " %";
                    Application.DoEvents();
                }
                if (tlg.transfer_ok)
                {
                    tlg.start_addr = 1990;
                    tlg.len = 3;
                    // The length is split into high and low 16-bit words: 70000 (0x11170) is sent
                    // as 1 and 0x1170. The CRC covers only the file's own bytes, not the 0xFF
                    // padding.
                    tlg.buf[0] = (short)(image.Length >> 16);
                    tlg.buf[1] = (short)image.Length;
                    tlg.buf[2] = (short)updater.crc16(image, image.Length);
                    this.modb.transfer(tlg, 16);
                }
                item.SubItems[1].Text = tlg.transfer_ok ? "updated" : "update failed";
            }
        }
    }
}
