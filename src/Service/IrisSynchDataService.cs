/*
 * Declares data sync operations, each returning an int result.
 */
namespace irisDataBase.Service
{
    /// <summary>
    /// 虹膜照片业务接口
    /// </summary>
    public interface IrisSynchDataService
    {
        //按日期更新
        int updateTable(ref string resultString);

        //脱机拷贝存储更新
        int updateTableFromOffline(string data);

        /// <summary>
        /// Takes no parameters, unlike the other offline update.
        /// </summary>
        int clearTableFromOffline();
        //从在线拷贝更新-ws
        int updateTableFromServer(string data);
    }
}
