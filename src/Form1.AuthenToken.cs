/*
 * Posts the credentials as JSON to the login URL, stores the organisation, province and zone ids
 * from the reply in form fields, and returns the raw reply, or an empty string on any failure.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace AutoStagement
{
    public partial class Form1 : Form
    {
        #region Method
        public async Task<string> Authen_GetToken(string username, string password)
        {
            try
            {
                var data = new LoginUser { username = username, password = password };
                string jsonin = JsonConvert.SerializeObject(data);
                var response = await SendRequest(jsonin, authen_authurl);
                var loginRsp = JsonConvert.DeserializeObject<dynamic>(response);
                // A missing member throws into the catch, and any fields already assigned before
                // it keep their new values.
                hcode = loginRsp.principal.org.code;
                province_code = loginRsp.principal.org.province.id;
                zone_code = loginRsp.principal.org.province.zone.id;

                return response;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "";
            }
        }
        #endregion

    }
}
