/*
 * Serves six settings endpoints of the REST service, all working on the one SQLite database in the
 * machine-wide application data folder. In five of them a non-empty json upserts its rows by ID,
 * an optional del_json then deletes rows by ID, and with no json a negative no returns every row
 * while any other no returns the row with that ID. Each call opens its own connection and
 * Model_SCS context and disposes them on every return path. Any exception is logged and turned
 * into a False result carrying its message. The mail message definition method saves only the
 * first posted row and has no delete list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.SessionState;
using System.ServiceModel.Activation;


namespace SmartConnectService
{
    public partial class RestService : IRestService
    {
        /// <summary>
        /// Always returns a JSON string: a result object after a save or an error, or an array of
        /// rows after a read. For example, json empty and no = -1 lists every row ordered by ID.
        /// json empty and no = 5 gives an array holding the row with ID 5, or "[]" when there is
        /// none. json '[{"ID":3,…}]' with del_json '[{"ID":7}]' inserts or replaces row 3, then
        /// removes row 7 if it exists, and returns True.
        /// </summary>
        public string 着信時URL呼出(long no, string json, string del_json)
        {
            try
            {
                // 現在の共通アプリデータフォルダ（ProfameDataフォルダ）のパスを取得
                string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // データフォルダに保存されている共有Shared-SQLite-DB（サービス）ファイル名
                string db = dataFilePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                // 接続文字列
                var connectionString = "DATA Source=" + db;
                //既存（このApplicationが作成したもの）のSQLDBにリンク
                using (var newCon = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    // The using blocks dispose the context and then the connection on every exit,
                    // including the returns inside them and the jump to the catch.
                    using (var context = new Model_SCS(newCon))
                    {
                        // Null or empty json selects read mode, and the delete list is looked at
                        // only in write mode. A delete-only request must therefore send json as
                        // the text "null" or "[]".
                        if (!string.IsNullOrEmpty(json))
                        {
                            if (json != "null" && json != "[]")
                            {
                                // Json.NET turns the text "null" into a null collection, and the
                                // foreach would throw on it; the check above keeps that from
                                // happening.
                                ObservableCollection<着信時URL呼出> items = JsonConvert.DeserializeObject<ObservableCollection<着信時URL呼出>>(json);
                                foreach (var obj in items)
                                {
                                    // AsNoTracking keeps this lookup out of the context. If it
                                    // were tracked, attaching obj with the same key below would
                                    // throw, because the context already held another instance
                                    // with that key.
                                    var existing = (from x in context.着信時URL呼出.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        context.着信時URL呼出.Add(obj);
                                        // SaveChanges runs once per row, so each row commits on
                                        // its own. If a later row fails, the earlier ones stay
                                        // saved while the caller gets False.
                                        context.SaveChanges();
                                    }
                                    else
                                    {
                                        context.着信時URL呼出.Attach(obj);
                                        // Marking the attached object Modified makes the UPDATE
                                        // write every mapped column, so the posted row replaces
                                        // the stored one as a whole.
                                        context.Entry(obj).State = System.Data.Entity.EntityState.Modified;
                                        context.SaveChanges();
                                    }
                                }
                            }

                            // The != tests are plain string comparisons and do not throw on null.
                            // An empty del_json does pass this test, though. Json.NET returns null
                            // for it, the foreach throws, and the catch reports False after the
                            // upserts above have already been saved.
                            if (del_json != "null" && del_json != "[]" && del_json != null)
                            {
                                ObservableCollection<着信時URL呼出> del_items = JsonConvert.DeserializeObject<ObservableCollection<着信時URL呼出>>(del_json);
                                foreach (var obj in del_items)
                                {
                                    // Rows whose ID is not in the table are skipped without error.
                                    // Removing an attached row that does not exist would fail at
                                    // SaveChanges.
                                    var existing = (from x in context.着信時URL呼出.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing != null)
                                    {
                                        // Attach followed by Remove deletes by key without loading
                                        // the stored row. Only the posted ID has to be right; the
                                        // other fields are not checked.
                                        context.着信時URL呼出.Attach(obj);
                                        context.着信時URL呼出.Remove(obj);
                                        context.SaveChanges();
                                    }
                                }
                            }

                            // True is returned even when both lists were "null" or "[]" and
                            // nothing changed.
                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            if (no < 0)
                            {
                                // The query is not run until SerializeObject enumerates it, which
                                // happens here while the context is still open. Ordering by ID
                                // gives the caller a stable order.
                                var obj = (from x in context.着信時URL呼出.AsNoTracking() select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                            else
                            {
                                // A no that matches no row serialises as "[]", not as an error.
                                var obj = (from x in context.着信時URL呼出.AsNoTracking() where x.ID == no select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace.
                logger.Error(ex.Message);
                // JsonConvert.ToString wraps the message in quotes and escapes it, so the reply
                // stays valid JSON whatever characters the message holds.
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }
        /// <summary>
        /// Works the same way as 着信時URL呼出 above, applied to the 着信時コマンド呼出 table, and returns the
        /// same result strings.
        /// </summary>
        public string 着信時コマンド呼出(long no, string json, string del_json)
        {
            try
            {
                // 現在の共通アプリデータフォルダ（ProfameDataフォルダ）のパスを取得
                string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // データフォルダに保存されている共有Shared-SQLite-DB（サービス）ファイル名
                string db = dataFilePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                // 接続文字列
                var connectionString = "DATA Source=" + db;
                //既存（このApplicationが作成したもの）のSQLDBにリンク
                using (var newCon = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    using (var context = new Model_SCS(newCon))
                    {
                        if (!string.IsNullOrEmpty(json))
                        {
                            if (json != "null" && json != "[]")
                            {
                                ObservableCollection<着信時コマンド呼出> items = JsonConvert.DeserializeObject<ObservableCollection<着信時コマンド呼出>>(json);
                                foreach (var obj in items)
                                {
                                    var existing = (from x in context.着信時コマンド呼出.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        context.着信時コマンド呼出.Add(obj);
                                        context.SaveChanges();
                                    }
                                    else
                                    {
                                        context.着信時コマンド呼出.Attach(obj);
                                        // Marking the row Modified sends an UPDATE keyed by the
                                        // posted ID, replacing every stored column of that row.
                                        context.Entry(obj).State =System.Data.Entity.EntityState.Modified;
                                        context.SaveChanges();
                                    }
                                }
                            }

                            // This runs after all upserts, so a row that is both posted in json
                            // and listed in del_json ends up deleted.
                            if (del_json != "null" && del_json != "[]" && del_json != null)
                            {
                                ObservableCollection<着信時コマンド呼出> del_items = JsonConvert.DeserializeObject<ObservableCollection<着信時コマンド呼出>>(del_json);
                                foreach (var obj in del_items)
                                {
                                    var existing = (from x in context.着信時コマンド呼出.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing != null)
                                    {
                                        context.着信時コマンド呼出.Attach(obj);
                                        context.着信時コマンド呼出.Remove(obj);
                                        context.SaveChanges();
                                    }
                                }
                            }

                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            if (no < 0)
                            {
                                var obj = (from x in context.着信時コマンド呼出.AsNoTracking() select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                            else
                            {
                                var obj = (from x in context.着信時コマンド呼出.AsNoTracking() where x.ID == no select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }

        /// <summary>
        /// Follows the same upsert, delete and read pattern as the methods above, on the
        /// 通知先LINEアクセストークン table.
        /// </summary>
        public string 通知先LINEアクセストークン(long no, string json, string del_json)
        {
            try
            {
                // 現在の共通アプリデータフォルダ（ProfameDataフォルダ）のパスを取得
                string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // データフォルダに保存されている共有Shared-SQLite-DB（サービス）ファイル名
                string db = dataFilePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                // 接続文字列
                var connectionString = "DATA Source=" + db;
                //既存（このApplicationが作成したもの）のSQLDBにリンク
                using (var newCon = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    using (var context = new Model_SCS(newCon))
                    {
                        if (!string.IsNullOrEmpty(json))
                        {
                            if (json != "null" && json != "[]")
                            {
                                ObservableCollection<通知先LINEアクセストークン> items = JsonConvert.DeserializeObject<ObservableCollection<通知先LINEアクセストークン>>(json);
                                foreach (var obj in items)
                                {
                                    var existing = (from x in context.通知先LINEアクセストークン.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        context.通知先LINEアクセストークン.Add(obj);
                                        // An insert commits at once, so a later lookup for the
                                        // same ID in this request finds it and takes the update
                                        // branch.
                                        context.SaveChanges();
                                    }
                                    else
                                    {
                                        context.通知先LINEアクセストークン.Attach(obj);
                                        context.Entry(obj).State = System.Data.Entity.EntityState.Modified;
                                        context.SaveChanges();
                                    }
                                }
                            }

                            // A del_json that is not valid JSON throws here. The upserts above
                            // have already been committed.
                            if (del_json != "null" && del_json != "[]" && del_json != null)
                            {
                                ObservableCollection<通知先LINEアクセストークン> del_items = JsonConvert.DeserializeObject<ObservableCollection<通知先LINEアクセストークン>>(del_json);
                                foreach (var obj in del_items)
                                {
                                    var existing = (from x in context.通知先LINEアクセストークン.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing != null)
                                    {
                                        context.通知先LINEアクセストークン.Attach(obj);
                                        context.通知先LINEアクセストークン.Remove(obj);
                                        context.SaveChanges();
                                    }
                                }
                            }

                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            if (no < 0)
                            {
                                var obj = (from x in context.通知先LINEアクセストークン.AsNoTracking() select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                            else
                            {
                                var obj = (from x in context.通知先LINEアクセストークン.AsNoTracking() where x.ID == no select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }
        /// <summary>
        /// Follows the same upsert, delete and read pattern, on the 通知先メールアドレス table.
        /// </summary>
        public string 通知先メールアドレス(long no, string json, string del_json)
        {
            try
            {
                // 現在の共通アプリデータフォルダ（ProfameDataフォルダ）のパスを取得
                string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // データフォルダに保存されている共有Shared-SQLite-DB（サービス）ファイル名
                string db = dataFilePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                // 接続文字列
                var connectionString = "DATA Source=" + db;
                //既存（このApplicationが作成したもの）のSQLDBにリンク
                using (var newCon = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    using (var context = new Model_SCS(newCon))
                    {
                        if (!string.IsNullOrEmpty(json))
                        {
                            if (json != "null" && json != "[]")
                            {
                                // Each array element becomes one row. An element without an ID
                                // field gets the default ID value and is looked up by that value.
                                ObservableCollection<通知先メールアドレス> items = JsonConvert.DeserializeObject<ObservableCollection<通知先メールアドレス>>(json);
                                foreach (var obj in items)
                                {
                                    var existing = (from x in context.通知先メールアドレス.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        context.通知先メールアドレス.Add(obj);
                                        context.SaveChanges();
                                    }
                                    else
                                    {
                                        context.通知先メールアドレス.Attach(obj);
                                        context.Entry(obj).State = System.Data.Entity.EntityState.Modified;
                                        context.SaveChanges();
                                    }
                                }
                            }

                            if (del_json != "null" && del_json != "[]" && del_json != null)
                            {
                                ObservableCollection<通知先メールアドレス> del_items = JsonConvert.DeserializeObject<ObservableCollection<通知先メールアドレス>>(del_json);
                                foreach (var obj in del_items)
                                {
                                    var existing = (from x in context.通知先メールアドレス.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing != null)
                                    {
                                        context.通知先メールアドレス.Attach(obj);
                                        context.通知先メールアドレス.Remove(obj);
                                        context.SaveChanges();
                                    }
                                }
                            }

                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            if (no < 0)
                            {
                                var obj = (from x in context.通知先メールアドレス.AsNoTracking() select x).OrderBy(x => x.ID);
                                // A negative no lists every row ordered by ID; zero and positive
                                // values pick a single ID.
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                            else
                            {
                                var obj = (from x in context.通知先メールアドレス.AsNoTracking() where x.ID == no select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }
        /// <summary>
        /// Follows the same upsert, delete and read pattern, on the 電話番号検索サイト table.
        /// </summary>
        public string 電話番号検索サイト(long no, string json, string del_json)
        {
            try
            {
                // 現在の共通アプリデータフォルダ（ProfameDataフォルダ）のパスを取得
                string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // データフォルダに保存されている共有Shared-SQLite-DB（サービス）ファイル名
                string db = dataFilePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                // 接続文字列
                var connectionString = "DATA Source=" + db;
                //既存（このApplicationが作成したもの）のSQLDBにリンク
                using (var newCon = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    using (var context = new Model_SCS(newCon))
                    {
                        if (!string.IsNullOrEmpty(json))
                        {
                            if (json != "null" && json != "[]")
                            {
                                ObservableCollection<電話番号検索サイト> items = JsonConvert.DeserializeObject<ObservableCollection<電話番号検索サイト>>(json);
                                foreach (var obj in items)
                                {
                                    var existing = (from x in context.電話番号検索サイト.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        context.電話番号検索サイト.Add(obj);
                                        context.SaveChanges();
                                    }
                                    else
                                    {
                                        context.電話番号検索サイト.Attach(obj);
                                        context.Entry(obj).State = System.Data.Entity.EntityState.Modified;
                                        context.SaveChanges();
                                    }
                                }
                            }

                            if (del_json != "null" && del_json != "[]" && del_json != null)
                            {
                                ObservableCollection<電話番号検索サイト> del_items = JsonConvert.DeserializeObject<ObservableCollection<電話番号検索サイト>>(del_json);
                                foreach (var obj in del_items)
                                {
                                    var existing = (from x in context.電話番号検索サイト.AsNoTracking()
                                               where x.ID == obj.ID
                                               select x).FirstOrDefault();
                                    if (existing != null)
                                    {
                                        context.電話番号検索サイト.Attach(obj);
                                        context.電話番号検索サイト.Remove(obj);
                                        context.SaveChanges();
                                    }
                                }
                            }

                            // Reaching this line means every upsert and delete in the request was
                            // committed one by one.
                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            if (no < 0)
                            {
                                var obj = (from x in context.電話番号検索サイト.AsNoTracking() select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                            else
                            {
                                var obj = (from x in context.電話番号検索サイト.AsNoTracking() where x.ID == no select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }
        /// <summary>
        /// Takes no delete list. It writes only the first posted row, while reads work as in the
        /// methods above.
        /// </summary>
        public string メッセージ定義_メール用(long no, string json)
        {
            try
            {
                // 現在の共通アプリデータフォルダ（ProfameDataフォルダ）のパスを取得
                string dataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // データフォルダに保存されている共有Shared-SQLite-DB（サービス）ファイル名
                string db = dataFilePath + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                // 接続文字列
                var connectionString = "DATA Source=" + db;
                //既存（このApplicationが作成したもの）のSQLDBにリンク
                using (var newCon = new System.Data.SQLite.SQLiteConnection(connectionString))
                {
                    using (var context = new Model_SCS(newCon))
                    {
                        if (!string.IsNullOrEmpty(json))
                        {
                            // Unlike the methods above, there is no check for "null" or "[]" here.
                            // "null" gives a null collection and "[]" an empty one, so items[0]
                            // below throws in both cases and the call returns False.
                            ObservableCollection<メッセージ定義_メール用> items = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_メール用>>(json);
                            // The choice between insert and update looks only at whether the row
                            // with ID 1 exists, not at the posted row's own ID. Any elements after
                            // the first are ignored.
                            var existing = (from x in context.メッセージ定義_メール用.AsNoTracking()
                                       where x.ID == 1
                                       select x).FirstOrDefault();
                            if (existing == null)
                            {
                                // With no row 1 stored yet, the first posted row is inserted with
                                // the ID it carries.
                                context.メッセージ定義_メール用.Add(items[0]);
                                context.SaveChanges();
                            }
                            else
                            {
                                context.メッセージ定義_メール用.Attach(items[0]);
                                // When row 1 exists, the posted row is attached as Modified and
                                // updated by its own ID, whatever that ID is.
                                context.Entry(items[0]).State = System.Data.Entity.EntityState.Modified;
                                context.SaveChanges();
                            }
                            return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            if (no < 0)
                            {
                                // The read branch runs only when json is null or empty, just as in
                                // the other methods.
                                var obj = (from x in context.メッセージ定義_メール用.AsNoTracking() select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                            else
                            {
                                var obj = (from x in context.メッセージ定義_メール用.AsNoTracking() where x.ID == no select x).OrderBy(x => x.ID);
                                return JsonConvert.SerializeObject(obj, Formatting.None);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }
    }
}
