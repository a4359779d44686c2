/*
 * Fetches the list of REP entries sent within a date range, page by page, and merges every page
 * into one JSON array. It then downloads each entry that passes the status filter, updating the
 * progress bar and the counter label as it goes. The request body embeds hcode and is sent with
 * the UserToken bearer token, so the login flow must set both before this runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AutoStagement
{
     public partial class Form1 : Form
    {
        public async Task<string> GetRepList(string SDate,string EDate)
        {
            try
            {
                // Builds the JSON body for one page: sendDate on or after SDate and before EDate,
                // 3000 rows per page, newest uploadId first. The dates are pasted into the text
                // exactly as given.
                Func<int, Task<string>> search = page => SendPostRequest("{\"page\":" + page + ",\"size\":3000,\"where\":[{\"name\":\"sendDate\",\"type\":\"date\",\"greaterThanOrEqualTo\":{\"value\":\"" + SDate + "\"}},{\"name\":\"sendDate\",\"type\":\"date\",\"lessThan\":{\"value\":\"" + EDate + "\"}}],\"sort\":[{\"name\":\"uploadId\",\"type\":\"DESC\"}],\"isCount\":true,\"hcode\":\"" + hcode + "\"}", RepUrl, UserToken);
                string result = await search(0);
                dynamic jsonObject = JsonConvert.DeserializeObject(result);
                // Page 0 is already loaded, so with totalPage 3 this fetches pages 1 and 2 and
                // appends their data arrays to page 0's array.
                for (int page = 1; page < (int)jsonObject.totalPage; page++)
                    jsonObject.data.Merge(JObject.Parse(await search(page))["data"]);

                int numberOfDownloads = jsonObject.totalSize;
                count_download_file = 0;
                // The bar starts at the full row count and drops one step for each skipped row.
                // With 5 rows of which 2 are skipped, it ends at a maximum of 3, matching the 3
                // downloads.
                progressBar1.Maximum = numberOfDownloads;
                progressBar1.Value = 0;

                Console.WriteLine("totalPage : " + jsonObject.totalPage);
                Console.WriteLine("totalSize : " + jsonObject.totalSize);

                foreach (dynamic v in jsonObject.data)
                {

                    Console.WriteLine("filename : " + v.filename);
                    Console.WriteLine("hospitalId : " + v.hospitalId);
                    Console.WriteLine("loaded : " + v.loaded);
                    Console.WriteLine("dataStatus : " + v.dataStatus);
                    Console.WriteLine("hospRepId : " + v.hospRepId);
                    Console.WriteLine("---------------------------------");

                    string Rep_filename = v.filename;
                    string hosprepid = v.hospRepId;

                    // When checked, rows already marked loaded as Y are skipped; when unchecked,
                    // every row whose dataStatus is 1 is downloaded.
                    if (checkBox_rep_duplicate.Checked)
                    {
                        if ((v.dataStatus == "1") & (v.loaded != "Y"))
                        {
                            await Get_file_Rep_report(Rep_filename, hosprepid);
                            // The counter advances once the awaited download returns, whether it
                            // returned true or false.
                            count_download_file++;
                            label_s.Text = count_download_file.ToString();
                            if (progressBar1.Maximum > 0)
                            {
                                progressBar1.Value = count_download_file;
                            }
                        }
                        else
                        {
                            progressBar1.Maximum--;
                        }
                    }
                    else
                    {
                        if (v.dataStatus == "1")
                        {
                            await Get_file_Rep_report(Rep_filename, hosprepid);
                            count_download_file++;
                            label_s.Text = count_download_file.ToString();
                            if (progressBar1.Maximum > 0)
                            {
                                progressBar1.Value = count_download_file;
                            }
                        }
                        else
                        {
                            progressBar1.Maximum--;
                        }
                    }

                }

                // Returns the raw first-page text, not the merged list. Any failure in the
                // requests or parsing is logged and yields an empty string.
                return result;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }
        }
    }
}
