/*
 * Lets the user edit a customer address book in a data grid and send it to a remote service. The
 * grid's DataContext is a 顧客アドレス帳一覧 that holds the live rows plus a list of rows removed with the
 * Delete key, and every handler casts DataContext back to that type. Rows come from a modal
 * card-edit form or from an imported Shift_JIS customer CSV. Registration sends both lists as JSON
 * over a WCF client, and the window closes only when the service returns an empty string. The
 * window's position and size are restored in the constructor and saved to user settings when it
 * closes.
 */
using Microsoft.VisualBasic.FileIO;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.ServiceModel;
using System.Collections;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

namespace WpfSmartConnect
{
	/// <summary>
	/// Frm_顧客アドレス帳.xaml の相互作用ロジック
	/// </summary>
	public partial class Frm_顧客アドレス帳 : MahApps.Metro.Controls.MetroWindow
	{
		/// <summary>
		/// Created anew on each registration; every exit path of Btn_Regist_Click closes or aborts
		/// it and sets it back to null.
		/// </summary>
		ServiceReference2.SCS_ServiceClient _client;

		/// <summary>
		/// The bounds are restored before the window is first shown, so the saved placement takes
		/// effect. The grid gets a new list object here, which every later cast of
		/// dg_ichiran.DataContext depends on.
		/// </summary>
		public Frm_顧客アドレス帳()
		{
			try
			{
				InitializeComponent();

				this.RecoverWindowBounds();

				//閲覧専用
				Properties.Settings _settings = Properties.Settings.Default;
				// When the 登録NG setting contains this window's name, the form is view-only: rows
				// can still be edited locally but not registered.
				if (_settings.登録NG.IndexOf("顧客アドレス帳") >= 0)
				{
					Btn_Regist.IsEnabled = false;
				}
				else
				{
					Btn_Regist.IsEnabled = true;
				}

				dg_ichiran.DataContext = new 顧客アドレス帳一覧();
			}
			catch (Exception ex)
			{
				// A failure here is only reported, so the window can still open with setup
				// incomplete.
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs only after the user confirms; the service call itself is synchronous on the UI
		/// thread, so the wait cursor stays until it returns.
		/// </summary>
		private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var result = await DialogManager.ShowMessageAsync(this, this.Title, "この内容で登録してもよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);
				if (result == MessageDialogResult.Affirmative)
				{
					this.Cursor = Cursors.Wait;

					var _settings = Properties.Settings.Default;
					_client = new ServiceReference2.SCS_ServiceClient();
					// The endpoint is rebuilt on every call from the SvrAddr setting as host, with
					// a fixed port and path, so a changed setting applies at the next
					// registration.
					_client.Endpoint.Address = new EndpointAddress("http://" + _settings.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");
					var tbl = ((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳;
					var del = ((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳_削除済み;
					// Sends both the current rows and the rows deleted with the Delete key as
					// compact JSON. An empty reply means success; any other text is shown and the
					// window stays open so the user can correct it and try again.
					var ret = _client.顧客アドレス帳(
						JsonConvert.SerializeObject(tbl, Newtonsoft.Json.Formatting.None),
						JsonConvert.SerializeObject(del, Newtonsoft.Json.Formatting.None));

					if (string.IsNullOrEmpty(ret))
					{
						this.Close();
					}
					else
					{
						var res = await DialogManager.ShowMessageAsync(this, this.Title, ret, MessageDialogStyle.Affirmative, null);
					}

					this.Cursor = Cursors.Arrow;

					if (_client != null) { _client.Close(); _client = null; }
				}
			}
			catch (FaultException)
			{
				this.Cursor = Cursors.Arrow;
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。",
					"光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				// Abort drops the channel even if it is faulted, so the following Close does not
				// try a graceful shutdown first.
				if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
			}
			catch (TimeoutException)
			{
				this.Cursor = Cursors.Arrow;
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？"
					, "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
			}
			catch (CommunicationException)
			{
				this.Cursor = Cursors.Arrow;
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？"
					, "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Arrow;
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null) { _client.Abort(); _client.Close(); _client = null; }
			}
		}

		private void Btn_CardEdit_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The "as" cast gives null for the new-item placeholder row, and IndexOf then
				// returns -1.
				var idx = ((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳.IndexOf(dg_ichiran.SelectedItem as 顧客アドレス帳);
				// With no row or the new-item row selected, the index becomes Count, which the edit form receives as a
				// new card and which is appended below instead of replacing a row.
				if (idx < 0) idx = ((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳.Count;

				// The form receives the whole list object together with the index, and its
				// out_data holds the card that results when it returns true.
				Frm_顧客カード編集 frm = new Frm_顧客カード編集(
					dg_ichiran.DataContext, idx);
				var res = frm.ShowDialog();
				if (res == true)
				{
					// With 3 rows, an idx of 0 to 2 replaces that row, while idx 3 (no row
					// selected) appends.
					if (((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳.Count > idx)
					{
						((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳[idx] = (顧客アドレス帳)frm.out_data;
					}
					else
					{
						((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳.Add((顧客アドレス帳)frm.out_data);
					}
				}
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Reading and adding the rows in kokyaku_imp happen before its first await, so the wait
		/// cursor covers them. The cursor resets once the method returns at the first dialog it
		/// shows.
		/// </summary>
		private async void Btn_Import_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var result = await DialogManager.ShowMessageAsync(this, this.Title, "ひかりFAX電話CTI、もしくは、ひかり電話CTIからエクスポートされた顧客情報CSVデータをインポートします。\r\nよろしいですか？", MessageDialogStyle.AffirmativeAndNegative, null);
				if (result == MessageDialogResult.Affirmative)
				{

					var openFileDialog = new Microsoft.Win32.OpenFileDialog()
					{
						Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*",
						CheckFileExists = true,
						CheckPathExists = true,
					};

					if (openFileDialog.ShowDialog() == true)
					{
						this.Cursor = Cursors.Wait;

						kokyaku_imp(openFileDialog.FileName);

						this.Cursor = Cursors.Arrow;
					}
				}
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// PreviewKeyDown runs before the grid performs its own delete, so the selected rows can
		/// still be copied into the deleted list; the grid then removes them from d_顧客アドレス帳. The
		/// CanExecute check records rows only when the grid will really delete them, not, for
		/// example, while a cell is being edited.
		/// </summary>
		private void Dg_ichiran_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key == Key.Delete && DataGrid.DeleteCommand.CanExecute(null, (IInputElement)sender))
				{
					DataGrid dg = (DataGrid)sender;
					if (dg != null)
					{
						if (dg.SelectedItems.Count > 0)
						{
							foreach (var item in dg.SelectedItems)
							{
								// With the default ToString, a row prints its full type name,
								// which contains the class name; the new-item placeholder does not
								// match, so it is never recorded.
								if (item.ToString().IndexOf("顧客アドレス帳") > -1)
								{
									((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳_削除済み.Add((顧客アドレス帳)item);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		#region ウィンドウの位置、サイズを復元

		/// <summary>
		/// Every close passes through here, including Cancel and a successful registration, so the
		/// bounds are saved before the base handler runs.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				this.SaveWindowBounds();

				base.OnClosing(e);
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The maximized state is stored as its own flag, next to the four coordinates.
		/// </summary>
		private void SaveWindowBounds()
		{
			try
			{
				var settings = Properties.Settings.Default;

				settings.顧客アドレス帳_WindowMaximized = this.WindowState == WindowState.Maximized;

				settings.顧客アドレス帳_WindowLeft = this.Left;
				settings.顧客アドレス帳_WindowTop = this.Top;
				settings.顧客アドレス帳_WindowWidth = this.Width;
				settings.顧客アドレス帳_WindowHeight = this.Height;

				settings.Save();
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// All four values at -1 with no maximized flag mark bounds that were never saved, so the
		/// window starts centered. Each saved value is then applied only if it fits the current
		/// screens. For example, with Left 1500, Width 600 and a virtual screen width of 1920, the
		/// sum 2100 is not less than 1920, so Left stays at its default.
		/// </summary>
		private void RecoverWindowBounds()
		{
			try
			{
				var settings = Properties.Settings.Default;

				if (settings.顧客アドレス帳_WindowMaximized == false &&
					settings.顧客アドレス帳_WindowLeft == -1 && settings.顧客アドレス帳_WindowTop == -1 && settings.顧客アドレス帳_WindowWidth == -1 && settings.顧客アドレス帳_WindowHeight == -1)
				{
					this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				}
				if (settings.顧客アドレス帳_WindowLeft >= 0 && (settings.顧客アドレス帳_WindowLeft + settings.顧客アドレス帳_WindowWidth) < SystemParameters.VirtualScreenWidth)
				{
					this.Left = settings.顧客アドレス帳_WindowLeft;
				}
				if (settings.顧客アドレス帳_WindowTop >= 0 && (settings.顧客アドレス帳_WindowTop + settings.顧客アドレス帳_WindowHeight) < SystemParameters.VirtualScreenHeight)
				{
					this.Top = settings.顧客アドレス帳_WindowTop;
				}
				if (settings.顧客アドレス帳_WindowWidth > 0 && settings.顧客アドレス帳_WindowWidth <= SystemParameters.WorkArea.Width)
				{
					this.Width = settings.顧客アドレス帳_WindowWidth;
				}
				if (settings.顧客アドレス帳_WindowHeight > 0 && settings.顧客アドレス帳_WindowHeight <= SystemParameters.WorkArea.Height)
				{
					this.Height = settings.顧客アドレス帳_WindowHeight;
				}
				// Maximizing comes last so the restored size and position act as the bounds the
				// window returns to.
				if (settings.顧客アドレス帳_WindowMaximized)
				{
					this.WindowState = WindowState.Maximized;
				}
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// 顧客Csv読込
		/// </summary>
		async void kokyaku_imp(string file_name)
		{
			// Reads the whole file into memory, checks its header row against one of three known
			// layouts, and appends each matching data row to the grid's list as a new entry with
			// 顧客ID 0. Each failure or rejection shows a dialog and returns without adding rows.
			try
			{
				//CSVファイルの内容を保存するArrayList
				ArrayList csvRecords = new ArrayList();

				//CSVファイルを開く
				string csvFileName = file_name;
				// Code page 932 is Shift_JIS, the encoding the exporting software writes. The
				// parser is also disposed when a read throws.
				using TextFieldParser tfp = new TextFieldParser(
					 csvFileName, System.Text.Encoding.GetEncoding(932));
				//フィールドが文字で区切られているとする
				tfp.TextFieldType = FieldType.Delimited;
				//区切り文字を,とする
				tfp.Delimiters = new string[] { "," };
				//フィールドが"で囲まれているかどうかを表す値を取得または設定
				//デフォルトでtrue
				tfp.HasFieldsEnclosedInQuotes = true;
				//フィールドの前後からスペースを削除する
				//デフォルトでtrue
				tfp.TrimWhiteSpace = true;

				//末尾まで繰り返す
				while (!tfp.EndOfData)
				{
					// Processes pending window messages between lines so the window keeps
					// repainting while a large file is read.
					System.Windows.Forms.Application.DoEvents();
					//フィールドを読み込む
					string[] fields = tfp.ReadFields();
					// Each record is kept as its field array; rows with different field counts are
					// all stored and filtered only when mapped.
					csvRecords.Add(fields);
				}

				//閉じる
				tfp.Close();


				if (csvRecords.Count == 0)
				{
					await DialogManager.ShowMessageAsync(this, this.Title, "このファイルにはデータがありません。",
						MessageDialogStyle.Affirmative, null);
					return;
				}
				// Only the header row decides whether the file is accepted: 34 columns with two
				// e-mail columns, 33 with one, or 30 without the PDF columns. Any other column
				// count is rejected.
				var chk = (string[])csvRecords[0];
				if (chk.Length == 34) //追加項目有り
				{
					if (chk[0] != "顧客ID" ||
						chk[1] != "会社名" ||
						chk[2] != "会社名ふりがな" ||
						chk[3] != "電話1" ||
						chk[4] != "電話2" ||
						chk[5] != "電話3" ||
						chk[6] != "FAX" ||
						chk[7] != "携帯電話" ||
						chk[8] != "IP電話" ||
						chk[9] != "担当者名" ||
						chk[10] != "担当者ふりがな" ||
						chk[11] != "生年月日" ||
						chk[12] != "性別" ||
						chk[13] != "部署" ||
						chk[14] != "役職" ||
						chk[15] != "電子メール1" ||
						chk[16] != "電子メール2" ||
						chk[17] != "URL" ||
						chk[18] != "郵便番号" ||
						chk[19] != "住所1" ||
						chk[20] != "住所2" ||
						chk[21] != "連絡先" ||
						chk[22] != "連絡方法" ||
						chk[23] != "メモ" ||
						chk[24] != "写真ファイル" ||
						chk[25] != "手書きメモ1" ||
						chk[26] != "手書きメモ2" ||
						chk[27] != "手書きメモ3" ||
						chk[28] != "画像添付1" ||
						chk[29] != "画像添付2" ||
						chk[30] != "画像添付3" ||
						chk[31] != "PDF1" ||
						chk[32] != "PDF2" ||
						chk[33] != "PDF3")
					{
						await DialogManager.ShowMessageAsync(this, this.Title, "このファイルは顧客情報ＣＳＶではありません。",
							MessageDialogStyle.Affirmative, null);
						return;
					}
				}
				else if (chk.Length == 33) //追加項目有り
				{
					if (chk[0] != "顧客ID" ||
						chk[1] != "会社名" ||
						chk[2] != "会社名ふりがな" ||
						chk[3] != "電話1" ||
						chk[4] != "電話2" ||
						chk[5] != "電話3" ||
						chk[6] != "FAX" ||
						chk[7] != "携帯電話" ||
						chk[8] != "IP電話" ||
						chk[9] != "担当者名" ||
						chk[10] != "担当者ふりがな" ||
						chk[11] != "生年月日" ||
						chk[12] != "性別" ||
						chk[13] != "部署" ||
						chk[14] != "役職" ||
						chk[15] != "電子メール" ||
						chk[16] != "URL" ||
						chk[17] != "郵便番号" ||
						chk[18] != "住所1" ||
						chk[19] != "住所2" ||
						chk[20] != "連絡先" ||
						chk[21] != "連絡方法" ||
						chk[22] != "メモ" ||
						chk[23] != "写真ファイル" ||
						chk[24] != "手書きメモ1" ||
						chk[25] != "手書きメモ2" ||
						chk[26] != "手書きメモ3" ||
						chk[27] != "画像添付1" ||
						chk[28] != "画像添付2" ||
						chk[29] != "画像添付3" ||
						chk[30] != "PDF1" ||
						chk[31] != "PDF2" ||
						chk[32] != "PDF3")
					{
						await DialogManager.ShowMessageAsync(this, this.Title, "このファイルは顧客情報ＣＳＶではありません。",
							MessageDialogStyle.Affirmative, null);
						return;
					}
				}
				else if (chk.Length == 30) //古いフォーマット
				{
					if (chk[0] != "顧客ID" ||
						chk[1] != "会社名" ||
						chk[2] != "会社名ふりがな" ||
						chk[3] != "電話1" ||
						chk[4] != "電話2" ||
						chk[5] != "電話3" ||
						chk[6] != "FAX" ||
						chk[7] != "携帯電話" ||
						chk[8] != "IP電話" ||
						chk[9] != "担当者名" ||
						chk[10] != "担当者ふりがな" ||
						chk[11] != "生年月日" ||
						chk[12] != "性別" ||
						chk[13] != "部署" ||
						chk[14] != "役職" ||
						chk[15] != "電子メール" ||
						chk[16] != "URL" ||
						chk[17] != "郵便番号" ||
						chk[18] != "住所1" ||
						chk[19] != "住所2" ||
						chk[20] != "連絡先" ||
						chk[21] != "連絡方法" ||
						chk[22] != "メモ" ||
						chk[23] != "写真ファイル" ||
						chk[24] != "手書きメモ1" ||
						chk[25] != "手書きメモ2" ||
						chk[26] != "手書きメモ3" ||
						chk[27] != "画像添付1" ||
						chk[28] != "画像添付2" ||
						chk[29] != "画像添付3")
					{
						await DialogManager.ShowMessageAsync(this, this.Title, "このファイルは顧客情報ＣＳＶではありません。",
							MessageDialogStyle.Affirmative, null);
						return;
					}
				}
				else
				{
					await DialogManager.ShowMessageAsync(this, this.Title, "このファイルは顧客情報ＣＳＶではありません。",
						MessageDialogStyle.Affirmative, null);
					return;
				}


				// Data rows start at index 1, after the header. A row that is 34 fields long uses
				// the two-e-mail mapping and a row of 33 or 30 uses the one-e-mail mapping,
				// whatever the header was. Rows of any other length are skipped silently, but the
				// completion message still counts them. For example, a file with 101 records, 2 of
				// them malformed, reports 100 but adds 98 rows.
				for (int i = 1; i < csvRecords.Count; i++)
				{
					var st = (string[])csvRecords[i];
					if (st.Length == 34) //追加項目有り
					{
						// In the export, "--" marks an empty phone or FAX field and "-" an empty
						// postcode, so both become empty strings; in this layout the postcode is
						// column 18.
						if (st[3] == "--") st[3] = "";
						if (st[4] == "--") st[4] = "";
						if (st[5] == "--") st[5] = "";
						if (st[6] == "--") st[6] = "";
						if (st[7] == "--") st[7] = "";
						if (st[8] == "--") st[8] = "";
						if (st[18] == "-") st[18] = "";

						// 男性 and 女性 are shortened to 男 and 女. Columns after メモ, such as the photo,
						// handwritten memos, images and PDFs, are not imported.
						st[12] = st[12].Replace("男性", "男").Replace("女性", "女");

						((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳.Add(new 顧客アドレス帳()
						{
							顧客ID = 0,
							会社名 = st[1],
							会社名ふりがな = st[2],
							電話1 = st[3],
							電話2 = st[4],
							電話3 = st[5],
							FAX = st[6],
							携帯電話 = st[7],
							IP電話 = st[8],
							担当者名 = st[9],
							担当者名ふりがな = st[10],
							生年月日 = st[11],
							性別 = st[12],
							部署 = st[13],
							役職 = st[14],
							電子メール1 = st[15],
							電子メール2 = st[16],
							URL = st[17],
							郵便番号 = st[18],
							住所1 = st[19],
							住所2 = st[20],
							連絡先 = st[21],
							連絡方法 = st[22],
							メモ = st[23]
						});
					}
					else if (st.Length == 33 || st.Length == 30) //追加項目無し
					{
						if (st[3] == "--") st[3] = "";
						if (st[4] == "--") st[4] = "";
						if (st[5] == "--") st[5] = "";
						if (st[6] == "--") st[6] = "";
						if (st[7] == "--") st[7] = "";
						if (st[8] == "--") st[8] = "";
						// With only one e-mail column, every later column sits one index lower, so
						// the postcode is 17 and URL is 16, and 電子メール2 is left empty.
						if (st[17] == "-") st[17] = "";

						st[12] = st[12].Replace("男性", "男").Replace("女性", "女");

						((顧客アドレス帳一覧)dg_ichiran.DataContext).d_顧客アドレス帳.Add(new 顧客アドレス帳()
						{
							顧客ID = 0,
							会社名 = st[1],
							会社名ふりがな = st[2],
							電話1 = st[3],
							電話2 = st[4],
							電話3 = st[5],
							FAX = st[6],
							携帯電話 = st[7],
							IP電話 = st[8],
							担当者名 = st[9],
							担当者名ふりがな = st[10],
							生年月日 = st[11],
							性別 = st[12],
							部署 = st[13],
							役職 = st[14],
							電子メール1 = st[15],
							電子メール2 = "",
							URL = st[16],
							郵便番号 = st[17],
							住所1 = st[18],
							住所2 = st[19],
							連絡先 = st[20],
							連絡方法 = st[21],
							メモ = st[22]
						});
					}
				}

				await DialogManager.ShowMessageAsync(this, this.Title,
					"顧客情報ＣＳＶのインポートが完了しました。\r\n\r\n入力件数: " + (csvRecords.Count - 1).ToString() + "件", MessageDialogStyle.Affirmative, null);
			}
			catch (Exception ex)
			{
				// Matches the Japanese text of the IndexOutOfRangeException message, so under
				// another UI language the same failure falls through to the generic error box.
				if (ex.Message.IndexOf("インデックスが配列の境界外です。") > -1)
				{
					await DialogManager.ShowMessageAsync(this, this.Title, "このファイルは顧客情報ＣＳＶではありません。",
						MessageDialogStyle.Affirmative, null);
				}
				else
				{
					Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}
	}
}
