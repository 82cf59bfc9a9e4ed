/*
 * Drives the configuration dialogs through the main window and checks their conversions. The first
 * test goes from the device list to the configuration editor and edits one parameter, checking
 * both the register written and the text shown. The second test checks dlg_config_edit's range and
 * decimal rules on a decimal and a whole-number parameter, and the third test checks
 * myconvert.toInt32.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using rc5_modbus_updater;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, never in parallel with each other.
/// </summary>
[Collection("device")]
public class config_tests
{
    [Fact]
    public void editor_shows_the_device_values_and_writes_an_edit()
    {
        stand_in.set(2, 101, 3);
        using (dlg_main main = stand_in.scanned_window(false))
        {
            ListView devices = stand_in.get<ListView>(main, "lstview_modbus_devices");
            devices.Items[0].Selected = true;
            stand_in.click(main, "btn_config_Click");
            // Single throws unless exactly one configuration editor is open after the click.
            using (dlg_config config = Application.OpenForms.OfType<dlg_config>().Single())
            {
                ListView parameters = stand_in.get<ListView>(config, "lstview_parameters");
                // The second row must show 3, the last argument of the set call above.
                Assert.Equal("3", parameters.Items[1].SubItems[1].Text);
                parameters.Items[0].Selected = true;
                // Arranged before the double-click, since ShowDialog blocks until the edit dialog
                // closes.
                stand_in.when_open("dlg_config_edit", form =>
                {
                    // A decimal parameter turns "12.5" into 125, which goes to register 100 of
                    // slave 2 and comes back through format_value as "12.5".
                    stand_in.get<TextBox>(form, "txtbx_value").Text = "12.5";
                    stand_in.click(form, "btn_ok_Click");
                });
                stand_in.click(config, "lstview_parameters_DoubleClick");
                stand_in.check_dialogs();
                Assert.Equal(125, stand_in.read(main.modb, 2, 100, 1)[0]);
                Assert.Equal("12.5", parameters.Items[0].SubItems[1].Text);
            }
        }
    }

    /// <summary>
    /// Types text into the value box and returns whether the dialog accepted it; the colour must
    /// match, and val is checked only on acceptance.
    /// </summary>
    static bool accepts(dlg_config_edit dlg, string text, int val)
    {
        stand_in.get<TextBox>(dlg, "txtbx_value").Text = text;
        bool ok = stand_in.get<bool>(dlg, "val_ok");
        Assert.Equal(ok ? Color.White : Color.Red, stand_in.get<TextBox>(dlg, "txtbx_value").BackColor);
        Assert.True(!ok || dlg.val == val);
        return ok;
    }

    [Fact]
    public void edit_dialog_keeps_to_range_and_decimals()
    {
        using (dlg_config_edit with_decimal = new dlg_config_edit("setpoint", "", "5.0", "95.0", "50.0", "50.0", "C"))
        {
            // A decimal parameter takes whole text too, scaled tenfold: "12" gives 120.
            Assert.True(accepts(with_decimal, "12", 120));
            Assert.True(accepts(with_decimal, "95,0", 950));
            Assert.False(accepts(with_decimal, "95.1", 0));
            Assert.False(accepts(with_decimal, "4.9", 0));
            // Two decimals are rejected, as myconvert.toInt32 does.
            Assert.False(accepts(with_decimal, "1.25", 0));
            stand_in.click(with_decimal, "btn_ok_Click");
            // OK with rejected text leaves DialogResult at None, so the dialog stays open.
            Assert.Equal(DialogResult.None, with_decimal.DialogResult);
        }
        using (dlg_config_edit whole = new dlg_config_edit("fan stages", "", "1", "4", "2", "2", ""))
        {
            Assert.True(accepts(whole, "4", 4));
            // A whole-number parameter rejects any decimal text, even ".0".
            Assert.False(accepts(whole, "2.0", 0));
            Assert.False(accepts(whole, "5", 0));
        }
    }

    [Fact]
    public void toInt32_reads_whole_numbers_and_one_decimal()
    {
        Assert.Equal(40, myconvert.toInt32("40"));
        Assert.Equal(500, myconvert.toInt32("50.0"));
        Assert.Equal(500, myconvert.toInt32("50,0"));
        Assert.Equal(-5, myconvert.toInt32("-0.5"));
        Assert.Throws<FormatException>(() => myconvert.toInt32("4a"));
        Assert.Throws<FormatException>(() => myconvert.toInt32("1.25"));
        // Three parts after splitting throw as well.
        Assert.Throws<FormatException>(() => myconvert.toInt32("1.2.3"));
    }
}
