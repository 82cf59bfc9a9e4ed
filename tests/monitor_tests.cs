/*
 * Drives the Modbus monitor window against the same device process as main_tests, each test
 * starting from a connected main window whose updater the monitor shares. Fields are added through
 * the field dialog by add, which answers the modal dialog through when_open and returns its
 * message; each word of a field becomes one row of fieldview. Values show only after the window's
 * events are handled, so tests poll with wait_for, while stand_in.set changes registers on the
 * device directly.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using rc5_modbus_updater;
using Xunit;

[Collection("device")]
public class monitor_tests
{
    static dlg_modbus_monitor open_monitor(dlg_main main)
    {
        // Passing the main window's updater makes the monitor read over the connection that
        // connected_window opened.
        dlg_modbus_monitor mon = new dlg_modbus_monitor(main.modb);
        mon.Show();
        return mon;
    }

    /// <summary>Adds a field at address 100 through the field dialog; returns its message.</summary>
    static string add(dlg_modbus_monitor mon, string slave, string length, string type, bool cancel)
    {
        // message stays null if the dialog never opens.
        string message = null;
        stand_in.when_open("dlg_modbus_monitor_fieldedit", form =>
        {
            stand_in.get<TextBox>(form, "ntxtbx_slave").Text = slave;
            stand_in.get<TextBox>(form, "ntxtbx_addr").Text = "100";
            stand_in.get<TextBox>(form, "ntxtbx_length").Text = length;
            stand_in.get<ComboBox>(form, "cmbx_type").Text = type;
            // OK is pressed before the message is read; on bad input the dialog stays open showing
            // why, so cancel is then needed to close it.
            stand_in.click(form, "btn_ok_Click");
            message = stand_in.get<TextBox>(form, "txtbx_message1").Text;
            if (cancel)
                stand_in.click(form, "btn_cancel_Click");
        });
        // The callback was registered first because this handler opens the dialog modally.
        stand_in.click(mon, "btn_add_field_Click");
        stand_in.check_dialogs();
        return message;
    }

    static string value(dlg_modbus_monitor mon, int row)
    {
        // Column 3 holds the read value; column 1 holds the address.
        return mon.fieldview.Items[row].SubItems[3].Text;
    }

    [Fact]
    public void added_fields_are_read_on_refresh()
    {
        // 65535 in registers 101 and 102 shows as -1 in an int16 row, which proves the signed
        // conversion.
        stand_in.set(2, 101, 65535);
        stand_in.set(2, 102, 65535);
        using (dlg_main main = stand_in.connected_window())
        using (dlg_modbus_monitor mon = open_monitor(main))
        {
            add(mon, "2", "2", "int16", false);
            add(mon, "2", "1", "uint16", false);
            // The length 2 field gives rows for addresses 100 and 101, and the uint16 field adds a
            // third row at 100.
            Assert.Equal(new[] { "100", "101", "100" }, mon.fieldview.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));
            stand_in.set(2, 100, 42);
            stand_in.click(mon, "btn_refresh_Click");
            Assert.True(stand_in.wait_for(() => value(mon, 0) == "42"));
            Assert.Equal("-1", value(mon, 1));
            Assert.Equal("42", value(mon, 2));
        }
    }

    [Fact]
    public void field_dialog_refuses_bad_input_and_cancel_adds_nothing()
    {
        using (dlg_main main = stand_in.connected_window())
        using (dlg_modbus_monitor mon = open_monitor(main))
        {
            // Slave 0 is refused, and cancel closes the dialog without a row.
            Assert.Equal("slave should be in range 1..247", add(mon, "0", "3", "int16", true));
            Assert.Equal("error in field length", add(mon, "2", "x", "int16", true));
            Assert.Empty(mon.fieldview.Items);
            add(mon, "2", "3", "int16", false);
            // A length 3 field gives three rows.
            Assert.Equal(3, mon.fieldview.Items.Count);
        }
    }

    [Fact]
    public void periodic_refresh_follows_the_device()
    {
        using (dlg_main main = stand_in.connected_window())
        using (dlg_modbus_monitor mon = open_monitor(main))
        {
            add(mon, "4", "1", "int16", false);
            TextBox time = stand_in.get<TextBox>(mon, "txtbox_refresh_time");
            CheckBox refresh = stand_in.get<CheckBox>(mon, "chkbx_refresh");
            // A 500 ms period lies well inside the five seconds that wait_for allows for each
            // change to show.
            time.Text = "500";
            refresh.Checked = true;
            stand_in.set(4, 100, 11);
            Assert.True(stand_in.wait_for(() => value(mon, 0) == "11"));
            stand_in.set(4, 100, 12);
            Assert.True(stand_in.wait_for(() => value(mon, 0) == "12"));
            // A period that is no number marks the box red and switches periodic refresh off.
            time.Text = "abc";
            Assert.Equal(Color.Red, time.BackColor);
            Assert.False(refresh.Checked);
        }
    }

    [Fact]
    public void write_panel_writes_the_selected_field()
    {
        using (dlg_main main = stand_in.connected_window())
        using (dlg_modbus_monitor mon = open_monitor(main))
        {
            add(mon, "2", "1", "int16", false);
            mon.fieldview.Items[0].Selected = true;
            // Double-clicking the selected row opens the write panel, which the monitor keeps in
            // dlg_write_field.
            stand_in.click(mon, "fieldview_DoubleClick");
            dlg_modbus_monitor_write panel = stand_in.get<dlg_modbus_monitor_write>(mon, "dlg_write_field");
            MaskedTextBox text = stand_in.get<MaskedTextBox>(panel, "txtbox_value1");
            TextBox message = stand_in.get<TextBox>(panel, "txtbox_message1");
            text.Text = "-5";
            stand_in.click(panel, "btn_ok_Click");
            Assert.Equal("", message.Text);
            // -5 as int16 is stored in two's complement as 0xFFFB.
            Assert.Equal(unchecked((short)0xFFFB), stand_in.read(main.modb, 2, 100, 1)[0]);
            stand_in.click(mon, "btn_refresh_Click");
            Assert.True(stand_in.wait_for(() => value(mon, 0) == "-5"));
            // x is no number and 70000 is beyond 16 bits; the message is cleared before each try
            // so that the check sees a fresh error.
            foreach (string bad in new[] { "x", "70000" })
            {
                message.Text = "";
                text.Text = bad;
                stand_in.click(panel, "btn_ok_Click");
                Assert.Equal("Error in write", message.Text);
            }
        }
    }

    [Fact]
    public void write_refuses_values_outside_the_type()
    {
        using (dlg_main main = stand_in.connected_window())
        {
            modbus_monitor mon = new modbus_monitor(main.modb);
            // write_field returns 1 for a refused write: -1 is outside uint16, 40000 outside int16
            // whose top is 32767, and slave 9 never answers; 40000 fits uint16 and returns 0.
            Assert.Equal(1, mon.write_field(2, 100, "uint16", "-1"));
            Assert.Equal(1, mon.write_field(2, 100, "int16", "40000"));
            Assert.Equal(0, mon.write_field(2, 100, "uint16", "40000"));
            Assert.Equal(1, mon.write_field(9, 100, "uint16", "1"));
        }
    }

    [Fact]
    public void delete_and_unanswered_fields()
    {
        using (dlg_main main = stand_in.connected_window())
        using (dlg_modbus_monitor mon = open_monitor(main))
        {
            add(mon, "2", "1", "int16", false);
            add(mon, "9", "1", "int16", false);
            mon.fieldview.Items[0].Selected = true;
            // Deleting the selected first row leaves only the field of slave 9.
            stand_in.click(mon, "btn_del_field_Click");
            Assert.Equal("9", mon.fieldview.Items.Cast<ListViewItem>().Single().Text);
            stand_in.click(mon, "btn_refresh_Click");
            // Slave 9 does not answer, so its row shows no valid answer instead of a value.
            Assert.True(stand_in.wait_for(() => value(mon, 0) == "no valid answer"));
        }
    }
}
