/*
 * Wraps group-related HTTP endpoints as static async calls that POST a JSON body to a URL constant
 * on PelvodorIotHttpURL and read the reply into an ApiResponse. Every method has the same shape:
 * the request runs inside a try block. Any exception is turned into a locally built ApiResponse
 * carrying result -1, the exception's message and the exception itself. Such exceptions include
 * network failures, an error status that Flurl rejects, and a reply that cannot be parsed. The
 * returned task therefore completes with a response object instead of faulting, and callers must
 * check result to detect failure.
 */
using System;
using System.Collections.Generic;
using Flurl.Http;
using RenmeRen.bean;
using System.Threading.Tasks;

namespace RenmeRen
{
    public class GroupApi
    {

        
        /// <summary>
        /// The gid is placed in a GidGet object so it is sent as a field of a JSON object rather
        /// than as a bare number.
        /// </summary>
        public static async Task<ApiResponse<List<GroupAuth>>>GetGroupAuthAsync(int gid)
        {
            ApiResponse<List<GroupAuth>> apiResponse = null;
            try
            {
                // Flurl serializes the GidGet to JSON, posts it, then deserializes the body into a
                // list of GroupAuth wrapped in ApiResponse.
                apiResponse = await PelvodorIotHttpURL.LIST_GROUP_MEMBERS.PostJsonAsync(new GidGet
                {
                    gid = gid
                }).ReceiveJson<ApiResponse<List<GroupAuth>>>();
            }
            catch(Exception e)
            {
                // Built by hand so the caller still receives an object to inspect; -1 is the
                // result code this class assigns to failures it caught itself.
                apiResponse = new ApiResponse<List<GroupAuth>>();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }
            
            return apiResponse;
        }

        /// <summary>
        /// data is serialized as given, so its shape must match what the ADD_GROUP endpoint
        /// expects; nothing here checks it.
        /// </summary>
        public static async Task<ApiResponse<object>> AddGroupAsync(object data)
        {
            ApiResponse<object> apiResponse = null;
            try
            {
                apiResponse = await PelvodorIotHttpURL.ADD_GROUP.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                apiResponse = new ApiResponse<object>();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }

            return apiResponse;
        }

        /// <summary>
        /// Same pattern as AddGroupAsync, only the target URL differs.
        /// </summary>
        public static async Task<ApiResponse<object>> UpdateGroupAsync(object data)
        {
            ApiResponse<object> apiResponse = null;
            try
            {
                apiResponse = await PelvodorIotHttpURL.UPDATE_GROUP.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                apiResponse = new ApiResponse<object>();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }

            return apiResponse;
        }


        /// <summary>
        /// Reads the reply into the non-generic ApiResponse rather than one carrying typed data.
        /// </summary>
        public static async Task<ApiResponse> DeleteDeviceAsync(object data)
        {
            ApiResponse apiResponse = null;
            try
            {
                apiResponse = await PelvodorIotHttpURL.DELETE_GROUP.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                apiResponse = new ApiResponse();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }

            return apiResponse;
        }

        public static async Task<ApiResponse> GroupAddAuth(object data)
        {
            ApiResponse apiResponse = null;
            try
            {
                apiResponse = await PelvodorIotHttpURL.ADD_GROUP_AUTH.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                apiResponse = new ApiResponse();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }

            return apiResponse;
        }

        public static async Task<ApiResponse> GroupDeleteAuth(object data)
        {
            ApiResponse apiResponse = null;
            try
            {
                apiResponse = await PelvodorIotHttpURL.DELETE_GROUP_AUTH.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                apiResponse = new ApiResponse();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }

            return apiResponse;
        }

        /// <summary>
        /// Posts to CHANGE_GROUP_OWNER. As in the other methods, the catch means no exception
        /// escapes this call.
        /// </summary>
        public static async Task<ApiResponse> GroupAddOwner(object data)
        {
            ApiResponse apiResponse = null;
            try
            {
                apiResponse = await PelvodorIotHttpURL.CHANGE_GROUP_OWNER.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                apiResponse = new ApiResponse();
                apiResponse.message = e.Message;
                apiResponse.e = e;
                apiResponse.result = -1;
            }

            return apiResponse;
        }
    }
}
