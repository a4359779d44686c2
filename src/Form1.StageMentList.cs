/*
 * Fetches the list of statements for the year and month of dateTimePicker_start, then downloads
 * each statement one after another. The scheme in comboBox2 (UCS, HPV or OP43) and the choice in
 * comboBox3 decide the JSON posted to StagementUrl and the download URL built for each record. The
 * shared field count_download_file counts downloads across the loop and drives label_s and
 * progressBar1. Any exception ends the run, and the method returns false.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using System.Threading.Tasks;
using System.Resources;
using System.Media;
using System.Net.Sockets;
using Newtonsoft.Json;
using AutoStagement.Properties;
using System.Dynamic;

namespace AutoStagement
{
    public partial class Form1 : Form
    {
        public async Task<bool> GetStageMentList()
        {
            try
            {
                // โหลดรายการ
                string gYear = dateTimePicker_start.Value.ToString("yyyy", _cultureEnInfo);
                // Both parts are formatted with _cultureEnInfo rather than the current culture.
                // "MM" is zero-padded, so a March start date gives "03".
                string gMonth = dateTimePicker_start.Value.ToString("MM", _cultureEnInfo);
                string type = "";
                string data_json = "";
                string document_no = "";
                string stmt_download_url = "";
                // The counter is a form field, so it is reset here; otherwise a second run would
                // continue counting from the first run's total.
                count_download_file = 0;

                // A null SelectedItem throws here, and the catch below turns it into a false
                // result.
                if(comboBox2.SelectedItem.ToString() == "UCS")
                {
                    if (comboBox3.SelectedItem.ToString() == "OPD")
                    {
                        // For UCS the comboBox3 choice is sent as personType while flag stays "2".
                        // For HPV and OP43 the same kind of value is sent as flag instead.
                        type = "1";
                    }
                    else
                    {
                        type = "2";
                    }
                    stmt_download_url = "https://eclaim.nhso.go.th/eclaimapi/sev_ucs/statementUCSDownloadAction.do?service_token=ucs&document_no=";
                    // gyear is written without quotes, so it goes out as a JSON number. The month
                    // is sent only for UCS.
                    data_json = "{\"hcode\":\"" + hcode + "\",\"statementModel\":{\"serviceToken\":\"ucs\",\"gyear\":" + gYear + ",\"hcode\":\"" + hcode + "\",\"stmtPeriod\":\"\"," +
                                "\"orgtype\":null,\"username\":\"" + thainame + "\",\"orgType\":\"H\",\"org\":\"" + hcode + "\",\"flag\":\"2\",\"personType\":\"" + type + "\",\"gmonth\":\"" + gMonth + "\"}}";
                }
                else if (comboBox2.SelectedItem.ToString() == "HPV")
                {
                    if (comboBox3.SelectedItem.ToString() == "1.พึ่งรับ")
                    {
                        type = "1";
                    }
                    else
                    {
                        type = "2";
                    }

                    data_json = "{\"hcode\":\"" + hcode + "\",\"statementModel\":{\"serviceToken\":\"hpv\",\"gyear\":" + gYear + ",\"hcode\":\"" + hcode + "\",\"stmtPeriod\":null," +
                                "\"orgtype\":null,\"username\":\"" + thainame + "\",\"orgType\":\"\",\"org\":\"" + hcode + "\",\"flag\":\"" + type + "\"}}";
                }
                else if (comboBox2.SelectedItem.ToString() == "OP43")
                {
                    if (comboBox3.SelectedItem.ToString() == "1.พึ่งรับ")
                    {
                        type = "1";
                    }
                    else
                    {
                        type = "2";
                    }
                    data_json = "{\"hcode\":\"" + hcode + "\",\"statementModel\":{\"serviceToken\":\"op43\",\"gyear\":" + gYear + ",\"hcode\":\"" + hcode + "\",\"stmtPeriod\":null," +
                                "\"orgtype\":null,\"username\":\"" + thainame + "\",\"orgType\":\"\",\"org\":\"" + hcode + "\",\"flag\":\"" + type + "\"}}";
                }

                
                // If comboBox2 matches none of the three schemes, data_json is still "" when it is
                // posted.
                dynamic request_statement_list = JsonConvert.DeserializeObject(await SendPostRequest(data_json, StagementUrl, UserToken));
                // นับจำนวนรีคอร์ด
                int record_count = 0;
                foreach (dynamic record in request_statement_list)
                {
                    // Only records with a lotdate or a stmtPeriod count toward the progress bar
                    // maximum, but the download loop below visits every record.
                    if (record.lotdate != null || record.stmtPeriod != null)
                    {
                        record_count = record_count + 1;
                    }
                }
                // ตั้งค่า progress bar เบื้องต้น
                progressBar1.Maximum = record_count;
                progressBar1.Value = 0;

                // downloading
                foreach (dynamic record in request_statement_list)
                {                 
                    count_download_file++;
                    label_s.Text = count_download_file.ToString();                   
                    if (progressBar1.Maximum > 0)
                    {
                        // The clamp is needed because records skipped by the count are still
                        // downloaded. For example, with 5 records of which 4 have dates, Maximum
                        // is 4 and the fifth download leaves the bar at 4.
                        progressBar1.Value = Math.Min(count_download_file, progressBar1.Maximum);
                    }
                    document_no = "";
                    if (comboBox2.SelectedItem.ToString() == "UCS")
                    {
                        stmt_download_url = "https://eclaim.nhso.go.th/eclaimapi/sev_ucs/statementUCSDownloadAction.do?service_token=ucs&document_no=";
                        // The dynamic fields are concatenated into the query string as they are.
                        // For HPV and OP43, the value of type chosen before the loop is reused as
                        // TYPE_STMT.
                        stmt_download_url = stmt_download_url + record.documentNo + "&person_type=" + record.personType + "&hcode=" + hcode + "&org_type=H&month=" + record.gmonth + "&hname=" + record.hname + "&province_name=" + record.provinceName + "&user=" + thainame;
                        document_no = record.documentNo;
                        // Each download is awaited before the next record starts, so files are
                        // fetched one at a time in list order.
                        await Get_file_Stmt_report(stmt_download_url, "UCS_" + document_no);
                    }
                    else if (comboBox2.SelectedItem.ToString() == "HPV")
                    {
                        stmt_download_url = "https://eclaim.nhso.go.th/eclaimapi/sev_hpv/DownloadExcelPage.do?service_token=hpv&return_gyear=" + record.valueGyear;
                        stmt_download_url = stmt_download_url + "&TYPE_STMT=" + type + "&org_type=H&org=" + hcode + "&return_stmt_period=" + record.stmtPeriod + "&user=" + thainame;
                        // HPV and OP43 name their files by stmtPeriod, while UCS uses documentNo.
                        document_no = record.stmtPeriod;
                        await Get_file_Stmt_report(stmt_download_url, "HPV_" + document_no);
                    }
                    else if (comboBox2.SelectedItem.ToString() == "OP43")
                    {
                        stmt_download_url = "https://eclaim.nhso.go.th/eclaimapi/sev_op43/DownloadExcelPage.do?service_token=op43&return_gyear=" + record.valueGyear;
                        stmt_download_url = stmt_download_url + "&TYPE_STMT=" + type + "&org_type=H&org=" + hcode + "&return_stmt_period=" + record.stmtPeriod + "&user=" + thainame;
                        document_no = record.stmtPeriod;
                        await Get_file_Stmt_report(stmt_download_url, "OP43_" + document_no);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // The progress bar and label keep whatever values they had when the error
                // occurred.
                Console.WriteLine(ex.Message);
                return false;
            }
        }

      
    }
}
