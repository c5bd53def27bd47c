/*
 * Rebuilds the 着信記録 table in the SQLite database under the common application data folder: it
 * renames the table, creates a new one, copies the rows across and drops the old one. All the
 * statements run as one script inside a single transaction, with foreign key enforcement switched
 * off around it. Copied rows keep their ID, time, numbers, 種別, 顧客名, 担当者名, 呼出したURL and 呼出したコマンド.
 * 顧客ID is set to 0, and 件名, 内容, ステータス and 通知アクション are set to NULL.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace SmartConnectService.Migrations
{
    class MigrateTemplate
    {
        // 列の削除（テーブルの作り変え）
        private void ExecuteDDL()
        {

            //パスを引く
            string commonAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            // The path is fixed under CommonApplicationData, which is shared by all users, so
            // every account on the machine opens the same database file.
            string dbPath = commonAppData + "\\EVNENIA.JP\\光CTIスマートコネクトサービス\\cti_scs.db";
                        
            //SQLコンソールを立ち上げる。
            var sqlConsole = new SQLiteConnectionStringBuilder
            {
                DataSource = dbPath,
            };

            //SQLコンソールからSQLの実行
            using (var connection = new SQLiteConnection(sqlConsole.ToString()))
            {
                connection.Open();

                // The script is built as one string and run by a single command, which executes
                // each semicolon-separated statement in turn.
                string sql = "";
                sql += "PRAGMA foreign_keys = off; " + "\r\n";
                // Rename, create, copy and drop share this one transaction, so none of them is
                // committed unless the whole script reaches COMMIT.
                sql += "BEGIN TRANSACTION; " + "\r\n";
                
                //テーブル名の変更
                sql += "ALTER TABLE 着信記録 RENAME TO _着信記録_old; " + "\r\n";

                //テーブルの作成
                sql += "CREATE TABLE \"着信記録\"( " + "\r\n" + 
                    "    \"ID\"    INTEGER NOT NULL UNIQUE, " + "\r\n" + 
                    "    \"着信日時\"  TEXT, " + "\r\n" + 
                    "    \"着信TEL\" TEXT, " + "\r\n" + 
                    "    \"相手TEL\" TEXT, " + "\r\n" + 
                    "    \"種別\"    TEXT, " + "\r\n" + 
                    "    \"顧客ID\"  INTEGER, " + "\r\n" +
                    "    \"顧客名\"   TEXT, " + "\r\n" + 
                    "    \"担当者名\"  TEXT, " + "\r\n" + 
                    "    \"件名\"    TEXT, " + "\r\n" + 
                    "    \"内容\"    TEXT, " + "\r\n" + 
                    "    \"ステータス\" TEXT, " + "\r\n" + 
                    "    \"通知アクション\"   TEXT, " + "\r\n" + 
                    "    \"呼出したURL\"   TEXT, " + "\r\n" + 
                    "    \"呼出したコマンド\"  TEXT, " + "\r\n" + 
                    "    PRIMARY KEY(\"ID\") " + "\r\n" + 
                    ");";

                //データを複製
                sql += "INSERT INTO 着信記録 ( " + "\r\n" + 
                    "    ID, " + "\r\n" + 
                    "    着信日時, " + "\r\n" + 
                    "    着信TEL, " + "\r\n" + 
                    "    相手TEL, " + "\r\n" + 
                    "    種別, " + "\r\n" + 
                    "    顧客ID, " + "\r\n" + 
                    "    顧客名, " + "\r\n" + 
                    "    担当者名, " + "\r\n" + 
                    "    件名, " + "\r\n" + 
                    "    内容, " + "\r\n" + 
                    "    ステータス, " + "\r\n" + 
                    "    通知アクション, " + "\r\n" + 
                    "    呼出したURL, " + "\r\n" + 
                    "    呼出したコマンド " + "\r\n" + 
                    ") " + "\r\n" +
                    "SELECT " + "\r\n" + 
                    "    ID, " + "\r\n" + 
                    "    着信日時, " + "\r\n" + 
                    "    着信TEL, " + "\r\n" + 
                    "    相手TEL, " + "\r\n" +
                    "    種別, " + "\r\n" + 
                    "    0, " + "\r\n" + 
                    "    顧客名, " + "\r\n" + 
                    "    担当者名, " + "\r\n" +
                    "    NULL, " + "\r\n" + 
                    "    NULL, " + "\r\n" + 
                    "    NULL, " + "\r\n" + 
                    "    NULL, " + "\r\n" + 
                    "    呼出したURL, " + "\r\n" + 
                    "    呼出したコマンド " + "\r\n" + 
                    "FROM _着信記録_old; " + "\r\n";

                //テーブルを削除
                sql += "DROP TABLE _着信記録_old; " + "\r\n";
                sql += "COMMIT; " + "\r\n";
                sql += "PRAGMA foreign_keys = on; " + "\r\n";
                                
                //SQLCmdの作成
                var command = new SQLiteCommand(sql, connection);

                //SQLの実行
                command.ExecuteNonQuery();

                // The using block's Dispose also closes the connection, including when
                // ExecuteNonQuery throws.
                connection.Close();

            }
        }
        

    }
}
