/*
 * Fetches a user's groups and keeps the last successful result in a static list that GroupList
 * exposes to the rest of the app. GroupList stays null until a LoadData call succeeds. A failed
 * call leaves the previous list in place.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenmeRen.Model;
using RenmeRen.bean;
using RenmeRen.bean.request;
using Flurl.Http;
using Flurl;

namespace RenmeRen
{
    public class UserDataApi
    {

        /// <summary>
        /// 分组列表
        /// </summary>
        private static List<Group> _groups;

        /// <summary>
        /// 分组列表
        /// </summary>
        public static List<Group> GroupList
        {
            get
            {
                return _groups;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public async static Task<ApiResponse<List<Group>>> LoadData(int uid)
        {

            String url = PelvodorIotHttpURL.LOAD_DATA;
            ApiResponse<List<Group>> rep = null;
            try
            {
                rep = await url.PostJsonAsync(new GroupLoadParam(uid)).ReceiveJson<ApiResponse<List<Group>>>();
            }
            catch (Exception e)
            {
                rep = new ApiResponse<List<Group>>();
                rep.message = e.Message;
                rep.e = e;
                rep.result = -1;
            }
            if (rep != null && rep.isSuccessful())
            {
                // Only a successful response replaces the cache, so a network error never clears
                // groups that were already loaded.
                UserDataApi._groups = rep.data;
            }
            return rep;
        }
    }
}
