using System;

namespace irisDataBase.Service
{
    /// <summary>
    /// 用户出入记录业务接口
    /// </summary>
    public interface IrisRecordsService
    {
        //插入用户出入记录
        int insertRecordsLocal(long personId, DateTime now, string temp, string devCode, string doorCode, string inoutType);
    }
}
