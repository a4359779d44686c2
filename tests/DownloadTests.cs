/*
 * Runs the form's three download jobs end to end and checks the files they save. The shared LogIn
 * helper copies a certificate thumbprint from an environment variable into the settings, opens the
 * form, and fills in the username, password, mode and a date range inside one fixed month before
 * the test awaits a job. Each test clears the saved files for its job's prefix first and then
 * compares Ui.Saved and the file contents with the expected results. The REP test also starts a
 * local Python server on port 18081 and routes web requests through it as the default proxy. The
 * proxy and server are reset in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static AutoStagement.Tests.Ui;

namespace AutoStagement.Tests
{
    /// <summary>The download jobs against the NHSO stand-in's sample data (stubs/nhso/sample.json).</summary>
    public class DownloadTests
    {
        /// <summary>
        /// Prefixes of the files each job saves. Saved and Clear match working-directory file names
        /// against them, so the whole backslash path has to be the start of a plain file name.
        /// </summary>
        const string Authen = "C:\\TEMP\\AUTHENCODE\\AuthenCode_report_";
        const string Rep = "C:\\TEMP\\REP\\REP_report_";
        const string Stmt = "C:\\TEMP\\STMT\\Stmt_";

        static Form1 LogIn(string password, string mode, int startDay, int endDay)
        {
            // Set before Open so the new form is created with it.
            Properties.Settings.Default["Certificate_Thumbprint"] = Environment.GetEnvironmentVariable("NHSO_CLIENT_THUMBPRINT");
            var form = Open();
            Find<TextBox>(form, "textBox_Username").Text = "demo";
            Find<TextBox>(form, "textBox_Password").Text = password;
            // The mode strings must equal a combo box item exactly, or SelectedItem does not
            // change.
            Find<ComboBox>(form, "comboBox1").SelectedItem = mode;
            // Only the day varies because the expected file names and codes below belong to this
            // year and month.
            Find<DateTimePicker>(form, "dateTimePicker_start").Value = new DateTime(2026, 11, startDay);
            Find<DateTimePicker>(form, "dateTimePicker_end").Value = new DateTime(2026, 11, endDay);
            return form;
        }

        [Fact]
        public async Task Authen_report_saves_each_day_of_the_range_with_that_days_records()
        {
            // Reads the saved file as tab-separated text lines despite its extension and keeps
            // each line's last column, so a line ending in a tab and PP1000000001 yields
            // PP1000000001.
            string[] Codes(string day) => File.ReadAllLines(Authen + day + ".xlsx").Select(l => l.Split('\t').Last()).ToArray();
            using (var form = LogIn("demo1234", "Authen Report", 2, 4))
            {
                Clear(Authen);
                Assert.True(await form.Get_authenreport_schedule());
                Assert.Equal(new[] { "PP1000000001", "PP1000000002" }, Codes("2026-11-02"));
                Assert.Equal(new[] { "PP1000000004" }, Codes("2026-11-03"));
                Assert.Equal(new[] { "PP1000000005" }, Codes("2026-11-04"));
                // Three files for days 2 to 4 show the end day is included.
                Assert.Equal(3, Saved(Authen).Length);
                // makeReportRequest keeps the reply whatever the order and count of its headers.
                Assert.StartsWith("{", await form.makeReportRequest("https://authenservice.nhso.go.th/authencode/public/api/authen-by-username",
                    "{\"username\":\"demo\",\"password\":\"demo1234\"}"));
            }
        }

        [Fact]
        public async Task Rep_saves_the_dataStatus_1_uploads_sent_in_the_range_from_every_page_and_skips_loaded_ones_when_ticked()
        {
            using (var form = LogIn("demo1234", "REP", 2, 5))
            {
                Clear(Rep);
                Assert.True(await form.Get_Rep_Report());
                // Saved sorts names, so the expected list must be in ordinal order.
                Assert.Equal(new[] { Rep + "6911002.xls", Rep + "6911004.xls", Rep + "6911006.xls" }, Saved(Rep));
                Assert.Contains("\t10999_REP_20261102_01.ECLAIM\t", File.ReadAllText(Rep + "6911002.xls"));
                Assert.Contains("\t10999_REP_20261103_02.ECLAIM\t", File.ReadAllText(Rep + "6911004.xls"));
                Assert.Contains("\t10999_REP_20261104_01.ECLAIM\t", File.ReadAllText(Rep + "6911006.xls"));
                // The count label has to agree with the three files saved.
                Assert.Equal("3", Find<Label>(form, "label_s").Text);

                Clear(Rep);
                Find<CheckBox>(form, "checkBox_rep_duplicate").Checked = true;
                Assert.True(await form.Get_Rep_Report());
                // With the box ticked, 6911004 is no longer expected, so the upload behind it is
                // the one treated as loaded.
                Assert.Equal(new[] { Rep + "6911002.xls", Rep + "6911006.xls" }, Saved(Rep));

                // 3001 uploads sent on 2 Nov take two pages of 3000; those with dataStatus 1 are on both.
                string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/nhso/");
                var data = JObject.Parse(File.ReadAllText(stub + "sample.json"));
                // The condition i % 1000 == 1 holds for i = 1, 1001, 2001 and 3001, which gives
                // the four files asserted below. Upload 3001 falls past the first page of 3000, so
                // reading only one page would save three.
                data["uploads"] = JArray.FromObject(Enumerable.Range(1, 3001).Select(i => new { uploadId = i, hcode = "10999",
                    filename = "F" + i, sendDate = "2026-11-02 08:00:00", loaded = "N", dataStatus = i % 1000 == 1 ? "1" : "0", hospRepId = "R" + i }));
                // Written to the working directory, which is where the server is told to read it
                // from.
                File.WriteAllText("many.json", data.ToString());
                var proxy = WebRequest.DefaultWebProxy;
                var server = Process.Start("python3", $"{stub}server.py 18081 many.json {stub}certs/server.pem {stub}certs/server.key");
                try
                {
                    // Waits at most 50 × 100 ms, about five seconds, for a TCP connect to succeed.
                    // If it never does, the loop gives up quietly and the assertions below fail.
                    for (int tries = 0; tries < 50 && !Listening(18081); tries++)
                        System.Threading.Thread.Sleep(100);
                    // Every web request the form makes now goes to the local server.
                    WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 18081);
                    Clear(Rep);
                    Find<CheckBox>(form, "checkBox_rep_duplicate").Checked = false;
                    Assert.True(await form.Get_Rep_Report());
                    Assert.Equal(4, Saved(Rep).Length);
                    // File names come from hospRepId, so upload 1 saves as R1.xls.
                    Assert.Contains(Rep + "R1.xls", Saved(Rep));
                    var bar = Find<ProgressBar>(form, "progressBar1");
                    // The bar must be full after both pages have been read.
                    Assert.Equal(bar.Maximum, bar.Value);
                }
                finally
                {
                    // Restored so that later tests do not reach the killed server.
                    WebRequest.DefaultWebProxy = proxy;
                    server.Kill();
                }
            }
        }

        /// <summary>
        /// Reports whether a TCP connection to the loopback port can be opened. A SocketException
        /// means nothing is listening yet.
        /// </summary>
        static bool Listening(int port)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return true; }
            catch (SocketException) { return false; }
        }

        [Fact]
        public async Task Statement_saves_the_chosen_scheme_and_type_of_the_start_month()
        {
            // Start and end are the same day because the statement job uses only the start month.
            using (var form = LogIn("demo1234", "Stagement", 2, 2))
            {
                Clear(Stmt);
                Assert.True(await form.Get_StageMent_Report());
                Assert.Equal(new[] { Stmt + "UCS_10P261101.xls" }, Saved(Stmt));
                Assert.Contains("\t10P261101\t", File.ReadAllText(Stmt + "UCS_10P261101.xls"));

                Clear(Stmt);
                Find<ComboBox>(form, "comboBox2").SelectedItem = "HPV";
                // Changing the scheme to HPV resets the type to its first item.
                Assert.Equal("1.พึ่งรับ", Find<ComboBox>(form, "comboBox3").SelectedItem);
                Assert.True(await form.Get_StageMent_Report());
                Assert.Equal(new[] { Stmt + "HPV_HPV202611R.xls" }, Saved(Stmt));
            }
        }

        [Fact]
        public async Task Wrong_password_fails_the_login_and_saves_nothing()
        {
            // Cleared beforehand so the empty checks below show that the failed logins wrote
            // nothing.
            Clear(Authen);
            Clear(Rep);
            Clear(Stmt);
            using (var form = LogIn("wrong", "Authen Report", 2, 4))
                Assert.False(await form.Get_authenreport_schedule());
            using (var form = LogIn("wrong", "REP", 2, 5))
                Assert.False(await form.Get_Rep_Report());
            using (var form = LogIn("wrong", "Stagement", 2, 2))
                Assert.False(await form.Get_StageMent_Report());
            Assert.Empty(Saved(Authen));
            Assert.Empty(Saved(Rep));
            Assert.Empty(Saved(Stmt));
        }
    }
}
