/*
 * Four service endpoints that read and write tables in the local SQLite database under the
 * machine-wide application data folder. Each call opens its own connection and Model_SCS context
 * and disposes both before returning. 収容回線, SIPサーバー接続設定 and 顧客アドレス帳 share one shape: a non-empty
 * json means write mode, which upserts each listed record and then deletes each record in
 * del_json. Otherwise they read, returning all rows when no is negative or the rows whose key
 * equals no. 接続中クライアント only reads. Every reply is JSON text: the serialized rows, a result/msg
 * object after a write, or a result/msg object carrying the exception message on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using MailKit.Net.Smtp;
using MimeKit;
using System.Data.Entity;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Timers;

namespace SmartConnectService
{
    public partial class RestService : IRestService
    {       
        #region 収容回線

        /// <summary>
        /// Rows are keyed by 回線No. A caller that only wants to delete must still pass a non-empty
        /// json such as "[]" or "null", because the del_json step sits inside the write branch and
        /// an empty or null json switches to read mode.
        /// </summary>
        public string 収容回線(long no, string json, string del_json)
        {
            try
            {                
                // The database path is rebuilt on every call, so all endpoints reach the same
                // file; a change to the folder or file name has to be repeated in each method that
                // builds it.
                var AppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var dbPath = AppData + "\\EVNENIA.JP\\光CTIスマートコネクトサービス" + "\\cti_scs.db";
                var connectionString = "DATA Source=" + dbPath;
                // The connection and the context are both disposed when this block ends, so any
                // query result has to be enumerated inside it.
                using (var con = new SQLiteConnection(connectionString))
                using (var DB = new Model_SCS(con))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        // The literal strings "null" and "[]" skip the upsert loop, so a caller
                        // can send an empty upsert list and still reach the delete step below.
                        if (json!="null" && json!="[]")
                        {
                            var items = JsonConvert.DeserializeObject<ObservableCollection<収容回線>>(json);
                            foreach (var item in items)
                            {
                                // AsNoTracking keeps the found row out of the context; if it were
                                // tracked, attaching the incoming object with the same key below
                                // would fail because the context would already hold an entity with
                                // that key.
                                var find = DB.収容回線.AsNoTracking().Where(x => x.回線No == item.回線No).FirstOrDefault();
                                if (find == null)
                                {
                                    DB.収容回線.Add(item);
                                    // SaveChanges runs once per item, so each record is committed
                                    // on its own. If a later item throws, the earlier ones stay
                                    // saved and the caller still gets the False reply.
                                    DB.SaveChanges();

                                }
                                else
                                {
                                    // Marking the whole attached entity Modified writes every
                                    // mapped column from the incoming JSON, so a property the
                                    // caller leaves out is stored as its default value rather than
                                    // kept from the row.
                                    DB.収容回線.Attach(item);
                                    DB.Entry(item).State = EntityState.Modified;
                                    DB.SaveChanges();

                                }
                            }
                        }
                        // del_json is checked for null as well as for the two literal strings. A
                        // record whose key is not in the table is skipped without error.
                        if (del_json!="null" && del_json!="[]" && del_json!=null)
                        {
                            var del_items = JsonConvert.DeserializeObject<ObservableCollection<収容回線>>(del_json);
                            foreach (var item in del_items)
                            {
                                var find = DB.収容回線.AsNoTracking().Where(x => x.回線No == item.回線No).FirstOrDefault();
                                if (find != null)
                                {
                                    // Attach followed by Remove deletes the row by the key carried
                                    // in the incoming object, without loading the row first.
                                    DB.収容回線.Attach(item);
                                    DB.収容回線.Remove(item);
                                    DB.SaveChanges();
                                }
                            }
                        }

                        // This success reply is returned even when both lists were empty and
                        // nothing changed.
                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else
                    {
                        if (no < 0)
                        {
                            // A negative no selects the whole table ordered by 回線No. The query is
                            // lazy and runs when SerializeObject enumerates it, which must happen
                            // before the context is disposed.
                            var owners = DB.収容回線.AsNoTracking().Select(x => x).OrderBy(x => x.回線No);
                            string json2 = JsonConvert.SerializeObject(owners, Formatting.None);
                            return json2;
                        }
                        else
                        {
                            // A zero or positive no is matched against 回線No and still yields a
                            // JSON array, which is "[]" when no row has that key.
                            var owners = DB.収容回線.AsNoTracking().Where(x => x.回線No == no).Select(x => x).OrderBy(x => x.回線No);
                            string json2 = JsonConvert.SerializeObject(owners, Formatting.None);
                            return json2;
                        }
                    }                
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                // JsonConvert.ToString quotes and escapes the message, so a message containing a
                // double quote or a backslash still gives a valid JSON object.
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(e.Message) + "}";
            }
        }
        #endregion

        #region SIPサーバー接続設定
        /// <summary>
        /// Same write and read flow as 収容回線 but keyed by ID, plus a step that restamps every row's
        /// update time after any write call.
        /// </summary>
        public string SIPサーバー接続設定(long no,string json, string del_json)
        {
            try
            {                
                var AppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var dbPath = AppData + "\\EVNENIA.JP\\光CTIスマートコネクトサービス" + "\\cti_scs.db";
                var connectionString = "DATA Source=" + dbPath;
                using (var con = new SQLiteConnection(connectionString))
                using (var DB = new Model_SCS(con))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        if (json != "null" && json != "[]")
                        {
                            var items = JsonConvert.DeserializeObject<ObservableCollection<SIPサーバー接続設定>>(json);
                            foreach (var item in items)
                            {
                                var find = DB.SIPサーバー接続設定.AsNoTracking().Where(x => x.ID == item.ID).FirstOrDefault();
                                if (find == null)
                                {
                                    DB.SIPサーバー接続設定.Add(item);
                                    DB.SaveChanges();

                                }
                                else
                                {
                                    DB.SIPサーバー接続設定.Attach(item);
                                    DB.Entry(item).State = EntityState.Modified;
                                    DB.SaveChanges();

                                }
                            }
                        }

                        if (del_json!="null" && del_json != "[]" && del_json!=null )
                        {
                            var del_items = JsonConvert.DeserializeObject<ObservableCollection<SIPサーバー接続設定>>(del_json);
                            foreach (var item in del_items)
                            {
                                var find = DB.SIPサーバー接続設定.AsNoTracking().Where(x => x.ID == item.ID).FirstOrDefault();
                                if (find != null)
                                {
                                    DB.SIPサーバー接続設定.Attach(item);
                                    DB.SIPサーバー接続設定.Remove(item);
                                    DB.SaveChanges();
                                }
                            }                            
                        }

                        //適応先テーブル　update
                        var owners = DB.SIPサーバー接続設定.Select(x => x);
                        // After the upserts and deletes, every row in the table gets データ更新日時 set
                        // to the current local time. This covers all rows, not only the ones sent,
                        // and it happens even when both lists were empty. The time is stored as
                        // text in a zero-padded year, month, day, hour, minute, second pattern on
                        // a 24-hour clock.
                        foreach (var item in owners)
                        {
                            item.データ更新日時 = DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒");
                            // These rows come from a tracking query, so Attach leaves them as they
                            // are and setting Modified forces the update. Each row is saved
                            // separately.
                            DB.SIPサーバー接続設定.Attach(item);
                            DB.Entry(item).State = EntityState.Modified;
                            DB.SaveChanges();

                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else
                    {
                        if (no < 0)
                        {
                            var owners = DB.SIPサーバー接続設定.AsNoTracking().Select(x => x).OrderBy(x => x.ID);
                            string json2 = JsonConvert.SerializeObject(owners, Formatting.None);
                            return json2;
                        }
                        else
                        {
                            var owners = DB.SIPサーバー接続設定.AsNoTracking().Where(x => x.ID == no).Select(x => x).OrderBy(x => x.ID);
                            string json2 = JsonConvert.SerializeObject(owners, Formatting.None);
                            return json2;
                        }
                    }                
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(e.Message) + "}";
            }
        }
       #endregion

        #region 接続中クライアント
        /// <summary>
        /// Read-only. A negative no returns all connected-client rows ordered by ID; any other
        /// value returns the rows whose ID equals no, always as a JSON array.
        /// </summary>
        public string 接続中クライアント(long no)
        {
            try
            {                
                var AppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var dbPath = AppData + "\\EVNENIA.JP\\光CTIスマートコネクトサービス" + "\\cti_scs.db";
                var connectionString = "DATA Source=" + dbPath;
                using (var con = new SQLiteConnection(connectionString))
                using (var DB = new Model_SCS(con))
                {
                    if (no < 0)
                    {
                        var owners = DB.接続中クライアント.AsNoTracking().Select(x => x).OrderBy(x => x.ID);
                        string json = JsonConvert.SerializeObject(owners, Formatting.None);
                        return json;
                    }
                    else
                    {
                        var owners = DB.接続中クライアント.AsNoTracking().Where(x => x.ID == no).Select(x => x).OrderBy(x => x.ID);
                        string json = JsonConvert.SerializeObject(owners, Formatting.None);
                        return json;
                    }
                }                
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(e.Message) + "}";
            }
        }

        #endregion

        #region 顧客アドレス帳
        /// <summary>
        /// Same flow as 収容回線, with 顧客ID as the key for the upsert check, the delete check and the
        /// read filter.
        /// </summary>
        public string 顧客アドレス帳(long no, string json,string del_json)
        {
            try
            {
                var AppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                var dbPath = AppData + "\\EVNENIA.JP\\光CTIスマートコネクトサービス" + "\\cti_scs.db";
                var connectionString = "DATA Source=" + dbPath;
                using (var con = new SQLiteConnection(connectionString))
                using (var DB = new Model_SCS(con))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        if (json != "null" && json != "[]")
                        {
                            var items = JsonConvert.DeserializeObject<ObservableCollection<顧客アドレス帳>>(json);
                            foreach (var item in items)
                            {
                                var find = DB.顧客アドレス帳.AsNoTracking().Where(x => x.顧客ID ==item.顧客ID).FirstOrDefault();
                                if (find == null)
                                {
                                    DB.顧客アドレス帳.Add(item);
                                    DB.SaveChanges();

                                }
                                else
                                {
                                    DB.顧客アドレス帳.Attach(item);
                                    DB.Entry(item).State = EntityState.Modified;
                                    DB.SaveChanges();

                                }
                            }
                        }
                        if (del_json != "null" && del_json != "[]" && del_json != null)
                        {
                            var del_items = JsonConvert.DeserializeObject<ObservableCollection<顧客アドレス帳>>(del_json);
                            foreach (var item in del_items)
                            {
                                var find = DB.顧客アドレス帳.AsNoTracking().Where(x => x.顧客ID == item.顧客ID).FirstOrDefault();
                                if (find != null)
                                {
                                    DB.顧客アドレス帳.Attach(item);
                                    DB.顧客アドレス帳.Remove(item);
                                    DB.SaveChanges();
                                }
                            }
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else
                    {
                        if (no <0)
                        {
                            var owners = DB.顧客アドレス帳.AsNoTracking().Select(x => x).OrderBy(x => x.顧客ID);
                            string json2 = JsonConvert.SerializeObject(owners, Formatting.None);
                            return json2;
                        }
                        else
                        {
                            // no is compared with 顧客ID, so a read by number finds the record with
                            // that key, not the row at that position.
                            var owners = DB.顧客アドレス帳.AsNoTracking().Where(x => x.顧客ID == no).Select(x => x).OrderBy(x => x.顧客ID);
                            string json2 = JsonConvert.SerializeObject(owners, Formatting.None);
                            return json2;
                        }
                    }                
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(e.Message) + "}";
            }
        }
        #endregion
    }

}
