// stubs/IotCloud: a plain stand-in of the IoT cloud (and of the Ezviz open platform) that the
// library's API classes post to, for the tests and the example only. It keeps everything in
// memory, sends no SMS and commands no real device. Start it with
//   dotnet run --project stubs/IotCloud -- --urls http://127.0.0.1:5080
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var tables = new Dictionary<string, List<JsonObject>>();
var lastIds = new Dictionary<string, int>();
var smsCodes = new Dictionary<string, string>();

string S(JsonNode n) => n?.ToString() ?? "";
int I(JsonNode n) => int.TryParse(S(n), out var i) ? i : 0;
object Ok(object data) => new { result = 1, message = "ok", data };
object Fail(string why) => new { result = -1, message = why };
object NoSuch() => Fail("没有这条记录");

List<JsonObject> T(string name) => tables.TryGetValue(name, out var rows) ? rows : tables[name] = new List<JsonObject>();
JsonObject Find(string table, JsonNode id, string key = "id") => T(table).FirstOrDefault(r => S(r[key]) == S(id));
JsonObject Add(string table, JsonObject row, string key = "id")
{
    lastIds[table] = lastIds.GetValueOrDefault(table) + 1;
    row[key] = lastIds[table];
    T(table).Add(row);
    return row;
}
object Update(string table, JsonNode body)
{
    var row = Find(table, body["id"]);
    if (row == null) return NoSuch();
    foreach (var (key, value) in body.AsObject()) row[key] = value?.DeepClone();
    return Ok(row);
}
object Delete(string table, JsonNode id, string key = "id") =>
    T(table).RemoveAll(r => S(r[key]) == S(id)) > 0 ? Ok(null) : NoSuch();

// A form body (the Ezviz token call) is read as a form, any other as JSON; the store is used by
// one call at a time.
void Post(string path, Func<JsonNode, object> handle) => app.MapPost(path, async (HttpRequest request) =>
{
    JsonNode body = new JsonObject();
    if (request.HasFormContentType)
        foreach (var (key, value) in await request.ReadFormAsync()) body[key] = value.ToString();
    else
    {
        var text = await new StreamReader(request.Body).ReadToEndAsync();
        if (!string.IsNullOrWhiteSpace(text)) body = JsonNode.Parse(text);
    }
    lock (tables) return Results.Text(JsonSerializer.Serialize(handle(body)), "application/json");
});
void Api(string name, Func<JsonNode, object> handle) => Post("/api/v1/" + name, handle);

// Accounts. Having no SMS gateway, get_sms_code answers the code it made.
Api("get_sms_code", b => Ok(smsCodes[S(b["mobile"])] = Random.Shared.Next(100000, 1000000).ToString()));
bool CodeSent(JsonNode b) => smsCodes.TryGetValue(S(b["tel"]), out var code) && code == S(b["smsCode"]);
JsonObject Public(JsonObject user) => new() { ["uid"] = I(user["uid"]), ["tel"] = S(user["tel"]), ["name"] = S(user["name"]) };
Api("sign_up", b =>
{
    if (!CodeSent(b)) return Fail("验证码错误");
    if (Find("users", b["tel"], "tel") != null) return Fail("手机号已注册");
    return Ok(Public(Add("users", new JsonObject { ["tel"] = S(b["tel"]), ["password"] = S(b["password"]), ["name"] = S(b["name"]) }, "uid")));
});
Api("sign_in", b =>
{
    var user = Find("users", b["tel"], "tel");
    if (user == null) return Fail("用户不存在");
    if (S(user["password"]) != S(b["password"])) return Fail("密码错误");
    var answer = Public(user);
    answer["token"] = Guid.NewGuid().ToString("N");
    return Ok(answer);
});
Api("reset_password", b =>
{
    var user = Find("users", b["tel"], "tel");
    if (user == null) return Fail("用户不存在");
    if (!CodeSent(b)) return Fail("验证码错误");
    user["password"] = S(b["password"]);
    return Ok(null);
});

// Groups and their members; the owner has auth 0xFFFF.
Api("add_group", b => Ok(Add("groups", new JsonObject { ["uid"] = I(b["uid"]), ["name"] = S(b["name"]) }, "gid")));
Api("update_group", b =>
{
    var group = Find("groups", b["gid"], "gid");
    if (group == null) return NoSuch();
    group["name"] = S(b["name"]);
    return Ok(group);
});
Api("delete_group", b => Delete("groups", b["gid"], "gid"));
bool MemberOf(JsonObject m, JsonNode gid, JsonNode uid) => S(m["gid"]) == S(gid) && S(m["uid"]) == S(uid);
JsonObject AuthRow(JsonObject group, JsonNode uid, int auth)
{
    var user = Find("users", uid, "uid");
    return new() { ["gid"] = I(group["gid"]), ["name"] = S(user?["name"]), ["uid"] = I(uid), ["auth"] = auth, ["phone"] = S(user?["tel"]) };
}
Api("group_user_list", b =>
{
    var group = Find("groups", b["gid"], "gid");
    if (group == null) return NoSuch();
    var rows = new List<JsonObject> { AuthRow(group, group["uid"], 0xFFFF) };
    rows.AddRange(T("members").Where(m => S(m["gid"]) == S(group["gid"])).Select(m => AuthRow(group, m["uid"], I(m["auth"]))));
    return Ok(rows);
});
Api("group_auth_add", b =>
{
    var user = Find("users", b["phone"], "tel");
    if (user == null) return Fail("该手机号未注册");
    if (Find("groups", b["gid"], "gid") == null) return NoSuch();
    T("members").Add(new JsonObject { ["gid"] = I(b["gid"]), ["uid"] = I(user["uid"]), ["auth"] = I(b["auth"]) });
    return Ok(null);
});
Api("group_auth_delete", b => T("members").RemoveAll(m => MemberOf(m, b["gid"], b["uid"])) > 0 ? Ok(null) : NoSuch());
Api("group_change_owner", b =>
{
    var group = Find("groups", b["gid"], "gid");
    if (group == null || Find("users", b["uid"], "uid") == null) return NoSuch();
    T("members").RemoveAll(m => MemberOf(m, b["gid"], b["uid"]));
    group["uid"] = I(b["uid"]);
    return Ok(group);
});

// Devices and their hardware; load gives the groups of a user with both.
Api("add_device", b =>
{
    if (Find("groups", b["gid"], "gid") == null) return Fail("分组不存在");
    if (Find("devices", b["mac"], "mac") != null) return Fail("设备已添加");
    return Ok(Add("devices", b.AsObject()));
});
Api("update_device", b => Update("devices", b));
Api("delete_device", b =>
{
    T("hardware").RemoveAll(h => S(h["devId"]) == S(b["id"]));
    return Delete("devices", b["id"]);
});
Api("add_hardware", b => Find("devices", b["devId"]) == null ? Fail("设备不存在") : Ok(Add("hardware", b.AsObject())));
Api("update_hardware", b => Update("hardware", b));
Api("delete_hardware", b => Delete("hardware", b["id"]));
Api("order_hardware", b =>
{
    var order = b["orderList"].AsArray();
    for (var i = 0; i < order.Count; i++)
    {
        var hardware = Find("hardware", order[i]);
        if (hardware != null) hardware["order"] = i;
    }
    return Ok(null);
});
Api("load", b => Ok(T("groups").Select(group =>
{
    var member = T("members").FirstOrDefault(m => MemberOf(m, group["gid"], b["uid"]));
    var owner = S(group["uid"]) == S(b["uid"]);
    if (!owner && member == null || I(b["gid"]) != 0 && S(b["gid"]) != S(group["gid"])) return null;
    var devices = T("devices").Where(d => S(d["gid"]) == S(group["gid"])).ToList();
    var hardware = T("hardware").Where(h => devices.Any(d => S(d["id"]) == S(h["devId"]))).OrderBy(h => I(h["order"])).ToList();
    foreach (var h in hardware)
    {
        var device = Find("devices", h["devId"]);
        h["mac"] = S(device["mac"]);
        h["devname"] = S(device["name"]);
    }
    return new { gid = I(group["gid"]), uid = I(group["uid"]), name = S(group["name"]), auth = owner ? 0xFFFF : I(member["auth"]), deviceList = devices, hwList = hardware };
}).Where(group => group != null).ToList()));

// Standing in for the device, a command's value (v2: value, else action) is taken as reported.
static bool Holds(double value, string condition, double limit) => condition switch
{
    ">" => value > limit, "<" => value < limit, "=" => value == limit,
    ">=" => value >= limit, "<=" => value <= limit, "!=" => value != limit, _ => false,
};
double D(JsonNode n) => double.TryParse(S(n), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;
string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
void ControlRow(JsonNode uid, JsonObject device, JsonObject hardware, int action, string cmd)
{
    var user = Find("users", uid, "uid");
    T("controls").Add(new JsonObject
    {
        ["userName"] = S(user?["name"]), ["tel"] = S(user?["tel"]), ["devName"] = S(device?["name"]), ["mac"] = S(device?["mac"]),
        ["hwId"] = hardware == null ? null : I(hardware["id"]), ["hwName"] = S(hardware?["name"]), ["action"] = action, ["cmd"] = cmd,
        ["ctime"] = Now(), ["rtime"] = Now(),
    });
}
object Command(JsonNode b, JsonNode value)
{
    var hardware = Find("hardware", b["hwId"]);
    if (hardware == null) return Fail("硬件不存在");
    var device = Find("devices", hardware["devId"]);
    ControlRow(b["uid"], device, hardware, I(value), b.ToJsonString());
    T("data").Add(new JsonObject { ["hwId"] = I(hardware["id"]), ["devname"] = S(device?["name"]), ["name"] = S(hardware["name"]), ["time"] = Now(), ["value"] = S(value) });
    foreach (var trigger in T("triggers").Where(t => S(t["hwId"]) == S(hardware["id"]) && Holds(D(value), S(t["condition"]), D(t["value"]))))
        T("fired").Add(new JsonObject
        {
            ["title"] = S(trigger["title"]), ["ts"] = Now(), ["triggerId"] = I(trigger["id"]), ["devId"] = I(device?["id"]), ["hwId"] = I(hardware["id"]),
            ["mac"] = S(device?["mac"]), ["addr"] = S(hardware["addr"]), ["hwValue"] = D(value), ["triggerValue"] = D(trigger["value"]),
            ["alert"] = S(trigger["alert"]), ["alertEnabled"] = I(trigger["alertEnabled"]), ["actionEnabled"] = I(trigger["actionEnabled"]),
            ["smsEnabled"] = I(trigger["smsEnabled"]), ["callEnabled"] = I(trigger["callEnabled"]), ["alertPhone"] = S(trigger["alertPhone"]),
            ["hwName"] = S(hardware["name"]), ["uid"] = I(b["uid"]),
        });
    return Ok(value?.DeepClone());
}
Api("send_cmd", b => Command(b, b["value"]));
Post("/api/v2/send_cmd", b => Command(b, b["value"] ?? b["action"]));
Api("send_raw", b =>
{
    var device = Find("devices", b["devId"]);
    if (device == null) return Fail("设备不存在");
    ControlRow(b["uid"], device, null, 3, S(b["data"]));
    return Ok(S(b["data"]));
});

// Timed tasks of a group.
object BadCron(JsonNode b) => S(b["cron"]).Split(' ', StringSplitOptions.RemoveEmptyEntries).Length == 6 ? null : Fail("cron 应有六段");
Api("task/list", b => Ok(T("tasks").Where(t => S(t["gid"]) == S(b["gid"])).ToList()));
Api("task/add", b => BadCron(b) ?? Ok(Add("tasks", b.AsObject())));
Api("task/update", b => BadCron(b) ?? Update("tasks", b));
Api("task/delete", b => Delete("tasks", b["id"]));

// Triggers and actions carry the fields of their hardware and its device.
JsonObject Joined(JsonObject row)
{
    var hardware = Find("hardware", row["hwId"]);
    var device = Find("devices", hardware?["devId"]);
    row["hwName"] = S(hardware?["name"]);
    row["hwAddr"] = S(hardware?["addr"]);
    row["addr"] = S(hardware?["addr"]);
    row["addr2"] = S(hardware?["addr2"]);
    row["subType"] = I(hardware?["subType"]);
    row["actionDelay"] = I(hardware?["actionDelay"]);
    row["devId"] = I(hardware?["devId"]);
    row["devName"] = S(device?["name"]);
    row["mac"] = S(device?["mac"]);
    return row;
}
Api("trigger/list_by_devids", b => Ok(T("triggers").Select(Joined).Where(t => b.AsArray().Any(id => S(id) == S(t["devId"]))).ToList()));
Api("trigger/add", b => Ok(Joined(Add("triggers", b.AsObject()))));
Api("trigger/update", b => Update("triggers", b));
Api("trigger/delete", b => Delete("triggers", b["id"]));
bool Given(JsonNode b, JsonObject row, string key) => b[key] == null || S(b[key]) == S(row[key]);
Api("trigger/action/get", b => Ok(T("actions").Where(a => Given(b, a, "triggerId") && Given(b, a, "taskId")).Select(Joined).ToList()));
Api("trigger/action/add", b => Find("hardware", b["hwId"]) == null ? Fail("硬件不存在") : Ok(Joined(Add("actions", b.AsObject()))));
Api("trigger/action/update", b => b["hwId"] != null && Find("hardware", b["hwId"]) == null ? Fail("硬件不存在") : Update("actions", b));
Api("trigger/action/delete", b => Delete("actions", b["id"]));

// History, numbered from 1, of the given hardware or of all.
object History(string table, JsonNode b)
{
    var rows = T(table).Where(r => Given(b, r, "hwId")).ToList();
    for (var i = 0; i < rows.Count; i++) rows[i]["index"] = i + 1;
    return Ok(rows);
}
Api("trigger/history", b => History("fired", b));
Api("control/history", b => History("controls", b));
Post("/history/v1/get", b => History("data", b));

// App versions, from app_versions.json beside the program.
var versions = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "app_versions.json"))).AsArray();
Api("app_version", b => versions.FirstOrDefault(v => S(v["product"]) == S(b["product"]) && S(v["platform"]) == S(b["platform"])) is JsonNode v ? Ok(v) : Fail("没有这个产品"));

// Ezviz: the cloud's token, the accounts of a group, and the Ezviz open platform's own token.
object Token() => new { accessToken = Guid.NewGuid().ToString("N"), expireTime = DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeMilliseconds() };
Api("ezviz/get_access_token", b => Ok(Token()));
Api("camera/platform/list_account", b => Ok(T("accounts").Where(a => S(a["gid"]) == S(b["gid"])).ToList()));
Api("camera/platform/add_account", b => Ok(Add("accounts", b.AsObject())));
Api("camera/platform/del_account", b => Delete("accounts", b["id"]));
// Any non-empty appKey and appSecret get a fresh token here, while the Ezviz open platform checks
// the pair against its registered applications and refuses a key or secret it does not know.
Post("/api/lapp/token/get", b => S(b["appKey"]) == "" || S(b["appSecret"]) == ""
    ? new { code = "10001", msg = "appKey 或 appSecret 为空" }
    : new { code = "200", msg = "操作成功", data = Token() });

app.Run();
