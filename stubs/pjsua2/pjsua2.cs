/*
 * Stand-in for the pjsua2 SIP binding (pjsua2xamarin.pjsua2), which is not served here: only the
 * members the service calls, named as in pjsua2. It is a plain SIP user agent over UDP: an account
 * registers with its registrar (answering one digest challenge), refreshes the registration, and
 * reports each incoming INVITE. It answers an INVITE with 180 Ringing, a CANCEL (and the INVITE it
 * cancels, with 487) or a BYE with 200: the phones take the call, not the service. There is no
 * media.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace pjsua2xamarin.pjsua2
{
    /// <summary>
    /// A SIP user agent over one UDP socket. Endpoint owns the socket and a background receiver
    /// thread, and hands each response to the account whose Call-ID matches, through that account's
    /// blocking queue. It answers requests itself on the receiver thread, numbering each new
    /// INVITE's Call-ID and keeping its From and To for Call. Each Account runs its own
    /// registration thread, which sends REGISTER and waits on that queue. libCreate must come
    /// before Account.create, which reads Endpoint.instance, and transportCreate must come before
    /// libStart and any registration, since both use the socket.
    /// </summary>
    public enum pjsip_transport_type_e
    {
        PJSIP_TRANSPORT_UDP = 1
    }

    public class EpConfig
    {
    }

    public class TransportConfig
    {
        public uint port;
    }

    public class AuthCredInfo
    {
        public string scheme;
        public string realm;
        public string username;
        public int dataType;
        public string data;

        public AuthCredInfo(string scheme, string realm, string username, int dataType, string data)
        {
            this.scheme = scheme;
            this.realm = realm;
            this.username = username;
            this.dataType = dataType;
            this.data = data;
        }
    }

    public class AccountRegConfig
    {
        public string registrarUri;
        public uint timeoutSec = 300;
    }

    public class AccountSipConfig
    {
        public List<AuthCredInfo> authCreds = new List<AuthCredInfo>();
    }

    public class AccountConfig
    {
        public string idUri;
        public AccountRegConfig regConfig = new AccountRegConfig();
        public AccountSipConfig sipConfig = new AccountSipConfig();
    }

    public class OnRegStateParam
    {
        public int code;
        public string reason;
        public int expiration;
    }

    public class SipRxData
    {
        public string wholeMsg;
        public string srcAddress;
    }

    public class OnIncomingCallParam
    {
        public int callId;
        public SipRxData rdata;
    }

    public class CallInfo
    {
        /// <summary>The From header (the caller).</summary>
        public string remoteUri;
        /// <summary>The To header (the called number).</summary>
        public string localUri;
    }

    public class Call
    {
        readonly CallInfo info;

        public Call(Account acc, int callId)
        {
            info = acc.Endpoint.CallInfo(callId);
        }

        /// <summary>
        /// Gives the snapshot taken when the Call was built, with only the INVITE's From and To.
        /// pjsua2's getInfo reads the call's current state and fills many more fields.
        /// </summary>
        public CallInfo getInfo() => info;
    }

    /// <summary>A SIP message as text: start line, headers, body.</summary>
    class SipMessage
    {
        public string StartLine;
        public readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public string Body = "";

        static readonly Dictionary<string, string> Compact = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "v", "Via" }, { "f", "From" }, { "t", "To" }, { "i", "Call-ID" }, { "m", "Contact" }, { "l", "Content-Length" },
        };

        public static SipMessage Parse(string text)
        {
            var parts = text.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None);
            var lines = parts[0].Split(new[] { "\r\n" }, StringSplitOptions.None);
            var message = new SipMessage { StartLine = lines[0], Body = parts.Length > 1 ? parts[1] : "" };
            foreach (var line in lines.Skip(1).Where(l => l.Contains(":")))
            {
                var name = line.Substring(0, line.IndexOf(':')).Trim();
                message.Headers.Add(new KeyValuePair<string, string>(Compact.TryGetValue(name, out var full) ? full : name, line.Substring(line.IndexOf(':') + 1).Trim()));
            }
            return message;
        }

        public string this[string name] => Headers.FirstOrDefault(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        public IEnumerable<KeyValuePair<string, string>> All(string name) => Headers.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));

        public bool IsResponse => StartLine.StartsWith("SIP/2.0 ");
        public int StatusCode => int.Parse(StartLine.Split(' ')[1]);
        public string Reason => StartLine.Split(new[] { ' ' }, 3).Last();
        public string Method => IsResponse ? this["CSeq"].Split(' ').Last() : StartLine.Split(' ')[0];

        public override string ToString()
        {
            var text = new StringBuilder(StartLine + "\r\n");
            foreach (var h in Headers.Where(h => !string.Equals(h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)))
            {
                text.Append(h.Key + ": " + h.Value + "\r\n");
            }
            text.Append("Content-Length: " + Encoding.UTF8.GetByteCount(Body) + "\r\n\r\n" + Body);
            return text.ToString();
        }
    }

    public class Endpoint
    {
        UdpClient socket;
        Thread receiver;
        readonly List<Account> accounts = new List<Account>();
        readonly ConcurrentDictionary<int, CallInfo> calls = new ConcurrentDictionary<int, CallInfo>();
        readonly ConcurrentDictionary<string, int> callIds = new ConcurrentDictionary<string, int>();
        readonly ConcurrentDictionary<string, SipMessage> invites = new ConcurrentDictionary<string, SipMessage>();
        int lastCallId;

        public static Endpoint instance { get; private set; }

        internal IPEndPoint LocalEndPoint => (IPEndPoint)socket.Client.LocalEndPoint;

        public void libCreate()
        {
            instance = this;
        }

        /// <summary>
        /// The empty body ignores the config, while pjsua2's libInit initializes the library with
        /// it.
        /// </summary>
        public void libInit(EpConfig config)
        {
        }

        /// <summary>
        /// The type is ignored: the socket is always UDP on any local address, and 0 is returned on
        /// every call. pjsua2 creates the transport type asked for and returns that transport's id.
        /// </summary>
        public int transportCreate(pjsip_transport_type_e type, TransportConfig config)
        {
            socket = new UdpClient(new IPEndPoint(IPAddress.Any, (int)config.port));
            return 0;
        }

        public void libStart()
        {
            receiver = new Thread(Receive) { IsBackground = true, Name = "SIP UDP" };
            receiver.Start();
        }

        public void libDestroy()
        {
            foreach (var account in accounts.ToArray())
            {
                account.shutdown();
            }
            socket?.Close();
            if (instance == this)
            {
                instance = null;
            }
        }

        internal void Add(Account account)
        {
            lock (accounts)
            {
                accounts.Add(account);
            }
        }

        internal void Remove(Account account)
        {
            lock (accounts)
            {
                accounts.Remove(account);
            }
        }

        internal CallInfo CallInfo(int callId) => calls[callId];

        internal void Send(SipMessage message, IPEndPoint to)
        {
            var bytes = Encoding.UTF8.GetBytes(message.ToString());
            socket.Send(bytes, bytes.Length, to);
        }

        void Receive()
        {
            while (true)
            {
                IPEndPoint from = null;
                byte[] bytes;
                try
                {
                    bytes = socket.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    if (socket.Client == null)
                    {
                        return;
                    }
                    continue;
                }
                try
                {
                    var text = Encoding.UTF8.GetString(bytes);
                    var message = SipMessage.Parse(text);
                    if (message.IsResponse)
                    {
                        lock (accounts)
                        {
                            accounts.FirstOrDefault(a => a.Owns(message))?.Responses.Add(message);
                        }
                    }
                    else
                    {
                        OnRequest(message, text, from);
                    }
                }
                catch (Exception)
                {
                    // a datagram that is no SIP message is dropped
                }
            }
        }

        void OnRequest(SipMessage request, string text, IPEndPoint from)
        {
            switch (request.Method)
            {
                case "INVITE":
                    var isNew = !callIds.ContainsKey(request["Call-ID"]);
                    var callId = callIds.GetOrAdd(request["Call-ID"], key => Interlocked.Increment(ref lastCallId));
                    invites[request["Call-ID"]] = request;
                    Send(Response(request, 180, "Ringing", true), from);
                    Account account;
                    lock (accounts)
                    {
                        var user = Account.User(request.StartLine.Split(' ')[1]);
                        account = accounts.FirstOrDefault(a => a.UserName == user) ?? accounts.FirstOrDefault();
                    }
                    if (isNew && account != null)
                    {
                        calls[callId] = new CallInfo { remoteUri = request["From"], localUri = request["To"] };
                        account.onIncomingCall(new OnIncomingCallParam { callId = callId, rdata = new SipRxData { wholeMsg = text, srcAddress = from.ToString() } });
                    }
                    break;
                case "CANCEL":
                    Send(Response(request, 200, "OK", false), from);
                    if (invites.TryRemove(request["Call-ID"], out var invite))
                    {
                        Send(Response(invite, 487, "Request Terminated", true), from);
                    }
                    break;
                case "BYE":
                case "OPTIONS":
                    invites.TryRemove(request["Call-ID"], out _);
                    Send(Response(request, 200, "OK", false), from);
                    break;
            }
        }

        static SipMessage Response(SipMessage request, int code, string reason, bool tagTo)
        {
            var response = new SipMessage { StartLine = "SIP/2.0 " + code + " " + reason };
            foreach (var via in request.All("Via"))
            {
                response.Headers.Add(via);
            }
            response.Headers.Add(new KeyValuePair<string, string>("From", request["From"]));
            var to = request["To"];
            if (tagTo && !to.Contains(";tag="))
            {
                to += ";tag=" + Math.Abs(request["Call-ID"].GetHashCode()).ToString("x");
            }
            response.Headers.Add(new KeyValuePair<string, string>("To", to));
            response.Headers.Add(new KeyValuePair<string, string>("Call-ID", request["Call-ID"]));
            response.Headers.Add(new KeyValuePair<string, string>("CSeq", request["CSeq"]));
            return response;
        }
    }

    public class Account : IDisposable
    {
        AccountConfig config;
        Thread registrar;
        volatile bool running;
        readonly string callId = Guid.NewGuid().ToString("N");
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
        int cseq;

        internal Endpoint Endpoint;
        internal readonly BlockingCollection<SipMessage> Responses = new BlockingCollection<SipMessage>();
        internal string UserName => User(config.idUri);

        internal static string User(string uri)
        {
            var match = Regex.Match(uri ?? "", @"sips?:([^@;>]+)@");
            return match.Success ? match.Groups[1].Value : "";
        }

        internal bool Owns(SipMessage response) => response["Call-ID"] == callId;

        public void create(AccountConfig accountConfig)
        {
            config = accountConfig;
            Endpoint = Endpoint.instance;
            Endpoint.Add(this);
            running = true;
            registrar = new Thread(RegisterLoop) { IsBackground = true, Name = "SIP REGISTER " + config.idUri };
            registrar.Start();
        }

        public virtual void onRegState(OnRegStateParam prm)
        {
        }

        public virtual void onIncomingCall(OnIncomingCallParam prm)
        {
        }

        /// <summary>
        /// Only stops the registration thread and detaches from the endpoint, with no REGISTER
        /// carrying Expires 0. pjsua2 unregisters an account when it is shut down.
        /// </summary>
        public void shutdown()
        {
            running = false;
            Endpoint?.Remove(this);
        }

        public void Dispose()
        {
            shutdown();
        }

        void RegisterLoop()
        {
            while (running)
            {
                var state = Register();
                if (!running)
                {
                    return;
                }
                onRegState(state);
                // refresh half-way through a registration, retry a failed one after a minute
                var wait = state.code == 200 ? Math.Max(1, state.expiration / 2) : 60;
                // pjsua2 refreshes a registration a few seconds before it expires
                // (delayBeforeRefreshSec) and retries a failed one after retryIntervalSec, unlike
                // this halfway refresh and one-minute retry. For example, expires=3600 waits 1800
                // s here.
                for (var i = 0; i < wait * 10 && running; i++)
                {
                    Thread.Sleep(100);
                }
            }
        }

        OnRegStateParam Register()
        {
            var registrarUri = config.regConfig.registrarUri;
            var target = Target(registrarUri);
            string authorization = null;
            for (var attempt = 0; attempt < 2; attempt++)
            {
                var request = RegisterRequest(registrarUri, authorization);
                SipMessage response = null;
                // UDP: send again on silence, as a SIP client does (Timer E), for up to 16 seconds
                for (var wait = 500; wait <= 8000 && response == null && running; wait *= 2)
                {
                    Endpoint.Send(request, target);
                    var until = DateTime.Now.AddMilliseconds(wait);
                    while (response == null && DateTime.Now < until && running)
                    {
                        if (Responses.TryTake(out var r, 100) && r["CSeq"].StartsWith(cseq + " ") && r.StatusCode >= 200)
                        {
                            response = r;
                        }
                    }
                }
                if (response == null)
                {
                    return new OnRegStateParam { code = 408, reason = "Request Timeout" };
                }
                if ((response.StatusCode == 401 || response.StatusCode == 407) && attempt == 0 && config.sipConfig.authCreds.Count > 0)
                {
                    var challenge = response[response.StatusCode == 401 ? "WWW-Authenticate" : "Proxy-Authenticate"];
                    // Only the first credential is used, whatever its realm or scheme, and its
                    // data is always hashed as a plain password whatever dataType says. pjsua2
                    // picks the credential whose realm matches the challenge and treats dataType 1
                    // as an already hashed digest.
                    authorization = (response.StatusCode == 401 ? "Authorization: " : "Proxy-Authorization: ") + Digest(challenge, registrarUri, config.sipConfig.authCreds[0]);
                    continue;
                }
                var expires = 0;
                if (response.StatusCode == 200)
                {
                    var match = Regex.Match(response["Contact"] ?? "", @"expires=(\d+)");
                    expires = match.Success ? int.Parse(match.Groups[1].Value) : int.TryParse(response["Expires"], out var e) ? e : (int)config.regConfig.timeoutSec;
                }
                return new OnRegStateParam { code = response.StatusCode, reason = response.Reason, expiration = expires };
            }
            return new OnRegStateParam { code = 401, reason = "Unauthorized" };
        }

        SipMessage RegisterRequest(string registrarUri, string authorization)
        {
            var local = Endpoint.LocalEndPoint;
            var host = LocalAddressTowards(Target(registrarUri));
            var request = new SipMessage { StartLine = "REGISTER " + registrarUri + " SIP/2.0" };
            void Add(string name, string value) => request.Headers.Add(new KeyValuePair<string, string>(name, value));
            Add("Via", "SIP/2.0/UDP " + host + ":" + local.Port + ";rport;branch=z9hG4bK" + Guid.NewGuid().ToString("N").Substring(0, 16));
            Add("Max-Forwards", "70");
            Add("From", "<" + config.idUri + ">;tag=" + tag);
            Add("To", "<" + config.idUri + ">");
            Add("Call-ID", callId);
            Add("CSeq", (++cseq) + " REGISTER");
            Add("Contact", "<sip:" + UserName + "@" + host + ":" + local.Port + ">");
            Add("Expires", config.regConfig.timeoutSec.ToString());
            Add("User-Agent", "pjsua2 stand-in");
            if (authorization != null)
            {
                var colon = authorization.IndexOf(':');
                Add(authorization.Substring(0, colon), authorization.Substring(colon + 1).Trim());
            }
            return request;
        }

        /// <summary>RFC 2617 digest (MD5, with or without qop=auth).</summary>
        static string Digest(string challenge, string uri, AuthCredInfo credentials)
        {
            string Param(string name)
            {
                var match = Regex.Match(challenge, name + @"=(""([^""]*)""|([^,\s]+))", RegexOptions.IgnoreCase);
                return match.Success ? (match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value) : null;
            }
            string Md5(string text)
            {
                using (var md5 = MD5.Create())
                {
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
                }
            }
            var realm = Param("realm");
            var nonce = Param("nonce");
            var qop = Param("qop");
            var ha1 = Md5(credentials.username + ":" + realm + ":" + credentials.data);
            var ha2 = Md5("REGISTER:" + uri);
            var header = "Digest username=\"" + credentials.username + "\", realm=\"" + realm + "\", nonce=\"" + nonce + "\", uri=\"" + uri + "\", algorithm=MD5";
            if (qop != null && qop.Split(',').Select(q => q.Trim()).Contains("auth"))
            {
                var cnonce = Guid.NewGuid().ToString("N").Substring(0, 16);
                header += ", qop=auth, nc=00000001, cnonce=\"" + cnonce + "\", response=\"" + Md5(ha1 + ":" + nonce + ":00000001:" + cnonce + ":auth:" + ha2) + "\"";
            }
            else
            {
                header += ", response=\"" + Md5(ha1 + ":" + nonce + ":" + ha2) + "\"";
            }
            var opaque = Param("opaque");
            return opaque == null ? header : header + ", opaque=\"" + opaque + "\"";
        }

        static IPEndPoint Target(string registrarUri)
        {
            var match = Regex.Match(registrarUri, @"sips?:(?:[^@]+@)?([^:;>]+)(?::(\d+))?");
            var host = match.Groups[1].Value;
            var port = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 5060;
            var address = IPAddress.TryParse(host, out var ip) ? ip : Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            return new IPEndPoint(address, port);
        }

        static string LocalAddressTowards(IPEndPoint target)
        {
            using (var probe = new UdpClient())
            {
                probe.Connect(target);
                return ((IPEndPoint)probe.Client.LocalEndPoint).Address.ToString();
            }
        }
    }
}
