/*
 * Static wrappers that send JSON POST requests through Flurl to endpoints kept on
 * PelvodorIotHttpURL, to list, create, change and delete actions and device triggers. Each method
 * serializes its argument as the request body and reads the reply into an ApiResponse of the
 * matching type. Any exception raised while posting or reading the reply is caught and turned into
 * a failed ApiResponse, so callers check the result field instead of catching. The methods share
 * no state and can be called in any order.
 */
using RenmeRen.bean;
using Flurl.Http;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenmeRen
{
    /// <summary> 获取智控集合 </summary> 
    public class TriggerApi
    {
        /// <summary>
        /// 获取智控列表 Web GUI
        /// </summary>
        /// <param name="data"> 
        ///  {
        ///     "uid": "&lt;uid&gt;",
        ///     "token": "&lt;token&gt;",
        ///     "project_id": 1,
        ///     "page_size": 20,
        ///     "page_no": 1
        ///  }
        /// </param>
        /// <returns></returns>
        public static async Task<ApiResponse<List<RenmeRen.bean.Action>>> GetActionAsync(object data)
        {
            // Starts as null but is overwritten on both the success and the failure path before it
            // is returned.
            ApiResponse<List<RenmeRen.bean.Action>> ret = null;
            // The try spans the whole request and the JSON read, so transport errors and errors
            // while reading the body both end in the same catch.
            try
            {
                // The anonymous or typed data object goes out as the JSON body unchanged, with
                // paging fields such as page_size 20 and page_no 1 as in the example, and the
                // reply is bound to a list of Action.
                ret = await PelvodorIotHttpURL.LIST_ACTIONS.PostJsonAsync(data).ReceiveJson<ApiResponse<List<RenmeRen.bean.Action>>>();
            }
            catch (Exception e)
            {
                // A result of -1 marks a failure made locally rather than by the server. The
                // message copies the exception text, and e keeps the exception itself so the
                // caller can inspect it.
                ret = new ApiResponse<List<RenmeRen.bean.Action>>
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            // Callers always receive an object here, either the server reply or the failure built
            // in the catch.
            return ret;
        }

        /// <summary>
        /// 获取设备的联动（触发器）
        /// </summary>
        /// <param name="devIds">[100]</param>
        /// <returns></returns>
        public static async Task<ApiResponse<List<Trigger>>> GetTriggerAsync(List<int> devIds)
        {
            ApiResponse<List<Trigger>> ret = null;
            try
            {
                // The id list itself is the body, so passing [100] posts the bare JSON array [100]
                // with no uid or token around it.
                ret = await PelvodorIotHttpURL.LIST_DEVICE_TRIGGERS.PostJsonAsync(devIds).ReceiveJson<ApiResponse<List<Trigger>>>();
            }
            catch (Exception e)
            {
                // Same failure shape as the other methods, so callers can treat every call in this
                // class alike.
                ret = new ApiResponse<List<Trigger>>
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            return ret;
        }

        /// <summary>
        /// 新建智控
        /// </summary>
        /// <param name="data">
        ///  {
        ///     "uid": "&lt;uid&gt;",
        ///     "token": "&lt;token&gt;",
        ///     "project_id": 1,
        ///     "name":"AAA", 
        ///     "is_valid": 0
        ///  }
        /// </param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> AddActionAsync(object data)
        {
            ApiResponse<object> ret = null;
            try
            {
                // The reply payload is typed as object because no concrete type is bound for the
                // created action.
                ret = await PelvodorIotHttpURL.ADD_ACTION.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                // The message and exception are filled from the caught exception, and result is
                // set to -1.
                ret = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            return ret;
        }

        /// <summary>
        /// 修改智控
        /// </summary>
        /// <param name="data">
        ///    data {
        ///      "uid"":"""",
        ///      "token"""=>""",
        ///      "is_valid"=>0 or 1,
        ///      "project_id""=>""
        ///   }
        /// </param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> UpdateActionAsync(object data)
        {
            // Like AddActionAsync, only the endpoint differs.
            ApiResponse<object> ret = null;
            try
            {
                // The body is sent as given. The method does not check that is_valid is 0 or 1 or
                // that any field is present.
                ret = await PelvodorIotHttpURL.UPDATE_ACTION.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                ret = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            return ret;
        }

        /// <summary>
        /// 删除智控
        /// </summary>
        /// <param name="data">{
        ///   "uid": "&lt;uid&gt;",
        ///    "token": "&lt;token&gt;",
        ///    "id":"trigger_action_id 智控id, 必填"
        /// }</param>
        /// <returns></returns>
        public static async Task<ApiResponse> DeleteActionAsync(object data)
        {
            ApiResponse ret = null;
            try
            {
                // The non-generic ApiResponse is read here, so only status fields such as result
                // and message come back, with no payload.
                ret = await PelvodorIotHttpURL.DELETE_ACTION.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                // This uses the same fields as the generic failure case, but on the non-generic
                // type.
                ret = new ApiResponse
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            return ret;
        }



        /// <summary>
        /// 新建联动 
        /// </summary>
        /// <param name="data">
        ///   {
        ///     "uid": "&lt;uid&gt;",
        ///     "token": "&lt;token&gt;",
        ///     "device_id": [103,104],
        ///     "project_id": 2,
        ///     "cond_location": 1,
        ///     "cond_direction": 1,
        ///     "cond_operate":"=",
        ///     "cond_value": 1,
        ///     "trigger_on": "{\"条件\":\"当所有条件满足\"}",
        ///     "operate":"write",
        ///     "value": 21.4,
        ///     "is_valid": 1,
        ///     "delay": 0,
        ///     "trigger_action_id": "01csqVhfRPxj",
        ///     "custom_cond": "S101.value>20 && S103.value<20"
        ///  }
        /// </param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> AddTirggerAsync(object data)
        {
            ApiResponse<object> ret = null;
            try
            {
                // The data is passed through untouched. This includes trigger_on, which is itself
                // a JSON string, and the custom_cond expression, so both must already be in the
                // form the server expects.
                ret = await PelvodorIotHttpURL.ADD_TRIGGER.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                // A failure to reach or parse the server still returns normally with result -1, so
                // a created trigger cannot be assumed from a non-null return.
                ret = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            return ret;
        }

        /// <summary>
        /// 修改联动
        /// </summary>
        /// <param name="data">
        ///  data {
        ///      "uid":"""",
        ///      "token" => ""","
        ///      "is_valid":0 or 1
        /// }
        /// </param>
        /// <returns></returns>
        public static async Task<ApiResponse<object>> UpdateTirggerAsync(object data)
        {
            ApiResponse<object> ret = null;
            try
            {
                // This posts to UPDATE_TRIGGER and is otherwise the same as UpdateActionAsync.
                ret = await PelvodorIotHttpURL.UPDATE_TRIGGER.PostJsonAsync(data).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                ret = new ApiResponse<object>
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            return ret;
        }

        /// <summary>
        /// 删除联动
        /// </summary>
        /// <param name="data">
        /// {
        ///     "uid": "&lt;uid&gt;",
        ///     "token": "&lt;token&gt;",
        ///     "id":"1z9RwCCM0d93    trigger_id联动id, 必填" 
        ///  }
        /// </param>
        /// <returns></returns>
        public static async Task<ApiResponse> DeleteTirggerAsync(object data)
        {
            ApiResponse ret = null;
            try
            {
                // The id in the body picks the trigger to delete. Its reply is read like
                // DeleteActionAsync, without a payload.
                ret = await PelvodorIotHttpURL.DELETE_TRIGGER.PostJsonAsync(data).ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                ret = new ApiResponse
                {
                    message = e.Message,
                    e = e,
                    result = -1,
                };
            }
            // This returns the server reply or the locally built failure, never a thrown
            // exception.
            return ret;
        }

    }
}
