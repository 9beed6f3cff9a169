/*
 * Wraps the device endpoints of an IoT HTTP service as static async calls that never throw to the
 * caller. Each method posts its argument as JSON, or an empty string for the token request, to a
 * URL constant on PelvodorIotHttpURL through Flurl, and parses the reply into an ApiResponse. If
 * anything in that exchange throws, the method returns a locally built response with result -1
 * instead. Callers therefore check result rather than catching, and read e or message for the
 * cause. The methods share no state and may be called in any order.
 */
using RenmeRen.bean;
using RenmeRen.bean.request;
using Flurl.Http;
using System;
using System.Threading.Tasks;

namespace RenmeRen
{
    /** 设备相关请求 */
   public static class DeviceApi
    {

        /** 添加设备 */
        public static async Task<ApiResponse<object>> AddDeviceAsync(object data)
        {
            ApiResponse<object> ret = null;
            try
            {
                // Flurl serializes data into the JSON request body and deserializes the reply body
                // into ApiResponse<object>, returning the server's result and message unchanged.
                ret = await PelvodorIotHttpURL.ADD_DEVICE.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
                return ret;
            }
            catch (Exception ex)
            {
                // Any exception, whether a network failure, an HTTP error Flurl raises or a reply
                // that isn't valid JSON, lands here and becomes result -1, with the original
                // exception kept in e.
                ret = new ApiResponse<object>();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }

        /** 修改设备 */
        public static async Task<ApiResponse<object>> UpdateDeviceAsync(object data)
        {
            ApiResponse<object> ret = null;
            try
            {
                ret = await PelvodorIotHttpURL.UPDATE_DEVICE.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
                return ret;
            }
            catch (Exception ex)
            {
                ret = new ApiResponse<object>();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }

        /** 删除设备 */
        public static async Task<ApiResponse> DeleteDeviceAsync(object data)
        {
            ApiResponse ret = null;
            try
            {
                // The reply is read as the non-generic ApiResponse, so this call keeps no typed
                // payload from the server.
                ret = await PelvodorIotHttpURL.DELETE_DEVICE.PostJsonAsync(data).ReceiveJson<ApiResponse>();
                return ret;
            }
            catch (Exception ex)
            {
                ret = new ApiResponse();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }

        /// <summary>
        /// 发送设备指令V1
        /// </summary>
        /// <param name="cmdParams"></param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> SendCommand(SendCmdParams cmdParams)
        {
            ApiResponse<object> ret = null;
            try
            {
                // Overloads are chosen at compile time, so only an argument whose static type is
                // SendCmdParams reaches this V1 endpoint. A SendCmdParams held in an object
                // variable goes to the other overload and to SEND_COMMAND instead.
                ret = await PelvodorIotHttpURL.SEND_COMMAND_V1.PostJsonAsync(cmdParams)
                    .ReceiveJson<ApiResponse<object>>();
                return ret;
            }
            catch (Exception ex)
            {
                ret = new ApiResponse<object>();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }

        /// <summary>
        /// 发送设备指令
        /// </summary>
        /// <param name="cmdParams"></param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> SendCommand(Object cmdParams)
        {
            ApiResponse<object> ret = null;
            try
            {
                // This overload uses the same SEND_COMMAND endpoint as Control and differs only in
                // accepting any object as the body.
                ret = await PelvodorIotHttpURL.SEND_COMMAND.PostJsonAsync(cmdParams).ReceiveJson<ApiResponse<object>>();
                return ret;
            }
            catch (Exception ex)
            {
                ret = new ApiResponse<object>();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }


        /// <summary>
        /// 设备控制
        /// </summary>
        /// <param name="cmdParams"></param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> Control(ControlParams cmdParams)
        {
            ApiResponse<object> ret = null;
            try
            {
                // Control's typed ControlParams is posted to SEND_COMMAND, the same URL the object
                // overload of SendCommand uses.
                ret = await PelvodorIotHttpURL.SEND_COMMAND.PostJsonAsync(cmdParams)
                    .ReceiveJson<ApiResponse<object>>();
                return ret;
            }
            catch (Exception ex)
            {
                ret = new ApiResponse<object>();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }


        /// <summary>
        /// 获取海康云眼的accessToken
        /// </summary>
        /// <returns></returns>
        public static async Task<ApiResponse<EzvizToken>> GetEzvizAccessToken()
        {
            ApiResponse<EzvizToken> ret = null;
            try
            {
                // The request sends an empty string body with no parameters, and the reply is
                // deserialized as ApiResponse<EzvizToken>.
                ret = await PelvodorIotHttpURL.GET_EZVIZ_TOKEN.PostStringAsync("")
                    .ReceiveJson<ApiResponse<EzvizToken>>();
                return ret;
            }
            catch (Exception ex)
            {
                // On failure this code sets no token on the returned response, so callers must
                // check result before using one.
                ret = new ApiResponse<EzvizToken>();
                ret.message = ex.Message;
                ret.e = ex;
                ret.result = -1;
                return ret;
            }
        }


    }
}
