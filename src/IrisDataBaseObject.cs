/*
 * Maps a service name string to a fresh instance of the matching MySQL-backed service class. Every
 * call creates a new object, so callers do not share instances. Keys are compared by exact,
 * case-sensitive match.
 */
using irisHelper ;

namespace irisDataBase
{
    public class IrisDataBaseObject
    {
        private static string sqlType = ConfigHelper.GetAppConfig("sqlType");

        public static object getEntity(string implType)
        {
            // An unmatched name returns this plain object rather than null, so a caller that casts
            // it to a service type does not get a usable service.
            object obj = new object();

            switch (implType)
            {
                case "IrisDataService":
                    obj = new Service.mysqlImpl.IrisDataServiceImpl();
                    break;

                case "IrisPersonView":
                    obj = new Service.mysqlImpl.IrisPersonViewServiceImpl();
                    break;

                case "IrisRecords":
                    obj = new Service.mysqlImpl.IrisRecordsServiceImpl();
                    break;

                case "IrisSynchData":
                    obj = new Service.mysqlImpl.IrisSynchDataServiceImpl();
                    break;

                case "IrisPermision":
                    obj = new Service.mysqlImpl.IrisPermisionServiceImpl();
                    break;
                case "IrisDevice":
                    obj = new Service.mysqlImpl.IrisDeviceServiceImpl();
                    break;
                default:
                    break;
            }

            return obj;
        }
    }
}
