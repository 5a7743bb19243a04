/*
 * Holds one reference on the shared password-wait counter in RemoteOperation while locked.
 * Construction locks, and Dispose or the finalizer unlocks, so a using block scopes one wait.
 */
using System;

namespace TelriTia
{
    public class BorneWaitingPwd : IDisposable
    {
        public BorneWaitingPwd()
        {
            Lock();
        }

        /// <summary>
        /// Guards against double counting, so repeated Lock or Unlock calls change the shared
        /// counter at most once each way.
        /// </summary>
        private bool m_bLocked = false;
        public void Lock()
        {
            if (m_bLocked)
                return;

            TelriTia.RemoteOperation.BorneWaitingPwdInc();
            m_bLocked = true;
        }

        public void Unlock()
        {
            if (!m_bLocked)
                return;

            TelriTia.RemoteOperation.BorneWaitingPwdDec();
            m_bLocked = false;
        }

        public bool Locked { get { return m_bLocked;  } }

        public bool NorroVelUnlockAsked { get { return RemoteOperation.NorroVelUnlockAsked; } }

        ~BorneWaitingPwd()
        {
            try { Unlock(); }
            catch { }
        }

        public void Dispose()
        {
            Unlock();
        }
    }
}
