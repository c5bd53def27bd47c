/*
 * Seven more endpoints of the same partial class, each opening its own connection and Model_SCS
 * context over the shared SQLite file and returning JSON text. メッセージ定義_LINE用, メッセージ定義_トースト用,
 * メールアカウント, データバックアップ and CSVデータ出力 treat their table as a single settings record: a non-empty json
 * writes only its first element, and reads return all rows or those with ID equal to no.
 * オンラインアクティベーション and ユーザー管理 take a list to upsert and a del_json list to delete. オンラインアクティベーション
 * also restamps all rows on every write and leaves the row with ID 1 out of reads. Any exception
 * is logged and returned as a result False object carrying its message.
 */
using log4net;
using MailKit.Net.Imap;
using MimeKit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace SmartConnectService
{
    public partial class RestService : IRestService
    {
        /// <summary>
        /// Write mode has no guard for "null" or "[]". "null" deserializes to no collection and
        /// "[]" to an empty one, so items[0] throws and the caller gets the False reply with that
        /// exception's message.
        /// </summary>
        public string メッセージ定義_LINE用(long no, string json)
        {
            // The database path and connection string are built before the try block, outside the
            // error handling that wraps the rest of the method.
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        var items = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_LINE用>>(json);

                        // Existence is tested on the fixed ID 1, not on the ID inside items[0]. If
                        // row 1 exists and items[0] has ID 1, that row is overwritten; if no row 1
                        // exists, items[0] is inserted with whatever ID the JSON gave it.
                        var x = db.メッセージ定義_LINE用.AsNoTracking().Where(c => c.ID == 1).FirstOrDefault();
                        if (x == null)
                        {
                            // Only the first element is used; any further elements in the array
                            // are ignored.
                            db.メッセージ定義_LINE用.Add(items[0]);
                            db.SaveChanges();
                        }
                        else
                        {
                            // Setting Modified overwrites every column of the row with the sent
                            // values, so fields missing from the JSON are stored as defaults.
                            db.メッセージ定義_LINE用.Attach(items[0]);
                            db.Entry(items[0]).State = EntityState.Modified;
                            db.SaveChanges();
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        // SerializeObject runs the query while the context is still open. The
                        // result is always a JSON array, and it is empty when the table is.
                        var bulk = db.メッセージ定義_LINE用.AsNoTracking().Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        // A zero or positive no filters on ID and returns an array of the matching
                        // rows, "[]" when there are none.
                        var single = db.メッセージ定義_LINE用.AsNoTracking().Where(c => c.ID == no).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                // The message is embedded as an escaped JSON string; for a message holding a file
                // path, each backslash is doubled so the reply still parses.
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }

        /// <summary>
        /// Same single-record flow as メッセージ定義_LINE用, applied to the メッセージ定義_トースト用 table, with the
        /// same failure on "null" or "[]".
        /// </summary>
        public string メッセージ定義_トースト用(long no, string json)
        {
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        var items = JsonConvert.DeserializeObject<ObservableCollection<メッセージ定義_トースト用>>(json);

                        // As in the LINE variant, the check targets ID 1 whatever ID the sent
                        // record carries.
                        var x = db.メッセージ定義_トースト用.AsNoTracking().Where(c => c.ID == 1).FirstOrDefault();
                        if (x == null)
                        {
                            db.メッセージ定義_トースト用.Add(items[0]);
                            db.SaveChanges();
                        }
                        else
                        {
                            db.メッセージ定義_トースト用.Attach(items[0]);
                            db.Entry(items[0]).State = EntityState.Modified;
                            db.SaveChanges();
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        var bulk = db.メッセージ定義_トースト用.AsNoTracking().Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        var single = db.メッセージ定義_トースト用.AsNoTracking().Where(c => c.ID == no).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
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
        /// Single-record flow for メールアカウント: the existence check uses ID 1, and only the first
        /// element of json is inserted or overwritten.
        /// </summary>
        public string メールアカウント(long no, string json)
        {
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        var items = JsonConvert.DeserializeObject<ObservableCollection<メールアカウント>>(json);

                        var x = db.メールアカウント.AsNoTracking().Where(c => c.ID == 1).FirstOrDefault();
                        if (x == null)
                        {
                            db.メールアカウント.Add(items[0]);
                            db.SaveChanges();
                        }
                        else
                        {
                            db.メールアカウント.Attach(items[0]);
                            db.Entry(items[0]).State = EntityState.Modified;
                            db.SaveChanges();
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        var bulk = db.メールアカウント.AsNoTracking().Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        // Reads work as in the other settings endpoints: a negative no returns
                        // every row, otherwise only rows whose ID equals no.
                        var single = db.メールアカウント.AsNoTracking().Where(c => c.ID == no).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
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
        /// List flow with upsert and delete by ID, followed by a restamp of every row. Reads skip
        /// ID 1, so that row can be written through this method but is never returned by it.
        /// </summary>
        public string オンラインアクティベーション(long no, string json, string del_json)
        {
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        // Unlike the single-record endpoints, "null" and "[]" are accepted here
                        // and only skip the upsert, so a call can perform just the deletes and the
                        // restamp.
                        if (json != "null" && json != "[]")
                        {

                            var temps1 = JsonConvert.DeserializeObject<ObservableCollection<オンラインアクティベーション>>(json);

                            foreach (var told in temps1)
                            {
                                // The untracked lookup keeps the found row out of the context, so
                                // the incoming object with the same ID can be attached without a
                                // key conflict.
                                var x = db.オンラインアクティベーション.AsNoTracking().Where(c => c.ID == told.ID).FirstOrDefault();
                                if (x == null)
                                {
                                    db.オンラインアクティベーション.Add(told);
                                    db.SaveChanges();
                                }
                                else
                                {
                                    db.オンラインアクティベーション.Attach(told);
                                    db.Entry(told).State = EntityState.Modified;
                                    db.SaveChanges();
                                }
                            }


                        }

                        // 一括削除時にも処理をする
                        if (del_json != "null" && del_json != "[]" && del_json != null)
                        {
                            var temps1 = JsonConvert.DeserializeObject<ObservableCollection<オンラインアクティベーション>>(del_json);

                            foreach (var told in temps1)
                            {
                                // IDs that are not in the table are ignored; each one found is
                                // removed and saved on its own.
                                var x = db.オンラインアクティベーション.AsNoTracking().Where(c => c.ID == told.ID).FirstOrDefault();
                                if (x != null)
                                {
                                    db.オンラインアクティベーション.Attach(told);
                                    db.オンラインアクティベーション.Remove(told);
                                    db.SaveChanges();
                                }
                            }
                        }

                        // 非ドーマント化
                        var data = db.オンラインアクティベーション.Select(x => x);
                        // Every row, including ID 1 and rows named in neither list, has データ更新日時
                        // replaced with the current local time on each write call, even a call
                        // that changed nothing else.
                        foreach (var temp in data)
                        {
                            // 保険のためにこのタイミングでクライアント情報の書き込み日時を更新する
                            temp.データ更新日時 = DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒");
                            db.オンラインアクティベーション.Attach(temp);
                            db.Entry(temp).State = EntityState.Modified;
                            // Each restamped row is saved individually, so a failure part way
                            // through leaves only the earlier rows with the new time.
                            db.SaveChanges();

                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        // A negative no returns all rows with ID above 1, ordered by ID; row 1 is
                        // excluded from every read.
                        var bulk = db.オンラインアクティベーション.AsNoTracking().Where(c => c.ID > 1).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        // Both filters apply: no = 5 returns row 5 if it is present, while no = 0
                        // or no = 1 always returns "[]".
                        var single = db.オンラインアクティベーション.AsNoTracking().Where(c => c.ID == no).Where(c => c.ID > 1).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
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
        /// Single-record flow for データバックアップ, the same as the message definition endpoints: ID 1
        /// decides insert or overwrite, and only items[0] is written.
        /// </summary>
        public string データバックアップ(long no, string json)
        {
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        var items = JsonConvert.DeserializeObject<ObservableCollection<データバックアップ>>(json);

                        var x = db.データバックアップ.AsNoTracking().Where(c => c.ID == 1).FirstOrDefault();
                        if (x == null)
                        {
                            db.データバックアップ.Add(items[0]);
                            db.SaveChanges();
                        }
                        else
                        {
                            db.データバックアップ.Attach(items[0]);
                            db.Entry(items[0]).State = EntityState.Modified;
                            db.SaveChanges();
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        var bulk = db.データバックアップ.AsNoTracking().Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        var single = db.データバックアップ.AsNoTracking().Where(c => c.ID == no).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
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
        /// List flow like オンラインアクティベーション, but without the restamp and without hiding ID 1 from
        /// reads.
        /// </summary>
        public string ユーザー管理(long no, string json, string del_json)
        {
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        if (json != "null" && json != "[]")
                        {
                            var items = JsonConvert.DeserializeObject<ObservableCollection<ユーザー管理>>(json);

                            foreach (var item in items)
                            {
                                // Each record is looked up by ID without tracking. A new ID is
                                // inserted, an existing one is fully overwritten, and each record
                                // gets its own save.
                                var x = db.ユーザー管理.AsNoTracking().Where(c => c.ID == item.ID).FirstOrDefault();
                                if (x == null)
                                {
                                    db.ユーザー管理.Add(item);
                                    db.SaveChanges();
                                }
                                else
                                {
                                    db.ユーザー管理.Attach(item);
                                    db.Entry(item).State = EntityState.Modified;
                                    db.SaveChanges();
                                }
                            }
                        }

                        // 一括削除時にも処理をする
                        if (del_json != "null" && del_json != "[]" && del_json != null)
                        {
                            var items = JsonConvert.DeserializeObject<ObservableCollection<ユーザー管理>>(del_json);

                            foreach (var item in items)
                            {
                                var x = db.ユーザー管理.AsNoTracking().Where(c => c.ID == item.ID).FirstOrDefault();
                                // Only IDs that currently exist are removed; unknown IDs cause no
                                // error and no change.
                                if (x != null)
                                {
                                    db.ユーザー管理.Attach(item);
                                    db.ユーザー管理.Remove(item);
                                    db.SaveChanges();
                                }
                            }
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        var bulk = db.ユーザー管理.AsNoTracking().Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        var single = db.ユーザー管理.AsNoTracking().Where(c => c.ID == no).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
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
        /// Single-record flow for CSVデータ出力: the existence check uses ID 1, and only items[0] is
        /// inserted or overwritten.
        /// </summary>
        public string CSVデータ出力(long no, string json)
        {
            string 共有フォルダ = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string DBファイル = 共有フォルダ + @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
            string 接続文字列 = "DATA Source=" + DBファイル;
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(接続文字列))
                using (var db = new Model_SCS(cn))
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        var items = JsonConvert.DeserializeObject<ObservableCollection<CSVデータ出力>>(json);

                        var x = db.CSVデータ出力.AsNoTracking().Where(c => c.ID == 1).FirstOrDefault();
                        if (x == null)
                        {
                            db.CSVデータ出力.Add(items[0]);
                            db.SaveChanges();
                        }
                        else
                        {
                            db.CSVデータ出力.Attach(items[0]);
                            db.Entry(items[0]).State = EntityState.Modified;
                            db.SaveChanges();
                        }

                        return "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                    }
                    else if (no < 0)
                    {
                        var bulk = db.CSVデータ出力.AsNoTracking().Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(bulk, Formatting.None);
                    }
                    else
                    {
                        // For example, no = 1 returns the stored settings row as a one-element
                        // array when it exists, and "[]" otherwise.
                        var single = db.CSVデータ出力.AsNoTracking().Where(c => c.ID == no).Select(x => x).OrderBy(c => c.ID);
                        return JsonConvert.SerializeObject(single, Formatting.None);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace, so the log line and the reply
                // carry the same text.
                logger.Error(ex.Message);
                return "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
            }
        }
    }
}
