/*
 * A WPF window that loads one mail-account record from a WCF service, shows it in form controls,
 * and sends the edited record back when the user confirms. The constructor restores the saved
 * window bounds, fetches the account list as JSON and fills the controls from its first element.
 * The confirm handler rebuilds a one-element list from the controls, serializes it and passes it
 * to the same service method; an empty reply closes the window, and any other reply is shown to
 * the user. OnClosing saves the window bounds to application settings, and RecoverWindowBounds
 * reads them back the next time the window opens. Each handler creates its own client, closes it
 * on success, and aborts then closes it on failure.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Security.Cryptography;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;

namespace WpfSmartConnect
{
	/// <summary>
	/// Frm_メールアカウント.xaml の相互作用ロジック
	/// </summary>
	public partial class Frm_メールアカウント : MahApps.Metro.Controls.MetroWindow
	{
		/// <summary>
		/// The constructor and the confirm handler share this client. Each creates a fresh one and
		/// sets it back to null when done, so it is null between operations.
		/// </summary>
		ServiceReference2.SCS_ServiceClient _client = null;

		/// <summary>
		/// This get-only property can only be assigned in the constructor. It holds the list
		/// deserialized from the service reply.
		/// </summary>
		private ObservableCollection<メールアカウント> d_メールアカウント
		{
			get;
		}

		public Frm_メールアカウント()
		{
			try
			{
				// Bounds are restored before the window is shown, so the CenterScreen startup
				// location that RecoverWindowBounds may set still takes effect.
				InitializeComponent();

				// フォームのサイズ位置を復元する
				RecoverWindowBounds();

				Properties.Settings param = Properties.Settings.Default;

				// IndexOf >= 0 matches "詳細設定" anywhere in the 登録NG setting. When it matches, the
				// confirm button is disabled and the form can only be viewed.
				if (param.登録NG.IndexOf("詳細設定") >= 0) Btn_Regist.IsEnabled = false;
				else Btn_Regist.IsEnabled = true;


				_client = new ServiceReference2.SCS_ServiceClient();
				_client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + param.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

				// Here the call is made with null and its return value is read as JSON of the
				// account list. The confirm handler calls the same method with a JSON payload and
				// reads the return value as a message.
				string mail_json = _client.メールアカウント(null);
				d_メールアカウント = JsonConvert.DeserializeObject<ObservableCollection<メールアカウント>>(mail_json);

				// Only the first record is displayed. An empty list leaves the controls at their
				// XAML defaults. A reply of JSON null deserializes to null, so Count throws and
				// the general catch handles it.
				if (d_メールアカウント.Count > 0)
				{
					Txt_アカウント名.Text = d_メールアカウント[0].アカウント名;
					Txt_パスワード.Password = d_メールアカウント[0].パスワード;
					Txt_送信者名.Text = d_メールアカウント[0].送信者名;

					// Only the exact strings "POP3" and "IMAP" select a radio button. Any other
					// value clears both, and saving then sends an empty receive mode.
					switch (d_メールアカウント[0].受信方式)
					{
						case "POP3":
							RBtn_POP3.IsChecked = true;
							break;

						case "IMAP":
							RBtn_IMAP.IsChecked = true;
							break;

						default:
							RBtn_POP3.IsChecked = false;
							RBtn_IMAP.IsChecked = false;
							break;
					}

					Txt_受信メールサーバーアドレス.Text = d_メールアカウント[0].受信メールサーバーアドレス;
					Txt_送信メールサーバーアドレス.Text = d_メールアカウント[0].送信メールサーバーアドレス;
					Txt_受信メールサーバーポート番号.Text = d_メールアカウント[0].受信メールサーバーポート番号;
					Txt_送信メールサーバーポート番号.Text = d_メールアカウント[0].送信メールサーバーポート番号;

					// Flags are stored as strings. Only exactly "ON" checks a toggle; anything
					// else, including null, unchecks it. The confirm handler writes "ON" or "OFF"
					// back.
					if (d_メールアカウント[0].受信メールにSSLを使う == "ON") Tgl_受信メールにSSLを使う.IsChecked = true;
					else Tgl_受信メールにSSLを使う.IsChecked = false;

					if (d_メールアカウント[0].送信メールにSSLを使う == "ON") Tgl_送信メールにSSLを使う.IsChecked = true;
					else Tgl_送信メールにSSLを使う.IsChecked = false;

					if (d_メールアカウント[0].送信サーバーは認証が必要 == "ON") Tgl_送信サーバーは認証が必要.IsChecked = true;
					else Tgl_送信サーバーは認証が必要.IsChecked = false;

					if (d_メールアカウント[0].受信時と同じ認証を使う == "ON") Tgl_受信時と同じ認証を使う.IsChecked = true;
					else Tgl_受信時と同じ認証を使う.IsChecked = false;

					Txt_SMTP認証送信ユーザー名.Text = d_メールアカウント[0].SMTP認証_送信ユーザー名;
					Txt_SMTP認証送信パスワード.Text = d_メールアカウント[0].SMTP認証_送信パスワード;
					Txt_IMAP用別アカウント名.Text = d_メールアカウント[0].IMAP用別アカウント名;

					if (d_メールアカウント[0].同期オプション == "ON") Tgl_同期オプション.IsChecked = true;
					else Tgl_同期オプション.IsChecked = false;

					Cmb_同期間隔.Text = d_メールアカウント[0].同期間隔;
				}

				// On success the client is closed and cleared, so the confirm handler starts from
				// null.
				if (_client != null)
				{
					_client.Close();
					_client = null;
				}
			}
			catch (System.ServiceModel.FaultException ex)
			{
				// FaultException derives from CommunicationException, so it must be caught first
				// to get this message instead of the connection one. TimeoutException is a
				// separate type.
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					// Abort tears the channel down without the graceful close handshake, which a
					// faulted channel cannot complete.
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
			catch (TimeoutException ex)
			{
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
			catch (Exception ex)
			{
				// Any other failure, such as malformed JSON, shows the raw exception message.
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
		}

		// ***********************************************************************
		// 　キャンセルボタンのクリック
		// ***********************************************************************
		private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
		{
			// Closing runs OnClosing, which saves the window bounds.
			this.Close();
		}

		// ***********************************************************************
		// 　確定ボタンのクリック
		// ***********************************************************************
		private async void Btn_Regist_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Nothing is sent unless the user answers Affirmative. Awaiting the dialog keeps
				// the window responsive.
				var result = await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, this.Title, "この内容で登録してもよろしいですか？", MahApps.Metro.Controls.Dialogs.MessageDialogStyle.AffirmativeAndNegative);

				if (result == MahApps.Metro.Controls.Dialogs.MessageDialogResult.Affirmative)
				{
					// The wait cursor is reset on the success path and in every catch block.
					Cursor = Cursors.Wait;

					Properties.Settings param = Properties.Settings.Default;

					_client = new ServiceReference2.SCS_ServiceClient();
					_client.Endpoint.Address = new System.ServiceModel.EndpointAddress("http://" + param.SvrAddr + ":55963/CTI_SmartConnectService/SCS_Service/");

					// The record is always sent with ID 1, matching the single record shown by the
					// constructor.
					long _id = 1;
					string _account = Txt_アカウント名.Text;
					string _passwd = Txt_パスワード.Password;
					string _sender = Txt_送信者名.Text;
					string _rmode = "";
					string _recv_svr_addr = "";
					string _send_svr_addr = "";
					string _recv_svr_port = "";
					string _send_svr_port = "";
					string _recv_ssl = "";
					string _send_ssl = "";
					string _send_auth = "";
					string _auth_same_recv = "";
					string _smtp_user = "";
					string _smtp_passwd = "";
					string _imap_account = "";
					string _sync = "";
					string _sync_interval = "";

					// If neither radio button is checked, the receive mode is sent as an empty
					// string.
					if (RBtn_POP3.IsChecked == true) _rmode = "POP3";
					else if (RBtn_IMAP.IsChecked == true) _rmode = "IMAP";
					else _rmode = "";

					_recv_svr_addr = Txt_受信メールサーバーアドレス.Text;
					_send_svr_addr = Txt_送信メールサーバーアドレス.Text;
					_recv_svr_port = Txt_受信メールサーバーポート番号.Text;
					_send_svr_port = Txt_送信メールサーバーポート番号.Text;

					if (Tgl_受信メールにSSLを使う.IsChecked == true) _recv_ssl = "ON";
					else _recv_ssl = "OFF";

					if (Tgl_送信メールにSSLを使う.IsChecked == true) _send_ssl = "ON";
					else _send_ssl = "OFF";

					if (Tgl_送信サーバーは認証が必要.IsChecked == true) _send_auth = "ON";
					else _send_auth = "OFF";

					if (Tgl_受信時と同じ認証を使う.IsChecked == true) _auth_same_recv = "ON";
					else _auth_same_recv = "OFF";

					_smtp_user = Txt_SMTP認証送信ユーザー名.Text;
					_smtp_passwd = Txt_SMTP認証送信パスワード.Text;
					_imap_account = Txt_IMAP用別アカウント名.Text;

					if (Tgl_同期オプション.IsChecked == true) _sync = "ON";
					else _sync = "OFF";

					_sync_interval = Cmb_同期間隔.Text;

					// The record is wrapped in a one-element collection so the payload has the
					// same list shape the constructor deserializes.
					ObservableCollection<メールアカウント> tbl = new ObservableCollection<メールアカウント>
					{
						new メールアカウント
						{
							ID = _id,
							アカウント名 = _account, 
							パスワード = _passwd, 
							送信者名 = _sender, 
							受信方式 = _rmode, 
							受信メールサーバーアドレス = _recv_svr_addr, 
							送信メールサーバーアドレス = _send_svr_addr, 
							受信メールサーバーポート番号 = _recv_svr_port, 
							送信メールサーバーポート番号 = _send_svr_port, 
							受信メールにSSLを使う = _recv_ssl, 
							送信メールにSSLを使う = _send_ssl, 
							送信サーバーは認証が必要 = _send_auth, 
							受信時と同じ認証を使う = _auth_same_recv, 
							SMTP認証_送信ユーザー名 = _smtp_user, 
							SMTP認証_送信パスワード = _smtp_passwd, 
							IMAP用別アカウント名 = _imap_account, 
							同期オプション = _sync, 
							同期間隔 = _sync_interval 
						}
					};

					// A null or empty reply is treated as success. Any other text is treated as a
					// message to show the user.
					string ret = _client.メールアカウント(JsonConvert.SerializeObject(tbl, Newtonsoft.Json.Formatting.None));

					if (String.IsNullOrEmpty(ret))
					{
						this.Close();
					}
					else
					{
						// The window stays open after the message, so the user can correct the
						// input and confirm again.
						await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, this.Title, ret, MahApps.Metro.Controls.Dialogs.MessageDialogStyle.Affirmative);
					}
					Cursor = Cursors.Arrow;
				}

				// This also runs when the user declines; _client is still null then, so nothing
				// happens.
				if (_client != null)
				{
					_client.Close();
					_client = null;
				}
			}
			catch (System.ServiceModel.FaultException ex)
			{
				// The cursor is reset here because an exception skips the reset on the success
				// path.
				Cursor = Cursors.Arrow;
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信でエラーが発生しました。", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
			catch (TimeoutException ex)
			{
				Cursor = Cursors.Arrow;
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信がタイムアウトしました。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
			catch (System.ServiceModel.CommunicationException ex)
			{
				Cursor = Cursors.Arrow;
				Logs_MessageBox.Show("光CTIスマートコネクトサービスとの通信が確立出来ません。\r\n\r\n以下の確認をしてください。\r\n 1. サーバーアドレスが間違っていないか？\r\n 2. サーバーに光CTIスマートコネクトサービスがインストール済みか？", "光CTI-SCS通信障害", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Arrow;
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				if (_client != null)
				{
					_client.Abort();
					_client.Close();
					_client = null;
				}
			}
		}

		// ***********************************************************************
		// 　フォームを閉じる前
		// ***********************************************************************
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// フォームのサイズ位置を保存する
				SaveWindowBounds();

				// SaveWindowBounds catches its own exceptions, so base.OnClosing is still reached
				// if saving fails.
				base.OnClosing(e);
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		// ***********************************************************************
		// 　フォームのサイズを保存する
		// ***********************************************************************
		private void SaveWindowBounds()
		{
			try
			{
				// フォームのサイズ位置を保存する
				Properties.Settings tmp = Properties.Settings.Default;

				// The maximized flag is stored separately from the position and size. Save
				// persists all five values for RecoverWindowBounds.
				tmp.メールアカウント_WindowMaximized = this.WindowState == WindowState.Maximized;
				tmp.メールアカウント_WindowLeft = this.Left;
				tmp.メールアカウント_WindowTop = this.Top;
				tmp.メールアカウント_WindowWidth = this.Width;
				tmp.メールアカウント_WindowHeight = this.Height;

				tmp.Save();
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		// ***********************************************************************
		// 　フォームのサイズを復元する
		// ***********************************************************************
		private void RecoverWindowBounds()
		{
			try
			{
				// フォームのサイズ位置を復元する
				Properties.Settings tmp = Properties.Settings.Default;

				// All four values at -1 with no maximized flag mean the bounds were never saved,
				// so the window opens centered.
				if (tmp.メールアカウント_WindowMaximized == false &&
					tmp.メールアカウント_WindowLeft == -1 &&
					tmp.メールアカウント_WindowTop == -1 &&
					tmp.メールアカウント_WindowWidth == -1 &&
					tmp.メールアカウント_WindowHeight == -1)
				{
					this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				}

				// Left is applied only if the window's right edge stays inside the virtual screen.
				// Example: Left 1500 and Width 600 on a 1920-wide screen gives 2100, which is not
				// below 1920, so the default position is kept.
				if (tmp.メールアカウント_WindowLeft >= 0 &&
					tmp.メールアカウント_WindowLeft + tmp.メールアカウント_WindowWidth < System.Windows.SystemParameters.VirtualScreenWidth)
				{
					this.Left = tmp.メールアカウント_WindowLeft;
				}
				// Top uses the same check against the virtual screen height.
				if (tmp.メールアカウント_WindowTop >= 0 &&
					tmp.メールアカウント_WindowTop + tmp.メールアカウント_WindowHeight < System.Windows.SystemParameters.VirtualScreenHeight)
				{
					this.Top = tmp.メールアカウント_WindowTop;
				}
				// Width is applied only if it is positive and no wider than the primary work area.
				// The stored -1 sentinel fails the > 0 test.
				if (tmp.メールアカウント_WindowWidth > 0 &&
					tmp.メールアカウント_WindowWidth <= System.Windows.SystemParameters.WorkArea.Width)
				{
					this.Width = tmp.メールアカウント_WindowWidth;
				}
				if (tmp.メールアカウント_WindowHeight > 0 &&
					tmp.メールアカウント_WindowHeight <= System.Windows.SystemParameters.WorkArea.Height)
				{
					this.Height = tmp.メールアカウント_WindowHeight;
				}
				// Maximizing happens last, so the restored normal bounds are already set beneath
				// the maximized state.
				if (tmp.メールアカウント_WindowMaximized == true)
				{
					this.WindowState = WindowState.Maximized;
				}
			}
			catch (Exception ex)
			{
				Logs_MessageBox.Show(ex.Message, "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
	}
}
