/*
 * IDuplexService: desktop clients register here and are shown in 接続中クライアント; the service
 * pushes incoming-call notices to the registered clients through their callback channels and pings
 * them, every 5 minutes, to drop those that went away.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using log4net;

namespace SmartConnectService
{
    /// <summary>
    /// There is one service instance per client session, and calls may run concurrently.
    /// Registrations live in the static 登録一覧 so that the static 全クライアントへ can reach every session's
    /// callback.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DuplexService : IDuplexService
    {
        static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>登録中クライアント (キーはセッションID)</summary>
        static readonly ConcurrentDictionary<string, 登録> 登録一覧 = new ConcurrentDictionary<string, 登録>();

        /// <summary>
        /// Per-session record holding the callback channel used for pushes and the ID of the
        /// 接続中クライアント row, so that row can be deleted when the registration is dropped.
        /// </summary>
        class 登録
        {
            public string クライアント名;
            public IDuplexService_Callback コールバック;
            public long 行ID;
        }

        public void Regist(string name)
        {
            var セッションID = OperationContext.Current.SessionId;
            var 行 = new 接続中クライアント { セッションID = セッションID, クライアント名 = name, 接続開始日時 = DateTime.Now.ToString(RestService.日時書式) };
            using (var db = Service.OpenDatabase())
            {
                db.接続中クライアント.Add(行);
                // The row is saved before the registration is built because 行ID is read from 行.ID
                // after SaveChanges.
                db.SaveChanges();
            }
            var 新規 = new 登録 { クライアント名 = name, コールバック = OperationContext.Current.GetCallbackChannel<IDuplexService_Callback>(), 行ID = 行.ID };
            // A second Regist on the same session, including one made from KeepAlive, replaces the
            // entry and deletes the previous row, so the old row is not left behind.
            登録一覧.AddOrUpdate(セッションID, 新規, (key, 旧) => { 行を削除(旧); return 新規; });
            logger.Info("クライアント登録: " + name);
        }

        public void UnRegist(string name)
        {
            // The lookup is by session ID, and name only appears in the log line. For a session
            // that is not registered this does nothing.
            if (登録一覧.TryRemove(OperationContext.Current.SessionId, out var 旧))
            {
                行を削除(旧);
                logger.Info("クライアント登録解除: " + name);
            }
        }

        /// <summary>登録が落とされていたら登録し直す。</summary>
        public void KeepAlive(string name)
        {
            if (!登録一覧.ContainsKey(OperationContext.Current.SessionId))
            {
                Regist(name);
            }
        }

        /// <summary>
        /// 登録中の全クライアントに送る。送れなかったクライアントは登録と 接続中クライアント の行を落とす。
        /// </summary>
        public static void 全クライアントへ(Action<IDuplexService_Callback> 送信)
        {
            // ToArray takes a snapshot, so entries removed in the catch block do not disturb the
            // loop.
            foreach (var 項目 in 登録一覧.ToArray())
            {
                try
                {
                    // A channel not in the Opened state is treated like a failed send: the throw
                    // routes it into the same cleanup path.
                    if (((ICommunicationObject)項目.Value.コールバック).State != CommunicationState.Opened)
                    {
                        throw new CommunicationObjectFaultedException("チャネルが閉じています");
                    }
                    送信(項目.Value.コールバック);
                }
                catch (Exception ex)
                {
                    logger.Info("クライアント切断: " + 項目.Value.クライアント名 + " (" + ex.Message + ")");
                    if (登録一覧.TryRemove(項目.Key, out var 旧))
                    {
                        行を削除(旧);
                    }
                }
            }
        }

        /// <summary>クライアント生存確認 (クライアント側は何もしない通知)</summary>
        public static void 生存確認()
        {
            // The message serves only as a probe. A client whose channel fails it is removed by
            // 全クライアントへ and can register again through Regist or KeepAlive.
            全クライアントへ(c => c.SendData("サービスからの通知", "クライアント生存確認"));
        }

        static void 行を削除(登録 旧)
        {
            // Database errors are logged and swallowed, so Regist, UnRegist and the send loop
            // carry on even when the row cannot be deleted.
            try
            {
                using (var db = Service.OpenDatabase())
                {
                    var 行 = db.接続中クライアント.FirstOrDefault(x => x.ID == 旧.行ID);
                    // A row that no longer exists is skipped without error.
                    if (行 != null)
                    {
                        db.接続中クライアント.Remove(行);
                        db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
