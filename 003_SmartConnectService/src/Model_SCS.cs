/*
 * Gives Entity Framework 6 access to a SQLite database file kept in the machine-wide application
 * data folder. A static constructor works out the file path once, before any instance exists, and
 * the parameterless constructor opens a connection to that path; the other constructor takes any
 * caller-supplied connection. Each DbSet property exposes one entity table. No model configuration
 * is added, so mapping follows EF conventions.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace SmartConnectService
{
    public class Model_SCS : DbContext
    {
        // データ保存先
        static string connStringPath = "";

        /// <summary>
        /// Runs once per process before the first instance, so connStringPath is set before the
        /// parameterless constructor reads it.
        /// </summary>
        static Model_SCS()
        {
            string common = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // Joined with a literal backslash, so a common folder of C:\ProgramData yields
            // C:\ProgramData\ followed by the fixed subfolder and cti_scs.db.
            connStringPath =common+ @"\EVNENIA.JP\光CTIスマートコネクトサービス\cti_scs.db";
        }
        /// <summary>
        /// Passing true hands this inline SQLiteConnection to the context, which disposes it along
        /// with itself.
        /// </summary>
        public Model_SCS()
            : base(new SQLiteConnection("DATA Source=" + connStringPath), true)
        {
        }

        /// <summary>
        /// The passed connection is owned by the context too and is disposed with it, so callers
        /// must not reuse it afterwards.
        /// </summary>
        public Model_SCS(DbConnection connection)
            : base(connection, true)
        {
        }

        /// <summary>
        /// Each DbSet is virtual so tests or proxies can override it.
        /// </summary>
        public virtual DbSet<SIPサーバー接続設定> SIPサーバー接続設定 { get; set; }
        public virtual DbSet<メッセージ定義_LINE用> メッセージ定義_LINE用 { get; set; }
        public virtual DbSet<メッセージ定義_メール用> メッセージ定義_メール用 { get; set; }
        public virtual DbSet<メッセージ定義_トースト用> メッセージ定義_トースト用 { get; set; }

        public virtual DbSet<顧客アドレス帳> 顧客アドレス帳 { get; set; }
        public virtual DbSet<収容回線> 収容回線 { get; set; }
        public virtual DbSet<接続中クライアント> 接続中クライアント { get; set; }
        public virtual DbSet<メールアカウント> メールアカウント { get; set; }

        public virtual DbSet<着信記録> 着信記録 { get; set; }
        public virtual DbSet<着信時URL呼出> 着信時URL呼出 { get; set; }
        public virtual DbSet<着信時コマンド呼出> 着信時コマンド呼出 { get; set; }

        public virtual DbSet<通知先LINEアクセストークン> 通知先LINEアクセストークン { get; set; }
        public virtual DbSet<通知先メールアドレス> 通知先メールアドレス { get; set; }

        public virtual DbSet<電話番号検索サイト> 電話番号検索サイト { get; set; }

        public virtual DbSet<オンラインアクティベーション> オンラインアクティベーション { get; set; }
        public virtual DbSet<データバックアップ> データバックアップ { get; set; }
        public virtual DbSet<ユーザー管理> ユーザー管理 { get; set; }
        public virtual DbSet<CSVデータ出力> CSVデータ出力 { get; set; }
        public virtual DbSet<EXCELデータ出力> EXCELデータ出力 { get; set; }


        /// <summary>
        /// Does not call the base method and adds nothing, so table and column mapping comes only
        /// from conventions and attributes on the entity classes.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
    }
}
