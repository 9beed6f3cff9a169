/*
 * Wraps four HTTP calls for Ezviz accounts as static async methods, each awaiting a Flurl request
 * to an endpoint from PelvodorIotHttpURL and reading the JSON reply into a response object. Three
 * methods post JSON bodies; the token call posts form-encoded data. Any exception from a request
 * or from deserialization is caught rather than thrown, and the method instead returns a response
 * whose status field is -1 and whose message holds the exception text, so callers must check that
 * field.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenmeRen.bean;
using Flurl;
using Flurl.Http;

namespace RenmeRen
{
    /// <summary>
    /// Holds no fields, so the methods share no state and can be called in any order.
    /// </summary>
    public class EzvizApi
    {
        /// <summary>
        /// 根据选择的馆获得该馆配置的萤石云账号的集合
        /// </summary>
        public static async Task<ApiResponse<List<EzvizAccount>>> GetEzvizAppcountAsync(int gid)
        {
            ApiResponse<List<EzvizAccount>> result = null;
            try
            {
                // Wraps gid in a GidGet so it is sent as a JSON object rather than a bare number.
                GidGet get = new GidGet();
                get.gid = gid;
                result = await PelvodorIotHttpURL.GET_EZVIZAPPCOUNT.PostJsonAsync(get).ReceiveJson<ApiResponse<List<EzvizAccount>>>();
            }
            catch (Exception e)
            {
                result = new ApiResponse<List<EzvizAccount>>();
                result.message = e.Message;
                result.e = e;
                // -1 marks the caught exception, and e keeps the exception object itself.
                result.result = -1;
            }
            return result;
        }
        /// <summary>
        /// 获取萤石云token
        /// </summary>
        public static async Task<EzvizResponse<EzvizToken>> GetEzvizTokenAsync(object data)
        {
            EzvizResponse<EzvizToken> result = null;
            try
            {
                // Sends data's properties as form fields instead of JSON; Flurl turns the
                // Content_Type property name into the Content-Type header.
                result = await PelvodorIotHttpURL.GET_EZVIZTOKEN.WithHeaders(new { Content_Type= "application/x-www-form-urlencoded" }).PostUrlEncodedAsync(data).ReceiveJson<EzvizResponse<EzvizToken>>();
            }
            catch (Exception e)
            {
                result = new EzvizResponse<EzvizToken>();
                result.msg = e.Message;
                result.e = e;
                // This response type reports failure through code and msg instead of result and
                // message.
                result.code = -1;
            }
            return result;
        }
        /// <summary>
        /// 添加萤石云账号
        /// </summary>
        public static async Task<ApiResponse<object>> AddEzvizAccountAsync(object data)
        {
            ApiResponse<object> result = null;
            try
            {
                result = await PelvodorIotHttpURL.ADD_EZVIZAPPCOUNT.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                result = new ApiResponse<object>();
                result.message = e.Message;
                result.e = e;
                result.result = -1;
            }
            return result;
        }
        /// <summary>
        /// 删除萤石云账号
        /// </summary>
        public static async Task<ApiResponse> DeleteEzvizAccountAsync(object data)
        {
            ApiResponse result = null;
            try
            {
                result = await PelvodorIotHttpURL.DELETE_EZVIZAPPCOUNT.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                result = new ApiResponse();
                result.message = e.Message;
                result.e = e;
                result.result = -1;
            }
            return result;
        }
    }
}
