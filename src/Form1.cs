/*
 * Form that logs in with the typed username and password and downloads one of three report types,
 * chosen in comboBox1, into fixed folders under C:\TEMP. button1_Click dispatches to a per-report
 * job, and each job obtains a token, then lists or loops over dates and calls a download method.
 * Every download method hands its bytes to ByteArrayToFile. The jobs share state through fields:
 * UserToken and hcode feed the REP and statement requests, and SessionIDKey, captured from a
 * Set-Cookie header in SendRequest, is sent as the cookie for authen downloads.
 * count_download_file and progressBar1 track progress across a run.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Globalization;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography.X509Certificates;

namespace AutoStagement
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_start;
        private System.Windows.Forms.DateTimePicker dateTimePicker_end;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBox_lock_user;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.TextBox textBox_Username;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label_p;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label_s;
        private System.Windows.Forms.CheckBox checkBox_rep_duplicate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox2;

        /// <summary>
        /// Bearer token returned by GetToken; empty until a REP or statement login succeeds, and
        /// replaced on every such login.
        /// </summary>
        private string UserToken = "";
        /// <summary>
        /// Raw Set-Cookie header text stored by SendRequest; the authen job downloads nothing while
        /// it is empty.
        /// </summary>
        private string SessionIDKey = "";
        private string Authen_UserToken = "";
        private string Rep_User_Info_url = "https://eclaim.nhso.go.th/Client/backend/api/auth/info";
        private string REP_download_url = "https://eclaim.nhso.go.th/eclaimapi/invoice/InvoiceReportExcelAction.do?status=excel&filename=";
        private string authen_download_url = "https://authenservice.nhso.go.th/authencode/api/report/eclaim/export?";
        private string StartDate = "";
        private string EndDate = "";
        /// <summary>
        /// Formatting dates with en-US keeps the Gregorian year digits in file names and queries,
        /// whatever calendar the machine's own culture uses.
        /// </summary>
        CultureInfo _cultureEnInfo = new CultureInfo("en-US");
        /// <summary>
        /// Filled by Rep_Get_User_info. An empty value tells the REP and statement jobs they still
        /// need to fetch user info, so it is fetched once and reused on later runs.
        /// </summary>
        public string hcode = "";
        public string hname = "";
        public string thainame = "";

        public string province_code = "";
        public string zone_code = "";
        /// <summary>
        /// The trailing backslash is required because ByteArrayToFile joins folder and file name by
        /// plain concatenation.
        /// </summary>
        private string Authen_report_dir = "C:\\TEMP\\AUTHENCODE\\";
        private string Rep_report_dir = "C:\\TEMP\\REP\\";
        private string Stmt_report_dir = "C:\\TEMP\\STMT\\";
        /// <summary>
        /// Progress counter shared by all jobs; each job resets it before counting its own
        /// downloads.
        /// </summary>
        public int count_download_file;

        public Form1()
        {
            // Creates the controls before the registry and checkbox setup run.
            InitializeComponent();
            Read_key_registry();
            check_user_check_box();
        }
        /// <summary>
        /// Picks the job by the selected item's text. A false result shows the same login error box
        /// for every job.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedItem.ToString() == "Authen Report")
            {
                bool result_login = await Get_authenreport_schedule();
                if (!result_login)
                {
                    MessageBox.Show("Login ไม่สำเร็จกรุณาตรวจสอบ Username Password", "Login Error", MessageBoxButtons.OK);
                }

            }
            else if (comboBox1.SelectedItem.ToString() == "REP")
            {
                bool result_login = await Get_Rep_Report();
                if (!result_login)
                {
                    MessageBox.Show("Login ไม่สำเร็จกรุณาตรวจสอบ Username Password", "Login Error", MessageBoxButtons.OK);
                }
            }
            else if (comboBox1.SelectedItem.ToString() == "Stagement")
            {
                bool result_login = await Get_StageMent_Report();
                if (!result_login)
                {
                    MessageBox.Show("Login ไม่สำเร็จกรุณาตรวจสอบ Username Password", "Login Error", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Downloads one authen report per calendar day in the picked range. The while loop runs at
        /// most once: it returns true after one pass, or false at once when the token is empty or
        /// one character long.
        /// </summary>
        public async Task<bool> Get_authenreport_schedule()
        {

            count_download_file = 0;
            Authen_UserToken = await Authen_GetToken(textBox_Username.Text, textBox_Password.Text);
            while (Authen_UserToken.Length > 1)
            {
                // TotalDays is truncated. A gap of exactly 2.0 days gives roundJob 2 and three
                // dates (start, start+1, start+2), while 1.9 days gives only two.
                int roundJob = ((int)(dateTimePicker_end.Value - dateTimePicker_start.Value).TotalDays);
                label_s.Text = (roundJob + 1).ToString();
                progressBar1.Maximum = roundJob + 1;
                for (int i = 0; i < roundJob + 1; i++)
                {
                    // Days are skipped without a download when no session cookie was captured, yet
                    // the method still returns true.
                    if (SessionIDKey.Length > 0)
                    {
                        count_download_file++;
                        label_s.Text = count_download_file.ToString();
                        progressBar1.Value = count_download_file;
                        string date = dateTimePicker_start.Value.AddDays(i).ToString("yyyy-MM-dd", _cultureEnInfo);
                        await Get_file_Authen_report(SessionIDKey, date);
                    }
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Logs in for REP downloads. The while acts as a guarded single pass that always ends in
        /// break or return.
        /// </summary>
        public async Task<bool> Get_Rep_Report()
        {
            UserToken = await GetToken(textBox_Username.Text, textBox_Password.Text);
            while (UserToken.Length > 1)
            {
                // User info is fetched only on the first run; if it fails, the method returns
                // false without listing anything.
                if (hcode.Length < 1)
                {
                    bool result = await Rep_Get_User_info();
                    if (result)
                    {
                        await GetRepList(StartDate, EndDate);
                        break;
                    }
                    else
                    {
                        return false;
                    }

                }
                await GetRepList(StartDate, EndDate);
                break;
            }
            return UserToken.Length > 1;
        }
        /// <summary>
        /// Same login and user-info sequence as Get_Rep_Report, but it then runs the statement
        /// listing instead.
        /// </summary>
        public async Task<bool> Get_StageMent_Report()
        {
            UserToken = await GetToken(textBox_Username.Text, textBox_Password.Text);
            while (UserToken.Length > 1)
            {
                if (hcode.Length < 1)
                {
                    bool result = await Rep_Get_User_info();
                    if (result)
                    {
                        await GetStageMentList();
                        break;
                    }
                    else
                    {
                        return false;
                    }

                }
                await GetStageMentList();
                break;
            }
            return UserToken.Length > 1;
        }
        /// <summary>
        /// Requests a one-day xlsx export with the session cookie and saves it as
        /// AuthenCode_report_ plus the date. It returns "OK", or "ERR" when the download or save
        /// throws.
        /// </summary>
        public async Task<string> Get_file_Authen_report(string cookies, string date)
        {
            string download_url = "";
            // From and to are the same date, so each call covers exactly one claim day; hcode,
            // province_code and zone_code are read from the shared fields.
            string query = "hcode=" + hcode + "&provinceCode=" + province_code + "&zoneCode=" + zone_code + "&claimDateFrom=" + date + "&claimDateTo=" + date;
            string format = "&fileType=xlsx&reportPath=eclaim.jasper&converterClassName=th.co.geniustree.nhso.authencode.service.impl.EclaimReportWhereClauseToNative";

            download_url = authen_download_url + query + format;
            try
            {
                byte[] file;
                using (var client = new WebClient())
                {
                    client.Headers.Add("cookie", cookies);
                    file = client.DownloadData(download_url);
                }
                await ByteArrayToFile("AuthenCode_report_" + date + ".xlsx", file, Authen_report_dir);
                return "OK";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "ERR";
            }

        }
        /// <summary>
        /// Appends the listed filename to the download address and saves the bytes as REP_report_
        /// plus the RepID. A repeated RepID overwrites the earlier file. Any exception is logged
        /// and gives false.
        /// </summary>
        public async Task<bool> Get_file_Rep_report(string filename, string RepID)
        {
            string download_url = REP_download_url + filename;
            try
            {
                WebClient webClient = new WebClient();

                byte[] file = webClient.DownloadData(download_url);
                await ByteArrayToFile("REP_report_" + RepID + ".xls", file, Rep_report_dir);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Takes a complete download address from the caller and saves the result as Stmt_ plus the
        /// given name, returning false on any exception.
        /// </summary>
        public async Task<bool> Get_file_Stmt_report(string download_url, string filename)
        {
            try
            {
                WebClient webClient = new WebClient();

                byte[] file = webClient.DownloadData(download_url);
                await ByteArrayToFile("Stmt_" + filename + ".xls", file, Stmt_report_dir);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }        
        /// <summary>
        /// Writes the bytes on a thread-pool task so the form's thread is not held during disk
        /// access. Write errors are caught and logged inside the task.
        /// </summary>
        private async Task<bool> ByteArrayToFile(string fileName, byte[] byteArray, String filedir)
        {
            await Task.Factory.StartNew(delegate
            {
                //check dir exits
                if (!Directory.Exists(filedir))
                {
                    // Folder creation sits outside the try, so a failure here faults the task and
                    // surfaces at the caller's await, where the Get_file_ methods catch it.
                    Directory.CreateDirectory(filedir);
                }
                try
                {
                    File.WriteAllBytes(filedir + fileName, byteArray);
                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception caught in process: {0}", ex);
                    return false;
                }
            });
            return false;
        }        
        private string Certificate_Thumbprint => Properties.Settings.Default.Certificate_Thumbprint;
        /// <summary>
        /// Searches the current user's personal store. Passing false to Find means expired or
        /// untrusted certificates also match. The first match is returned, or null when none match.
        /// </summary>
        public static X509Certificate2 GetCertificateByThumbprint(string thumbprint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            var found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
            store.Close();
            return found.Count > 0 ? found[0] : null;
        }
        /// <summary>
        /// Posts the text with the client certificate from settings and a fixed Host header. On
        /// success it overwrites SessionIDKey with that response's Set-Cookie header. Any exception
        /// is logged, gives an empty string, and leaves SessionIDKey unchanged.
        /// </summary>
        public async Task<string> SendRequest(string Data, string Url)
        {
            var sw = Stopwatch.StartNew();
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
            httpWebRequest.Method = "POST";
            httpWebRequest.Host = "authenservice.nhso.go.th";
            httpWebRequest.ClientCertificates.Add(GetCertificateByThumbprint(Certificate_Thumbprint));
            var tBytes = System.Text.Encoding.UTF8.GetBytes(Data);
            string response;
            try
            {
                using (var stream = httpWebRequest.GetRequestStream())
                    stream.Write(tBytes, 0, tBytes.Length);

                using (HttpWebResponse httpResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync())
                {
                    var streamReader = new StreamReader(httpResponse.GetResponseStream() ?? throw new InvalidOperationException());
                    response = streamReader.ReadToEnd();
                    SessionIDKey = httpResponse.Headers.Get("Set-Cookie");
                }

                sw.Stop();
                Debug.WriteLine("{0}\nPOST\n{1} ms", Url, sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                response = "";
            }

            return response;
        }
        /// <summary>
        /// Posts JSON without catching anything, so network errors and error status codes, which
        /// GetResponseAsync raises as WebException, reach the caller's own try.
        /// </summary>
        public static async Task<string> SendPostRequest(string Data, string Url)
        {
            var sw = Stopwatch.StartNew();
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(Data);
            }
            string response;
            using (var httpResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync())
            {
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    response = streamReader.ReadToEnd();
                }
            }

            sw.Stop();
            Debug.WriteLine("{0}\nPOST\n{1} ms", Url, sw.ElapsedMilliseconds);
            return response;
        }
        /// <summary>
        /// Same as the overload above, plus an Authorization header carrying the Bearer token.
        /// </summary>
        public static async Task<string> SendPostRequest(string Data, string Url, string Token)
        {
            var sw = Stopwatch.StartNew();
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Headers.Set(HttpRequestHeader.Authorization, "Bearer " + Token);
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(Data);
            }
            string response;
            using (var httpResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync())
            {
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    response = streamReader.ReadToEnd();
                }
            }

            sw.Stop();
            Debug.WriteLine("{0}\nPOST\n{1} ms", Url, sw.ElapsedMilliseconds);
            return response;
        }
        /// <summary>
        /// Serializes the credentials, posts them to authurl and returns the token field of the
        /// reply. Any failure gives an empty string, which the callers' Length &gt; 1 checks treat
        /// as a failed login.
        /// </summary>
        public static async Task<string> GetToken(string username, string password)
        {
            try
            {
                var loginUser = new LoginUser { username = username, password = password };
                var postData = JsonConvert.SerializeObject(loginUser);
                string request = await SendPostRequest(postData, authurl);
                var loginRsp = JsonConvert.DeserializeObject<Token>(request);
                return loginRsp.token;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }

        }
        /// <summary>
        /// Sends UserToken both in the body and as the bearer header, then copies the hospital
        /// code, province, hospital name and user name into the shared fields.
        /// </summary>
        public async Task<bool> Rep_Get_User_info()
        {
            try
            {
                var Json = new Token { token = UserToken };
                var postData = JsonConvert.SerializeObject(Json);
                string request = await SendPostRequest(postData, Rep_User_Info_url, UserToken);
                dynamic result_profile = JsonConvert.DeserializeObject(request);
                // A reply without user gives false. A reply whose user lacks the nested hmain or
                // refHospital parts throws inside the dynamic access and also ends as false
                // through the catch.
                if (result_profile.user != null)
                {
                    hcode = result_profile.user.hmain.refHospital.hcode;
                    province_code = result_profile.user.hmain.refHospital.provinceId;
                    hname = result_profile.user.hmain.refHospital.hname;
                    thainame = result_profile.user.fullName;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
