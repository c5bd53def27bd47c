/*
 * Loopback servers for the outside services the call handler talks to. Each runs on background
 * threads and hands what it sees to the test through a BlockingCollection. SipPeer challenges a
 * REGISTER, checks the digest reply and remembers the agent's endpoint; CallAndCancel later sends
 * that agent an INVITE and a CANCEL and collects the responses. SmtpSink speaks enough SMTP to
 * accept mail and parses each message with MimeKit. HttpReceiver records each request's
 * Authorization header and decoded body. Disposing a server closes its socket, and the resulting
 * exception ends its loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MimeKit;

namespace SmartConnect.Tests
{
    /// <summary>A SIP server on loopback: challenges the first REGISTER, accepts a correct digest, then can call.</summary>
    public sealed class SipPeer : IDisposable
    {
        const string Realm = "test.local";
        const string Nonce = "abc123nonce";
        /// <summary>
        /// Port 0 lets the system choose a free port; Port reads it back for the SIP settings row.
        /// </summary>
        readonly UdpClient socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        readonly string user, password;
        readonly BlockingCollection<string> responses = new BlockingCollection<string>();
        /// <summary>
        /// Set once a REGISTER passes the digest check; the test waits on it before placing a call.
        /// </summary>
        public readonly ManualResetEventSlim Registered = new ManualResetEventSlim();
        /// <summary>
        /// Endpoint of the agent that last registered successfully. CallAndCancel sends there, so
        /// it must run after registration.
        /// </summary>
        IPEndPoint agent;

        public int Port => ((IPEndPoint)socket.Client.LocalEndPoint).Port;

        public SipPeer(string user, string password)
        {
            this.user = user;
            this.password = password;
            new Thread(Receive) { IsBackground = true }.Start();
        }

        /// <summary>
        /// With Multiline, ^ and $ match per line, and the \r before $ keeps the CR out of the
        /// value. A header that is absent gives an empty string.
        /// </summary>
        static string Header(string message, string name) => Regex.Match(message, "^" + name + ":\\s*(.*?)\r$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Groups[1].Value;

        static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                // Lower-case hex is the form the digest response compares against.
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        void Send(string text, IPEndPoint to)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            socket.Send(bytes, bytes.Length, to);
        }

        void Receive()
        {
            while (true)
            {
                IPEndPoint from = null;
                string text;
                try
                {
                    // Any socket error ends the thread, including the one raised when Dispose
                    // closes the socket.
                    text = Encoding.UTF8.GetString(socket.Receive(ref from));
                }
                catch (Exception)
                {
                    return;
                }
                // Responses are queued for CallAndCancel, and requests other than REGISTER are
                // ignored.
                if (text.StartsWith("SIP/2.0"))
                {
                    responses.Add(text);
                    continue;
                }
                if (!text.StartsWith("REGISTER"))
                {
                    continue;
                }
                // Copies Via, From, To, Call-ID and CSeq into every answer so the agent can match
                // it to its request, and adds a tag to To.
                var echo = "Via: " + Header(text, "Via") + "\r\nFrom: " + Header(text, "From") + "\r\nTo: " + Header(text, "To") + ";tag=peer\r\nCall-ID: " + Header(text, "Call-ID") + "\r\nCSeq: " + Header(text, "CSeq") + "\r\n";
                var authorization = Header(text, "Authorization");
                // A REGISTER without Authorization gets a 401 challenge carrying the realm, the
                // nonce and qop=auth.
                if (authorization == "")
                {
                    Send("SIP/2.0 401 Unauthorized\r\n" + echo + "WWW-Authenticate: Digest realm=\"" + Realm + "\", nonce=\"" + Nonce + "\", qop=\"auth\", algorithm=MD5\r\nContent-Length: 0\r\n\r\n", from);
                    continue;
                }
                // Pulls one digest parameter, quoted or not, up to the next quote or comma.
                string P(string name) => Regex.Match(authorization, name + "=\"?([^\",]+)\"?").Groups[1].Value;
                // The qop=auth digest: MD5 over HA1, nonce, nc, cnonce, "auth" and HA2, where HA1
                // hashes user:realm:password and HA2 hashes REGISTER:uri.
                var expected = Md5(Md5(user + ":" + Realm + ":" + password) + ":" + Nonce + ":" + P("nc") + ":" + P("cnonce") + ":auth:" + Md5("REGISTER:" + P("uri")));
                if (P("username") == user && P("response") == expected)
                {
                    agent = from;
                    // Echoes the agent's Contact with expires=300 and then releases the test
                    // waiting on Registered.
                    Send("SIP/2.0 200 OK\r\n" + echo + "Contact: " + Header(text, "Contact") + ";expires=300\r\nContent-Length: 0\r\n\r\n", from);
                    Registered.Set();
                }
                else
                {
                    // A wrong user or response gets 403, and Registered stays unset.
                    Send("SIP/2.0 403 Forbidden\r\n" + echo + "Content-Length: 0\r\n\r\n", from);
                }
            }
        }

        /// <summary>Sends an INVITE from one number to another and then cancels it; returns the agent's answers.</summary>
        public string[] CallAndCancel(string fromNumber, string toNumber)
        {
            var callId = Guid.NewGuid().ToString("N");
            // The INVITE and the CANCEL share this Via branch and Call-ID, which ties the CANCEL
            // to the INVITE.
            var common = "Via: SIP/2.0/UDP 127.0.0.1:" + Port + ";branch=z9hG4bK" + callId.Substring(0, 8) + "\r\nMax-Forwards: 70\r\nFrom: <sip:" + fromNumber + "@" + Realm + ">;tag=caller\r\nTo: <sip:" + toNumber + "@" + Realm + ">\r\nCall-ID: " + callId + "\r\n";
            Send("INVITE sip:" + user + "@127.0.0.1 SIP/2.0\r\n" + common + "CSeq: 1 INVITE\r\nContact: <sip:" + fromNumber + "@127.0.0.1:" + Port + ">\r\nContent-Length: 0\r\n\r\n", agent);
            // Waits up to ten seconds for the first response (180 expected) before cancelling; if
            // nothing arrives, an empty string is kept in its place.
            var ringing = responses.TryTake(out var r1, 10000) ? r1 : "";
            Send("CANCEL sip:" + user + "@127.0.0.1 SIP/2.0\r\n" + common + "CSeq: 1 CANCEL\r\nContent-Length: 0\r\n\r\n", agent);
            // Takes the next two responses in the order they arrive, with an empty string for any
            // that does not come within ten seconds.
            var answers = new[] { ringing, responses.TryTake(out var r2, 10000) ? r2 : "", responses.TryTake(out var r3, 10000) ? r3 : "" };
            // Reduces each answer to its status line plus CSeq, e.g. "SIP/2.0 180 Ringing 1
            // INVITE"; an empty answer becomes a single space.
            return answers.Select(a => a.Split('\r')[0] + " " + Header(a, "CSeq")).ToArray();
        }

        public void Dispose() => socket.Close();
    }

    /// <summary>An SMTP server on loopback that keeps what it receives.</summary>
    public sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port reads back for the mail account row.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly BlockingCollection<MimeMessage> Messages = new BlockingCollection<MimeMessage>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public SmtpSink()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        // Each connection is served on its own thread so the accept loop keeps
                        // listening.
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                // SMTP replies end in CRLF, and AutoFlush sends each one at once so the client is
                // not left waiting.
                var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 localhost sink");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only the verb matters: DATA and QUIT are handled, and every other command
                    // gets 250.
                    var command = line.Split(' ')[0].ToUpperInvariant();
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 go ahead");
                        var data = new StringBuilder();
                        // Reads until the lone "." that ends the data and removes dot-stuffing, so
                        // a line sent as "..x" is kept as ".x".
                        while ((line = reader.ReadLine()) != ".")
                        {
                            data.Append((line.StartsWith("..") ? line.Substring(1) : line) + "\r\n");
                        }
                        // The raw message is turned back into ASCII bytes and parsed by MimeKit,
                        // which applies the charset and transfer encoding named in the message's
                        // own headers.
                        Messages.Add(MimeMessage.Load(new MemoryStream(Encoding.ASCII.GetBytes(data.ToString()))));
                        writer.WriteLine("250 queued");
                    }
                    else if (command == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        return;
                    }
                    else
                    {
                        writer.WriteLine("250 ok");
                    }
                }
            }
        }

        public void Dispose() => listener.Stop();
    }

    /// <summary>An HTTP receiver on loopback standing where LINE Notify would (the test config points there).</summary>
    public sealed class HttpReceiver : IDisposable
    {
        /// <summary>
        /// Listens only on the prefix given to the constructor.
        /// </summary>
        readonly HttpListener listener = new HttpListener();
        public readonly BlockingCollection<string> Posts = new BlockingCollection<string>();

        public HttpReceiver(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        // Each request is stored as the Authorization header, a '|', then the
                        // URL-decoded body, e.g. "Bearer x|message=text".
                        Posts.Add(context.Request.Headers["Authorization"] + "|" + WebUtility.UrlDecode(body));
                        context.Response.StatusCode = 200;
                        // Answers 200 with an empty body so the sender sees the post succeed.
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Closing the listener makes GetContext throw, which ends the receive thread.
        /// </summary>
        public void Dispose() => listener.Close();
    }
}
