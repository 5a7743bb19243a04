/*
 * Hosts a password page or a burn page in a popup over a calling page and blocks the caller in a
 * nested dispatcher loop until the popup closes. popupStart disables the caller and opens the
 * popup; popupClose or popup_Closed re-enable it. m_cDlgLock counts nested dialogs: while it is
 * above zero, the popup is hidden, but the wait loops keep running and the Closed handler leaves
 * the caller disabled. PwdPopup succeeds when the child page calls OnImprBorneLockNext or when
 * BorneWaitingPwd reports NorroVelUnlockAsked.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace TelriTia
{
	public class PwdBox : TextBox
	{
		public PwdBox() : base() { }

		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);
		}
	}

	/// <summary>
	/// Logique d'interaction pour UserControlImprBorneLock.xaml
	/// </summary>
	public partial class UserControlImprBorneLock : UserControl
	{
		Page callingPage;
		/// <summary>
		/// Stays null until Next or Cancel, or an unlock request, sets it; PwdPopup treats null as
		/// failure.
		/// </summary>
		bool? m_bPwdOk = null;
		string m_pwd;
		/// <summary>
		/// Depth of nested dialogs opened over the popup.
		/// </summary>
		int m_cDlgLock = 0;

		public UserControlImprBorneLock()
		{
			this.InitializeComponent();
			m_pwd = App.ENVIRONNEMENT.Photographe.PasswordForImprimanteBorne;
			// Falls back to a built-in default only when the setting is null.
			if (m_pwd == null)
				m_pwd = "2260";
		}

		public void popupStart(Page callingPage, Page pageLock)
		{
			this.m_bPwdOk = null;
			// The page takes 72% of the caller's size, so a 1000x800 page gets 720x576.
			pageLock.Width = callingPage.ActualWidth*72/100;
			pageLock.Height = callingPage.ActualHeight*72/100;
			popupFrame.Content = pageLock;
			popup.PlacementTarget = callingPage;
			popup.IsOpen = true;
			callingPage.IsEnabled = false;
			this.callingPage = callingPage;
		}

		public void popupClose()
		{
			// A locked popup is already hidden but its caller is still disabled, so that state
			// must also re-enable the caller.
			if (popup.IsOpen || m_cDlgLock > 0)
			{
				popup.IsOpen = false;
				if (callingPage != null)
				{
					callingPage.IsEnabled = true;
				}
			}
			popupFrame.Content = null;
			popup.PlacementTarget = null;
		}

		private void UserControlImprBorneLock_Unloaded(object sender, RoutedEventArgs e)
		{
			popupClose();
			callingPage = null;
			this.Content = null;
		}

		private void popup_Closed(object sender, EventArgs e)
		{
			// This close comes from onDlgLock hiding the popup, so the caller must stay disabled.
			if (m_cDlgLock > 0)
				return;

			if (callingPage != null)
			{
				callingPage.IsEnabled = true;
			}
			popupFrame.Content = null;
			popup.PlacementTarget = null;
		}

		public void OnImprBorneLockCancel(Page pageLock)
		{
			this.m_bPwdOk = false;

			this.popupClose();
		}

		public void OnImprBorneLockNext(Page pageLock)
		{
			this.m_bPwdOk = true;

			this.popupClose();
		}

		public bool PwdPopup(Page callingPage)
		{
			// "*" or an empty setting turns the password check off.
			if (m_pwd == "*" || m_pwd == "")
				return true;

			UserControlImprBornePage inputPwdPage = new UserControlImprBornePage();
			inputPwdPage.UCparent = this;
			inputPwdPage.Pwd = m_pwd;
			this.popupStart(callingPage, inputPwdPage);
			try
			{
				using (BorneWaitingPwd bwp = new BorneWaitingPwd())
				{
					// An empty Background-priority Invoke lets queued higher-priority work such as
					// input and rendering run, which keeps the UI alive while this call blocks.
					while (this.popup.IsOpen || m_cDlgLock > 0)
					{
						// After a dispatcher shutdown m_bPwdOk stays null, so the method returns
						// false.
						if (Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished)
							break;
						if (bwp.NorroVelUnlockAsked)
						{
							m_bPwdOk = true;
							break;
						}
						this.Dispatcher.Invoke(DispatcherPriority.Background, (ThreadStart)delegate() { });
						Thread.Sleep(20);
					}
				}
			}
			finally
			{
				try
				{
					this.popupClose();
				}
				catch
				{
				}
			}
			if (m_bPwdOk == true)
				return true;

			return false;
		}

		public void BurnProcess(Page callingPage, CommandeContext cmdCtx)
		{
			UserControlBurnBornePage burnbornePage = new UserControlBurnBornePage();
			burnbornePage.UCparent = this;
			burnbornePage.CmdCtx = cmdCtx;
			this.popupStart(callingPage, burnbornePage);
			try
			{
				while (this.popup.IsOpen || m_cDlgLock > 0)
				{
					if (Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished)
						break;
					this.Dispatcher.Invoke(DispatcherPriority.Background, (ThreadStart)delegate() { });
					Thread.Sleep(20);
				}
			}
			finally
			{
				try
				{
					this.popupClose();
				}
				catch
				{
				}
			}
		}

		public void onDlgLock()
		{
			// The post-increment means only the first lock hides the popup.
			if (m_cDlgLock++ > 0)
				return;
			popup.IsOpen = false; // précaution
		}

		public void onDlgUnlock()
		{
			if (m_cDlgLock > 1) { m_cDlgLock--; return; }
			// The popup reopens only if its session is still active, that is, the caller is still
			// disabled.
			popup.IsOpen = (callingPage != null) && (callingPage.IsEnabled == false);
			this.Dispatcher.Invoke(DispatcherPriority.Background, (ThreadStart)delegate() { });
			// The count drops only after the reopen is processed, so Closed handlers that run
			// during the Invoke still see the lock.
			m_cDlgLock--;
		}

		public bool isDlgLocked
		{
			get { return m_cDlgLock > 0; }
		}
	}
}
