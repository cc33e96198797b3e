/*
 * Declares lookup of a person's display view by numeric id.
 */
using irisDataBase.Model;

namespace irisDataBase.Service
{
    public interface IrisPersonViewService
    {
        //按personId获取用户显示基本信息以及照片字节数组信息
        PersonView getPersonViewByPersonIdLocal(long id);
    }
}
