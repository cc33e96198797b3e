namespace irisMemory
{
    /// <summary>
    /// 认证配置，由调用程序填写
    /// </summary>
    public class AuthConfig
    {
        //是否有开门权限
        public bool HasOpenDoorAuthority { get; set; }

        //门禁设置
        public DoorConfig DoorDt { get; set; }
    }

    /// <summary>
    /// 门禁设置
    /// </summary>
    public class DoorConfig
    {
        //是否需要人员权限
        public bool NeedPermisson { get; set; }
    }
}
