/*
 * Keeps a list of Modbus fields, each tied to a list-view row, and refreshes their values on a
 * background thread while a 10 ms UI timer copies the results into the rows. refresh_fields
 * signals refresh_event, modbus_task wakes on it, calls _refresh_fields, then sets refresh_done.
 * The next timer tick sees refresh_done, runs fill_fieldview on the UI thread and clears the flag.
 * add_field and del_field change the list under a lock on modbus_fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using rc5_modbus_updater;

/// <summary>
/// One polled value: slave and addr locate it, value holds the last reading, and a non-zero err_cnt
/// makes the row show err in place of value.
/// </summary>
internal class modbus_field
{
    public int slave;
    public int addr;
    public string type;
    public int value;
    public int err_cnt;
    public string err;
    public ListViewItem fieldview_item;
    /// <summary>
    /// value and err are not set here, so value starts at 0 and err at null.
    /// </summary>
    public modbus_field(int slave, int addr, string type, ListViewItem fieldview_item)
    {
        this.slave = 0;
        this.addr = 0;
        this.type = "";
        this.err_cnt = 0;
        this.slave = slave;
        this.addr = addr;
        this.type = type;
        this.fieldview_item = fieldview_item;
    }
}
[DefaultMember("Item")]
internal class modbus_field_list : List<modbus_field>
{
}
public partial class modbus_monitor
{
    /// <summary>
    /// Also the lock object for add_field and del_field.
    /// </summary>
    private readonly modbus_field_list modbus_fields;
    private System.Windows.Forms.Timer timer_refresh_fields;
    private Thread refresh_thread;
    private AutoResetEvent refresh_event;
    /// <summary>
    /// Set by the worker thread after a refresh and cleared by the timer tick, which handles each
    /// completed refresh once.
    /// </summary>
    private bool refresh_done;
    private bool refresh_active;
    /// <summary>
    /// While true, the worker does not wait on refresh_event, so a refresh_fields call made
    /// meanwhile stays signalled and runs once send_active drops.
    /// </summary>
    private bool send_active;
    public updater modbus;
    /// <summary>
    /// Runs on the UI thread every 10 ms, so list-view rows are only written from that thread.
    /// </summary>
    private void timer_refresh_fields_Tick(object sender, EventArgs e)
    {
        bool flag = true;
        if (this.refresh_done == flag)
        {
            this.fill_fieldview();
            this.refresh_done = false;
        }
    }
    /// <summary>
    /// Endless loop on a background thread, so it ends with the process. The 10 ms waits keep it
    /// re-checking send_active between signals.
    /// </summary>
    private void modbus_task()
    {
        bool flag = true;
        while (true)
        {
            if (this.send_active == flag)
            {
                Thread.Sleep(10);
            }
            else
            {
                // AutoResetEvent resets on a successful wait, so several refresh_fields calls
                // before this point cause one refresh.
                if (this.refresh_event.WaitOne(10))
                {
                    this.refresh_active = true;
                    this._refresh_fields();
                    this.refresh_active = false;
                    this.refresh_done = true;
                }
            }
        }
    }
    /// <summary>
    /// Column 3 of each linked row shows the value in decimal, e.g. 42 gives "42" and -5 gives
    /// "-5", or the error text when err_cnt is non-zero. Each row needs at least four sub-items.
    /// Fields with no row are skipped.
    /// </summary>
    private void fill_fieldview()
    {
        foreach (modbus_field current in this.modbus_fields)
        {
            ListViewItem fieldview_item = current.fieldview_item;
            if (fieldview_item != null)
            {
                if (current.err_cnt == 0)
                {
                    current.fieldview_item.SubItems[3].Text = string.Format("{0:D}", current.value);
                }
                else
                {
                    fieldview_item.SubItems[3].Text = current.err;
                }
            }
        }
    }
    public modbus_monitor(updater modbus_master)
    {
        this.modbus_fields = new modbus_field_list();
        this.refresh_event = new AutoResetEvent(false);
        this.refresh_done = false;
        this.refresh_active = false;
        this.send_active = false;
        // With a null master, the instance is disposed if it implements IDisposable, and
        // construction then goes on.
        if (modbus_master == null)
        {
            IDisposable disposable = this as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        this.modbus = modbus_master;
        this.timer_refresh_fields = new System.Windows.Forms.Timer();
        this.timer_refresh_fields.Tick += new EventHandler(this.timer_refresh_fields_Tick);
        this.timer_refresh_fields.Interval = 10;
        this.timer_refresh_fields.Enabled = true;
        // Started last, once the event, flags and timer exist, because modbus_task reads them at
        // once.
        Thread thread = new Thread(new ThreadStart(this.modbus_task));
        this.refresh_thread = thread;
        thread.IsBackground = true;
        this.refresh_thread.Start();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool add_field(int slave, int addr, string type, ListViewItem fieldview_item)
    {
        lock (this.modbus_fields)
        {
            this.modbus_fields.Add(new modbus_field(slave, addr, type, fieldview_item));
        }
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool del_field(int idx)
    {
        bool result;
        if (idx < 0)
        {
            result = false;
        }
        else if (this.modbus_fields.Count <= idx)
        {
            result = false;
        }
        else
        {
            lock (this.modbus_fields)
            {
                this.modbus_fields.RemoveAt(idx);
            }
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Only signals the worker. The new values reach the rows on a later timer tick.
    /// </summary>
    public void refresh_fields()
    {
        this.refresh_event.Set();
    }
    /// <summary>
    /// True only while _refresh_fields runs on the worker thread.
    /// </summary>
    public bool refresh_is_active
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.refresh_active;
        }
    }
}
