/*
 * Wraps the account calls (sign-in, SMS code request, sign-up and password reset). Each one posts
 * JSON to an endpoint from PelvodorIotHttpURL and decodes an ApiResponse. Every method catches any
 * exception and returns a response with result -1, the exception message and the exception itself,
 * so callers branch on result and never see a thrown HTTP error. The methods keep no state and can
 * be called in any order.
 */
using RenmeRen.bean;
using RenmeRen.bean.request;
using Flurl;
using Flurl.Http;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenmeRen
{
    public static class UserApi
    {
        /// <param name="tel">手机号码</param>
        /// <param name="password">密码</param>
        public async static Task<ApiResponse<User>> LoginAsync(string tel, string password)
        {
            string url = PelvodorIotHttpURL.LOGIN;
            ApiResponse<User> rep = null;
            try
            {
                // The credentials go through the UserLogin request type instead of a dictionary,
                // so that type decides the JSON shape sent to the server.
                rep = await url.PostJsonAsync(new UserLogin(tel, password)).ReceiveJson<ApiResponse<User>>();
            }
            catch (Exception e)
            {
                // Building a new response keeps the return non-null when the request throws, and
                // message then holds the exception text for display.
                rep = new ApiResponse<User>();
                rep.message = e.Message;
                rep.e = e;
                rep.result = -1;
            }
            return rep;
        }


        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="tel">手机号码</param>
        public async static Task<ApiResponse<object>> GetSmsCode(string tel)
        {
            string url = PelvodorIotHttpURL.SMS_CODE;
            Dictionary<string, object> dicobj = new Dictionary<string, object>();
            // Here the phone number is sent under the key mobile, while sign-up and reset send it
            // as tel. Dictionary keys become the JSON property names exactly as written.
            dicobj["mobile"] = tel;
            ApiResponse<object> rep = null;
            try
            {
                rep = await url.PostJsonAsync(dicobj).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                rep = new ApiResponse<object>();
                rep.message = e.Message;
                rep.e = e;
                rep.result = -1;
            }
            return rep;
        }

        /// <summary>
        /// 注册
        /// </summary>
        public async static Task<ApiResponse<object>> SignUp(string tel, string password, string smsCode, string name)
        {
            string url = PelvodorIotHttpURL.SIGN_UP;
            Dictionary<string, object> dicobj = new Dictionary<string, object>();
            // The keys are sent in this exact casing, so renaming one changes the request the
            // server receives.
            dicobj["tel"] = tel;
            dicobj["password"] = password;
            dicobj["smsCode"] = smsCode;
            dicobj["name"] = name;
            ApiResponse<object> rep = null;
            try
            {
                rep = await url.PostJsonAsync(dicobj).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                rep = new ApiResponse<object>();
                rep.message = e.Message;
                rep.e = e;
                rep.result = -1;
            }
            return rep;
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="tel">手机号码</param>
        /// <param name="password">新密码</param>
        /// <param name="smsCode">短信验证码</param>
        public async static Task<ApiResponse<object>> ResetPassword(string tel, string password, string smsCode)
        {
            string url = PelvodorIotHttpURL.RESET_PASSWORD;
            Dictionary<string, object> dicobj = new Dictionary<string, object>();
            // Same keys as sign-up except name; the password sent here is the new one.
            dicobj["tel"] = tel;
            dicobj["password"] = password;
            dicobj["smsCode"] = smsCode;
            ApiResponse<object> rep = null;
            try
            {
                rep = await url.PostJsonAsync(dicobj).ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                rep = new ApiResponse<object>();
                rep.message = e.Message;
                rep.e = e;
                rep.result = -1;
            }
            return rep;
        }
    }
}
