/*
 * Ties one UserControlImprBorneLock to the life of this object. Lock calls its onDlgLock and keeps
 * it, and Unlock calls onDlgUnlock once and forgets it. Dispose and the finalizer both go through
 * Unlock, so a using block pairs the two calls.
 */
using System;
using System.Windows.Controls;

namespace TelriTia
{
    public class UserControlImprBorneLock_InDlg : IDisposable
    {
        private UserControlImprBorneLock m_uc;
        public UserControlImprBorneLock_InDlg()
        {
        }

        public UserControlImprBorneLock_InDlg(UserControlImprBorneLock uc)
        {
            Lock(uc);
        }

        ~UserControlImprBorneLock_InDlg()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Any exception from onDlgUnlock is swallowed, so Dispose and the finalizer that calls
            // it never throw.
            try
            {
                Unlock();
            }
            catch
            {
            }
        }

        public void Lock(UserControlImprBorneLock uc)
        {
            // Releasing the control already held first keeps each locked control matched by
            // exactly one onDlgUnlock.
            if (m_uc != null)
            {
                Unlock();
            }
            uc.onDlgLock();
            m_uc = uc;
        }

        public void Unlock()
        {
            if (m_uc == null)
            {
                return;
            }
            m_uc.onDlgUnlock();
            m_uc = null;
        }
    }
}
