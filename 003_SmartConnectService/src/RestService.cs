/*
 * Serves one REST operation on the incoming-call records kept in a local SQLite database, in one
 * of two modes chosen by upd_json. When upd_json has content, it deserializes a list of records
 * and overwrites each one whose ID already exists, saving them one at a time, then answers with a
 * fixed success object. Otherwise it builds a query from four independent choices: an ID filter
 * (no), a row cap (top), the sort direction (descending) and a customer and phone-number filter
 * (k_id, from). The matching rows go back as a JSON array. The connection and entity context live
 * only for the call, and any exception is logged and returned as a JSON object whose result is
 * False.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Net.Mail;
using System.Collections.ObjectModel;
using System.Data.SqlClient;

namespace SmartConnectService
{
    //別ドメイン間通信問題を解決する属性
    [MyBehavior]
    public partial class RestService : IRestService
    {

        // top>0 の場合は 降順フラグ descending と 顧客ID k_id を指定可能です。
        // from  電話番号(着信元TELや転送番号･保留転送番号、内線番号）のリストを指定してください。この条件で絞込検索します。
        //JSON形式でデータ返却されます。

        public string 着信記録(long no, int top = 0, bool descending = true, long k_id = 0, string[] from = null, string upd_json = null)    //いろいろな検索ができるようにしています。
        {
            // Holds the JSON text sent back to the caller. The update path sets it to a result
            // object, and every query path sets it to a serialized array, because each switch
            // below has a default branch. So the initial empty string is replaced on every path
            // that finishes without an exception.
            string data = "";

            // One try block covers building the path, opening the database, deserializing
            // upd_json, running the queries and serializing the results. A failure at any of these
            // steps lands in the single catch at the end, so callers always receive a JSON string
            // rather than a service fault.
            try
            {
                // CommonApplicationData is the machine-wide data folder, not a per-user one. The
                // service therefore reads the same database file whichever account it runs under,
                // as long as that account can read and write the folder.
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The separator is concatenated by hand before the fixed relative sub-path, so
                // Path.Combine gets a single argument and returns it unchanged. The database file
                // name and its folders are fixed here, and the file is not created or checked for
                // before the connection is built.
                var path = Path.Combine(folder + @"\" + @"EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db");
                // The connection string carries only the data source. No other options such as
                // pooling or journal mode are set, so the SQLite provider's defaults apply.
                string connectionString = "DATA Source=" + path;
                // The connection is not opened explicitly here. It is handed to the entity context
                // below, which uses it for the queries and SaveChanges calls. The outer using
                // disposes it after the inner using has disposed the context.
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    // The context wraps the connection created just above. Every LINQ query below
                    // is lazy and only runs when JsonConvert enumerates it. For that reason each
                    // query is serialized inside this block, while both the context and the
                    // connection are still alive; moving serialization outside would enumerate
                    // against a disposed context and throw.
                    using (var context = new Model_SCS(conn))
                    {
                        // Mode switch. Any non-empty upd_json selects update mode, and then no,
                        // top, descending, k_id and from are all ignored. A null or empty string
                        // selects query mode. A caller cannot update and query in one call.
                        if (!string.IsNullOrEmpty(upd_json))
                        {
                            //設定を記録
                            if (upd_json != "null" && upd_json != "[]")
                            {
                                // Json.NET maps each array element onto a 着信記録 entity by property
                                // name. Malformed JSON or values that cannot convert to the
                                // property types throw here, before any row is written, so nothing
                                // from this call is saved in that case.
                                var resultObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<着信記録>>(upd_json);

                                // Items are handled strictly in array order, and each one is saved
                                // on its own. If item three of five fails, items one and two are
                                // already committed, and the caller still receives a False result
                                // for the whole call.
                                foreach (var obj in resultObject)
                                {
                                    // The existence check reads the row by ID with AsNoTracking,
                                    // so the loaded copy is not added to the context. That matters
                                    // for the Attach below: had this copy been tracked, attaching
                                    // a second instance with the same key would conflict with it.
                                    var entity = context.着信記録.AsNoTracking().Where(x => x.ID == obj.ID).FirstOrDefault();
                                    // IDs that are not in the table are skipped without error and
                                    // without inserting. The update mode can only modify existing
                                    // rows, never create them, and the caller is not told which
                                    // items were skipped.
                                    if (entity == null)
                                    {
                                        //Nothing Todo ...
                                    }
                                    else
                                    {
                                        // The deserialized object itself is attached and tracked
                                        // from here on. If upd_json holds the same ID twice, the
                                        // second Attach meets the already-tracked first instance,
                                        // and Entity Framework throws for the duplicate key. The
                                        // earlier save stands, and the catch reports False.
                                        context.着信記録.Attach(obj);
                                        // Marking the whole entity Modified makes SaveChanges
                                        // write every mapped column from the incoming object, not
                                        // only the ones the JSON mentioned. A property left out of
                                        // the JSON keeps its default value from deserialization
                                        // and overwrites the stored value. Callers must therefore
                                        // send complete records.
                                        context.Entry(obj).State = System.Data.Entity.EntityState.Modified;

                                        // SaveChanges runs once per existing item, so each update
                                        // is its own write with no transaction spanning the loop.
                                        // With 100 items this means 100 separate saves, and a
                                        // failure part-way leaves the earlier rows changed.
                                        context.SaveChanges();
                                    }


                                }
                            }
                            // The same success object is returned whether zero, some or all items
                            // matched existing rows, and also for "null" and "[]". Its shape, an
                            // object with result and msg, differs from the query mode's JSON
                            // array, which lets callers tell the two answers apart.
                            data = "{\"result\":\"True\",\"msg\":\"正常終了\"}";
                        }
                        else
                        {
                            //参照=======================================================

#pragma warning disable CS0219 // Variable is assigned but its value is never used
                            string _from0 = "";
                            // Together with _from0 above, these six slots hold up to the first six
                            // numbers from the from array, as plain strings the query lambdas can
                            // capture. Each starts as an empty string, so any slot beyond the
                            // supplied count stays empty, although only the filled slots are
                            // compared in the numbered switch cases below.
                            string _from1 = "";
                            string _from2 = "";
                            string _from3 = "";
                            string _from4 = "";
                            string _from5 = "";
#pragma warning restore CS0219 // Variable is assigned but its value is never used

                            // When from is null all six slots stay empty, and every query branch
                            // below also checks from != null before using them. A null from
                            // therefore means "no phone-number condition at all", which differs
                            // from an empty array.
                            if (from != null)
                            {
                                // Each length block copies exactly that many entries and maps a
                                // null entry to an empty string, so the queries never compare
                                // against null. For example, from = {"A", null} fills _from0 with
                                // "A" and _from1 with "", and leaves the rest empty.
                                if (from.Length == 1)
                                {
                                    _from0 = from[0] ?? "";
                                }
                                // The length checks are separate ifs, not else-ifs, but the
                                // lengths are mutually exclusive, so only one block runs. The
                                // 1-to-5 blocks and the 6-or-more block copy the same leading
                                // entries, differing only in how many slots they fill.
                                if (from.Length == 2)
                                {
                                    _from0 = from[0] ?? "";
                                    _from1 = from[1] ?? "";
                                }
                                if (from.Length == 3)
                                {
                                    _from0 = from[0] ?? "";
                                    _from1 = from[1] ?? "";
                                    _from2 = from[2] ?? "";
                                }
                                if (from.Length == 4)
                                {
                                    _from0 = from[0] ?? "";
                                    _from1 = from[1] ?? "";
                                    _from2 = from[2] ?? "";
                                    _from3 = from[3] ?? "";
                                }
                                if (from.Length == 5)
                                {
                                    _from0 = from[0] ?? "";
                                    _from1 = from[1] ?? "";
                                    _from2 = from[2] ?? "";
                                    _from3 = from[3] ?? "";
                                    _from4 = from[4] ?? "";
                                }
                                // Arrays longer than six fill all six slots from their first six
                                // entries and ignore the rest. For example, with eight numbers the
                                // seventh and eighth take no part in any filter, so rows matching
                                // only those numbers are not returned.
                                if (from.Length >= 6)
                                {
                                    _from0 = from[0] ?? "";
                                    _from1 = from[1] ?? "";
                                    _from2 = from[2] ?? "";
                                    _from3 = from[3] ?? "";
                                    _from4 = from[4] ?? "";
                                    _from5 = from[5] ?? "";
                                }
                            }

                            {
                                // A negative no means "no record-number filter", and this half of
                                // the tree never mentions ID. A value of zero or more takes the
                                // else half, which adds ID == no to every query. Note that no = 0
                                // filters for ID 0 rather than meaning "all".
                                if (no < 0)
                                {
                                    // A positive top caps the result with Take(top) after
                                    // filtering and sorting. Zero or any negative top takes the
                                    // else branch, which has no Take and returns every matching
                                    // row.
                                    if (top > 0)
                                    {
                                        //最初の一覧画面情報用に使用
                                        if (descending)
                                        {
                                            // A k_id of zero means "no customer filter". Any other
                                            // value, including a negative one, is compared against
                                            // 顧客ID. When a phone list is also given, the two
                                            // conditions are joined with OR, so a row qualifies by
                                            // either its customer or its number.
                                            if (k_id != 0)
                                            {
                                                // With a customer ID and a phone list, the switch
                                                // below picks a query whose OR chain holds the
                                                // customer test plus one phone test per supplied
                                                // number, up to six.
                                                if (from != null)
                                                {
                                                    // The case number is the length of from, and the
                                                    // query in each case compares 相手TEL against exactly
                                                    // that many slots. Length 0 and lengths above six
                                                    // fall to default.
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: k_id = 5, from = {"A"}, top = 20. The
                                                                // query keeps rows where 顧客ID is 5 or 相手TEL is "A",
                                                                // sorts them newest first by 着信日時 and keeps the
                                                                // first 20. Entity Framework translates ordering,
                                                                // filter and Take into one SQL statement, so Take
                                                                // counts only rows that passed the filter.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Take(top).Select(x => x);
                                                                // SerializeObject enumerates the query here, which
                                                                // is when the SQL actually runs. The rows become a
                                                                // JSON array with no indentation; no matching rows
                                                                // gives "[]". Rows sharing the same 着信日時 have no
                                                                // tie-breaking order, so their relative position may
                                                                // vary.
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                // Two numbers give three OR terms. For example, k_id
                                                                // = 5 with from = {"A", "B"} returns rows for
                                                                // customer 5, plus rows whose 相手TEL is "A" or "B"
                                                                // under any customer, newest first, capped at top.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                // Three numbers extend the OR chain to four terms;
                                                                // the ordering by 着信日時 descending and the Take(top)
                                                                // cap are the same as in the smaller cases.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six numbers give the longest chain, the customer
                                                                // test plus six phone tests. This is the most that
                                                                // any query in this method compares, whatever the
                                                                // array length.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        // Default covers two different situations. For
                                                        // arrays longer than six, the six slots came from
                                                        // the first six entries, so it behaves like case 6.
                                                        // For an empty array every slot is "", so the phone
                                                        // terms match only rows whose 相手TEL is an empty
                                                        // string, and otherwise just customer k_id rows come
                                                        // back.
                                                        default:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // With from null only the customer condition
                                                    // applies. For example, k_id = 5 and top = 10
                                                    // returns the ten newest rows of customer 5.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // Customer filter off: any phone list given is now
                                                // the only filter, so the switch below builds an OR
                                                // chain of phone tests alone.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: from = {"A"}, top = 20 returns the 20
                                                                // newest rows whose 相手TEL is exactly "A". The match
                                                                // is plain string equality, so "A" with different
                                                                // punctuation or spacing in the stored number does
                                                                // not match.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                // Two numbers: a row is kept if its 相手TEL equals
                                                                // either one; the result is still ordered newest
                                                                // first and capped at top.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests with no customer term. As in every
                                                                // branch, this is the most numbers compared, and any
                                                                // entries beyond the sixth in from were already
                                                                // dropped when the slots were filled.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // With no customer term, an empty from array makes
                                                                // every test compare against "". Only rows with an
                                                                // empty 相手TEL come back, not the whole table as when
                                                                // from is null. For arrays longer than six this
                                                                // matches case 6.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // No filters at all: the newest top rows of the
                                                    // whole table. For example, top = 50 returns the 50
                                                    // most recent calls.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Ascending mirror of the branch above. Rows are
                                            // sorted oldest first, so Take(top) keeps the oldest
                                            // matching rows rather than the newest. The customer
                                            // and phone filters work exactly as in the descending
                                            // half.
                                            if (k_id != 0)
                                            {
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: k_id = 5, from = {"A"}, top = 20 returns
                                                                // the 20 earliest rows that belong to customer 5 or
                                                                // came from "A".
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Customer plus six phone tests, oldest first,
                                                                // capped at top.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // Same two meanings of default as in the descending
                                                                // half: an empty array compares the phone terms
                                                                // against "", and an array longer than six uses its
                                                                // first six entries.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Customer-only filter, oldest first. For example,
                                                    // k_id = 5 with top = 3 gives the first three calls
                                                    // recorded for that customer.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // Ascending, no customer filter: the phone list,
                                                // when given, is the only filter.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // A single number, oldest first: the earliest top
                                                                // calls whose 相手TEL equals "A" in the example {"A"}.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // An empty array here returns only rows with an
                                                                // empty 相手TEL, the first top of them by 着信日時; arrays
                                                                // longer than six behave like case 6.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // No filters, oldest first: the first top rows ever
                                                    // recorded, by 着信日時.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //最近の履歴
                                        if (descending)
                                        {
                                            // top is zero or negative here, so none of the queries
                                            // in this half call Take, and every matching row is
                                            // returned. On a large table this can be the whole
                                            // table serialized into one JSON string.
                                            if (k_id != 0)
                                            {
                                                // Customer and phone list, newest first, no cap: the
                                                // same OR chains as the capped branch above, but
                                                // returning all matches.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: k_id = 5, from = {"A"}, top = 0 returns
                                                                // every row of customer 5 or from "A", newest first.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests plus the customer term, uncapped.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // Default again serves both the empty array, where
                                                                // the phone terms compare against "", and arrays
                                                                // longer than six, trimmed to their first six
                                                                // entries; there is no row cap here.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // All rows of customer k_id, newest first, without a
                                                    // cap.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.顧客ID == k_id).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // No customer filter and no cap: only the phone list
                                                // restricts the rows when it is present.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Every call whose 相手TEL equals the one supplied
                                                                // number, newest first.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests alone, uncapped.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // With an empty array this returns every row whose
                                                                // 相手TEL is an empty string; with more than six
                                                                // numbers it matches case 6.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // No filters and no cap: the entire table, newest
                                                    // first. This is what a call with only no negative,
                                                    // and every other parameter at its default,
                                                    // receives.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Ascending and uncapped: same filters as above,
                                            // oldest first, all matches.
                                            if (k_id != 0)
                                            {
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: k_id = 5, from = {"A"} returns every row
                                                                // of customer 5 or from "A", oldest first.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Customer plus six phone tests, oldest first, all
                                                                // matches.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // Empty array means phone terms compare against "";
                                                                // longer arrays use their first six numbers; no cap.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // All rows of customer k_id in ascending 着信日時 order.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.顧客ID == k_id).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // No customer filter, ascending, uncapped: the phone
                                                // list alone filters when present.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Every call from the one supplied number, oldest
                                                                // first.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests alone, oldest first, uncapped.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // An empty array yields only rows with an empty
                                                                // 相手TEL; more than six numbers behaves like case 6.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // The entire table in ascending 着信日時 order, with no
                                                    // filter and no cap.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // From here on no is zero or more, and every query adds ID ==
                                    // no as a separate Where. Separate Where calls combine with
                                    // AND, so the customer and phone OR chain can only narrow the
                                    // single-ID result, never widen it.
                                    if (top > 0)
                                    {
                                        //履歴番号で絞る
                                        //最初の一覧画面情報用に使用
                                        if (descending)
                                        {
                                            // With top > 0, Take(top) is applied, but after the ID
                                            // filter there is at most one row if ID is the table's
                                            // key. In that case the cap and the sort order make no
                                            // practical difference to what is returned.
                                            if (k_id != 0)
                                            {
                                                // Record number plus customer and phone filters: the
                                                // row with ID no is returned only if it also belongs
                                                // to customer k_id or its 相手TEL is in the list.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {

                                                                // Example: no = 42, k_id = 5, from = {"A"}, top =
                                                                // 10. Row 42 is returned if its 顧客ID is 5 or its
                                                                // 相手TEL is "A"; otherwise the result is "[]". The
                                                                // caller cannot tell "no such ID" from "ID exists
                                                                // but did not match".
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests ANDed with the ID filter; the row
                                                                // must match the ID and at least one of the customer
                                                                // or number tests.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // For an empty array the phone terms compare against
                                                                // "", so row no must belong to customer k_id or have
                                                                // an empty 相手TEL; longer arrays use their first six
                                                                // numbers.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // ID and customer both required: row no comes back
                                                    // only if its 顧客ID equals k_id.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // No customer filter: the ID alone, or the ID ANDed
                                                // with the phone list when one is given.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Row no is returned only if its 相手TEL equals the
                                                                // supplied number.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // With no customer term, an empty array requires row
                                                                // no to have an empty 相手TEL; it is not the same as
                                                                // passing from as null.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Only the ID filter: the row with ID no, or "[]" if
                                                    // none exists. This is the plain lookup of a single
                                                    // record.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Ascending mirror of the ID-filtered, capped branch.
                                            // With one row at most, the direction changes nothing
                                            // in the output.
                                            if (k_id != 0)
                                            {
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: no = 42, k_id = 5, from = {"A"} gives row
                                                                // 42 if it is customer 5's or came from "A",
                                                                // otherwise "[]".
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests ANDed with the ID filter,
                                                                // ascending, capped.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // Empty array: phone terms compare against "". More
                                                                // than six numbers: first six only.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // ID and customer both required, ascending order,
                                                    // capped.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // Ascending, no customer filter: the ID, optionally
                                                // ANDed with the phone list.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Row no is kept only if its 相手TEL equals the one
                                                                // supplied number.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // Default with no customer term: an empty array
                                                                // demands an empty 相手TEL on row no.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Take(top).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Only the ID filter, ascending and capped.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Take(top).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // ID filter without a cap. Because top is zero or
                                        // negative, no Take is added, which for a single-ID lookup
                                        // returns the same rows as the capped branches.
                                        if (descending)
                                        {
                                            // Customer filter on: row no must also match k_id or
                                            // one of the numbers.
                                            if (k_id != 0)
                                            {
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: no = 42, k_id = 5, from = {"A"}, top = 0
                                                                // returns row 42 if it is customer 5's or came from
                                                                // "A".
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests ANDed with the ID, newest first,
                                                                // uncapped.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // An empty array makes the phone terms compare
                                                                // against ""; more than six numbers uses the first
                                                                // six.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Row no only if its 顧客ID equals k_id.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // No customer filter, uncapped: ID alone or ID plus
                                                // phone list.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Row no only if its 相手TEL equals the supplied
                                                                // number.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // With no customer term, an empty from array
                                                                // requires row no to have an empty 相手TEL.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Single-record lookup by ID with no other
                                                    // condition; the default top of zero leads here when
                                                    // no is zero or more.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderByDescending(x => x.着信日時).Where(x => x.ID == no).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Ascending, uncapped, with the ID filter; the
                                            // customer and number rules are the same as in the
                                            // branches above.
                                            if (k_id != 0)
                                            {
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Example: no = 42, k_id = 5, from = {"A"} returns
                                                                // row 42 if customer 5 owns it or it came from "A".
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                // Six phone tests ANDed with the ID filter,
                                                                // ascending, uncapped.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // Empty array: phone terms compare against "". More
                                                                // than six numbers: the first six only.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id || x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Row no only if it belongs to customer k_id.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.顧客ID == k_id).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                            else
                                            {
                                                // Last branch: ID filter, ascending, no cap, no
                                                // customer filter; the phone list is used when it is
                                                // present.
                                                if (from != null)
                                                {
                                                    switch (from.Length)
                                                    {
                                                        case 1:
                                                            {
                                                                // Row no only if its 相手TEL equals the supplied
                                                                // number.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 2:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 3:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 4:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 5:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        case 6:
                                                            {
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                        default:
                                                            {
                                                                // An empty array here requires row no to have an
                                                                // empty 相手TEL; arrays longer than six use their
                                                                // first six numbers.
                                                                var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Where(x => x.相手TEL == _from0 || x.相手TEL == _from1 || x.相手TEL == _from2 || x.相手TEL == _from3 || x.相手TEL == _from4 || x.相手TEL == _from5).Select(x => x);
                                                                data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                                break;
                                                            }
                                                    }
                                                }
                                                else
                                                {
                                                    // Only the ID filter, ascending: the row with ID no,
                                                    // or "[]" if it does not exist.
                                                    var vs2 = context.着信記録.AsNoTracking().OrderBy(x => x.着信日時).Where(x => x.ID == no).Select(x => x);
                                                    data = Newtonsoft.Json.JsonConvert.SerializeObject(vs2, Newtonsoft.Json.Formatting.None);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without its type or stack trace. Partial
                // updates already saved in update mode are not rolled back here.
                logger.Error(ex.Message);
                // JsonConvert.ToString quotes and escapes the message, so quotes, backslashes or
                // line breaks inside it still give a valid JSON string for msg. The False object
                // has the same shape as the success object, so callers can check the result field
                // in both.
                data = "{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}";
                // Returning here leaves data holding the error object; the return below is reached
                // only when no exception occurred.
                return data;
            }


            // On success data is either the update success object or a JSON array of matching
            // rows, "[]" when none matched.
            return data;
        }

    }
}
