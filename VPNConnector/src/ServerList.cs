namespace VPNConnector
{
    /// <summary>
    /// 서버 목록 항목 (server.json)
    /// </summary>
    public class ServerList
    {
        public string host;
        public string name;
        public long ping;
        public string ip;
        public string method;

        public ServerList(string host, string name, long ping, string ip, string method)
        {
            this.host = host;
            this.name = name;
            this.ping = ping;
            this.ip = ip;
            this.method = method;
        }
    }
}
