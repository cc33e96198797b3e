using irisMemory;

namespace irisDataBase.Service
{
    /// <summary>
    /// 虹膜设备权限业务逻辑
    /// </summary>
    public interface IrisPermisionService
    {
        /// <summary>
        /// 按人员编号、设备编号查询出入口权限
        /// </summary>
        /// <param name="authConfig">认证配置信息</param>
        /// <param name="personId">人员编号</param>
        /// <param name="devCode">设备编码</param>
        /// <param name="doorCode">门禁编码</param>
        /// <param name="inoutType">出入口类型:in,out</param>
        /// <returns>有权限放行，否则不放行</returns>
        bool GetOpenDoorPermision(AuthConfig authConfig, long personId, string devCode, out string doorCode, out string inoutType);
    }
}
