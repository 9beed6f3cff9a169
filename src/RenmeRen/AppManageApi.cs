/*
 * Asks the server for the newest app version of a product and always hands back a response object.
 * Failures become result -1 with a message, so callers inspect result instead of catching
 * exceptions.
 */
using RenmeRen.bean;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;

namespace RenmeRen
{
    public class AppManageApi
    {

        public async static Task<ApiResponse<AppInfo>> GetLatestVersion(string product)
        {
            var url = PelvodorIotHttpURL.GET_LATEST_APP_VERSION;
            ApiResponse<AppInfo> rep = null;
            try
            {
                var obj = new Dictionary<string, object>();
                obj["product"] = product;
                // The platform value is fixed, so only the product changes between calls.
                obj["platform"] = "winform";
                rep = await url.PostJsonAsync(obj).ReceiveJson<ApiResponse<AppInfo>>();
            }
            catch (Exception e)
            {
                rep = new ApiResponse<AppInfo>();
                rep.message = e.Message;
                rep.e = e;
                rep.result = -1;
            }
            // If the response was decoded as null, it is still turned into a failed result with a
            // fixed service-unavailable message, so callers never get null.
            if (rep == null)
            {
                rep = new ApiResponse<AppInfo>();
                rep.result = -1;
                rep.message = "服务不可用";
            }
            return rep;
        }
    }
}
