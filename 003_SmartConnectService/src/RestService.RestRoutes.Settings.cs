/*
 * Exposes the settings routes of the REST service: each method takes an optional path value and,
 * for writes, a request object, and forwards them to a same-named handler on this class as a
 * numeric id plus one or two JSON strings. Read routes parse the path value with long.Parse, or
 * use -1 when there is none, and stream the handler's JSON text back unchanged as UTF-8. Write
 * routes first reject a body with no recognised field set, then serialize it into a one-element
 * JSON array, call the handler, and reparse its reply into a Response. Delete routes send an empty
 * data array plus an array holding only the id. No state is shared between calls apart from the
 * logger, and every exception ends in a "False" result instead of escaping to the host.
 */
namespace SmartConnectService
{
    using System;
    using System.Data;
    using System.Data.Entity;
    using System.IO;
    using System.IO.Pipes;
    using System.Net.Mail;
    using System.Net.Sockets;
    using System.Net.WebSockets;
    using System.Runtime.Serialization.Json;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Description;
    using System.ServiceModel.Syndication;
    using System.ServiceModel.Web;
    using System.Text;
    using System.Windows.Forms.VisualStyles;


    public partial class RestService : IRestService
    {
        /// <summary>
        /// The handler's string is returned untouched, so the body is whatever 電話番号検索サイト builds;
        /// unlike the write routes, nothing here parses it into a Response. Both JSON arguments are
        /// null, so the call carries only the id.
        /// </summary>
        public Stream GET_PhoneNumber_SearchSite_value(string value)
        {
            // 電話番号検索サイト

            try
            {
                // long.Parse throws FormatException for text such as "abc" and OverflowException
                // past the long range, such as "9223372036854775808". Either one lands in the
                // catch, so a bad path value yields a "False" body rather than an unhandled error.
                long ID = long.Parse(value);
                string データJSON = null, 削除JSON = null;
                // Building the stream over a finished byte array leaves its position at 0, so the
                // host reads the whole reply from the start.
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(電話番号検索サイト(ID, データJSON, 削除JSON)));
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace and exception type are dropped here.
                logger.Error(ex.Message);
                // The error body is assembled by hand. JsonConvert.ToString adds the quotes and
                // escapes the message, so a message containing a quote or backslash still yields
                // valid JSON. For example, a FormatException becomes
                // {"result":"False","msg":"Input string was not in a correct format."}.
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Creates a site entry. It validates the body, forces its ID to 0, sends it as data JSON
        /// with the delete JSON left null, and converts the handler's reply into a Response.
        /// </summary>
        public Response POST_PhoneNumber_SearchSite(Request_PhoneNumber_SearchSite req)
        {
            try
            {
                // Rejects a body where ID is 0 and every field named here is null, which is the
                // state of a body that sets none of them. If req itself is null, reading req.ID
                // throws NullReferenceException, and the catch turns that into a "False" response
                // carrying the exception message.
                if (req.ID == 0 && req.URL == null && req.サイト名 == null && req.有効 == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // -1 is passed as the id argument for an insert; the row itself travels inside
                // データJSON.
                long ID = -1;
                string データJSON = null, 削除JSON = null;

                // Any ID the caller supplied is discarded after it has helped pass the check
                // above. For example, the body {"ID":7} passes validation but is sent on with ID
                // 0.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The handler receives rows as a JSON array, so the single object is wrapped:
                // {"ID":0,...} becomes [{"ID":0,...}].
                データJSON = "[" + データJSON + "]";

                var resJson = 電話番号検索サイト(ID, データJSON, 削除JSON);
                // If the handler's reply does not parse as a Response, DeserializeObject throws,
                // and the catch returns a "False" response with the parser's message.
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update counterpart of the POST above: the record id comes from the URL path, and the
        /// body supplies the new field values.
        /// </summary>
        public Response PUT_PhoneNumber_SearchSite_value(string value, Request_PhoneNumber_SearchSite req)
        {
            try
            {
                // This check reads req.ID from the body before the path value is parsed. A body of
                // {"ID":3} therefore passes, even though that 3 is overwritten a few lines later.
                if (req.ID == 0 && req.URL == null && req.サイト名 == null && req.有効 == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // Parsing happens after validation, so an empty body sent to a non-numeric path
                // reports the fixed validation message rather than the parse error.
                long ID = long.Parse(value);
                string データJSON = null, 削除JSON = null;

                // The path id replaces the body's ID and is also passed as the first argument, so
                // the two always agree. For example, PUT /12 with body {"ID":5,...} sends
                // [{"ID":12,...}] together with id 12.
                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = 電話番号検索サイト(ID, データJSON, 削除JSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Removes a site entry through the same three-argument handler. No body is read; the id
        /// from the path is the only input.
        /// </summary>
        public Response DELETE_PhoneNumber_SearchSite_value(string value)
        {
            try
            {
                long ID = long.Parse(value);
                // データJSON is an empty JSON array here, not the null the read routes pass, so the
                // handler is given no rows to save alongside the deletion.
                string データJSON = "[]", 削除JSON = null;

                // A fresh request object carries only the id, and its other properties keep their
                // defaults. For path 42, 削除JSON ends up as a one-element array whose object has ID
                // 42.
                var dt = new Request_PhoneNumber_SearchSite();
                dt.ID = ID;
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(dt);
                削除JSON = "[" + 削除JSON + "]";

                // The reply is reparsed into a Response exactly as in the POST and PUT routes,
                // with the same catch if it does not fit.
                var resJson = 電話番号検索サイト(ID, データJSON, 削除JSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Without a path value, -1 stands in for the id and the data argument is null; the reply
        /// is streamed back as produced.
        /// </summary>
        public Stream GET_MessDef_Mail()
        {
            // メッセージ定義_メール用

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メッセージ定義_メール用(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Same call as the route above, but with the parsed path id. This handler takes only an id
        /// and one JSON string, with no delete argument.
        /// </summary>
        public Stream GET_MessDef_Mail_value(string value)
        {
            // メッセージ定義_メール用

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メッセージ定義_メール用(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// The emptiness check covers メッセージ, 件名 and 本文テキストフォーマット alongside ID. A body setting any
        /// one of them, for example only 件名, is accepted.
        /// </summary>
        public Response POST_MessDef_Mail(Request_MessDef_Mail req)
        {
            try
            {
                if (req.ID == 0 && req.メッセージ == null && req.件名 == null && req.本文テキストフォーマット == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // As in every insert route, -1 goes in as the id while the object's own ID is
                // forced to 0 just below.
                long ID = -1;
                string データJSON = null;

                // Zeroing the ID means a client cannot choose the record id through POST, whatever
                // the body contained.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メッセージ定義_メール用(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for mail definitions: the path id wins over the body's ID, in the same way
        /// as the phone-number PUT.
        /// </summary>
        public Response PUT_MessDef_Mail_value(string value, Request_MessDef_Mail req)
        {
            try
            {
                if (req.ID == 0 && req.メッセージ == null && req.件名 == null && req.本文テキストフォーマット == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // A non-numeric path value is caught below and reported with the parser's message
                // in a "False" Response.
                long ID = long.Parse(value);
                string データJSON = null;

                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メッセージ定義_メール用(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists LINE message definitions using the same -1 and null arguments as the other list
        /// routes.
        /// </summary>
        public Stream GET_MessDef_Line()
        {
            // メッセージ定義_LINE用

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メッセージ定義_LINE用(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Returns the handler's text for the id in the path; a parse error on that id produces the
        /// hand-built "False" JSON.
        /// </summary>
        public Stream GET_MessDef_Line_value(string value)
        {
            // メッセージ定義_LINE用

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メッセージ定義_LINE用(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Only メッセージ and ID count toward the check here. For example, {"メッセージ":"x"} is accepted,
        /// while {} is rejected with the fixed message.
        /// </summary>
        public Response POST_MessDef_Line(Request_MessDef_Line req)
        {
            try
            {
                if (req.ID == 0 && req.メッセージ == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null;

                // Cleared so that the inserted row's ID cannot come from the client body.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // One-element array, matching the array form the handler is given everywhere in
                // this file.
                データJSON = "[" + データJSON + "]";

                var resJson = メッセージ定義_LINE用(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Same shape as the LINE POST, except that the id is taken from the path and written into
        /// the body before serializing.
        /// </summary>
        public Response PUT_MessDef_Line_value(string value, Request_MessDef_Line req)
        {
            try
            {
                if (req.ID == 0 && req.メッセージ == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = long.Parse(value);
                string データJSON = null;

                // Assigning before SerializeObject matters: the serialized text captures the ID at
                // the moment of the call, so a later assignment would not reach the handler.
                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メッセージ定義_LINE用(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists toast message definitions; the body of the reply is exactly the handler's string.
        /// </summary>
        public Stream GET_MessDef_Toast()
        {
            // メッセージ定義_トースト用

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メッセージ定義_トースト用(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads one toast definition by path id; an id too large for long takes the
        /// OverflowException path into the catch.
        /// </summary>
        public Stream GET_MessDef_Toast_value(string value)
        {
            // メッセージ定義_トースト用

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メッセージ定義_トースト用(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// The check looks at メッセージ and タイトル besides ID, so a body with either one set passes.
        /// </summary>
        public Response POST_MessDef_Toast(Request_MessDef_Toast req)
        {
            try
            {
                if (req.ID == 0 && req.メッセージ == null && req.タイトル == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null;

                // The path-less insert always sends ID 0 in the row and -1 as the separate id
                // argument.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メッセージ定義_トースト用(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for toast definitions: it validates the body, parses the path id, writes it
        /// into the body, then calls the handler.
        /// </summary>
        public Response PUT_MessDef_Toast_value(string value, Request_MessDef_Toast req)
        {
            try
            {
                if (req.ID == 0 && req.メッセージ == null && req.タイトル == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // Placed after validation, so a bad id is reported only for bodies that pass the
                // emptiness check.
                long ID = long.Parse(value);
                string データJSON = null;

                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メッセージ定義_トースト用(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists mail accounts; the result string from メールアカウント is sent back as-is.
        /// </summary>
        public Stream GET_Mail_Account()
        {
            // メールアカウント

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メールアカウント(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Fetches one mail account by path id through the same two-argument handler.
        /// </summary>
        public Stream GET_Mail_Account_value(string value)
        {
            // メールアカウント

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(メールアカウント(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// A long chain of null checks across the mail account fields. The body is rejected only
        /// when every field in the chain is null and ID is 0, so setting any single field, such as
        /// 送信者名, is enough to proceed.
        /// </summary>
        public Response POST_Mail_Account(Request_Mail_Account req)
        {
            try
            {
                if (req.ID == 0 && req.IMAP用別アカウント名 == null && req.SMTP認証_送信パスワード == null && req.SMTP認証_送信ユーザー名 == null && req.アカウント名 == null && req.パスワード == null && req.受信メールにSSLを使う == null && req.受信メールサーバーアドレス == null && req.受信メールサーバーポート番号 == null && req.受信方式 == null && req.受信時と同じ認証を使う == null && req.同期オプション == null && req.同期間隔 == null && req.送信サーバーは認証が必要 == null && req.送信メールにSSLを使う == null && req.送信メールサーバーアドレス == null && req.送信メールサーバーポート番号 == null && req.送信者名 == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null;

                // Whatever ID the body carried is overwritten with 0 before serialization.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メールアカウント(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for mail accounts, using the same check chain as the POST. Note that the
        /// check reads the body's ID, not the path id.
        /// </summary>
        public Response PUT_Mail_Account_value(string value, Request_Mail_Account req)
        {
            try
            {
                if (req.ID == 0 && req.IMAP用別アカウント名 == null && req.SMTP認証_送信パスワード == null && req.SMTP認証_送信ユーザー名 == null && req.アカウント名 == null && req.パスワード == null && req.受信メールにSSLを使う == null && req.受信メールサーバーアドレス == null && req.受信メールサーバーポート番号 == null && req.受信方式 == null && req.受信時と同じ認証を使う == null && req.同期オプション == null && req.同期間隔 == null && req.送信サーバーは認証が必要 == null && req.送信メールにSSLを使う == null && req.送信メールサーバーアドレス == null && req.送信メールサーバーポート番号 == null && req.送信者名 == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // Parsed only after the body is accepted; the result becomes both the row's ID and
                // the handler's first argument.
                long ID = long.Parse(value);
                string データJSON = null;

                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = メールアカウント(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists online activation entries. This handler takes an id and two strings, both null
        /// here.
        /// </summary>
        public Stream GET_Online_Activation()
        {
            // オンラインアクティベーション

            try
            {
                long ID = -1;
                // The local is named req even though it holds a string; there is no req parameter
                // in this method, so the name is free.
                string req = null, サイト名 = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(オンラインアクティベーション(ID, req, サイト名)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads one activation entry by the id in the path, with both string arguments null.
        /// </summary>
        public Stream GET_Online_Activation_value(string value)
        {
            // オンラインアクティベーション

            try
            {
                long ID = long.Parse(value);
                string req = null, サイト名 = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(オンラインアクティベーション(ID, req, サイト名)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Inside this method the parameter already uses the name req, so the serialized text goes
        /// into _req. C# does not allow a local to reuse a parameter's name.
        /// </summary>
        public Response POST_Online_Activation(Request_Online_Activation req)
        {
            try
            {
                // Rejects a body where ID is 0 and all the listed activation fields are null. A
                // body setting only ライセンスコード, for example, is accepted.
                if (req.ID == 0 && req.オプション1 == null && req.オプション2 == null && req.オプション3 == null && req.オプション4 == null && req.オプション5 == null && req.クライアント名 == null && req.データ更新日時 == null && req.ハッシュ値 == null && req.ライセンスコード == null && req.最終マイグレーション日時 == null && req.状態 == null && req.詳細 == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                // サイト名 stays null here, so the handler gets the id, the row array and a null third
                // argument.
                string _req = null, サイト名 = null;

                // Forces a fresh insert id, as in the other POST routes.
                req.ID = 0;
                _req = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                _req = "[" + _req + "]";

                var resJson = オンラインアクティベーション(ID, _req, サイト名);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for activation entries. The path id overwrites the body's ID before _req is
        /// built.
        /// </summary>
        public Response PUT_Online_Activation_value(string value, Request_Online_Activation req)
        {
            try
            {
                if (req.ID == 0 && req.オプション1 == null && req.オプション2 == null && req.オプション3 == null && req.オプション4 == null && req.オプション5 == null && req.クライアント名 == null && req.データ更新日時 == null && req.ハッシュ値 == null && req.ライセンスコード == null && req.最終マイグレーション日時 == null && req.状態 == null && req.詳細 == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = long.Parse(value);
                string _req = null, サイト名 = null;

                req.ID = ID;
                _req = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // Wrapped as [{...}] so the second argument has the same array form as in the POST
                // above.
                _req = "[" + _req + "]";

                var resJson = オンラインアクティベーション(ID, _req, サイト名);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Deletes an activation entry. The third argument, the local サイト名, carries the one-element
        /// array holding the id, while the second argument is an empty array.
        /// </summary>
        public Response DELETE_Online_Activation_value(string value)
        {
            try
            {
                long ID = long.Parse(value);
                // req starts as "[]" and is never reassigned in this method.
                string req = "[]", サイト名 = null;

                var dt = new Request_Online_Activation();
                dt.ID = ID;
                // For path 9, サイト名 becomes an array whose single object has ID 9 and default
                // values for everything else.
                サイト名 = Newtonsoft.Json.JsonConvert.SerializeObject(dt);
                サイト名 = "[" + サイト名 + "]";

                var resJson = オンラインアクティベーション(ID, req, サイト名);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists backup settings through データバックアップ with -1 and a null data argument.
        /// </summary>
        public Stream GET_DataBackup()
        {
            // データバックアップ

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(データバックアップ(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads backup settings for a path id; any parse or handler exception yields the
        /// hand-built "False" JSON.
        /// </summary>
        public Stream GET_DataBackup_value(string value)
        {
            // データバックアップ

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(データバックアップ(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// The emptiness check for backup covers the mode, weekday, start time and both path
        /// fields. A body setting only バックアップ開始時刻 passes.
        /// </summary>
        public Response POST_DataBackup(Request_DataBackup req)
        {
            try
            {
                if (req.ID == 0 && req.バックアップモード == null && req.バックアップ曜日 == null && req.バックアップ開始時刻 == null && req.手動バックアップ先パス == null && req.自動バックアップ先フォルダパス == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null;

                // Cleared as in every POST route, so the caller cannot pick the stored ID.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = データバックアップ(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for backup settings: it validates the body, then sends the row with the
        /// path id in place of the body's ID.
        /// </summary>
        public Response PUT_DataBackup_value(string value, Request_DataBackup req)
        {
            try
            {
                if (req.ID == 0 && req.バックアップモード == null && req.バックアップ曜日 == null && req.バックアップ開始時刻 == null && req.手動バックアップ先パス == null && req.自動バックアップ先フォルダパス == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                // If this parse fails, the catch logs the message and returns it in a "False"
                // Response.
                long ID = long.Parse(value);
                string データJSON = null;

                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = データバックアップ(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists users. Like the phone-number site routes, this handler takes an id, a data JSON
        /// and a delete JSON, and both strings are null here.
        /// </summary>
        public Stream GET_UserManagement()
        {
            // ユーザー管理

            try
            {
                long ID = -1;
                string データJSON = null, 削除JSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(ユーザー管理(ID, データJSON, 削除JSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads one user by path id through the three-argument handler.
        /// </summary>
        public Stream GET_UserManagement_value(string value)
        {
            // ユーザー管理

            try
            {
                long ID = long.Parse(value);
                string データJSON = null, 削除JSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(ユーザー管理(ID, データJSON, 削除JSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// The user check covers パスワード, ユーザー名, 属性, 画面表示NG and 登録NG; setting any one of them lets
        /// the body through.
        /// </summary>
        public Response POST_UserManagement(Request_UserManagement req)
        {
            try
            {
                if (req.ID == 0 && req.パスワード == null && req.ユーザー名 == null && req.属性 == null && req.画面表示NG == null && req.登録NG == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null, 削除JSON = null;

                // The body's ID is dropped, and 削除JSON stays null for an insert.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = ユーザー管理(ID, データJSON, 削除JSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for users. The row is sent with the path id and a null delete JSON.
        /// </summary>
        public Response PUT_UserManagement_value(string value, Request_UserManagement req)
        {
            try
            {
                if (req.ID == 0 && req.パスワード == null && req.ユーザー名 == null && req.属性 == null && req.画面表示NG == null && req.登録NG == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = long.Parse(value);
                string データJSON = null, 削除JSON = null;

                // Written before serialization so that the row array carries the path id rather
                // than the body's ID.
                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = ユーザー管理(ID, データJSON, 削除JSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Deletes a user in the same way as the phone-number site: an empty data array, plus a
        /// delete array built from an object holding only the id.
        /// </summary>
        public Response DELETE_UserManagement_value(string value)
        {
            try
            {
                long ID = long.Parse(value);
                // The empty array is a literal, so no user fields from any request reach the
                // handler on delete.
                string データJSON = "[]", 削除JSON = null;

                var dt = new Request_UserManagement();
                dt.ID = ID;
                // SerializeObject runs on an object whose only set member is ID; the other members
                // keep their defaults.
                削除JSON = Newtonsoft.Json.JsonConvert.SerializeObject(dt);
                削除JSON = "[" + 削除JSON + "]";

                var resJson = ユーザー管理(ID, データJSON, 削除JSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists CSV output settings through CSVデータ出力 with -1 and a null data argument.
        /// </summary>
        public Stream GET_Output_CSV()
        {
            // ＣＳＶデータ出力

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(CSVデータ出力(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads CSV output settings for the path id; a non-numeric id turns into a "False" JSON
        /// body.
        /// </summary>
        public Stream GET_Output_CSV_value(string value)
        {
            // ＣＳＶデータ出力

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(CSVデータ出力(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Only すべてにチェックを付ける is checked besides ID, so a body that sets just that field passes.
        /// </summary>
        public Response POST_Output_CSV(Request_Output_CSV req)
        {
            try
            {
                if (req.ID == 0 && req.すべてにチェックを付ける == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null;

                // Cleared so that the inserted row does not take its ID from the client.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = CSVデータ出力(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for CSV output: it validates the body, parses the path id, writes the id
        /// into the row, then calls the handler.
        /// </summary>
        public Response PUT_Output_CSV_value(string value, Request_Output_CSV req)
        {
            try
            {
                if (req.ID == 0 && req.すべてにチェックを付ける == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = long.Parse(value);
                string データJSON = null;

                // The path id overrides any ID in the body; for example, PUT /4 with {"ID":1}
                // sends ID 4.
                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = CSVデータ出力(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Lists EXCEL output settings; the reply text from EXCELデータ出力 is streamed unchanged.
        /// </summary>
        public Stream GET_Output_EXCEL()
        {
            // ＥＸＣＥＬデータ出力

            try
            {
                long ID = -1;
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(EXCELデータ出力(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Reads EXCEL output settings by path id, with the same error body as the other read
        /// routes.
        /// </summary>
        public Stream GET_Output_EXCEL_value(string value)
        {
            // ＥＸＣＥＬデータ出力

            try
            {
                long ID = long.Parse(value);
                string データJSON = null;
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(EXCELデータ出力(ID, データJSON)));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return new System.IO.MemoryStream(Encoding.UTF8.GetBytes("{\"result\":\"False\",\"msg\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"));
            }
        }
        /// <summary>
        /// Uses the same single-field check as the CSV POST; {} is rejected and any body setting
        /// すべてにチェックを付ける is accepted.
        /// </summary>
        public Response POST_Output_EXCEL(Request_Output_EXCEL req)
        {
            try
            {
                if (req.ID == 0 && req.すべてにチェックを付ける == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = -1;
                string データJSON = null;

                // Forces ID 0, while the separate id argument stays -1.
                req.ID = 0;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = EXCELデータ出力(ID, データJSON);
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
        /// <summary>
        /// Update route for EXCEL output, following the same validate, parse, assign and call order
        /// as the CSV PUT.
        /// </summary>
        public Response PUT_Output_EXCEL_value(string value, Request_Output_EXCEL req)
        {
            try
            {
                if (req.ID == 0 && req.すべてにチェックを付ける == null)
                {
                    Response response = new Response();
                    response.result = "False";
                    response.msg = "リクエストされたJSONデータが正しくありません。";
                    return response;
                }

                long ID = long.Parse(value);
                string データJSON = null;

                // Must come before SerializeObject, because the JSON text is fixed when it is
                // produced.
                req.ID = ID;
                データJSON = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                データJSON = "[" + データJSON + "]";

                var resJson = EXCELデータ出力(ID, データJSON);
                // A reply that does not parse as a Response throws here and is returned by the
                // catch as a "False" Response with the parser's message.
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(resJson);
                return res;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                Response response = new Response();
                response.result = "False";
                response.msg = ex.Message;
                return response;
            }
        }
    }
}
