/*
 * Reads or writes the EXCELデータ出力 table in a SQLite file under the common application data folder,
 * through Model_SCS. A non-empty json is parsed as an array, and its first element is inserted if
 * no row with ID 1 exists; otherwise it is saved as an update, and a True result is returned. An
 * empty or null json instead returns rows as a JSON array: all rows when no is negative, otherwise
 * those whose ID equals no. Any exception is logged and returned as a False result with its
 * message.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace SmartConnectService
{
    public partial class RestService : IRestService
    {
        ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string EXCELデータ出力(long no, String json)
        {
            try
            {
                //Sqlite読込
                var filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var path = filePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";

                // SQLite接続作成
                string connectionString = @"DATA Source=" + path;

                // Both the connection and the context are disposed when these using blocks exit,
                // including on every return path.
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    using (var context = new Model_SCS(connection))
                    {
                        if (!String.IsNullOrEmpty(json))//データある場合
                        {
                            //Json→EXCELデータ出力
                            var rows = JsonConvert.DeserializeObject<ObservableCollection<EXCELデータ出力>>(json);
                            // AsNoTracking keeps this lookup out of the context, so the later
                            // Attach of rows[0] cannot clash with an already tracked entity that
                            // has the same key.
                            var existing = context.EXCELデータ出力.AsNoTracking().Where(x => x.ID == 1).FirstOrDefault();
                            if (existing == null)
                            {
                                // An empty array makes rows[0] throw, and the catch returns that as
                                // a False result.
                                context.EXCELデータ出力.Add(rows[0]);
                                context.SaveChanges();
                            }
                            else
                            {
                                context.EXCELデータ出力.Attach(rows[0]);
                                // Marked Modified, SaveChanges issues an UPDATE keyed on
                                // rows[0].ID; if no row matches, Entity Framework throws, and the
                                // catch reports it.
                                context.Entry(rows[0]).State = System.Data.Entity.EntityState.Modified;
                                context.SaveChanges();
                            }
                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else//データない場合
                        {
                            // For example, no = -1 returns the whole table, while no = 5 returns
                            // only rows with ID 5, or [] if there are none.
                            if (no < 0)
                            {
                                //全データ読込EXCELデータ出力
                                var rows = context.EXCELデータ出力.AsNoTracking().Select(x => x).OrderBy(x => x.ID);
                                // The query runs during serialization, while the connection is
                                // still open.
                                return JsonConvert.SerializeObject(rows, Formatting.None);
                            }
                            else
                            {
                                //Idデータ読込EXCELデータ出力
                                var rows = context.EXCELデータ出力.AsNoTracking().Where(x => x.ID == no).Select(x => x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(rows, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                logger.Error(er.Message);
                // JsonConvert.ToString quotes and escapes the message, so the reply stays valid
                // JSON.
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(er.Message) + "}";
            }
        }
    }
}
