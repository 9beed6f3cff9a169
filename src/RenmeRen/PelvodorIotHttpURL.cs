/*
 * Builds every server endpoint address once, when the class is first used, by adding fixed paths
 * to a base address read from the environment. The API classes read these fields and post JSON to
 * them; nothing here sends requests. The values are static readonly, so changing the environment
 * variables after first access has no effect until the process restarts. Two fields break the
 * pattern: data history uses a /history prefix instead of /api, and the token field at the end has
 * its own base taken from EZVIZ_BASE_URL.
 */
namespace RenmeRen
{
    public class PelvodorIotHttpURL
    {
        /// <summary>
        /// IOT_BASE_URL overrides the default host, and it should have no trailing slash because
        /// every path below starts with one. Static field initializers run in declaration order, so
        /// this field must stay first. A field placed above it would see null and end up holding
        /// only its relative path.
        /// </summary>
        public static readonly string BASE_URL = System.Environment.GetEnvironmentVariable("IOT_BASE_URL") ?? "https://api.iotcloud.example";

        /// <summary>
        /// Example: with IOT_BASE_URL set to X, LOGIN becomes X/api/v1/sign_in, and every other
        /// field is built the same way.
        /// </summary>
        public static readonly string LOGIN = BASE_URL + "/api/v1/sign_in";
        public static readonly string SIGN_UP = BASE_URL + "/api/v1/sign_up";
        public static readonly string USER_NAME_CHECK = BASE_URL + "/api/v1/check_user_name";
        public static readonly string CHANGE_PASSWORD = BASE_URL + "/api/v1/change_password";
        public static readonly string RESET_PASSWORD = BASE_URL + "/api/v1/reset_password";

        public static readonly string ADD_DEVICE = BASE_URL + "/api/v1/add_device";
        public static readonly string UPDATE_DEVICE = BASE_URL + "/api/v1/update_device";
        public static readonly string GET_DEVICE = BASE_URL + "/api/v1/get_device";
        public static readonly string DELETE_DEVICE = BASE_URL + "/api/v1/delete_device";

        public static readonly string ADD_GROUP = BASE_URL + "/api/v1/add_group";
        public static readonly string UPDATE_GROUP = BASE_URL + "/api/v1/update_group";
        public static readonly string GET_GROUP = BASE_URL + "/api/v1/get_group";
        public static readonly string DELETE_GROUP = BASE_URL + "/api/v1/delete_group";

        public static readonly string ADD_GROUP_AUTH = BASE_URL + "/api/v1/group_auth_add";
        public static readonly string DELETE_GROUP_AUTH = BASE_URL + "/api/v1/group_auth_delete";
        public static readonly string CHANGE_GROUP_OWNER = BASE_URL + "/api/v1/group_change_owner";
        public static readonly string LIST_GROUP_MEMBERS = BASE_URL + "/api/v1/group_user_list";

        public static readonly string ADD_HARDWARE = BASE_URL + "/api/v1/add_hardware";
        public static readonly string UPDATE_HARDWARE = BASE_URL + "/api/v1/update_hardware";
        public static readonly string DELETE_HARDWARE = BASE_URL + "/api/v1/delete_hardware";
        public static readonly string GET_HARDWARE = BASE_URL + "/api/v1/get_hardware";
        public static readonly string SORT_HARDWARE = BASE_URL + "/api/v1/order_hardware";

        /// <summary>
        /// UserDataApi.LoadData posts here to fetch the group list it caches.
        /// </summary>
        public static readonly string LOAD_DATA = BASE_URL + "/api/v1/load";

        //发送命令
        public static readonly string SEND_COMMAND_V1 = BASE_URL + "/api/v1/send_cmd";
        /// <summary>
        /// Two command endpoints sit side by side: the field just above points at the v1 path and
        /// this one at the v2 path, so callers choose the version by field name.
        /// </summary>
        public static readonly string SEND_COMMAND = BASE_URL + "/api/v2/send_cmd";

        public static readonly string GET_UNIT_LIST = BASE_URL + "/api/v1/unit_list";
        /// <summary>
        /// 获取验证码
        /// </summary>
        public static readonly string SMS_CODE = BASE_URL + "/api/v1/get_sms_code";

        public static readonly string LIST_DEVICE_TRIGGERS = BASE_URL + "/api/v1/trigger/list_by_devids";
        public static readonly string LIST_TRIGGERS = BASE_URL + "/api/v1/trigger/list";
        public static readonly string ADD_TRIGGER = BASE_URL + "/api/v1/trigger/add";
        public static readonly string UPDATE_TRIGGER = BASE_URL + "/api/v1/trigger/update";
        public static readonly string DELETE_TRIGGER = BASE_URL + "/api/v1/trigger/delete";
        public static readonly string ACTION_ENABLE = BASE_URL + "/api/v1/trigger/action_enable";

        public static readonly string LIST_ACTIONS = BASE_URL + "/api/v1/trigger/action/get";
        public static readonly string ADD_ACTION = BASE_URL + "/api/v1/trigger/action/add";
        public static readonly string UPDATE_ACTION = BASE_URL + "/api/v1/trigger/action/update";
        public static readonly string DELETE_ACTION = BASE_URL + "/api/v1/trigger/action/delete";

        public static readonly string TRIGGER_HISTORY = BASE_URL + "/api/v1/trigger/history";

        public static readonly string ADD_TASK = BASE_URL + "/api/v1/task/add";
        public static readonly string UPDATE_TASK = BASE_URL + "/api/v1/task/update";
        public static readonly string DELETE_TASK = BASE_URL + "/api/v1/task/delete";
        public static readonly string LIST_TASK = BASE_URL + "/api/v1/task/list";

        public static readonly string GET_ADVERTISEMENT = BASE_URL + "/api/v1/ad";
        /// <summary>
        /// This token endpoint is on the IoT server, unlike GET_EZVIZTOKEN at the bottom, which
        /// uses the separate base from EZVIZ_BASE_URL.
        /// </summary>
        public static readonly string GET_EZVIZ_TOKEN = BASE_URL + "/api/v1/ezviz/get_access_token";
        /// <summary>
        /// AppManageApi.GetLatestVersion posts product and platform here.
        /// </summary>
        public static readonly string GET_LATEST_APP_VERSION = BASE_URL + "/api/v1/app_version";

        public static readonly string GET_EZVIZAPPCOUNT= BASE_URL + "/api/v1/camera/platform/list_account";
        public static readonly string ADD_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/add_account";
        public static readonly string DELETE_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/del_account";

        //获取历史数据
        public static readonly string DATA_HISTORY= BASE_URL + "/history/v1/get";

        /// <summary>
        /// 控制设置历史
        /// </summary>
        public static readonly string CONTROL_HISTORY = BASE_URL + "/api/v1/control/history";

        /// <summary>
        /// 透传
        /// </summary>
        public static readonly string SEND_RAW = BASE_URL + "/api/v1/send_raw";

        /// <summary>
        /// 萤石云获取Token
        /// </summary>
        public static readonly string GET_EZVIZTOKEN = (System.Environment.GetEnvironmentVariable("EZVIZ_BASE_URL") ?? "https://open.ys7.com") + "/api/lapp/token/get";
    }
}
