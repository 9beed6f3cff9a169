/*
 * Data holder linking a group id to a platform account's appid, secret and alias.
 */
namespace RenmeRen.Model
{
    public class AddEzviz
    {
        public int gid { get; set; }
        public string platform { get; set; }
        public string appid { get; set; }
        public string secret { get; set; }
        public string alias { get; set; }
    }
}
