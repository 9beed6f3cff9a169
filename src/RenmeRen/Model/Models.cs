/*
 * Data shapes for a program that manages groups, devices, hardware points, timed tasks and
 * triggers: request bodies, command parameters, response wrappers and entity models. SendCmdParams
 * and ControlParams are built from a Hardware or from ids and an action code. ApiResponse and
 * EzvizResponse wrap results and decide success from their status code. Several entity setters
 * store a number and also fill a matching label property, and PelvodorTime turns its cron string
 * into display text when it is assigned. Group builds its camera-only device list lazily from
 * deviceList.
 */
using System;
using System.Collections.Generic;

using RenmeRen.bean;
using RenmeRen.bean.request;

namespace RenmeRen.Model
{
    /// <summary>
    /// Body for creating a group: the owning user id and the new group's name.
    /// </summary>
    public class AddGroup
    {

        public int uid { get; set; }
        public string name { get; set; }
    }
    /// <summary>
    /// Body for renaming a group; gid picks the group and uid the acting user.
    /// </summary>
    public class UpdateGroup
    {
        public int uid { get; set; }
        public int gid { get; set; }
        public string name { get; set; }
    }
    /// <summary>
    /// Body for editing a device found by id; gid moves it between groups, and coordinates travel
    /// as strings, not numbers.
    /// </summary>
    public class UpdateDevice
    {
        public int gid { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
        public string name { get; set; }
        public string model { get; set; }
        public int id { get; set; }
    }


    /// <summary>
    /// Body for creating a hardware point under the device devId; type and subType are plain ints
    /// here, of the kind Hardware compares against the HardwareType constants.
    /// </summary>
    public class AddHardware
    {
        public int devId { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int subType { get; set; }
        public int actionDelay { get; set; }
        public string addr { get; set; }
        public string addr2 { get; set; }
        public string unit { get; set; }
        public string state0 { get; set; }
        public string state1 { get; set; }
        public string icon { get; set; }
    }


    /// <summary>
    /// Same fields as AddHardware, but keyed by the hardware's own id rather than devId, so the
    /// owning device can't be changed through this body.
    /// </summary>
    public class UpdateHardware
    {
        public int id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int subType { get; set; }

        public int actionDelay { get; set; }
        public string addr { get; set; }
        public string addr2 { get; set; }


        public string unit { get; set; }
        public string state0 { get; set; }
        public string state1 { get; set; }
        public string icon { get; set; }
    }

    /// <summary>
    /// Body for reordering hardware in group gid; the meaning is carried by the order of ids in
    /// orderList.
    /// </summary>
    public class HwSortModel
    {

        public int gid { get; set; }

		/// <summary>
		/// Ids in the sequence they should take; the list itself holds no explicit position
		/// numbers.
		/// </summary>
		public List<int> orderList { get; set; }
    }

    /// <summary>
    /// Body for creating a timed task in group gid; enabled is an int flag, and PelvodorTime, which
    /// reads the same kind of data, treats only 1 as enabled.
    /// </summary>
    public class AddTask
    {

        public int enabled { get; set; }
        public int gid { get; set; }
        public string title { get; set; }
        public string cron { get; set; }
    }

    /// <summary>
    /// Adds the task id to AddTask's fields so that one shape serves both create and update.
    /// </summary>
    public class UpdateTask : AddTask
    {
        public int id { get; set; }
    }

    /// <summary>
    /// Body for creating a trigger on hardware hwId; value is a float here, while Trigger.value
    /// holds the same setting as a string.
    /// </summary>
    public class AddTrigger
    {

        public int alertEnabled { get; set; }
        public int callEnabled { get; set; }
        public int hwId { get; set; }
        public string title { get; set; }
        public string alertPhone { get; set; }
        public string condition { get; set; }
        public string alert { get; set; }
        public float value { get; set; }
    }


    /// <summary>
    /// Adds the trigger id to AddTrigger's fields for updates.
    /// </summary>
    public class UpdateTrigger : AddTrigger
    {
        public int id { get; set; }
    }
}

namespace RenmeRen.bean.request
{
    /// <summary>
    /// Flattens one Hardware and the value or values to send into a single command payload; the
    /// nullable ints stay null unless a constructor sets them.
    /// </summary>
    public class SendCmdParams
    {
        public int id;
        public int hwId;
        public string addr;
        public string addr2;
        /// <summary>
        /// Copied as is from Hardware.subType, which starts at 0 there, so it is null only if the
        /// Hardware's value was set to null.
        /// </summary>
        public int? subType;
        public int? actionDelay;
        public int devId;
        public string mac;

        public int? value;
        /// <summary>
        /// Only the four-argument constructor sets this; the three-argument one leaves it null.
        /// </summary>
        public int? value2;
        public int uid;

        /// <summary>
        /// A null hardware throws NullReferenceException at the first read. hwId is copied from the
        /// id field after that field is filled, so both end up equal to hardware.id; moving that
        /// line earlier would leave hwId at 0.
        /// </summary>
        public SendCmdParams(int uid, Hardware hardware, int value)
        {
            this.uid = uid;
            this.id = hardware.id;
            this.hwId = id;
            this.addr = hardware.addr;
            this.addr2 = hardware.addr2;
            this.subType = hardware.subType;
            this.actionDelay = hardware.actionDelay;
            this.devId = hardware.devId;
            this.mac = hardware.mac;
            this.value = value;
        }

        /// <summary>
        /// Same copying as the three-argument constructor, plus a second value for commands that
        /// take two.
        /// </summary>
        public SendCmdParams(int uid, Hardware hardware, int value, int value2)
        {
            this.uid = uid;
            this.id = hardware.id;
            this.hwId = id;
            this.addr = hardware.addr;
            this.addr2 = hardware.addr2;
            this.subType = hardware.subType;
            this.actionDelay = hardware.actionDelay;
            this.devId = hardware.devId;
            this.mac = hardware.mac;
            this.value = value;
            this.value2 = value2;
        }
    }

    /// <summary>
    /// A control request for one hardware point: an action code, plus a data string used only by
    /// the forwarding constructor.
    /// </summary>
    public class ControlParams
    {
        public int uid;
        public int hwId;
        public int action;
        public string data;

        /// <summary>
        /// Action codes for ControlParams.action; Action.action also compares against OFF, ON and
        /// STOP to pick its label.
        /// </summary>
        public static class ActionType
        {
            public const int OFF = 0;
            public const int ON = 1;
            public const int STOP = 2;
            public const int FORWARD = 3;
        }

        /// <summary>
        /// Plain on/off/stop request; data stays null.
        /// </summary>
        public ControlParams(int uid, int hwId, int action)
        {
            this.uid = uid;
            this.hwId = hwId;
            this.action = action;
        }

        /// <summary>
        /// Taking a data string always sets action to FORWARD, whatever the caller intends.
        /// </summary>
        public ControlParams(int uid, int hwId, string data)
        {
            this.uid = uid;
            this.hwId = hwId;
            this.action = ActionType.FORWARD;
            this.data = data;
        }
    }

    /// <summary>
    /// Ids for loading a user's groups, or one group when gid is given.
    /// </summary>
    public class GroupLoadParam
    {
        public int uid;
        public int gid;
        /// <summary>
        /// gid stays at its default of 0 with this constructor.
        /// </summary>
        public GroupLoadParam(int uid)
        {
            this.uid = uid;
        }

        public GroupLoadParam(int uid, int gid)
        {
            this.uid = uid;
            this.gid = gid;
        }
    }
}

namespace RenmeRen.bean
{
    /// <summary>
    /// Generic API reply: result is the status code, data the payload, and e can carry an exception
    /// object.
    /// </summary>
    public class ApiResponse<T>
    {
        public int result;

        public string message;

        public T data;

        public Exception e;

        /// <summary>
        /// Both 0 and 1 count as success; any other code, for example -1 or 2, returns false,
        /// whatever data holds.
        /// </summary>
        public bool isSuccessful()
        {
            return result == 1 || result == 0;

        }
    }

    /// <summary>
    /// Same status handling as ApiResponse&lt;T&gt;, for replies that carry no payload.
    /// </summary>
    public class ApiResponse
    {
        public int result;

        public string message;

        public Exception e;

        public bool isSuccessful()
        {
            return result == 1 || result == 0;

        }
    }

    /// <summary>
    /// Reply shape with a numeric code and msg, used for the camera platform (the type ids and
    /// account classes carry the Ezviz name).
    /// </summary>
    public class EzvizResponse<T>
    {
        public int code;

        public string msg;

        public T data;

        public Exception e;

        /// <summary>
        /// Only code 200 counts as success, unlike ApiResponse, which accepts 0 and 1.
        /// </summary>
        public bool isSuccessful()
        {
            return code == 200;
        }
    }

    public class EzvizResponse
    {
        public int code;

        public string msg;

        public Exception e;

        public bool isSuccessful()
        {
            return code == 200;
        }
    }

    /// <summary>
    /// One row of control history. Times and the raw command and response are kept as strings
    /// exactly as received.
    /// </summary>
    public class ControlHistory
    {
        public int index { get; set; }
        public string userName { get; set; }
        public string tel { get; set; }
        public string devName { get; set; }
        public string mac { get; set; }
        public int hwId { get; set; }
        public string hwName { get; set; }
        public string ctime { get; set; }
        public string rtime { get; set; }
        public string cmd { get; set; }
        public string response { get; set; }
        public int action { get; set; }
        public string description { get; set; }
    }

    /// <summary>
    /// One row of recorded hardware values; time and value are strings, not parsed types.
    /// </summary>
    public class DataHistory
    {
        public string devname { get; set; }
        public string name { get; set; }
        public string time { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// Login body built from a phone number and password; the phone goes into the inherited tel
    /// field.
    /// </summary>
    public class UserLogin : User
    {

        public string password;
        public UserLogin(string phone, string password)
        {
            tel = phone;
            this.password = password;
        }
    }

    /// <summary>
    /// Sign-up body: the login fields plus the SMS code, passed through UserLogin's constructor.
    /// </summary>
    public class UserSignUp : UserLogin
    {
        public string smsCode;
        public UserSignUp(string phone, string password, string smsCode) : base(phone, password)
        {
            this.smsCode = smsCode;
        }
    }

    /// <summary>
    /// Account data; token holds the session token returned after login.
    /// </summary>
    public class User
    {
        public int uid;
        public string tel;
        public string name;
        public string token;
        public string password;
    }

    /// <summary>
    /// One step run by a trigger or task: which hardware to drive and with what action, plus label
    /// properties that setters fill in.
    /// </summary>
    public class Action
    {

        public int id { get; set; }


        public string triggerId { get; set; }


        public string taskId { get; set; }

        public string order { get; set; }

        public int hwId { get; set; }

        int _action;
        public int action
        {
            get { return _action;}
            // OFF, ON and STOP each set a fixed label. Any other code, such as FORWARD (3), leaves
            // TextAction as it was, so setting 1 and then 3 keeps the ON label.
            set { _action = value; if (value == ControlParams.ActionType.OFF) TextAction = "关闭"; else if (value == ControlParams.ActionType.ON) TextAction = "打开"; else if (value == ControlParams.ActionType.STOP) TextAction = "停止"; }
        }

        public string TextAction { get; set; }

        public string hwName { get; set; }

        public string addr { get; set; }


        public string addr2 { get; set; }


        public int subType { get; set; }


        public int actionDelay { get; set; }


        public int devId { get; set; }

        public string mac { get; set; }

        public string devName { get; set; }

        int _enabled;
        public int enabled
        {
            get { return _enabled; }
            // 0 gives the not-enabled label and any other value the enabled one;
            // Trigger.alertEnabled tests the other way round, so 2 reads as enabled here but not
            // there.
            set { _enabled = value; if (value == 0) TextEnable = "未启用"; else TextEnable = "已启用"; }
        }

        public string TextEnable { get; set; }

        int _mode;
        public int mode
        {
            get { return _mode; }
            // 0 selects the run-whenever-the-condition-holds label; every other value selects the
            // run-only-when-it-becomes-true label.
            set { _mode = value; if (value == 0) TextMode = "满足条件即执行"; else TextMode = "仅条件变为满足时执行"; }
        }

        public string TextMode { get; set; }
    }


    /// <summary>
    /// Release info: a numeric version code, a display name, the change log and where to fetch the
    /// release.
    /// </summary>
    public class AppInfo
    {

        public int VersionCode;


        public string VersionName;

        public string VersionLog;
        public string DownloadURL;
        public string WebPage;
    }


    /// <summary>
    /// Camera platform access token with its expiry as a long.
    /// </summary>
    public class EzvizToken
    {
        public string accessToken;

        public long expireTime;
    }

    /// <summary>
    /// Device record; most properties wrap private fields with plain get and set.
    /// </summary>
    public class Device
    {


        int _uid;


        int _devid;


        string _mac;


        string _name;


        int _type;


        int _appAccount;


        /// <summary>
        /// Starts at 0 rather than null.
        /// </summary>
        int? _auth = 0;


        int? _flag;


        string _model;

        public string tag;

        public int version;

        public string longitude { get; set; }

        public string latitude { get; set; }

        public string accessToken { get; set; }

        public int appAccount
        {
            get { return _appAccount; }
            set { _appAccount = value; }
        }

        public int devId
        {
            get { return _devid; }
            set { _devid = value; }
        }

        public int? auth
        {
            get { return _auth; }
            set { _auth = value; }
        }

        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int? flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        public string model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// id and devId share the _devid field, so assigning either changes both.
        /// </summary>
        public int id
        {
            get { return _devid; }
            set { _devid = value; }
        }

        /// <summary>
        /// The backing field is public, so it can be written directly or through iccid.
        /// </summary>
        public string _iccid;


        public string iccid
        {
            get { return _iccid; }
            set { _iccid = value; }
        }

        public string firmware;

        /// <summary>
        /// hls, hlsHd, rtmp and rtmpHd hold stream addresses as strings.
        /// </summary>
        public string hls;

        public string hlsHd;

        public string rtmp;
        public string rtmpHd;
    }

    /// <summary>
    /// Hardware point on a device. The type and subType setters also fill the label properties
    /// type1 and subType1.
    /// </summary>
    public class Hardware
    {
        int? _gid;
        int _id;
        int _type;
        int _devid;
        string _mac;
        string _name;
        string _addr;
        string _unit;
        string _extend;
        string _state0;
        string _state1;
        string _icon;

        string _type1;

        string _subtype1;

        int _index;

        string _icons;

        public string icons
        {
            get { return _icons; }
            set { _icons = value; }
        }

        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        public string subType1
        {
            get { return _subtype1; }
            set { _subtype1 = value; }
        }

        public string type1
        {
            get { return _type1; }
            set { _type1 = value; }
        }

        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }


        public int? gid
        {
            get { return _gid; }
            set { _gid = value; }
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int type
        {
            get { return _type; }
            // RELAY, RELAY_STATE and DIGITAL_VALUE each set a label in type1; any other code
            // leaves type1 unchanged, and null if it was never set.
            set { _type = value;if (value == HardwareType.RELAY)_type1 = "继电器"; else if (value == HardwareType.RELAY_STATE) _type1 = "开关量"; else if (value == HardwareType.DIGITAL_VALUE) _type1 = "模拟量";  }
        }

        public int devId
        {
            get { return _devid; }
            set { _devid = value; }
        }

        public string mac { get; set; }
        public string devname { get; set; }
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string addr
        {
            get { return _addr; }
            set { _addr = value; }
        }

        public string addr2 { get; set; }

        public string unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Defaults to 0, which matches no SUB_TYPE constant, so subType1 stays null until a known
        /// subtype is assigned.
        /// </summary>
        int? _subtype = 0;

        public int? subType
        {
            get { return _subtype; }
            // Only codes 1 to 4 set a label. Null or other values keep the previous subType1, so
            // setting 3 and then 9 still shows the delay-relay label.
            set { _subtype = value;if (value == HardwareType.SUB_TYPE_RELAY_COMMON) _subtype1 = "普通继电器";  else if (value == HardwareType.SUB_TYPE_RELAY_TRIGGER) _subtype1 = "点动继电器";else if (value == HardwareType.SUB_TYPE_RELAY_DELAY) _subtype1 = "延时继电器"; else if (value == HardwareType.SUB_TYPE_RELAY_COMBINED) _subtype1 = "互锁继电器"; }
        }

        int? _actiondelay = 0;

        public int? actionDelay
        {
            get { return _actiondelay; }
            set { _actiondelay = value; }
        }

        /// <summary>
        /// Defaults to 0, like subType and actionDelay, so these read as 0 rather than null when a
        /// source leaves them out.
        /// </summary>
        int? _order = 0;

        public int? order
        {
            get { return _order; }
            set { _order = value; }
        }

        public string extend
        {
            get { return _extend; }
            set { _extend = value; }
        }

        public string state0
        {
            get { return _state0; }
            set { _state0 = value; }
        }

        public string state1
        {
            get { return _state1; }
            set { _state1 = value; }
        }
    }

    /// <summary>
    /// Device type ids. These are static readonly rather than const, so they cannot be used as
    /// switch case labels.
    /// </summary>
    public class DeviceType
    {

        public static readonly int TYPE_LAN = 1;
        public static readonly int TYPE_GPRS = 2;
        public static readonly int TYPE_WIFI = 3;
        /// <summary>
        /// Group.EzvizDeviceList keeps only devices with this type.
        /// </summary>
        public static readonly int TYPE_EZVIZ_IPC = 100;
    }

    /// <summary>
    /// Hardware type and subtype codes. The two ranges overlap (1 to 3 and 1 to 4), so a number
    /// means different things depending on which property holds it.
    /// </summary>
    public class HardwareType
    {
        public const int RELAY = 1;

        public const int RELAY_STATE = 2;

        public const int DIGITAL_VALUE = 3;

        public const int SUB_TYPE_RELAY_COMMON = 1;

        public const int SUB_TYPE_RELAY_TRIGGER = 2;

        public const int SUB_TYPE_RELAY_DELAY = 3;

        public const int SUB_TYPE_RELAY_COMBINED = 4;
    }


    /// <summary>
    /// Body carrying only a group id.
    /// </summary>
    public class GidGet
    {
        public int gid { get; set; }
    }

    /// <summary>
    /// One record of a trigger firing: the hardware value seen, the trigger's threshold, and the
    /// alert settings in force.
    /// </summary>
    public class TriggerHistory
    {
        public string title { get; set; }

        public int index { get; set; }


        public int id { get; set; }

        public string ts { get; set; }


        public int triggerId { get; set; }


        public int devId { get; set; }


        public int hwId { get; set; }


        public string mac { get; set; }


        public string addr { get; set; }


        public double hwValue { get; set; }


        public double triggerValue { get; set; }


        public string alert { get; set; }


        public int alertEnabled { get; set; }


        public int actionEnabled { get; set; }


        public int smsEnabled { get; set; }


        public int callEnabled { get; set; }


        public string alertPhone { get; set; }


        public string hwName { get; set; }


        public int uid { get; set; }
    }

    /// <summary>
    /// Scheduled task whose cron text is turned into a readable schedule as soon as it is assigned.
    /// </summary>
    public class PelvodorTime
    {
        public int id { get; set; }

        public int gid { get; set; }

        public string title { get; set; }

         string _cron;


        public string cron
        {
            get { return _cron; }
            // TimeValue is computed before the cron string is stored. GetTime catches its own
            // errors, so a bad cron leaves TimeValue empty and this setter does not throw.
            set { TimeValue = GetTime(value); _cron = value; }
        }

        string _TimeValue;

        public string TimeValue
        {
            get { return _TimeValue; }
            set { _TimeValue = value; }
        }

        int _enable;

        public int enabled
        {
            get { return _enable; }
            // Only 1 gives the enabled label; 0, 2 or any other value gives the not-enabled one.
            set { _enable = value; if (value == 1) TextEnabled = "已启用"; else TextEnabled = "未启用"; }
        }

        public string description { get; set; }


        public int syncStatus { get; set; }


        public int syncIndex { get; set; }


        public string syncTime { get; set; }

        public string updateTime { get; set; }

        public string TextEnabled { get; set; }

        /// <summary>
        /// Splits on single spaces and reads six fields: 0 seconds, 1 minutes, 2 hours, 3 day of
        /// month, 4 month, 5 weekday. It writes month, day, hour, minute and second in that order,
        /// each followed by a space. For "0 30 8 ? * 2,4": * gives the every-month label, then ?
        /// sends weekdays 2 and 4 to 周1 and 周3, then 8时, 30分 and 0秒. The result is "每月 周1周3 8时 30分
        /// 0秒 ", with a trailing space.
        /// </summary>
        private string GetTime(string cronExpression)
        {
            try
            {
                string result = "";
                string[] cron = cronExpression.Split(' ');
                // Fewer than five fields makes this index throw, and the catch returns "".
                if (cron[4] == "*")
                {
                    result += "每月 ";
                }
                else
                {
                    result += cron[4] + "月 ";
                }

                if (cron[3] == "*")
                {
                    result += "每日 ";
                }
                else if (cron[3] == "?")
                {
                    // cron[5] is read only when day of month is "?", so a five-field string works
                    // unless that field is "?", in which case the missing index is caught.
                    if (cron[5] == "*")
                        result += "每日 ";
                    else
                    {

                        // Each comma-separated weekday is parsed on its own. Names such as MON or
                        // ranges such as 2-6 make int.Parse throw, and the whole result becomes
                        // "".
                        string[] w = cron[5].Split(',');
                        foreach (var i in w)
                        {
                            if (i == "1")
                            {
                                result += "周日";
                            }
                            else
                            {
                                // Weekday 1 maps to Sunday and n to "周" followed by n-1, so 2
                                // gives 周1 and 7 gives 周6.
                                result += "周" + (int.Parse(i) - 1);
                            }
                        }
                        result += " ";
                    }
                        
                }
                else
                {
                    result += cron[3] + "日 ";
                }

                if (cron[2] == "*")
                {
                    result += "每时 ";
                }
                else
                {
                    result += cron[2] + "时 ";
                }
                if (cron[1] == "*")
                {
                    result += "每分 ";
                }
                else
                {
                    result += cron[1] + "分 ";
                }

                if (cron[0] == "*")
                {
                    result += "每秒 ";
                }
                else
                {
                    result += cron[0] + "秒 ";
                }

                return result;
            }
            catch (Exception)
            {

                // Any failure, including a null input, discards the partly built text and returns
                // an empty string.
                return "";
            }
        }
    }



    /// <summary>
    /// Trigger as loaded: the condition and threshold on hardware hwId, alert and call settings,
    /// and sync bookkeeping.
    /// </summary>
    public class Trigger
    {
        public int id { get; set; }

        public string title { get; set; }


        public int hwId { get; set; }


        public string condition { get; set; }


        /// <summary>
        /// Held as a string here, while AddTrigger sends the same setting as a float.
        /// </summary>
        public string value { get; set; }


        public string alert { get; set; }

        int _alertEnabled;


        public int alertEnabled
        {
            get { return _alertEnabled; }
            // Only 1 gives the enabled label. The label follows alertEnabled alone, not
            // actionEnabled.
            set { _alertEnabled = value;if (value == 1) TextEnabled = "已启用"; else TextEnabled = "未启用"; }
        }

        public int actionEnabled { get; set; }


        public int smsEnabled { get; set; }


        public int callEnabled { get; set; }


        public string alertPhone { get; set; }


        public string hwName { get; set; }


        public string hwAddr { get; set; }


        public string mac { get; set; }


        public int devId { get; set; }


        public string devName { get; set; }


        public int syncStatus { get; set; }


        public string syncTime { get; set; }


        public int syncIndex { get; set; }


        public string updateTime { get; set; }


        public string limitTime { get; set; }

        public string TextEnabled { get; set; }
    }

    /// <summary>
    /// One user's permission in a group; gid is a long here, as in Group.
    /// </summary>
    public class GroupAuth
    {
        public long gid { get; set; }
        public string name { get; set; }
        public int uid { get; set; }
        public int auth { get; set; }
        public string phone { get; set; }
    }


    /// <summary>
    /// A group with its devices, hardware, permissions, triggers and timed tasks, plus view state
    /// such as the selected index and an image path.
    /// </summary>
    public class Group
    {
        long _gid;

        string _name;


        int _uid;


        string _ImgPath;

        public List<Device> deviceList;

        public List<Hardware> hwList;


        private int selectedIndex = 0;


        /// <summary>
        /// Defaults to 0xFFFF rather than null, unlike Device.auth, which starts at 0.
        /// </summary>
        int? _auth = 0xFFFF;


        List<EzvizAccount> _ezvizAccountList;

        List<Device> ezvizDeviceList;

        public List<GroupAuth> AuthList;

        public List<Trigger> TriggerList;

        public List<PelvodorTime> TimeList;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        public string ImgPath
        {
            get { return _ImgPath; }
            set { _ImgPath = value; }
        }

        public long gid
        {
            get { return _gid; }
            set { _gid = value; }
        }

        public string name
        {
            get {return _name; }

            set {_name = value; }
        }

        public int uid
        {
            get { return _uid; }

            set { _uid = value; }
        }

        public int? auth
        {
            get { return _auth; }
            set { _auth = value; }
        }

        public List<EzvizAccount> EzvizAccountList
        {
            get
            { return _ezvizAccountList; }

            set
            { _ezvizAccountList = value; }
        }


        /// <summary>
        /// Built once on first read from deviceList, keeping only type TYPE_EZVIZ_IPC, and then
        /// cached. If deviceList is null at that moment, an empty list is kept, and later changes
        /// to deviceList are not reflected.
        /// </summary>
        public List<Device> EzvizDeviceList
        {
            get
            {
                if (ezvizDeviceList == null)
                {
                    ezvizDeviceList = new List<Device>();
                    if (deviceList != null)
                    {
                        foreach (Device d in deviceList)
                        {
                            if (d.type == DeviceType.TYPE_EZVIZ_IPC)
                            {
                                ezvizDeviceList.Add(d);
                            }
                        }
                    }
                }
                return ezvizDeviceList;
            }
        }
    }


    /// <summary>
    /// Camera platform account bound to group gid, holding its app credentials, token and expiry in
    /// both text and numeric form.
    /// </summary>
    public class EzvizAccount
    {
        public string secret { get; set; }


        public string accessToken { get; set; }


        public long id { get; set; }


        public long gid { get; set; }


        public string platform { get; set; }


        public string appid { get; set; }


        public string openid { get; set; }


        public string token { get; set; }


        public string expireDateTime { get; set; }


        public long expire { get; set; }


        public string alias { get; set; }
    }

}
