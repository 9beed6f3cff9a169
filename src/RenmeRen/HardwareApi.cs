/*
 * Each of the four static methods posts its payload as JSON, through Flurl, to an endpoint brought
 * in by the static import, then deserializes the reply into an ApiResponse. Any exception is
 * turned into a failure response with result -1, the exception and its message, so callers get a
 * value instead of a throw. The methods share no state and can be called in any order.
 */
using System;
using System.Threading.Tasks;
using Flurl.Http;
using static RenmeRen.PelvodorIotHttpURL;
using RenmeRen.Model;
using RenmeRen.bean;

namespace RenmeRen
{
    public class HardwareApi
    {
        public static async Task<ApiResponse<object>> HwSortAsync(HwSortModel data)
        {
            ApiResponse<object> result = null;
            try
            {
                // Flurl throws by default on a non-success status, so the catch handles HTTP
                // errors as well as network and JSON failures.
                result = await SORT_HARDWARE.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                // The -1 code marks a failure made locally rather than one reported by the server.
                result = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1
                };
            }
            return result;
        }

        public static async Task<ApiResponse<object>> AddHardwareAsync(object data)
        {
            ApiResponse<object> result = null;
            try
            {
                result = await ADD_HARDWARE.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                result = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1
                };
            }
            return result;
        }

        public static async Task<ApiResponse<object>> UpdateHardwareAsync(object data)
        {
            ApiResponse<object> result = null;
            try
            {
                result = await UPDATE_HARDWARE.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                result = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1
                };
            }
            return result;
        }
        /// <summary>
        /// Unlike the other three, this method deserializes into the non-generic ApiResponse.
        /// </summary>
        public static async Task<ApiResponse> DeleteHardwareAsync(object data)
        {
            ApiResponse result = null;
            try
            {
                result = await DELETE_HARDWARE.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                result = new ApiResponse
                {
                    message = e.Message,
                    e = e,
                    result = -1
                };
            }
            return result;
        }
    }
}
