using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using rc5_modbus_updater;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts stubs/device.py once for all tests, answering as slaves 2 and 4 with 4096 bytes of
/// flash, and joins the program's parts as its start does. Helpers reach the forms' members.
/// </summary>
static class stand_in
{
    public const string port = "/dev/ttyUSB7";

    public static readonly string out_dir = Path.Combine(Path.GetTempPath(), "rc5_fw_" + Process.GetCurrentProcess().Id);

    static readonly Process device = start();

    static Process start()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "device.py")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        ProcessStartInfo info = new ProcessStartInfo("python3", "stubs/device.py --flash 4096 " + port + " " + out_dir + " 2 4");
        info.WorkingDirectory = dir;
        info.UseShellExecute = false;
        info.RedirectStandardInput = true;
        Process process = Process.Start(info);
        for (int i = 0; i < 100 && !File.Exists(port); i++)
            Thread.Sleep(50);
        return process;
    }

    public static void stop()
    {
        device.Kill();
        device.WaitForExit();
        File.Delete(port);
    }

    /// <summary>Changes a register on the device itself.</summary>
    public static void set(int slave, int register, int value)
    {
        device.StandardInput.WriteLine(slave + " " + register + " " + value);
        device.StandardInput.Flush();
        Thread.Sleep(200);
    }

    public static void save_settings(string comport)
    {
        settings config = new settings();
        config.load();
        config.comport = comport;
        config.baudrate = "57600";
        config.modbus_timeout = 125;
        config.save();
    }

    /// <summary>The main window as the program starts it, on the stand-in's port.</summary>
    public static dlg_main main_window()
    {
        GC.KeepAlive(device);
        save_settings(port);
        dlg_main main = new dlg_main();
        main.Show();
        return main;
    }

    public static dlg_main connected_window()
    {
        dlg_main main = main_window();
        click(main, "btn_connect_Click");
        return main;
    }

    /// <summary>Connects and scans slaves 1..5, so that the rows of 2 and 4 are there.</summary>
    public static dlg_main scanned_window(bool select_all)
    {
        dlg_main main = connected_window();
        get<ToolStripTextBox>(main, "txtbox_scan_max_addr").Text = "5";
        click(main, "btn_scan_devices_Click");
        if (select_all)
            stand_in.select_all(main);
        return main;
    }

    /// <summary>Ctrl+A in the device list.</summary>
    public static void select_all(dlg_main main)
    {
        call(main, "lstview_modbus_devices_KeyPress", null, new KeyPressEventArgs('\u0001'));
    }

    public static unsafe short[] read(updater modb, int slave, int addr, int len)
    {
        modb_tlg tlg = new modb_tlg();
        tlg.slave_id = slave;
        tlg.start_addr = addr;
        tlg.len = len;
        modb.transfer(tlg, 3);
        Assert.True(tlg.transfer_ok);
        short[] values = new short[len];
        for (int i = 0; i < len; i++)
            values[i] = tlg.buf[i];
        return values;
    }

    public static T get<T>(object owner, string name)
    {
        Type type = owner.GetType();
        while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
            type = type.BaseType;
        return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    public static object call(object owner, string name, params object[] args)
    {
        return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
    }

    public static void click(object owner, string handler)
    {
        call(owner, handler, null, EventArgs.Empty);
    }

    public static string status(dlg_main main)
    {
        return get<ToolStripStatusLabel>(main, "status_info").Text;
    }

    /// <summary>
    /// Runs action on the first open form whose type has this name, once it shows, inside the
    /// modal loop that the code under test starts; a failure closes the form and is rethrown by
    /// check_dialogs.
    /// </summary>
    public static void when_open(string type_name, Action<Form> action)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.GetType().Name == type_name && form.Visible)
                {
                    timer.Dispose();
                    try
                    {
                        action(form);
                    }
                    catch (Exception ex)
                    {
                        dialog_error = ex;
                        form.Close();
                    }
                    return;
                }
            }
        };
        timer.Start();
    }

    static Exception dialog_error;

    public static void check_dialogs()
    {
        Exception ex = dialog_error;
        dialog_error = null;
        if (ex != null)
            throw new Exception("in dialog", ex);
    }

    /// <summary>Handles the window's events until condition holds, for at most five seconds.</summary>
    public static bool wait_for(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return condition();
    }
}

/// <summary>Stops the stand-in once the tests of the collection have run.</summary>
public class device_fixture : IDisposable
{
    public void Dispose()
    {
        stand_in.stop();
    }
}

[CollectionDefinition("device")]
public class device_collection : ICollectionFixture<device_fixture>
{
}
