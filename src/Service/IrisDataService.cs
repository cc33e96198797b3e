using System.Data;

namespace irisDataBase.Service
{
    /// <summary>
    /// 虹膜记录业务接口
    /// </summary>
    public interface IrisDataService
    {
        //获取所有虹膜记录
        DataSet getAllIrisCodeLocal();
    }
}
