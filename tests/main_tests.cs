/*
 * Drives the main window and its dialogs against the python device process that stand_in starts as
 * slaves 2 and 4, calling event handlers by reflection instead of clicking. Each test takes a
 * window from stand_in.main_window, connected_window or scanned_window, which first rewrite
 * settings.txt to the test port, 57600 baud and a 125 ms timeout, so no test depends on what
 * another saved. Modal dialogs are answered by registering a callback with when_open before the
 * call that opens them, then calling check_dialogs to rethrow any assertion that failed inside.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using rc5_modbus_updater;
using Xunit;

/// <summary>
/// The device collection ties this class to device_fixture, so it shares one device process with
/// monitor_tests and the process is stopped after the collection's last test.
/// </summary>
[Collection("device")]
public class main_tests
{
    [Fact]
    public void start_shows_saved_port_settings_and_version()
    {
        using (dlg_main main = stand_in.main_window())
        {
            // 57600 baud shows as 57k6, followed by data bits, parity and stop bits; the settings
            // test shows 19200 as 19k2.
            Assert.Equal(stand_in.port + " | 57k6, 8, N, 1", stand_in.get<ToolStripStatusLabel>(main, "status_connect_state").Text);
            Assert.Contains(dlg_about.VERSION, stand_in.get<ToolStripStatusLabel>(main, "version_info").Text);
        }
    }

    [Fact]
    public void settings_dialog_saves_and_main_window_rereads()
    {
        using (dlg_main main = stand_in.main_window())
        {
            // The callback is registered before btn_settings_Click because that handler opens the
            // dialog modally and returns only once it closes; the timer in when_open fires inside
            // that modal loop.
            stand_in.when_open("dlg_settings", form =>
            {
                // The saved port must be among the offered ports, which holds once the device
                // process has created it, as stand_in.start waits for.
                Assert.Contains(stand_in.port, stand_in.get<ComboBox>(form, "cbbox_comport").Items.Cast<object>());
                stand_in.get<ComboBox>(form, "cbbox_baud").Text = "19200";
                stand_in.get<TextBox>(form, "txtbox_modb_timeout").Text = "300";
                stand_in.click(form, "btn_save_Click");
            });
            main.btn_settings_Click(null, EventArgs.Empty);
            // Rethrows an assertion that failed inside the callback; without this call such a
            // failure would only close the dialog and go unnoticed.
            stand_in.check_dialogs();
            Assert.Equal(stand_in.port + " | 19k2, 8, N, 1", stand_in.get<ToolStripStatusLabel>(main, "status_connect_state").Text);
            // The updater's config is read by reflection to show that the main window reloaded the
            // saved values, not only its status label.
            settings config = stand_in.get<settings>(main.modb, "config");
            Assert.Equal("19200", config.baudrate);
            Assert.Equal(300, config.modbus_timeout);
        }
    }

    [Fact]
    public void settings_dialog_refuses_a_timeout_that_is_no_number()
    {
        // Saves known settings first so that the file content compared at the end is fixed.
        stand_in.save_settings(stand_in.port);
        string saved = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt"));
        using (dlg_settings dlg = new dlg_settings())
        {
            TextBox timeout = stand_in.get<TextBox>(dlg, "txtbox_modb_timeout");
            timeout.Text = "12a";
            stand_in.click(dlg, "btn_save_Click");
            // The red background marks the refused value, and the comparison after the using block
            // shows settings.txt was not rewritten.
            Assert.Equal(Color.Red, timeout.BackColor);
        }
        Assert.Equal(saved, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt")));
    }

    [Fact]
    public void connect_and_disconnect()
    {
        // connected_window has already run btn_connect_Click once, so the second run below toggles
        // to disconnected.
        using (dlg_main main = stand_in.connected_window())
        {
            Assert.True(main.modb.connected);
            Assert.Equal("connected", stand_in.status(main));
            stand_in.click(main, "btn_connect_Click");
            Assert.False(main.modb.connected);
        }
    }

    [Fact]
    public void connect_to_a_missing_port_says_why()
    {
        // Opening this path fails, and the test asks only for some status text other than
        // connected, not a particular message.
        stand_in.save_settings("/dev/ttyUSB_missing");
        using (dlg_main main = new dlg_main())
        {
            stand_in.click(main, "btn_connect_Click");
            Assert.False(main.modb.connected);
            Assert.NotEqual("", stand_in.status(main));
            Assert.NotEqual("connected", stand_in.status(main));
        }
    }

    [Fact]
    public void scan_lists_the_devices_that_answer()
    {
        // scanned_window scans addresses 1..5, so only slaves 2 and 4 answer and become rows.
        using (dlg_main main = stand_in.scanned_window(false))
        {
            ListView list = stand_in.get<ListView>(main, "lstview_modbus_devices");
            Assert.Equal(2, list.Items.Count);
            // Each row holds address, state and version as its sub-items.
            Assert.Equal(new[] { "2", "online", "1.05" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal("4", list.Items[1].Text);
            // The address boxes keep to 1..247, whatever is typed, and an empty minimum scans from 1.
            ToolStripTextBox min = stand_in.get<ToolStripTextBox>(main, "txtbox_scan_min_addr");
            ToolStripTextBox max = stand_in.get<ToolStripTextBox>(main, "txtbox_scan_max_addr");
            max.Text = "";
            min.Text = "300";
            // With the maximum empty, 300 in the minimum is clamped to 247 and the maximum box
            // follows to 247.
            Assert.Equal(new[] { "247", "247" }, new[] { min.Text, max.Text });
            min.Text = "a";
            max.Text = "b";
            // Text that is no number falls back to 1 in both boxes.
            Assert.Equal(new[] { "1", "1" }, new[] { min.Text, max.Text });
            min.Text = "";
            max.Text = "5";
            // Rescanning 1..5 leaves the count at 2, so a second scan does not add duplicate rows.
            stand_in.click(main, "btn_scan_devices_Click");
            Assert.Equal(2, list.Items.Count);
            // Disconnects, so the next scan is refused with a status message.
            stand_in.click(main, "btn_connect_Click");
            stand_in.click(main, "btn_scan_devices_Click");
            Assert.Equal("not connected!", stand_in.status(main));
        }
    }

    [Fact]
    public unsafe void master_fails_on_no_answer_and_on_an_exception_answer()
    {
        using (dlg_main main = stand_in.connected_window())
        {
            // Slave 9 is not served by the device process, so the function 3 read gets no answer
            // and transfer_ok stays false.
            modb_tlg tlg = new modb_tlg();
            tlg.slave_id = 9;
            tlg.len = 1;
            main.modb.transfer(tlg, 3);
            Assert.False(tlg.transfer_ok);
            // A finish telegram for an image that the device never received: exception 4.
            tlg.slave_id = 2;
            tlg.start_addr = 1990;
            tlg.len = 3;
            tlg.buf[0] = 0;
            tlg.buf[1] = 10;
            tlg.buf[2] = 0;
            // Function 16 writes the three registers from buf starting at start_addr.
            main.modb.transfer(tlg, 16);
            Assert.False(tlg.transfer_ok);
            // A plain read afterwards still succeeds, so the exception answer left the connection
            // usable.
            Assert.Equal(0x0105, stand_in.read(main.modb, 2, 0, 1)[0]);
        }
    }

    [Fact]
    public void set_time_writes_the_clock_of_the_selected_devices()
    {
        using (dlg_main main = stand_in.scanned_window(false))
        {
            // No row is selected yet, so the handler only reports it.
            stand_in.click(main, "btn_set_time_Click");
            Assert.Equal("no device selected!", stand_in.status(main));
            // select_all sends character 1, Ctrl+A, to the list's key handler.
            stand_in.select_all(main);
            stand_in.click(main, "btn_set_time_Click");
            foreach (int slave in new[] { 2, 4 })
            {
                // Registers 10..15 hold year, month, day, hour, minute and second, in the order
                // the DateTime constructor takes them.
                short[] clock = stand_in.read(main.modb, slave, 10, 6);
                DateTime time = new DateTime(clock[0], clock[1], clock[2], clock[3], clock[4], clock[5]);
                // The device clock must lie between now and ten seconds earlier, which allows for
                // the time spent setting and reading.
                Assert.InRange((DateTime.Now - time).TotalSeconds, 0, 10);
            }
            ListView list = stand_in.get<ListView>(main, "lstview_modbus_devices");
            Assert.All(list.Items.Cast<ListViewItem>(), item => Assert.Equal("time set", item.SubItems[1].Text));
        }
    }

    /// <summary>Updates both devices with image, filled with random bytes and chosen in the file dialog.</summary>
    static string[] update(byte[] image)
    {
        // scanned_window(true) selects both rows, so the update goes to slaves 2 and 4.
        using (dlg_main main = stand_in.scanned_window(true))
        {
            string file = Path.Combine(stand_in.out_dir, "image.bin");
            // Seeding Random with the length gives the same bytes for a given image size on every
            // run.
            new Random(image.Length).NextBytes(image);
            File.WriteAllBytes(file, image);
            // The open-file dialog runs as a form of type DialogForm whose owner field holds the
            // file dialog; its file name box and open button are reached by reflection.
            stand_in.when_open("DialogForm", form =>
            {
                object file_dlg = stand_in.get<object>(form, "owner");
                stand_in.get<ComboBox>(file_dlg, "fileNameComboBox").Text = file;
                stand_in.get<Button>(file_dlg, "openSaveButton").PerformClick();
            });
            stand_in.click(main, "btn_update_Click");
            stand_in.check_dialogs();
            ListView list = stand_in.get<ListView>(main, "lstview_modbus_devices");
            // Returns the state column of each row, one per device.
            return list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
        }
    }

    [Fact]
    public void update_sends_the_file_to_the_selected_devices()
    {
        byte[] image = new byte[3000];
        Assert.Equal(new[] { "updated", "updated" }, update(image));
        // The device process writes each received image into out_dir per slave, and those files
        // must equal the bytes sent.
        Assert.Equal(image, File.ReadAllBytes(Path.Combine(stand_in.out_dir, "slave_2.bin")));
        Assert.Equal(image, File.ReadAllBytes(Path.Combine(stand_in.out_dir, "slave_4.bin")));
    }

    [Fact]
    public void update_fails_when_the_device_refuses_the_image()
    {
        // Larger than the stand-in's 4096 bytes of flash: the finish telegram's CRC cannot match.
        byte[] image = new byte[5000];
        Assert.Equal(new[] { "update failed", "update failed" }, update(image));
    }

    [Fact]
    public void logo_opens_the_about_dialog_with_version_and_date()
    {
        using (dlg_main main = stand_in.main_window())
        {
            // text is filled inside the callback and checked only after check_dialogs, once the
            // modal dialog has closed.
            string text = null;
            stand_in.when_open("dlg_about", form =>
            {
                text = stand_in.get<Label>(form, "label_about").Text;
                stand_in.get<Button>(form, "btn_ok").PerformClick();
            });
            // The logo that shows and takes the click is pictureBox2, which lies over pictureBox1.
            stand_in.call(main, "InvokeOnClick", stand_in.get<PictureBox>(main, "pictureBox2"), EventArgs.Empty);
            stand_in.check_dialogs();
            Assert.Contains(dlg_about.VERSION + " (" + dlg_about.DATE + ")", text);
        }
    }

    [Fact]
    public void exit_button_closes_the_main_window()
    {
        // No using block, because the exit button disposes the window itself, as the assertion
        // checks.
        dlg_main main = stand_in.main_window();
        stand_in.get<ToolStripButton>(main, "btn_exit").PerformClick();
        Assert.True(main.IsDisposed);
    }
}
