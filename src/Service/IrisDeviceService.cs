namespace irisDataBase.Service
{
    /// <summary>
    /// 虹膜设备业务接口
    /// </summary>
    public interface IrisDeviceService
    {
        //通过设备ip地址获取设备编码
        string getDevCode(string ip);
    }
}
