/*
 * Loads one person's display data from person_view by PERSON_ID into a PersonView over the shared
 * local connection. It fills the name, a localized sex label, the department short name, the ID
 * card number, the photo path and an Image decoded from base64 photo data. When no row matches, it
 * returns an empty PersonView rather than null. On an error it logs and returns whatever was
 * filled before the failure. Only a closed connection returns null, after a message in the
 * configured language and a request to exit.
 */
using irisHelper;
using irisDataBase.Model;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace irisDataBase.Service.mysqlImpl
{
    class IrisPersonViewServiceImpl : IrisPersonViewService
    {
        /// <summary>
        /// 查询本地数据库
        /// </summary>
        /// <param name="id">用户ID</param>
        /// <returns></returns>
        public PersonView getPersonViewByPersonIdLocal(Int64 id)
        {
            // The language value is read first because it picks both the disconnect message and
            // the sex labels; language 1 selects Chinese, and any other value selects English.
            int language = Convert.ToInt32(ConfigHelper.GetAppConfig("language"));
            // The object is created before the query, so the error path below can still return it,
            // partly filled.
            PersonView personview = new PersonView();
            if (DatabaseLocal.mySqlConnect.State == ConnectionState.Closed)
            {
                if (language == 1) MessageBox.Show("与本地数据库连接断开，软件即将关闭，请检查后再启动！", "提示");
                else MessageBox.Show("Disconnect from local database", "message");
                Application.Exit();
                return null;
            }
            try
            {
                string sqlString = "SELECT ID , NAME, SEX, PERSON_ID,DEPTID,SIMPLENAME,ID_CARD_NO,PHOTO,PHOTO_DATA FROM person_view where PERSON_ID=@PERSON_ID";
                using (MySqlCommand cmd = new MySqlCommand(sqlString, DatabaseLocal.mySqlConnect))
                {
                    cmd.Parameters.Add("@PERSON_ID", MySqlDbType.Int64, 20).Value = id;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // With no matching row, nothing is set and the success line below is still
                        // logged.
                        if (reader.Read())//有数据返回
                        {
                            //获取当前记录中的数据
                            if (!reader.IsDBNull(1)) personview.setName(reader.GetString(1));
                            if (!reader.IsDBNull(2))
                            {
                                string sex = reader.GetString(2);
                                // SEX "1" maps to male and "2" to female; any other value leaves
                                // the sex unset.
                                if (sex == "1")
                                {
                                    if (language == 1) personview.setSex("男");
                                    else personview.setSex("Male");
                                }
                                else if (sex == "2")
                                {
                                    if (language == 1) personview.setSex("女");
                                    else personview.setSex("Female");
                                }
                            }
                            if (!reader.IsDBNull(5)) personview.setDeptName(reader.GetString(5));
                            if (!reader.IsDBNull(6)) personview.setIdCardNo(reader.GetString(6));
                            if (!reader.IsDBNull(7)) personview.setPhoto(reader.GetString(7));
                            if (!reader.IsDBNull(8))
                            {
                                string photoData = reader.GetString(8);
                                // Strips the data-URL prefixes for png, jgp, jpg and jpeg so that
                                // only raw base64 remains. Any other prefix stays in place,
                                // FromBase64String throws FormatException, and the catch returns
                                // the view with the fields already set but no image.
                                photoData = photoData.Replace("data:image/png;base64,", "").Replace("data:image/jgp;base64,", "").Replace("data:image/jpg;base64,", "").Replace("data:image/jpeg;base64,", "");
                                byte[] arr = Convert.FromBase64String(photoData);
                                // The stream stays open for the Image's lifetime: GDI+ reads from
                                // it again when the Image is drawn, saved or cloned.
                                MemoryStream stream = new MemoryStream(arr);
                                // Bytes that are not a readable image make FromStream throw
                                // ArgumentException, which the general catch below logs.
                                Image img = Image.FromStream(stream);
                                personview.setPhotoData(img);
                            }
                            else
                            {
                                // An explicit null marks that the person has no photo data.
                                personview.setPhotoData(null);
                            }
                        }
                        LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "getPersonViewByPersonIdLocal success ");
                    }
                }
            }
            catch (Exception er)
            {
                // Every exception is logged and swallowed, so callers cannot tell a failed read
                // from a person with few fields set.
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  getPersonViewByPersonIdLocal : " + er.Message);
            }
            return personview;


        }

    }
}
