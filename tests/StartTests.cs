/*
 * Checks the form's starting state, which boxes each mode enables, and that a remembered login
 * carries over to the next form. The first test walks one form through the three modes and through
 * the type list that changes with the scheme. The second fills in the credentials, ticks the lock
 * box, and closes that form. It then checks that the registry value under HKLM Software\NhsoAuto
 * is not the plain password and that a new form restores the values with the boxes locked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static AutoStagement.Tests.Ui;

namespace AutoStagement.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_shows_today_in_Authen_Report_mode_and_each_mode_enables_its_boxes()
        {
            using (var form = Open())
            {
                var end = Find<DateTimePicker>(form, "dateTimePicker_end");
                var mode = Find<ComboBox>(form, "comboBox1");
                var scheme = Find<ComboBox>(form, "comboBox2");
                var type = Find<ComboBox>(form, "comboBox3");
                var notLoaded = Find<CheckBox>(form, "checkBox_rep_duplicate");
                // Compares Date because Value also carries the time it was set.
                Assert.Equal(DateTime.Today, Find<DateTimePicker>(form, "dateTimePicker_start").Value.Date);
                Assert.Equal(DateTime.Today, end.Value.Date);
                Assert.Equal("Authen Report", mode.SelectedItem);
                Assert.True(end.Enabled);
                Assert.False(scheme.Enabled || type.Enabled || notLoaded.Enabled);

                mode.SelectedItem = "REP";
                Assert.True(end.Enabled && notLoaded.Enabled);
                Assert.False(scheme.Enabled || type.Enabled);

                mode.SelectedItem = "Stagement";
                Assert.True(scheme.Enabled && type.Enabled);
                // The end date and the not-loaded box are disabled in this mode because it works
                // from the start month only.
                Assert.False(end.Enabled || notLoaded.Enabled);
                Assert.Equal("UCS", scheme.SelectedItem);
                Assert.Equal(new[] { "OPD", "IPD" }, type.Items.Cast<string>());
                Assert.Equal("OPD", type.SelectedItem);

                // Changing the scheme replaces the type items and selects the first one.
                scheme.SelectedItem = "HPV";
                Assert.Equal(new[] { "1.พึ่งรับ", "2.พึ่งจ่าย" }, type.Items.Cast<string>());
                Assert.Equal("1.พึ่งรับ", type.SelectedItem);
            }
        }

        [Fact]
        public void Remembered_user_fills_the_next_start_with_the_boxes_locked()
        {
            using (var form = Open())
            {
                // Unticking first makes the final tick a real change that comes after the username
                // and password are filled in.
                Find<CheckBox>(form, "checkBox_lock_user").Checked = false;
                Find<TextBox>(form, "textBox_Username").Text = "demo";
                Find<TextBox>(form, "textBox_Password").Text = "demo1234";
                Find<CheckBox>(form, "checkBox_lock_user").Checked = true;
            }
            // OpenSubKey returns null if the key is missing, so the GetValue call would throw and
            // the test would fail.
            using (var key = Registry.LocalMachine.OpenSubKey("Software\\NhsoAuto"))
                Assert.NotEqual("demo1234", key.GetValue("password"));
            using (var next = Open())
            {
                var username = Find<TextBox>(next, "textBox_Username");
                var password = Find<TextBox>(next, "textBox_Password");
                var remember = Find<CheckBox>(next, "checkBox_lock_user");
                Assert.Equal("demo", username.Text);
                Assert.Equal("demo1234", password.Text);
                Assert.True(remember.Checked);
                // A remembered login leaves both text boxes disabled until the box is unticked.
                Assert.False(username.Enabled || password.Enabled);

                remember.Checked = false;
                Assert.True(username.Enabled && password.Enabled);
            }
        }
    }
}
