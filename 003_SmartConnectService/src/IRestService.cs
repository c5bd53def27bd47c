/*
 * Declares the HTTP routes of the service as WCF operations, one group per resource path. Each
 * group lists the whole set by GET and fetches one item by GET with a single {value} segment; most
 * groups also add through POST, change through PUT and remove through DELETE on that segment. GET
 * results come back as raw Streams. Writes send a JSON body that is read into a Request_ type and
 * answer with a Response object serialized as JSON. The contract itself holds no state and needs
 * no order of calls; routing is chosen only by HTTP verb plus path template.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace SmartConnectService
{
    /// <summary>
    /// Only ServiceContract is on the interface; the HTTP mapping comes from the WebInvoke
    /// attribute on each operation, which a WCF web (webHttp) endpoint reads to route by verb and
    /// path.
    /// </summary>
    [ServiceContract]
    public interface IRestService
    {
        #region GET/POST/PUT/DELETE ContainmentLine
        /// <summary>
        /// Returning Stream makes WCF write the body as-is instead of serializing it, so
        /// ResponseFormat does not turn it into JSON here. The implementation produces the text and
        /// any content type itself, and the same holds for every GET below.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ContainmentLine")]
        Stream GET_ContainmentLine();

        /// <summary>
        /// UriTemplate path variables bind only to string parameters, so {value} arrives as the raw
        /// segment text; the contract does no parsing or range check on it, and an empty or
        /// unexpected value still reaches the method.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ContainmentLine/{value}")]
        Stream GET_ContainmentLine_value(string value);

        /// <summary>
        /// With RequestFormat Json and the default Bare body style, the whole request body is
        /// deserialized into one Request_ContainmentLine. Unlike the Stream GETs, the returned
        /// Response is serialized back as JSON.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "ContainmentLine")]
        Response POST_ContainmentLine(Request_ContainmentLine req);

        /// <summary>
        /// GET, PUT and DELETE share the path ContainmentLine/{value} and WCF picks among them by
        /// HTTP verb, so the same segment text is handed to all three.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "ContainmentLine/{value}")]
        Response PUT_ContainmentLine_value(string value, Request_ContainmentLine req);

        /// <summary>
        /// DELETE declares no body parameter, so the item to remove is identified only by the
        /// {value} segment, yet the call still answers with a Response object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ContainmentLine/{value}")]
        Response DELETE_ContainmentLine_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE SIP_ServerConnection
        /// <summary>
        /// The path uses a hyphen where the method name has an underscore; clients must call
        /// SIP-ServerConnection, and method names never appear in URLs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "SIP-ServerConnection")]
        Stream GET_SIP_ServerConnection();

        /// <summary>
        /// WCF binds template variables to parameters by name, so the parameter must stay called
        /// value to match {value}. A mismatch makes the service host fail when it opens, not at
        /// request time.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "SIP-ServerConnection/{value}")]
        Stream GET_SIP_ServerConnection_value(string value);

        /// <summary>
        /// The POST path has no {value}, so the new entry's key, if it has one, is never taken from
        /// the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SIP-ServerConnection")]
        Response POST_SIP_ServerConnection(Request_SIP_ServerConnection req);

        /// <summary>
        /// Bare body style allows only one parameter that is not bound from the URI. Here value
        /// comes from the path and req is the body, so adding a second body parameter would need
        /// the Wrapped style.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SIP-ServerConnection/{value}")]
        Response PUT_SIP_ServerConnection_value(string value, Request_SIP_ServerConnection req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "SIP-ServerConnection/{value}")]
        Response DELETE_SIP_ServerConnection_value(string value);
        #endregion

        #region GET ConnectedClient
        /// <summary>
        /// ConnectedClient has only GET routes, so nothing in this contract can add or drop a
        /// client.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ConnectedClient")]
        Stream GET_ConnectedClient();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ConnectedClient/{value}")]
        Stream GET_ConnectedClient_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE CustomerAddress
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CustomerAddress")]
        Stream GET_CustomerAddress();

        /// <summary>
        /// Percent-escapes in the segment are decoded before binding, so %20 in the URL arrives in
        /// value as a real space.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CustomerAddress/{value}")]
        Stream GET_CustomerAddress_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "CustomerAddress")]
        Response POST_CustomerAddress(Request_CustomerAddress req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "CustomerAddress/{value}")]
        Response PUT_CustomerAddress_value(string value, Request_CustomerAddress req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CustomerAddress/{value}")]
        Response DELETE_CustomerAddress_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE ReceivedCall_Record
        /// <summary>
        /// Records come back in three GET shapes: the full list, one item by {value}, and a
        /// filtered list chosen by four path segments.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ReceivedCall-Record")]
        Stream GET_ReceivedCall_Record();

        /// <summary>
        /// The one-segment and four-segment templates never collide because they differ in segment
        /// count. A request with two or three segments after ReceivedCall-Record matches neither
        /// template.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ReceivedCall-Record/{value}")]
        Stream GET_ReceivedCall_Record_value(string value);

        /// <summary>
        /// All four filters are required path segments and bind as strings. For example,
        /// ReceivedCall-Record/10/true/0/x gives top "10", descending "true", k_id "0" and from
        /// "x". The from parameter is one segment, not a list, and the contract converts none of
        /// them to numbers or flags.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ReceivedCall-Record/{top}/{descending}/{k_id}/{from}")]
        Stream GET_ReceivedCall_Record_any_value(string top, string descending, string k_id, string from);

        /// <summary>
        /// There is no POST or DELETE for records, so PUT is the only write route. It takes the
        /// record key from the path and the changes from the JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "ReceivedCall-Record/{value}")]
        Response PUT_ReceivedCall_Record_value(string value, Request_ReceivedCall_Record req);
        #endregion

        #region GET/POST/PUT/DELETE IncomingCall_URL
        /// <summary>
        /// IncomingCall-URL has the full five-route shape: list, fetch one, add through the POST
        /// body, change through PUT with key and body, and remove by key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-URL")]
        Stream GET_IncomingCall_URL();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-URL/{value}")]
        Stream GET_IncomingCall_URL_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-URL")]
        Response POST_IncomingCall_URL(Request_IncomingCall_URL req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-URL/{value}")]
        Response PUT_IncomingCall_URL_value(string value, Request_IncomingCall_URL req);

        /// <summary>
        /// As with every DELETE here, a Response is returned even though the request carries no
        /// body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-URL/{value}")]
        Response DELETE_IncomingCall_URL_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE IncomingCall_Command
        /// <summary>
        /// IncomingCall-Command repeats the same five routes as IncomingCall-URL, differing only in
        /// path and request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-Command")]
        Stream GET_IncomingCall_Command();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-Command/{value}")]
        Stream GET_IncomingCall_Command_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-Command")]
        Response POST_IncomingCall_Command(Request_IncomingCall_Command req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-Command/{value}")]
        Response PUT_IncomingCall_Command_value(string value, Request_IncomingCall_Command req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "IncomingCall-Command/{value}")]
        Response DELETE_IncomingCall_Command_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE Notification_LINE_AccessToken
        /// <summary>
        /// The path literal keeps LINE and AccessToken exactly as written in the template, while
        /// the method name joins the parts with underscores.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-LINE-AccessToken")]
        Stream GET_Notification_LINE_AccessToken();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-LINE-AccessToken/{value}")]
        Stream GET_Notification_LINE_AccessToken_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-LINE-AccessToken")]
        Response POST_Notification_LINE_AccessToken(Request_Notification_LINE_AccessToken req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-LINE-AccessToken/{value}")]
        Response PUT_Notification_LINE_AccessToken_value(string value, Request_Notification_LINE_AccessToken req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-LINE-AccessToken/{value}")]
        Response DELETE_Notification_LINE_AccessToken_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE Notification_Email_Address
        /// <summary>
        /// Notification-Email-Address follows the same list, fetch, add, change and remove pattern,
        /// with Request_Notification_Email_Address as the body for both POST and PUT.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-Email-Address")]
        Stream GET_Notification_Email_Address();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-Email-Address/{value}")]
        Stream GET_Notification_Email_Address_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-Email-Address")]
        Response POST_Notification_Email_Address(Request_Notification_Email_Address req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-Email-Address/{value}")]
        Response PUT_Notification_Email_Address_value(string value, Request_Notification_Email_Address req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Notification-Email-Address/{value}")]
        Response DELETE_Notification_Email_Address_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE PhoneNumber_SearchSite
        /// <summary>
        /// PhoneNumber-SearchSite offers all five routes; the single-item forms take the entry's
        /// key as the raw {value} text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "PhoneNumber-SearchSite")]
        Stream GET_PhoneNumber_SearchSite();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "PhoneNumber-SearchSite/{value}")]
        Stream GET_PhoneNumber_SearchSite_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "PhoneNumber-SearchSite")]
        Response POST_PhoneNumber_SearchSite(Request_PhoneNumber_SearchSite req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "PhoneNumber-SearchSite/{value}")]
        Response PUT_PhoneNumber_SearchSite_value(string value, Request_PhoneNumber_SearchSite req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "PhoneNumber-SearchSite/{value}")]
        Response DELETE_PhoneNumber_SearchSite_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE MessDef_Mail
        /// <summary>
        /// MessDef-Mail, MessDef-Line, MessDef-Toast and Mail-Account have GET, POST and PUT but no
        /// DELETE. Once an entry exists, it can be changed but not removed through HTTP.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Mail")]
        Stream GET_MessDef_Mail();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Mail/{value}")]
        Stream GET_MessDef_Mail_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Mail")]
        Response POST_MessDef_Mail(Request_MessDef_Mail req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Mail/{value}")]
        Response PUT_MessDef_Mail_value(string value, Request_MessDef_Mail req);
        #endregion

        #region GET/POST/PUT/DELETE MessDef_Line
        /// <summary>
        /// Same three-verb shape as MessDef-Mail; only the path and the Request_MessDef_Line body
        /// type differ.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Line")]
        Stream GET_MessDef_Line();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Line/{value}")]
        Stream GET_MessDef_Line_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Line")]
        Response POST_MessDef_Line(Request_MessDef_Line req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Line/{value}")]
        Response PUT_MessDef_Line_value(string value, Request_MessDef_Line req);
        #endregion

        #region GET/POST/PUT/DELETE MessDef_Toast
        /// <summary>
        /// Same three-verb shape as the other MessDef routes; only the path and the
        /// Request_MessDef_Toast body type differ.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Toast")]
        Stream GET_MessDef_Toast();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Toast/{value}")]
        Stream GET_MessDef_Toast_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Toast")]
        Response POST_MessDef_Toast(Request_MessDef_Toast req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "MessDef-Toast/{value}")]
        Response PUT_MessDef_Toast_value(string value, Request_MessDef_Toast req);
        #endregion

        #region GET/POST/PUT/DELETE Mail_Account
        /// <summary>
        /// Mail-Account has no DELETE route, so an account entry is only listed, fetched, added or
        /// changed here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Mail-Account")]
        Stream GET_Mail_Account();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Mail-Account/{value}")]
        Stream GET_Mail_Account_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Mail-Account")]
        Response POST_Mail_Account(Request_Mail_Account req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Mail-Account/{value}")]
        Response PUT_Mail_Account_value(string value, Request_Mail_Account req);
        #endregion

        #region GET/POST/PUT/DELETE Online_Activation
        /// <summary>
        /// Online-Activation has the full route set including DELETE, unlike DataBackup and the
        /// export routes that follow.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Online-Activation")]
        Stream GET_Online_Activation();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Online-Activation/{value}")]
        Stream GET_Online_Activation_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Online-Activation")]
        Response POST_Online_Activation(Request_Online_Activation req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Online-Activation/{value}")]
        Response PUT_Online_Activation_value(string value, Request_Online_Activation req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Online-Activation/{value}")]
        Response DELETE_Online_Activation_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE DataBackup
        /// <summary>
        /// DataBackup has no DELETE route; entries are read, added through the POST body or changed
        /// by key through PUT.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "DataBackup")]
        Stream GET_DataBackup();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "DataBackup/{value}")]
        Stream GET_DataBackup_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "DataBackup")]
        Response POST_DataBackup(Request_DataBackup req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "DataBackup/{value}")]
        Response PUT_DataBackup_value(string value, Request_DataBackup req);
        #endregion

        #region GET/POST/PUT/DELETE UserManagement
        /// <summary>
        /// UserManagement has all five routes. The key for PUT and DELETE is the raw {value} text,
        /// and POST takes no key from the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UserManagement")]
        Stream GET_UserManagement();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UserManagement/{value}")]
        Stream GET_UserManagement_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UserManagement")]
        Response POST_UserManagement(Request_UserManagement req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UserManagement/{value}")]
        Response PUT_UserManagement_value(string value, Request_UserManagement req);

        [OperationContract]
        [WebInvoke(Method = "DELETE", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UserManagement/{value}")]
        Response DELETE_UserManagement_value(string value);
        #endregion

        #region GET/POST/PUT/DELETE Output_CSV
        /// <summary>
        /// The export routes return Stream on GET like every other read. Their POST and PUT take a
        /// Request_ body and answer with a JSON Response, and no DELETE is offered.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-CSV")]
        Stream GET_Output_CSV();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-CSV/{value}")]
        Stream GET_Output_CSV_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-CSV")]
        Response POST_Output_CSV(Request_Output_CSV req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-CSV/{value}")]
        Response PUT_Output_CSV_value(string value, Request_Output_CSV req);
        #endregion

        #region GET/POST/PUT/DELETE Output_EXCEL
        /// <summary>
        /// Output-EXCEL mirrors Output-CSV route for route, differing only in path and request
        /// type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-EXCEL")]
        Stream GET_Output_EXCEL();

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-EXCEL/{value}")]
        Stream GET_Output_EXCEL_value(string value);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-EXCEL")]
        Response POST_Output_EXCEL(Request_Output_EXCEL req);

        [OperationContract]
        [WebInvoke(Method = "PUT", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Output-EXCEL/{value}")]
        Response PUT_Output_EXCEL_value(string value, Request_Output_EXCEL req);
        #endregion

    }
}
