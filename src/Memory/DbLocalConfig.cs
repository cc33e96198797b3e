/*
 * Holds the local database port, user, name and password as strings, filled by callers before
 * DatabaseLocal.OpenDB.
 */
namespace irisMemory
{
    /// <summary>
    /// 本地数据库配置，由调用程序填写
    /// </summary>
    public class DbLocalConfig
    {
        public string LocalDatabasePort { get; set; }
        public string LocalDatabaseUser { get; set; }
        public string LocalDatabaseName { get; set; }
        public string LocalDatabasePassword { get; set; }
    }
}
