/*
 * Posts a caller-supplied object as JSON to fixed endpoints in PelvodorIotHttpURL and reads each
 * reply as an ApiResponse of the matching payload type. The methods are static and share no state.
 * None of them throws: any exception becomes a response with result -1, the exception message and
 * the exception itself, so callers test result instead of catching.
 */
using RenmeRen.bean;
using Flurl.Http;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RenmeRen
{
    public class AccountApi
    {

    }

    public class SendRawApi
    {
        public async static Task<ApiResponse<string>> SendRawAsync(object data)
        {
            ApiResponse<String> resp = null;
            try
            {
                // Flurl serializes data as the JSON body; an HTTP error status or a body that
                // fails to deserialize throws and lands in the catch below.
                resp = await PelvodorIotHttpURL.SEND_RAW.PostJsonAsync(data).ReceiveJson<ApiResponse<String>>();
            }
            catch (Exception e)
            {
                // Failure is reported in-band: result -1 flags it, and e keeps the full exception
                // for diagnosis.
                resp = new ApiResponse<string>();
                resp.message = e.Message;
                resp.e = e;
                resp.result = -1;
            }
            
            return resp;
        }
    }

    public class HistoryApi
    {
		
		/// <summary>
		/// 获取触发历史记录
		/// </summary>
		public async static Task<ApiResponse<List<TriggerHistory>>> GetTriggerHistoryAsync(object data)
        {
			ApiResponse<List<TriggerHistory>> resp = null;
			try
			{
				resp = await PelvodorIotHttpURL.TRIGGER_HISTORY.PostJsonAsync(data).ReceiveJson<ApiResponse<List<TriggerHistory>>>();
			}
			catch (Exception e)
			{
				resp = new ApiResponse<List<TriggerHistory>>();
				resp.message = e.Message;
				resp.e = e;
				resp.result = -1;
			}

			return resp;
		}

		/// <summary>
		/// 获取操作历史记录
		/// </summary>
		public async static Task<ApiResponse<List<ControlHistory>>> GetControlHistoryAsync(object data)
		{
			ApiResponse<List<ControlHistory>> resp = null;
			try
			{
				resp = await PelvodorIotHttpURL.CONTROL_HISTORY.PostJsonAsync(data).ReceiveJson<ApiResponse<List<ControlHistory>>>();
			}
			catch (Exception e)
			{
				resp = new ApiResponse<List<ControlHistory>>();
				resp.message = e.Message;
				resp.e = e;
				resp.result = -1;
			}

			return resp;
		}

		/// <summary>
		/// 获取数据上报历史记录
		/// </summary>
		public async static Task<ApiResponse<Object>> GetdataHistoryAsync(object data)
		{
			ApiResponse<object> resp = null;
			try
			{
				// The payload type is object, so report data has no fixed shape here and callers
				// must interpret it themselves.
				resp = await PelvodorIotHttpURL.DATA_HISTORY.PostJsonAsync(data).ReceiveJson<ApiResponse<Object>>();
			}
			catch (Exception e)
			{
				resp = new ApiResponse<Object>();
				resp.message = e.Message;
				resp.e = e;
				resp.result = -1;
			}

			return resp;
		}
	}
}
