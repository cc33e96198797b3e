using System.Configuration;

namespace irisHelper
{
    /// <summary>
    /// 配置帮助类：读取调用程序 App.config 的 appSettings
    /// </summary>
    public class ConfigHelper
    {
        public static string GetAppConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
