/*
 * Wraps calls to a remote timer service: each method posts a JSON body to its own endpoint on
 * PelvodorIotHttpURL and reads the JSON reply into an ApiResponse. None of them lets an exception
 * escape; any failure becomes a response with result -1, the exception message and the exception
 * itself, so callers check result instead of catching. The methods share no state and need no call
 * order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenmeRen.bean;
using Flurl.Http;
using System;

namespace RenmeRen
{
    public class TimeApi
    {
        /// <summary>
        /// 获取某网关定时列表
        /// </summary>
        /// <param name="gid">gid为资源唯一标识</param>
        public static async Task<ApiResponse<List<PelvodorTime>>> GetTimeAsync(int gid)
        {
            ApiResponse<List<PelvodorTime>> response = null;
            try
            {
                // The gid is wrapped in a GidGet so the body is a JSON object with a gid field,
                // not a bare number.
                response = await PelvodorIotHttpURL.LIST_TASK.PostJsonAsync(new GidGet {gid = gid})
                    .ReceiveJson<ApiResponse<List<PelvodorTime>>>();
            }
            catch (Exception ex)
            {
                // Reached on any exception, such as a network failure, a non-success status that
                // Flurl reports by throwing, or a reply that does not parse as this type.
                response = new ApiResponse<List<PelvodorTime>>();
                response.message = ex.Message;
                // Keeping the exception itself lets callers inspect more than the message text.
                response.e = ex;
                response.result = -1;
            }
            return response;
        }

        /// <summary>
        /// 添加定时
        /// </summary>
        public static async Task<ApiResponse<object>> AddTaskAsync(object data)
        {
            ApiResponse<object> response = null;
            try
            {
                // data is sent as given, so its public members become the JSON fields the endpoint
                // receives.
                response = await PelvodorIotHttpURL.ADD_TASK.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception ex)
            {
                response = new ApiResponse<object>();
                response.message = ex.Message;
                response.e = ex;
                response.result = -1;
            }
            return response;
        }

        /// <summary>
        /// 更新定时
        /// </summary>
        public static async Task<ApiResponse<object>> UpdateTaskAsync(object data)
        {
            ApiResponse<object> response = null;
            try
            {
                response = await PelvodorIotHttpURL.UPDATE_TASK.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception ex)
            {
                response = new ApiResponse<object>();
                response.message = ex.Message;
                response.e = ex;
                response.result = -1;
            }
            return response;
        }

        /// <summary>
        /// 删除定时
        /// </summary>
        public static async Task<ApiResponse> DeleteTaskAsync(object data)
        {
            ApiResponse response = null;
            try
            {
                // The reply is read as the non-generic ApiResponse, unlike the add and update
                // calls.
                response = await PelvodorIotHttpURL.DELETE_TASK.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception ex)
            {
                response = new ApiResponse();
                response.message = ex.Message;
                response.e = ex;
                response.result = -1;
            }
            return response;
        }
    }
}
