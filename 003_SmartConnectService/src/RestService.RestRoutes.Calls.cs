/*
 * Turns REST requests into calls on per-table helpers and returns the helper's JSON text. Most
 * helpers take a selected ID, a data JSON array and a delete JSON array. GET handlers pass -1 or a
 * parsed path number with both arrays null. POST forces the body's ID to 0 and selects -1. PUT
 * copies the path ID into the body. DELETE passes "[]" as data and a one-row delete array holding
 * only the ID. Every handler catches any exception, logs its message and returns result "False"
 * with that message: as a JSON stream for GET, as a Response object otherwise.
 */
using System;
using System.Configuration.Install;
using System.Linq;
using System.ServiceModel.Web;
using System.Text;
using System.IO;
using System.Web;
using System.Data;
using System.Xml.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Management;
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
#pragma warning disable CA2000
#pragma warning disable CA1812

namespace SmartConnectService
{
    public partial class RestService : IRestService
    {
        /// <summary>
        /// Lists incoming lines by passing -1 as the selected line number; only this -1 separates
        /// it from the _value variant. With no data or delete rows the helper only reads.
        /// </summary>
        public  Stream  GET_ContainmentLine()
        {
            try
            {
                Int64 選択回線No = -1;
                string データJSON = null;
                string 削除JSON = null;
                // The three locals are passed positionally as selector, data rows and delete rows,
                // the argument order shared by all the three-argument helpers in this file.
                string Json = this.収容回線(選択回線No, データJSON, 削除JSON);
                // The helper's string is encoded as UTF-8 into a new MemoryStream and returned
                // unchanged, so the response body is exactly the JSON that 収容回線 built; nothing
                // here parses or reshapes it.
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                // Only ex.Message is logged, so the exception type and stack trace never reach the
                // logger from this handler.
                logger.Error(ex.Message);
                // JsonConvert.ToString wraps the message in quotes and escapes it, so a message
                // such as say "hi" becomes "say \"hi\"" and the hand-built body stays valid JSON;
                // result is the string "False", not a JSON boolean.
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads one line chosen by the path. Int64.Parse accepts e.g. "12" as 12, while "abc", an
        /// empty segment or a number past Int64 range throws inside the try and yields the False
        /// error body.
        /// </summary>
        public  Stream  GET_ContainmentLine_value(string value)
        {
            try
            {
                Int64 選択回線No = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                // Apart from the selector, the call is identical to the list variant, so whether
                // one row or all rows come back is decided inside 収容回線 from this number alone.
                string Json = this.収容回線(選択回線No, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one containment line from the request body; the helper's reply is read back as a
        /// Response rather than streamed.
        /// </summary>
        public  Response  POST_ContainmentLine(Request_ContainmentLine req)
        {
            try
            {
                // The body is refused only when all five members still hold their defaults (0 or
                // null), as a body naming none of them would leave them; setting any one, e.g.
                // just 種別, passes. A null req throws here and ends in the catch.
                if ( req.回線No == 0 && req.着信TEL == null && req.種別 == null && req.代表TEL == null && req.代理内線番号 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    // This fixed message goes back with result "False" without calling the helper,
                    // so nothing is written for an empty body.
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                // -1 tells the helper that no existing line is selected; the row to add travels
                // only in データJSON.
                Int64 選択回線No = -1L;
                string 削除JSON = null;

                // The check above runs first, so a body holding only 回線No 5 passes it and is then
                // sent with 回線No 0 and every other member null; a client-chosen number never
                // reaches the helper on insert.
                req.回線No = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // Wrapping makes a one-element JSON array, e.g. {"回線No":0,...} becomes
                // [{"回線No":0,...}], the row-list shape every write in this file sends.
                データJSON = "[" + データJSON + "]";

                // Serialised data goes in the second argument, the slot that the list call leaves
                // null; -1 marks no existing line as selected.
                string Json = this.収容回線(選択回線No, データJSON, 削除JSON);
                
                // The helper's JSON is mapped onto Response; text that Json.NET cannot read as a
                // Response throws here and is turned into a False Response by the catch.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                // Write handlers report failures as a Response object built in code, while GET
                // handlers build the error JSON string by hand.
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the line whose number is in the path, using the same five-member emptiness test
        /// as POST.
        /// </summary>
        public  Response  PUT_ContainmentLine_value(string value,Request_ContainmentLine req)
        {
            try
            {
                // The emptiness test runs before value is parsed, so an empty body is refused with
                // the fixed message even when the path is not a number.
                if ( req.回線No == 0 && req.着信TEL == null && req.種別 == null && req.代表TEL == null && req.代理内線番号 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択回線No = Int64.Parse(value);
                string 削除JSON = null;
                // The path number overrides any 回線No in the body, e.g. PUT on 7 with 回線No 3 in the
                // body sends 回線No 7, so the selector and the single data row always name the same
                // line.
                req.回線No = 選択回線No;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                // Unlike POST, the selector here is the real line number rather than -1, and
                // 削除JSON stays null, so no row is marked for removal.
                string Json = this.収容回線(選択回線No, データJSON, 削除JSON);
                
                // The reply follows the same Response mapping as POST, so parse failures in the
                // helper's text surface as a False Response.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Removes the line named by the path; no body is read, so only the number matters.
        /// </summary>
        public  Response  DELETE_ContainmentLine_value(string value)
        {
            try
            {
                Int64 選択回線No = Int64.Parse(value);
                // "[]" stands for an empty list of rows to write, as opposed to the null that list
                // calls send, and keeps this call apart from a read.
                string データJSON = "[]";
                string 削除JSON = null;

                // A fresh request object is used so the delete row carries only the line number;
                // its other members keep the type's defaults.
                Request_ContainmentLine req = new Request_ContainmentLine();
                req.回線No = 選択回線No;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // For value "9" this yields a one-element array whose 回線No is 9, placed in the
                // delete slot.
                削除JSON = "[" + 削除JSON + "]";

                // Both the data and delete arguments are non-null only on deletes; the selector
                // repeats the same number as the delete row.
                string Json = this.収容回線(選択回線No, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Lists SIP server connection settings with the same -1 selector and null arrays as the
        /// line list.
        /// </summary>
        public  Stream  GET_SIP_ServerConnection()
        {
            try
            {
                Int64 選択ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                // The SIPサーバー接続設定 reply is streamed as is; its shape is set entirely by that
                // helper.
                string Json = this.SIPサーバー接続設定(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                // Any failure, including one thrown inside the helper, becomes the same hand-built
                // False body as the other GET routes.
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_SIP_ServerConnection_value(string value)
        {
            try
            {
                // The path segment must parse as Int64, e.g. "3" selects 3; anything else throws
                // and returns the False body.
                Int64 選択ID = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.SIPサーバー接続設定(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one SIP connection setting; the client's ID is discarded before the helper is
        /// called.
        /// </summary>
        public  Response  POST_SIP_ServerConnection(Request_SIP_ServerConnection req)
        {
            try
            {
                // Twelve members are tested; the body passes when any one differs from its
                // default, e.g. only ポート番号 set. A member added to Request_SIP_ServerConnection but
                // not to this test cannot by itself make a body acceptable.
                if ( req.ID == 0 && req.状態 == null && req.レジスト == null && req.接続先名 == null && req.アドレスまたはドメイン == null && req.ダイジェスト認証 == null && req.ユーザーID == null && req.パスワード == null && req.内線番号 == null && req.データ更新日時 == null && req.最終マイグレーション日時 == null && req.ポート番号 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = -1L;
                string 削除JSON = null;

                // ID is zeroed after the test, so a body carrying only ID passes the test but
                // reaches the helper as a row with ID 0 and every tested member null.
                req.ID = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // All members, including ユーザーID and パスワード as received, go into the single-row
                // array handed to the helper.
                データJSON = "[" + データJSON + "]";

                // -1 as 選択ID with non-null data and null delete is the add pattern shared with the
                // other POST handlers here.
                string Json = this.SIPサーバー接続設定(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the SIP setting named by the path, with the same twelve-member emptiness test as
        /// POST.
        /// </summary>
        public  Response  PUT_SIP_ServerConnection_value(string value,Request_SIP_ServerConnection req)
        {
            try
            {
                if ( req.ID == 0 && req.状態 == null && req.レジスト == null && req.接続先名 == null && req.アドレスまたはドメイン == null && req.ダイジェスト認証 == null && req.ユーザーID == null && req.パスワード == null && req.内線番号 == null && req.データ更新日時 == null && req.最終マイグレーション日時 == null && req.ポート番号 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = Int64.Parse(value);
                string 削除JSON = null;
                // The path ID replaces the body's ID, e.g. path "4" with body ID 2 sends ID 4 both
                // as selector and inside the row.
                req.ID = 選択ID;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                // Only the data array is filled; 削除JSON stays null, so this call updates and does
                // not remove.
                string Json = this.SIPサーバー接続設定(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Deletes the SIP setting named by the path; no request body is read.
        /// </summary>
        public  Response  DELETE_SIP_ServerConnection_value(string value)
        {
            try
            {
                Int64 選択ID = Int64.Parse(value);
                // "[]" signals no rows to write while the delete array below names the row to
                // remove.
                string データJSON = "[]";
                string 削除JSON = null;

                Request_SIP_ServerConnection req = new Request_SIP_ServerConnection();
                req.ID = 選択ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The delete array holds one object whose ID is the parsed path number; other
                // members keep the type's defaults.
                削除JSON = "[" + 削除JSON + "]";

                // The same ID appears as selector and inside the delete row.
                string Json = this.SIPサーバー接続設定(選択ID, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Lists connected clients; 接続中クライアント takes only a selector, so no data or delete arrays
        /// are built here.
        /// </summary>
        public  Stream  GET_ConnectedClient()
        {
            try
            {
                Int64 選択ID = -1;
                // -1 is passed as the selector, the same all-rows marker the other list routes
                // use.
                string Json = this.接続中クライアント(選択ID);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_ConnectedClient_value(string value)
        {
            try
            {
                // A non-numeric or out-of-range segment throws before the helper runs and returns
                // the False body.
                Int64 選択ID = Int64.Parse(value);
                string Json = this.接続中クライアント(選択ID);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Lists the whole customer address book, with -1 as customer ID and no data or delete
        /// rows.
        /// </summary>
        public  Stream  GET_CustomerAddress()
        {
            try
            {
                Int64 選択顧客ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                // 顧客アドレス帳 receives -1 and two nulls, the same read pattern as the other list
                // routes.
                string Json = this.顧客アドレス帳(選択顧客ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_CustomerAddress_value(string value)
        {
            try
            {
                // The path value must parse as Int64; e.g. "105" selects customer 105, while "x"
                // returns the False body.
                Int64 選択顧客ID = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.顧客アドレス帳(選択顧客ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one customer address-book entry; 顧客ID from the body is replaced by 0 before the
        /// helper runs.
        /// </summary>
        public  Response  POST_CustomerAddress(Request_CustomerAddress req)
        {
            try
            {
                // Twenty-five members are tested, and the body is refused only when every one is 0
                // (顧客ID) or null. A member added to Request_CustomerAddress but not listed here
                // cannot by itself make a body acceptable.
                if ( req.顧客ID == 0 && req.FAX == null && req.IP電話 == null && req.URL == null && req.メモ == null && req.会社名 == null && req.会社名ふりがな == null && req.住所1 == null && req.住所2 == null && req.役職 == null && req.担当者名ふりがな == null && req.携帯電話 == null && req.生年月日 == null && req.連絡先 == null && req.連絡方法 == null && req.部署 == null && req.郵便番号 == null && req.電子メール1 == null && req.電子メール2 == null && req.電話1 == null && req.電話2 == null && req.電話3 == null && req.顔写真イメージ == null && req.性別 == null && req.担当者名 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択顧客ID = -1L;
                string 削除JSON = null;

                // Zeroing happens after the test, so a body holding only 顧客ID passes it yet
                // reaches the helper with 顧客ID 0 and all other members null.
                req.顧客ID = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The single-row array carries every member, including 顧客写真イメージ data as received,
                // to the helper.
                データJSON = "[" + データJSON + "]";

                // -1 as 選択顧客ID plus a non-null data array and null delete array is the add
                // pattern.
                string Json = this.顧客アドレス帳(選択顧客ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the customer entry named by the path, with the same twenty-five-member test as
        /// POST.
        /// </summary>
        public  Response  PUT_CustomerAddress_value(string value,Request_CustomerAddress req)
        {
            try
            {
                if ( req.顧客ID == 0 && req.FAX == null && req.IP電話 == null && req.URL == null && req.メモ == null && req.会社名 == null && req.会社名ふりがな == null && req.住所1 == null && req.住所2 == null && req.役職 == null && req.担当者名ふりがな == null && req.携帯電話 == null && req.生年月日 == null && req.連絡先 == null && req.連絡方法 == null && req.部署 == null && req.郵便番号 == null && req.電子メール1 == null && req.電子メール2 == null && req.電話1 == null && req.電話2 == null && req.電話3 == null && req.顔写真イメージ == null && req.性別 == null && req.担当者名 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択顧客ID = Int64.Parse(value);
                string 削除JSON = null;
                // The path ID wins over the body's 顧客ID, so PUT on 20 with 顧客ID 21 in the body
                // updates with 20 in both places.
                req.顧客ID = 選択顧客ID;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.顧客アドレス帳(選択顧客ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Deletes the customer entry named by the path; any request body is ignored.
        /// </summary>
        public  Response  DELETE_CustomerAddress_value(string value)
        {
            try
            {
                Int64 選択顧客ID = Int64.Parse(value);
                string データJSON = "[]";
                string 削除JSON = null;

                Request_CustomerAddress req = new Request_CustomerAddress();
                // Only 顧客ID is set; the other twenty-four members keep the type's defaults in the
                // serialised delete row.
                req.顧客ID = 選択顧客ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                削除JSON = "[" + 削除JSON + "]";

                // "[]" data with a one-row delete array, e.g. ID 8 gives a delete array holding
                // one object with 顧客ID 8.
                string Json = this.顧客アドレス帳(選択顧客ID, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Lists incoming-call records with fixed defaults: up to 300 rows, descending order,
        /// customer ID 0, no caller-number filter, no rows to update.
        /// </summary>
        public  Stream  GET_ReceivedCall_Record()
        {
            try
            {
                Int64 選択ID = -1;
                string 更新JSON = null;
                // Arguments in order: selector, extraction count, descending flag, customer ID,
                // caller-number list, update rows.
                string Json = this.着信記録(選択ID, 300, true, 0L, null, 更新JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_ReceivedCall_Record_value(string value)
        {
            try
            {
                // Only the selector comes from the path; count 300, descending order, customer 0
                // and no caller filter stay fixed.
                Int64 選択ID = Int64.Parse(value);
                string 更新JSON = null;
                // A null update array makes this a read in 着信記録, the same as the list route.
                string Json = this.着信記録(選択ID, 300, true, 0L, null, 更新JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Lists incoming-call records with the count, order, customer ID and caller-number filter all
        /// taken from the path.
        /// </summary>
        public  Stream  GET_ReceivedCall_Record_any_value(string top,string descending,string k_id,string from)
        {
            try
            {
                Int64 選択ID = -1;
                // top must parse as a 32-bit int; "50" gives 50, while "abc" or "3000000000"
                // throws and returns the False body.
                int 抽出個数 = int.Parse(top);
                Boolean 降順 = true;
                // ToUpper makes the match case-insensitive, so "false" or "FaLsE" gives ascending
                // order. Any other text, such as "no" or "0", falls to default and keeps
                // descending order; a null descending throws and ends in the catch.
                switch(descending.ToUpper())
                {
                    case "TRUE":
                        降順 = true;
                        break;
                    case "FALSE":
                        降順 = false;
                        break;
                    default:
                        降順 = true;
                        break;
                }
                // k_id must parse as Int64; unlike the list routes, the customer ID here is taken
                // from the path instead of fixed at 0.
                Int64 顧客ID = Int64.Parse(k_id);
                string[] 相手TEL一覧 = null;
                // "null" in any letter case means no caller-number filter. Any other value is split
                // on '&', e.g. "a&b" gives {"a", "b"}, and text without '&' gives a one-element
                // array.
                switch(from.ToUpper())
                {
                    case "NULL":
                        相手TEL一覧 = null;
                        break;
                    default:
                        // Split keeps empty entries, so "a&&b" gives {"a", "", "b"} and a trailing
                        // '&' adds an empty last element.
                        相手TEL一覧 = from.Split('&');
                        break;
                }
                string 更新JSON = null;
                // The selector stays -1 here; filtering comes only from the count, order, customer
                // ID and caller list.
                string Json = this.着信記録(選択ID, 抽出個数, 降順, 顧客ID, 相手TEL一覧, 更新JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Updates one incoming-call record named by the path; records are changed only through
        /// this PUT route in this file.
        /// </summary>
        public  Response  PUT_ReceivedCall_Record_value(string value,Request_ReceivedCall_Record req)
        {
            try
            {
                // Twelve members are tested; ID and 顧客ID are compared with 0 and the rest with
                // null, so a body with only 顧客ID 7 passes.
                if ( req.ID == 0 && req.ステータス == null && req.件名 == null && req.内容 == null && req.担当者名 == null && req.相手TEL == null && req.着信TEL == null && req.着信日時 == null && req.種別 == null && req.通知アクション == null && req.顧客ID == 0 && req.顧客名 == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = Int64.Parse(value);
                string データJSON;
                // The path ID replaces the body's ID before serialising, so the selector and the
                // update row always match.
                req.ID = 選択ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                // Passes 0 as the extraction count and null for both filters; the serialised
                // データJSON goes in as the rows to update.
                string Json = this.着信記録(選択ID, 0, true, 0L, null, データJSON);
                
                // The helper's reply to an update is read as a Response; text that does not fit
                // throws and is returned as a False Response.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        public  Stream  GET_IncomingCall_URL()
        {
            try
            {
                Int64 選択ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                // 着信時URL呼出 receives -1 and two nulls, the list pattern used throughout this file.
                string Json = this.着信時URL呼出(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_IncomingCall_URL_value(string value)
        {
            try
            {
                // A path segment that is not an Int64 throws before the helper runs and yields the
                // False body.
                Int64 選択ID = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.着信時URL呼出(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one URL-call rule; the body's ID is discarded in favour of 0.
        /// </summary>
        public  Response  POST_IncomingCall_URL(Request_IncomingCall_URL req)
        {
            try
            {
                // Five members are tested; any one set, e.g. only 有効, lets the body through.
                if ( req.ID == 0 && req.呼出URL == null && req.有効 == null && req.相手TEL == null && req.着信TEL == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = -1L;
                string 削除JSON = null;

                // ID is zeroed after the test, so a body with only ID passes and reaches the
                // helper as a row whose other four members are null.
                req.ID = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                // Selector -1, one data row and a null delete array make this an add.
                string Json = this.着信時URL呼出(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the URL-call rule named by the path, with the same five-member test as POST.
        /// </summary>
        public  Response  PUT_IncomingCall_URL_value(string value,Request_IncomingCall_URL req)
        {
            try
            {
                if ( req.ID == 0 && req.呼出URL == null && req.有効 == null && req.相手TEL == null && req.着信TEL == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = Int64.Parse(value);
                string 削除JSON = null;
                // The path ID overrides the body's ID, so the selector and the row agree.
                req.ID = 選択ID;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.着信時URL呼出(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Removes the URL-call rule named by the path; no body is read.
        /// </summary>
        public  Response  DELETE_IncomingCall_URL_value(string value)
        {
            try
            {
                Int64 選択ID = Int64.Parse(value);
                string データJSON = "[]";
                string 削除JSON = null;

                Request_IncomingCall_URL req = new Request_IncomingCall_URL();
                // The delete row carries only ID; 呼出URL, 有効, 相手TEL and 着信TEL keep the type's
                // defaults.
                req.ID = 選択ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                削除JSON = "[" + 削除JSON + "]";

                // "[]" data plus a one-row delete array is the delete pattern shared with the
                // other DELETE routes.
                string Json = this.着信時URL呼出(選択ID, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        public  Stream  GET_IncomingCall_Command()
        {
            try
            {
                Int64 選択ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                // 着信時コマンド呼出 gets -1 and two nulls, the list pattern.
                string Json = this.着信時コマンド呼出(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_IncomingCall_Command_value(string value)
        {
            try
            {
                // The selector comes from the path and must parse as Int64, otherwise the False
                // body is returned.
                Int64 選択ID = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.着信時コマンド呼出(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one command-call rule; the body's ID is replaced by 0.
        /// </summary>
        public  Response  POST_IncomingCall_Command(Request_IncomingCall_Command req)
        {
            try
            {
                // Five members are tested, mirroring the URL-call rule with 呼出コマンド in place of
                // 呼出URL.
                if ( req.ID == 0 && req.呼出コマンド == null && req.有効 == null && req.相手TEL == null && req.着信TEL == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = -1L;
                string 削除JSON = null;

                // Zeroing follows the test, so a body holding only ID is accepted and sent with
                // every other member null.
                req.ID = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.着信時コマンド呼出(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the command-call rule named by the path, with the same five-member test as POST.
        /// </summary>
        public  Response  PUT_IncomingCall_Command_value(string value,Request_IncomingCall_Command req)
        {
            try
            {
                if ( req.ID == 0 && req.呼出コマンド == null && req.有効 == null && req.相手TEL == null && req.着信TEL == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = Int64.Parse(value);
                string 削除JSON = null;
                // The path ID replaces any ID in the body before the row is serialised.
                req.ID = 選択ID;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.着信時コマンド呼出(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Removes the command-call rule named by the path; only the parsed ID is sent.
        /// </summary>
        public  Response  DELETE_IncomingCall_Command_value(string value)
        {
            try
            {
                Int64 選択ID = Int64.Parse(value);
                string データJSON = "[]";
                string 削除JSON = null;

                Request_IncomingCall_Command req = new Request_IncomingCall_Command();
                req.ID = 選択ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The delete array holds one object with the path ID; data stays "[]".
                削除JSON = "[" + 削除JSON + "]";

                string Json = this.着信時コマンド呼出(選択ID, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Lists LINE notification access tokens; -1 fills the first argument and no data or delete
        /// rows are given.
        /// </summary>
        public  Stream  GET_Notification_LINE_AccessToken()
        {
            try
            {
                Int64 選択ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.通知先LINEアクセストークン(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_Notification_LINE_AccessToken_value(string value)
        {
            try
            {
                // The path segment must parse as Int64, otherwise the False body is returned.
                Int64 選択ID = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.通知先LINEアクセストークン(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one LINE access-token entry; the body's ID becomes 0.
        /// </summary>
        public  Response  POST_Notification_LINE_AccessToken(Request_Notification_LINE_AccessToken req)
        {
            try
            {
                // 対象回線No and 対象顧客ID are compared with null rather than 0, so a body that sets only
                // one of them still passes.
                if ( req.ID == 0 && req.アクセストークン == null && req.有効 == null && req.対象回線No == null && req.対象顧客ID == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = -1L;
                string 削除JSON = null;

                // Zeroing after the test lets a body with only ID through as a row whose other
                // members are all null.
                req.ID = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                // The token is sent to the helper as received, inside the single-row data array.
                string Json = this.通知先LINEアクセストークン(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the LINE token entry named by the path, with the same five-member test as POST.
        /// </summary>
        public  Response  PUT_Notification_LINE_AccessToken_value(string value,Request_Notification_LINE_AccessToken req)
        {
            try
            {
                if ( req.ID == 0 && req.アクセストークン == null && req.有効 == null && req.対象回線No == null && req.対象顧客ID == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = Int64.Parse(value);
                string 削除JSON = null;
                // The path ID overrides the body's ID so the selector and the update row agree.
                req.ID = 選択ID;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.通知先LINEアクセストークン(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Removes the LINE token entry named by the path; no body is read.
        /// </summary>
        public  Response  DELETE_Notification_LINE_AccessToken_value(string value)
        {
            try
            {
                Int64 選択ID = Int64.Parse(value);
                string データJSON = "[]";
                string 削除JSON = null;

                Request_Notification_LINE_AccessToken req = new Request_Notification_LINE_AccessToken();
                req.ID = 選択ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The delete row holds only ID; the token and target members keep the type's
                // defaults.
                削除JSON = "[" + 削除JSON + "]";

                string Json = this.通知先LINEアクセストークン(選択ID, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Lists notification e-mail addresses; -1 fills the first argument and no data or delete
        /// rows are given.
        /// </summary>
        public  Stream  GET_Notification_Email_Address()
        {
            try
            {
                Int64 選択ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                // 通知先メールアドレス gets -1 and two nulls, the list pattern.
                string Json = this.通知先メールアドレス(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        public  Stream  GET_Notification_Email_Address_value(string value)
        {
            try
            {
                // Non-numeric or out-of-range path text throws before the helper runs and returns
                // the False body.
                Int64 選択ID = Int64.Parse(value);
                string データJSON = null;
                string 削除JSON = null;
                string Json = this.通知先メールアドレス(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Adds one notification e-mail entry; the body's ID becomes 0.
        /// </summary>
        public  Response  POST_Notification_Email_Address(Request_Notification_Email_Address req)
        {
            try
            {
                // Six members are tested, one more than the LINE token test because 文字コード is
                // included; any one set lets the body pass.
                if ( req.ID == 0 && req.メールアドレス == null && req.有効 == null && req.文字コード == null && req.対象回線No == null && req.対象顧客ID == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = -1L;
                string 削除JSON = null;

                // ID is zeroed after the test, so a body with only ID passes and reaches the
                // helper with the other five members null.
                req.ID = 0;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.通知先メールアドレス(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Updates the e-mail entry named by the path, with the same six-member test as POST.
        /// </summary>
        public  Response  PUT_Notification_Email_Address_value(string value,Request_Notification_Email_Address req)
        {
            try
            {
                if ( req.ID == 0 && req.メールアドレス == null && req.有効 == null && req.文字コード == null && req.対象回線No == null && req.対象顧客ID == null )
                {
                    Response res = new Response();
                    res.result = "False";
                    res.msg = "リクエストされたJSONデータが正しくありません。";
                    return res;
                }
                Int64 選択ID = Int64.Parse(value);
                string 削除JSON = null;
                // The path ID replaces any ID in the body, so the selector and the row agree.
                req.ID = 選択ID;
                string データJSON;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                string Json = this.通知先メールアドレス(選択ID, データJSON, 削除JSON);
                
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Removes the e-mail entry named by the path; any request body is ignored.
        /// </summary>
        public  Response  DELETE_Notification_Email_Address_value(string value)
        {
            try
            {
                Int64 選択ID = Int64.Parse(value);
                string データJSON = "[]";
                string 削除JSON = null;

                Request_Notification_Email_Address req = new Request_Notification_Email_Address();
                req.ID = 選択ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The delete array holds one object with the path ID, while data stays "[]".
                削除JSON = "[" + 削除JSON + "]";

                string Json = this.通知先メールアドレス(選択ID, データJSON, 削除JSON);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Json);
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                Response res = new Response();
                res.result = "False";
                res.msg = ex.Message;
                return res;
            }
        }
        /// <summary>
        /// Lists phone-number search sites by passing -1 as the selected ID, with no data or delete
        /// rows.
        /// </summary>
        public  Stream  GET_PhoneNumber_SearchSite()
        {
            try
            {
                Int64 選択ID = -1;
                string データJSON = null;
                string 削除JSON = null;
                // 電話番号検索サイト gets -1 and two nulls, the list pattern used by the other GET routes.
                string Json = this.電話番号検索サイト(選択ID, データJSON, 削除JSON);
                return new MemoryStream(Encoding.UTF8.GetBytes(Json));
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
                // Failures become the same hand-built False JSON body as every other GET route,
                // with the message escaped by JsonConvert.ToString.
                return new MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
    }
}
#pragma warning restore CA1812
#pragma warning restore CA2000
