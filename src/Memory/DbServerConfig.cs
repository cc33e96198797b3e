/*
 * Holds the server address, port, user, database name and password as strings, filled by callers
 * before DatabaseServer.OpenDB.
 */
namespace irisMemory
{
    /// <summary>
    /// 服务器数据库配置，由调用程序填写
    /// </summary>
    public class DbServerConfig
    {
        public string ServerIp { get; set; }
        public string ServerDatabasePort { get; set; }
        public string ServerDatabaseUser { get; set; }
        public string ServerDatabaseName { get; set; }
        public string ServerDatabasePassword { get; set; }
    }
}
