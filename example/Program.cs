/*
 * Runs one recognition pass from the command line, taking a device IP and a person id. It reads
 * the local database settings from App.config and opens the local database. It then looks up the
 * device code by IP, asks the permission service whether the person may open the door, and prints
 * the person's view. A passage record is written only when the door opens, and the iris code count
 * is printed. Every service is fetched by name from IrisDataBaseObject.getEntity and cast; OpenDB
 * is called before any service and CloseDB after the last one.
 */
using irisDataBase;
using irisDataBase.Model;
using irisDataBase.Service;
using irisHelper;
using irisMemory;
using System;

namespace irisExample
{
    /// <summary>
    /// Does once what the terminal does on a recognition: irisExample.exe DEVICE_IP PERSON_ID
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Exit code 2 marks a wrong argument count, 1 a database that would not open, and 0 a
            // completed run.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: irisExample.exe DEVICE_IP PERSON_ID");
                return 2;
            }
            DbLocalConfig dbLocalConfig = new DbLocalConfig
            {
                LocalDatabasePort = ConfigHelper.GetAppConfig("LocalDatabasePort"),
                LocalDatabaseUser = ConfigHelper.GetAppConfig("LocalDatabaseUser"),
                LocalDatabaseName = ConfigHelper.GetAppConfig("LocalDatabaseName"),
                LocalDatabasePassword = ConfigHelper.GetAppConfig("LocalDatabasePassword")
            };
            // Any nonzero result from OpenDB counts as failure; the details go to
            // irisDataBase.log, which LogHelper appends to beside the program.
            if (DatabaseLocal.OpenDB(dbLocalConfig) != 0)
            {
                Console.WriteLine("cannot open the local database, see irisDataBase.log");
                return 1;
            }
            // PERSON_ID must parse as a 64-bit integer, or Convert.ToInt64 throws.
            long personId = Convert.ToInt64(args[1]);

            // The tests show an unmatched IP yields an empty code and that spaces around the IP
            // are ignored.
            string devCode = ((IrisDeviceService)IrisDataBaseObject.getEntity("IrisDevice")).getDevCode(args[0]);
            Console.WriteLine("device code: " + devCode);

            // Convert.ToBoolean turns a missing setting (null) into false, so either switch is off
            // unless App.config sets it.
            AuthConfig authConfig = new AuthConfig
            {
                HasOpenDoorAuthority = Convert.ToBoolean(ConfigHelper.GetAppConfig("HasOpenDoorAuthority")),
                DoorDt = new DoorConfig { NeedPermisson = Convert.ToBoolean(ConfigHelper.GetAppConfig("NeedPermisson")) }
            };
            string doorCode, inoutType;
            bool open = ((IrisPermisionService)IrisDataBaseObject.getEntity("IrisPermision"))
                .GetOpenDoorPermision(authConfig, personId, devCode, out doorCode, out inoutType);
            Console.WriteLine("open the door: " + (open ? "yes" : "no") + " (door " + doorCode + ", " + inoutType + ")");

            PersonView person = ((IrisPersonViewService)IrisDataBaseObject.getEntity("IrisPersonView")).getPersonViewByPersonIdLocal(personId);
            Console.WriteLine("name: " + person.getName() + ", sex: " + person.getSex() + ", department: " + person.getDeptName());
            Console.WriteLine(person.getPhotoData() == null ? "photo: none"
                : "photo: " + person.getPhotoData().Width + "x" + person.getPhotoData().Height);

            // The third argument, empty here, is the value the tests find stored as TEMPERATURE.
            if (open)
            {
                int ret = ((IrisRecordsService)IrisDataBaseObject.getEntity("IrisRecords"))
                    .insertRecordsLocal(personId, DateTime.Now, "", devCode, doorCode, inoutType);
                Console.WriteLine("record written: " + (ret == 0 ? "yes" : "no"));
            }
            Console.WriteLine("iris codes: " + ((IrisDataService)IrisDataBaseObject.getEntity("IrisDataService")).getAllIrisCodeLocal().Tables[0].Rows.Count);

            DatabaseLocal.CloseDB();
            return 0;
        }
    }
}
