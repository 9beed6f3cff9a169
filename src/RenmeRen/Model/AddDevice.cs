/*
 * Plain data holder for a device-add payload: group and user ids, type, MAC, name, model, verify
 * value, and coordinates kept as strings.
 */
namespace RenmeRen.Model
{
    public class AddDevice
    {
        public int gid { get; set; }
        public int uid { get; set; }
        public int type { get; set; }
        public string mac { get; set; }
        public string name { get; set; }
        public string model { get; set; }
        public string verify { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
        public int appAccount { get; set; }
    }
}
