/*
 * Backs a Windows Forms window where the user picks a date range and a work mode, and where login
 * details are remembered between runs. The date-picker handlers keep StartDate and EndDate as
 * "yyyy-MM-dd" strings, and the mode combo boxes switch on only the controls that apply to each
 * mode. The lock checkbox stores the username and a DPAPI-protected, Base64 password in a 64-bit
 * HKLM subkey, and Read_key_registry loads them back into the text boxes. The helper methods POST
 * JSON bodies and return the response text, or "" on any error; SaveFile writes downloaded bytes
 * to disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AutoStagement
{
    public partial class Form1 : Form
    {
        private static string usernamex = "";
        private static string passwordx = "";
        /// <summary>
        /// Fixed service endpoints. The request helpers below take their URL as an argument and do
        /// not read these fields themselves.
        /// </summary>
        private static string authurl = "https://eclaim.nhso.go.th/Client/backend/api/auth";
        private static string RepUrl = "https://eclaim.nhso.go.th/Client/backend/api/center/m-uploads/search";
        private static string StagementUrl = "https://eclaim.nhso.go.th/Client/backend/api/service/statements/search";
        private static string StageMwntUrl = "https://eclaim.nhso.go.th/Client/backend/api/service/statements/search";
        private static string authen_authurl = "https://authenservice.nhso.go.th/authencode/public/api/authen-by-username";

        /// <summary>
        /// Seeds StartDate and EndDate from the pickers' initial values, because ValueChanged only
        /// fires on later edits. Moving comboBox1 from -1 to index 0 raises its
        /// SelectedIndexChanged handler, so SetCombobox runs there as well as in the explicit call.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // The fixed culture argument keeps the string independent of regional settings; for
            // example, 5 March 2024 becomes 2024-03-05.
            this.StartDate = this.dateTimePicker_start.Value.ToString("yyyy-MM-dd", this._cultureEnInfo);
            this.EndDate = this.dateTimePicker_end.Value.ToString("yyyy-MM-dd", this._cultureEnInfo);
            this.comboBox1.SelectedIndex = this.comboBox1.Items.IndexOf("Authen Report");
            this.SetCombobox();
        }

        private void dateTimePicker_start_ValueChanged(object sender, EventArgs e) => this.StartDate = this.dateTimePicker_start.Value.ToString("yyyy-MM-dd", this._cultureEnInfo);

        private void dateTimePicker_end_ValueChanged(object sender, EventArgs e) => this.EndDate = this.dateTimePicker_end.Value.ToString("yyyy-MM-dd", this._cultureEnInfo);

        /// <summary>
        /// Locks the text boxes first, then saves the flag. Credentials are written unless both
        /// fields have at most one character. For example, username "ab" with an empty password
        /// stores "ab" and a protected empty password. Unchecking writes only the flag and leaves
        /// stored credentials in place.
        /// </summary>
        private void checkBox_lock_user_CheckedChanged(object sender, EventArgs e)
        {
            this.check_user_check_box();
            if (this.checkBox_lock_user.Checked)
            {
                this.set_registry("checkBox_lock_user", "true");
                if (this.textBox_Username.Text.Length <= 1 && this.textBox_Password.Text.Length <= 1)
                    return;
                this.set_registry("username", this.textBox_Username.Text);
                // CurrentUser scope means only the same Windows account can unprotect these bytes.
                // Base64 turns them into a string the registry value can hold.
                this.set_registry("password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.textBox_Password.Text), null, DataProtectionScope.CurrentUser)));
            }
            else
                this.set_registry("checkBox_lock_user", "false");
        }

        /// <summary>
        /// The username and password boxes can be edited only while the lock checkbox is cleared.
        /// </summary>
        private void check_user_check_box()
        {
            if (this.checkBox_lock_user.Checked)
            {
                this.textBox_Username.Enabled = false;
                this.textBox_Password.Enabled = false;
            }
            else
            {
                this.textBox_Username.Enabled = true;
                this.textBox_Password.Enabled = true;
            }
        }

        /// <summary>
        /// Loads a stored value only when it is longer than one character. A missing or
        /// one-character value is overwritten with the current text box contents. Setting Checked
        /// here can raise the checkbox handler, which writes the flag back. Everything runs in one
        /// try block, so the first failure (for example, denied HKLM access or a password that
        /// cannot be unprotected) stops the remaining values from loading.
        /// </summary>
        private void Read_key_registry()
        {
            try
            {
                // The 64-bit view is opened explicitly, so 32-bit and 64-bit processes read the
                // same key.
                Microsoft.Win32.RegistryKey registryKey1 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                Microsoft.Win32.RegistryKey registryKey2 = registryKey1.OpenSubKey("Software\\NhsoAuto", true);
                if (registryKey2 == null)
                    registryKey2 = registryKey1.CreateSubKey("Software\\NhsoAuto");
                if (registryKey2.GetValue("checkBox_lock_user") == null)
                    registryKey2.SetValue("checkBox_lock_user", "true");
                else if (registryKey2.GetValue("checkBox_lock_user").ToString() == "true")
                    this.checkBox_lock_user.Checked = true;
                else
                    this.checkBox_lock_user.Checked = false;
                if (registryKey2.GetValue("username") == null)
                    registryKey2.SetValue("username", this.textBox_Username.Text);
                else if (registryKey2.GetValue("username").ToString().Length > 1)
                    this.textBox_Username.Text = registryKey2.GetValue("username").ToString();
                else
                    registryKey2.SetValue("username", this.textBox_Username.Text);
                if (registryKey2.GetValue("password") == null)
                    registryKey2.SetValue("password", this.textBox_Password.Text);
                else if (registryKey2.GetValue("password").ToString().Length > 1)
                    this.textBox_Password.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(registryKey2.GetValue("password").ToString()), null, DataProtectionScope.CurrentUser));
                else
                    registryKey2.SetValue("password", this.textBox_Password.Text);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Opens the subkey, or creates it if missing, and writes one string value. Errors are only
        /// printed, so a failed write leaves the UI running.
        /// </summary>
        private void set_registry(string key, string value)
        {
            try
            {
                Microsoft.Win32.RegistryKey registryKey1 = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                Microsoft.Win32.RegistryKey registryKey2 = registryKey1.OpenSubKey("Software\\NhsoAuto", true);
                if (registryKey2 == null)
                    registryKey2 = registryKey1.CreateSubKey("Software\\NhsoAuto");
                registryKey2.SetValue(key, value);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {
        }

        public class LoginUser
        {
            public string username { get; set; }

            public string password { get; set; }
        }

        public class Token
        {
            public string token { get; set; }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetCombobox();
        }

        /// <summary>
        /// In Stagement mode only the start date applies, the scheme and type combos default to
        /// UCS/OPD, and the REP checkbox is off. REP mode enables that checkbox. Any other mode
        /// disables both combos and the checkbox. Selecting UCS in comboBox2 raises Setcom2type,
        /// which rebuilds comboBox3 before OPD is looked up.
        /// </summary>
        private void SetCombobox()
        {
            if (this.comboBox1.SelectedItem.ToString() == "Stagement")
            {
                this.comboBox2.Enabled = true;
                this.comboBox3.Enabled = true;
                this.comboBox2.SelectedIndex = this.comboBox2.Items.IndexOf("UCS");
                this.comboBox3.SelectedIndex = this.comboBox3.Items.IndexOf("OPD");
                this.dateTimePicker_end.Enabled = false;
                this.checkBox_rep_duplicate.Enabled = false;
            }
            else if (this.comboBox1.SelectedItem.ToString() == "REP")
            {
                this.dateTimePicker_end.Enabled = true;
                this.comboBox2.Enabled = false;
                this.comboBox3.Enabled = false;
                this.checkBox_rep_duplicate.Enabled = true;
            }
            else
            {
                this.dateTimePicker_end.Enabled = true;
                this.comboBox2.Enabled = false;
                this.comboBox3.Enabled = false;
                this.checkBox_rep_duplicate.Enabled = false;
            }
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e) => this.Setcom2type();

        /// <summary>
        /// UCS gets the OPD/IPD entries, and every other scheme gets the two numbered entries.
        /// Clearing the items drops the selection, so the first entry is selected again explicitly.
        /// </summary>
        private void Setcom2type()
        {
            if (this.comboBox2.SelectedItem.ToString() == "UCS")
            {
                this.comboBox3.Items.Clear();
                this.comboBox3.Items.Add("OPD");
                this.comboBox3.Items.Add("IPD");
                this.comboBox3.SelectedIndex = this.comboBox3.Items.IndexOf("OPD");
            }
            else
            {
                this.comboBox3.Items.Clear();
                this.comboBox3.Items.Add("1.พึ่งรับ");
                this.comboBox3.Items.Add("2.พึ่งจ่าย");
                this.comboBox3.SelectedIndex = this.comboBox3.Items.IndexOf("1.พึ่งรับ");
            }
        }

        /// <summary>
        /// Body bytes come from Encoding.ASCII, so any character outside ASCII is sent as '?'.
        /// ContentLength must match the byte count written to the stream.
        /// </summary>
        public async Task<string> makeReportRequest(string Url, string Data)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(Url);
                byte[] bytes = Encoding.ASCII.GetBytes(Data);
                httpWebRequest.Method = "POST";
                httpWebRequest.Accept = "application/json, text/plain, */*";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = bytes.Length;
                using (Stream requestStream = httpWebRequest.GetRequestStream())
                    requestStream.Write(bytes, 0, bytes.Length);
                HttpWebResponse response = (HttpWebResponse) httpWebRequest.GetResponse();
                string result = new StreamReader(response.GetResponseStream()).ReadToEnd();
                // Keeps the raw Set-Cookie header of the latest report response, or null when the
                // server sends none.
                this.SessionIDKey = response.Headers.Get("Set-Cookie");
                return result;
            }
            catch (Exception ex)
            {
                // GetResponse throws WebException on error status codes, so callers must treat ""
                // as failure.
                Console.WriteLine(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Same POST as makeReportRequest, but it does not capture a cookie.
        /// </summary>
        public async Task<string> makeStagementRequest(string Url, string Data)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(Url);
                byte[] bytes = Encoding.ASCII.GetBytes(Data);
                httpWebRequest.Method = "POST";
                httpWebRequest.Accept = "application/json, text/plain, */*";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = bytes.Length;
                using (Stream requestStream = httpWebRequest.GetRequestStream())
                    requestStream.Write(bytes, 0, bytes.Length);
                return new StreamReader(httpWebRequest.GetResponse().GetResponseStream()).ReadToEnd();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Adds bearer authentication to the same POST.
        /// </summary>
        public async Task<string> makeStagementRequest(string Url, string Data, string Token)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(Url);
                byte[] bytes = Encoding.ASCII.GetBytes(Data);
                httpWebRequest.Method = "POST";
                httpWebRequest.Accept = "application/json, text/plain, */*";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = bytes.Length;
                // For example, Token "abc" produces the header "Authorization: Bearer abc".
                httpWebRequest.Headers.Add("Authorization", "Bearer " + Token);
                using (Stream requestStream = httpWebRequest.GetRequestStream())
                    requestStream.Write(bytes, 0, bytes.Length);
                return new StreamReader(httpWebRequest.GetResponse().GetResponseStream()).ReadToEnd();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// The file path is filedir + fileName with no separator added, so filedir should end in a
        /// separator. With "C:\out\rep\", GetDirectoryName gives "C:\out\rep", which is created,
        /// and the file lands inside it. With "C:\out\rep", only "C:\out" is created and the file
        /// is named "C:\out\rep" + fileName. Returns false instead of throwing.
        /// </summary>
        public async Task<bool> SaveFile(string filedir, string fileName, byte[] byteArray)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filedir));
                using (FileStream fileStream = new FileStream(filedir + fileName, FileMode.Create, FileAccess.Write))
                    fileStream.Write(byteArray, 0, byteArray.Length);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught in process: {0}", ex);
                return false;
            }
        }

        /// <summary>
        /// Disposes the designer components container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, sets its layout, and wires the event handlers, including Load,
        /// which fires after this returns. SuspendLayout/ResumeLayout batches layout work.
        /// comboBox3 starts with the mode names until Setcom2type replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.dateTimePicker_start = new DateTimePicker();
            this.dateTimePicker_end = new DateTimePicker();
            this.label1 = new Label();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.checkBox_lock_user = new CheckBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.textBox_Password = new TextBox();
            this.textBox_Username = new TextBox();
            this.button2 = new Button();
            this.groupBox2 = new GroupBox();
            this.comboBox1 = new ComboBox();
            this.label5 = new Label();
            this.progressBar1 = new ProgressBar();
            this.label6 = new Label();
            this.label_p = new Label();
            this.label8 = new Label();
            this.label_s = new Label();
            this.checkBox_rep_duplicate = new CheckBox();
            this.comboBox2 = new ComboBox();
            this.comboBox3 = new ComboBox();
            this.label7 = new Label();
            this.label9 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // button1
            this.button1.Font = new Font("TH Sarabun New", 12.75f);
            this.button1.Location = new Point(256, 113);
            this.button1.Margin = new Padding(3, 5, 3, 5);
            this.button1.Name = "button1";
            this.button1.Size = new Size(89, 29);
            this.button1.TabIndex = 0;
            this.button1.Text = "Start";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // dateTimePicker_start
            this.dateTimePicker_start.CustomFormat = "";
            this.dateTimePicker_start.Font = new Font("TH Sarabun New", 12.75f);
            this.dateTimePicker_start.Location = new Point(75, 21);
            this.dateTimePicker_start.Margin = new Padding(3, 5, 3, 5);
            this.dateTimePicker_start.Name = "dateTimePicker_start";
            this.dateTimePicker_start.Size = new Size(126, 30);
            this.dateTimePicker_start.TabIndex = 1;
            this.dateTimePicker_start.ValueChanged += new EventHandler(this.dateTimePicker_start_ValueChanged);
            // dateTimePicker_end
            this.dateTimePicker_end.Font = new Font("TH Sarabun New", 12.75f);
            this.dateTimePicker_end.Location = new Point(75, 58);
            this.dateTimePicker_end.Margin = new Padding(3, 5, 3, 5);
            this.dateTimePicker_end.Name = "dateTimePicker_end";
            this.dateTimePicker_end.Size = new Size(126, 30);
            this.dateTimePicker_end.TabIndex = 2;
            this.dateTimePicker_end.ValueChanged += new EventHandler(this.dateTimePicker_end_ValueChanged);
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label1.Location = new Point(17, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 23);
            this.label1.TabIndex = 3;
            this.label1.Text = "วันเริ่มต้น";
            // label2
            this.label2.AutoSize = true;
            this.label2.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label2.Location = new Point(17, 64);
            this.label2.Name = "label2";
            this.label2.Size = new Size(49, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "วันสิ้นสุด";
            // groupBox1
            this.groupBox1.Controls.Add(this.checkBox_lock_user);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBox_Password);
            this.groupBox1.Controls.Add(this.textBox_Username);
            this.groupBox1.Font = new Font("TH Sarabun New", 12.75f);
            this.groupBox1.Location = new Point(12, 14);
            this.groupBox1.Margin = new Padding(3, 5, 3, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(3, 5, 3, 5);
            this.groupBox1.Size = new Size(260, 146);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ตั้งค่า UserName Password";
            // checkBox_lock_user
            this.checkBox_lock_user.AutoSize = true;
            this.checkBox_lock_user.Location = new Point(77, 109);
            this.checkBox_lock_user.Name = "checkBox_lock_user";
            this.checkBox_lock_user.Size = new Size(99, 27);
            this.checkBox_lock_user.TabIndex = 9;
            this.checkBox_lock_user.Text = "จดจำชื่อผู้ใช้งาน";
            this.checkBox_lock_user.UseVisualStyleBackColor = true;
            this.checkBox_lock_user.CheckedChanged += new EventHandler(this.checkBox_lock_user_CheckedChanged);
            // label4
            this.label4.AutoSize = true;
            this.label4.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label4.Location = new Point(2, 77);
            this.label4.Name = "label4";
            this.label4.Size = new Size(46, 23);
            this.label4.TabIndex = 8;
            this.label4.Text = "รหัสผ่าน";
            // label3
            this.label3.AutoSize = true;
            this.label3.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label3.Location = new Point(9, 33);
            this.label3.Name = "label3";
            this.label3.Size = new Size(39, 23);
            this.label3.TabIndex = 6;
            this.label3.Text = "ชื่อผู้ใช้";
            // textBox_Password
            this.textBox_Password.Font = new Font("TH Sarabun New", 12.75f);
            this.textBox_Password.Location = new Point(54, 74);
            this.textBox_Password.Margin = new Padding(3, 5, 3, 5);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Size = new Size(186, 30);
            this.textBox_Password.TabIndex = 7;
            // textBox_Username
            this.textBox_Username.Font = new Font("TH Sarabun New", 12.75f);
            this.textBox_Username.Location = new Point(54, 26);
            this.textBox_Username.Margin = new Padding(3, 5, 3, 5);
            this.textBox_Username.Name = "textBox_Username";
            this.textBox_Username.Size = new Size(186, 30);
            this.textBox_Username.TabIndex = 6;
            // button2
            this.button2.Location = new Point(45, 333);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 40);
            this.button2.TabIndex = 6;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // groupBox2
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.comboBox3);
            this.groupBox2.Controls.Add(this.comboBox2);
            this.groupBox2.Controls.Add(this.checkBox_rep_duplicate);
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.dateTimePicker_start);
            this.groupBox2.Controls.Add(this.dateTimePicker_end);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new Point(278, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(357, 146);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ตั้งค่าการทำงาน";
            this.groupBox2.Enter += new EventHandler(this.groupBox2_Enter);
            // comboBox1
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] { "Authen Report", "REP", "Stagement" });
            this.comboBox1.Location = new Point(104, 99);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(97, 31);
            this.comboBox1.TabIndex = 8;
            this.comboBox1.Tag = "เลือกการทำงาน";
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // label5
            this.label5.AutoSize = true;
            this.label5.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label5.Location = new Point(17, 102);
            this.label5.Name = "label5";
            this.label5.Size = new Size(81, 23);
            this.label5.TabIndex = 5;
            this.label5.Text = "โหมดการทำงาน";
            // progressBar1
            this.progressBar1.Location = new Point(141, 170);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(494, 10);
            this.progressBar1.TabIndex = 8;
            // label6
            this.label6.AutoSize = true;
            this.label6.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label6.Location = new Point(12, 163);
            this.label6.Name = "label6";
            this.label6.Size = new Size(77, 23);
            this.label6.TabIndex = 9;
            this.label6.Text = "ดาวน์โหลดไฟล์";
            // label_p
            this.label_p.AutoSize = true;
            this.label_p.Location = new Point(85, 216);
            this.label_p.Name = "label_p";
            this.label_p.Size = new Size(16, 23);
            this.label_p.TabIndex = 10;
            this.label_p.Text = "0";
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new Point(107, 163);
            this.label8.Name = "label8";
            this.label8.Size = new Size(28, 23);
            this.label8.TabIndex = 11;
            this.label8.Text = "ไฟล์";
            // label_s
            this.label_s.AutoSize = true;
            this.label_s.Location = new Point(85, 163);
            this.label_s.Name = "label_s";
            this.label_s.Size = new Size(16, 23);
            this.label_s.TabIndex = 12;
            this.label_s.Text = "0";
            // checkBox_rep_duplicate
            this.checkBox_rep_duplicate.AutoSize = true;
            this.checkBox_rep_duplicate.Location = new Point(216, 15);
            this.checkBox_rep_duplicate.Name = "checkBox_rep_duplicate";
            this.checkBox_rep_duplicate.Size = new Size(129, 27);
            this.checkBox_rep_duplicate.TabIndex = 9;
            this.checkBox_rep_duplicate.Text = "REP ที่ยังไม่ดาวน์โหลด";
            this.checkBox_rep_duplicate.UseVisualStyleBackColor = true;
            // comboBox2
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] { "UCS", "HPV", "OP43" });
            this.comboBox2.Location = new Point(256, 40);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(89, 31);
            this.comboBox2.TabIndex = 13;
            this.comboBox2.Tag = "เลือกการทำงาน";
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            // comboBox3
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Items.AddRange(new object[] { "Authen Report", "REP", "Stagement" });
            this.comboBox3.Location = new Point(256, 74);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(89, 31);
            this.comboBox3.TabIndex = 14;
            this.comboBox3.Tag = "เลือกการทำงาน";
            // label7
            this.label7.AutoSize = true;
            this.label7.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label7.Location = new Point(221, 45);
            this.label7.Name = "label7";
            this.label7.Size = new Size(29, 23);
            this.label7.TabIndex = 15;
            this.label7.Text = "สิทธิ";
            // label9
            this.label9.AutoSize = true;
            this.label9.Font = new Font("TH Sarabun New", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 222);
            this.label9.Location = new Point(207, 77);
            this.label9.Name = "label9";
            this.label9.Size = new Size(45, 23);
            this.label9.TabIndex = 16;
            this.label9.Text = "ประเภท";
            // Form1
            this.AutoScaleDimensions = new SizeF(6f, 23f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(644, 187);
            this.Controls.Add(this.label_s);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label_p);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.Font = new Font("TH Sarabun New", 12.75f);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(3, 5, 3, 5);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "NHSO Auto Download REP Stagement AuthenCode";
            this.Load += new EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
