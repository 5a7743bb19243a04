/*
 * Holds the monitoring state of one kiosk and talks to its Photo&Book listener over .NET Remoting
 * at the kiosk's IP. Every remote call opens a Connection. The Connection borrows the row's cached
 * proxy through connectionPull and, on Dispose, hands it back through connectionPush only if the
 * caller marked it Valid; otherwise the proxy is dropped and the next call builds a new one.
 * Values for the screen are stored by uiInfoUpdate and read by uiInfoGet, with uiInfoToUpdate as a
 * dirty flag between the two.
 */
using System;
using System.Net.NetworkInformation;
using System.Net;
using Zenrotix.TelriTia.ServiceClient.Service;
using Zenrotix.InterComm;
using Constantes = Zenrotix.InterComm.Constantes;
using Zenrotix.Tools;
using System.ComponentModel;
using log4net;
using NorroVel.Properties;

namespace NorroVel.BorneManager
{
    /// <summary>
    /// Photo&Book listener state for one kiosk of the parc
    /// </summary>
    public class BorneRow : IDisposable
    {
        private const int _PING_TIMEOUT = 2000; //ms
        private static readonly ILog _LOGGER = LogManager.GetLogger(typeof(FrmMainBorneManager));

        private string _BorneNom;
        private string _Ip;
        //
        private bool m_buiBorneActive;
        /// <summary>
        /// Together with m_buiBorneActive above and the version and waiting fields below, these
        /// hold the last values given to uiInfoUpdate, compared against each new set to detect a
        /// change.
        /// </summary>
        private bool m_buiBornePingOk;
        private bool m_buiBorneCmdEncours;
        private bool m_buiBorneWaitPwd;
        private bool m_buiBorneToUpdate;
        private bool m_uibWaitingUpdate;
        private string m_uiBorneVersion;
        /// <summary>
        /// Starts true so the first uiInfoGet reports the row even if uiInfoUpdate never saw a
        /// change.
        /// </summary>
        private bool m_uiInfoToUpdate = true;
        /// <summary>
        /// Guards only the three cached proxy fields, which connectionPull, connectionPush and
        /// Dispose swap as a group.
        /// </summary>
        private object m_thisLock = new object();
        //
        private IRemoteOperation m_remoteOperation;
        /// <summary>
        /// The V2 and V3 references are the same proxy object seen through the newer interfaces, or
        /// null when that type test failed.
        /// </summary>
        private IRemoteOperationV2 m_remoteOperationV2;
        private IRemoteOperationV3 m_remoteOperationV3;


        public BorneRow(Consommateur borne)
        {
            _BorneNom = borne.Nom;
            _Ip = borne.BorneIP;
            // A new row starts used so the sweep in BorneList.Update that created it keeps it.
            Used = true;
        }

        ~BorneRow()
        {
            try
            {
                Dispose();
            }
            catch { }
        }

        public string BorneNom
        {
            get { return _BorneNom; }
            set { _BorneNom = value; }
        }

        public string Ip
        {
            get { return _Ip; }
            set { _Ip = value; }
        }

        public bool Used
        {
            get;
            set;
        }

        public bool isBornePingOk()
        {
            try
            {
                using (var ping = new Ping())
                {
                    IPAddress ipAddr = IPAddress.Parse(_Ip);
                    // Only the FormatException from an unparsable IP is caught; errors raised by
                    // Ping.Send itself reach the caller. A timeout gives a non-Success status,
                    // hence false, not an exception.
                    PingReply reply = ping.Send(ipAddr, _PING_TIMEOUT);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (FormatException e)
            {
                _LOGGER.Warn("Photo&Book ping", e);
                return false;
            }
        }

        public bool isCmdEnCours()
        {
            try
            {
                using (var connec = new Connection(this))
                {
                    // Reading operation pulls the cached proxy or creates one. Valid runs only
                    // after the remote call returned, so a throwing call leaves the connection
                    // invalid and its proxy is discarded on Dispose.
                    bool bIsCmdEnCours = connec.operation.isCmdEnCours();
                    connec.Valid();

                    return bIsCmdEnCours;
                }
            }
            catch (Exception e)
            {
                // Every failure yields false; a SocketException, raised when the listener cannot
                // be reached, is additionally kept out of the log.
                if (!(e is System.Net.Sockets.SocketException))
                    _LOGGER.Warn("Photo&Book listener order in progress", e);
                return false;
            }
        }

        public bool isBorneActive()
        {
            try
            {
                using (var connec = new Connection(this))
                {
                    bool bBorneActive = connec.operation.isBorneActive();
                    connec.Valid();

                    return bBorneActive;
                }
            }
            catch (Exception e)
            {
                if (!(e is System.Net.Sockets.SocketException))
                    _LOGGER.Warn("Photo&Book listener borne active", e);
                return false;
            }
        }

        public bool isBorneWaitingPwd()
        {
            try
            {
                using (var connec = new Connection(this))
                {
                    // A listener without V2 is answered as not waiting, and the connection is
                    // still validated so the proxy goes back to the cache.
                    if (!connec.hasOperationV2)
                    {
                        connec.Valid();
                        return false;
                    }
                    bool bBorneActive = connec.operationV2.isBorneWaitingPwd();
                    connec.Valid();

                    return bBorneActive;
                }
            }
            catch (Exception e)
            {
                if (!(e is System.Net.Sockets.SocketException))
                    _LOGGER.Warn("Photo&Book listener waiting pwd", e);
                return false;
            }
        }

        public void BorneWaitingPwdUnlock()
        {
            // Without try or Valid, errors reach the caller, including the exception operationV2
            // throws when the listener lacks V2. The proxy is never put back, so the next call
            // creates a new one.
            using (var connec = new Connection(this))
                connec.operationV2.BorneWaitingPwdUnlock();
        }

        public bool softUpdateCheck(UpdateAvailable updateAvailable, long cUpdateChg, out string borneVersion, out bool bWaitingUpdate)
        {
            // Valid is never called here, so the proxy used for this check is discarded on
            // Dispose.
            using (var connec = new Connection(this))
            {
                if (!connec.hasOperationV3)
                {
                    borneVersion = null;
                    bWaitingUpdate = false;
                    return false;
                }
                if (!updateAvailable.IsAvailable(cUpdateChg))
                {
                    // With no package for this counter, serverVersion is null when the folder is
                    // missing, or holds the error text IsAvailable stored; only when it is null or
                    // empty is the kiosk asked for its own version.
                    if (string.IsNullOrEmpty(borneVersion = updateAvailable.serverVersion))
                        borneVersion = connec.operationV3.BorneSoftVersion();
                    bWaitingUpdate = false;
                    return false;
                }
                //traite la version si différente on lance l'update automatique,
                if (connec.operationV3.isBorneSoftToUpdate(updateAvailable.serverVersion, Settings.Default.UPDATE_PBBORNE_MODE, out borneVersion))
                {
                    // isBorneSoftToUpdate compares against the package version under
                    // UPDATE_PBBORNE_MODE and fills borneVersion; a true answer is returned as is,
                    // with no waiting flag.
                    bWaitingUpdate = false;
                    return true;
                }
                // When no update is requested but VersionCompare(kiosk, package) is negative, the
                // kiosk is reported as waiting.
                bWaitingUpdate = NetFileUpdate.VersionCompare(borneVersion, updateAvailable.serverVersion) < 0;
                return false;
            }
        }

        public void softUpdateUpload(BackgroundWorker worker, UpdateAvailable updateAvailable, ref long cUpdateChg, out bool bBorneToUpdate, ref string borneVersion, out bool bWaitingUpdate)
        {
            // operationV3 is evaluated before the call, so a listener without V3 throws here,
            // outside the error handling inside UpdateAvailable.softUpdateUpload.
            using (var connec = new Connection(this))
                updateAvailable.softUpdateUpload(connec.operationV3, worker, ref cUpdateChg, out bBorneToUpdate, ref borneVersion, out bWaitingUpdate);
        }

        public void Dispose()
        {
            // Clears the cached proxies under the lock; a Connection borrowing a proxy at this
            // moment keeps its own references.
            lock (m_thisLock)
            {
                m_remoteOperation = null;
                m_remoteOperationV2 = null;
                m_remoteOperationV3 = null;
            }
        }


        public bool uiInfoToUpdate
        {
            get { return m_uiInfoToUpdate; }
        }

        public void uiInfoUpdate(bool bBorneActive, bool bBornePingOk, bool bBorneCmdEncours, bool bBorneWaitPwd, bool bBorneToUpdate, string borneVersion, bool bWaitingUpdate)
        {
            // With nothing pending and all seven values equal, nothing is stored. E.g. after
            // uiInfoGet, repeating identical values leaves uiInfoToUpdate false, while changing
            // only borneVersion from "1.2.0" to "1.3.0" stores everything and sets it true.
            if (!m_uiInfoToUpdate &&
                m_buiBorneActive == bBorneActive &&
                m_buiBornePingOk == bBornePingOk &&
                m_buiBorneCmdEncours == bBorneCmdEncours &&
                m_buiBorneWaitPwd == bBorneWaitPwd &&
                m_buiBorneToUpdate == bBorneToUpdate &&
                m_uiBorneVersion == borneVersion &&
                m_uibWaitingUpdate == bWaitingUpdate)
                //rien à dire
                return;

            m_buiBorneActive = bBorneActive;
            m_buiBornePingOk = bBornePingOk;
            m_buiBorneCmdEncours = bBorneCmdEncours;
            m_buiBorneWaitPwd = bBorneWaitPwd;
            m_buiBorneToUpdate = bBorneToUpdate;
            m_uiBorneVersion = borneVersion;
            m_uibWaitingUpdate = bWaitingUpdate;
            m_uiInfoToUpdate = true;
        }

        public void uiInfoGet(out bool bBorneActive, out bool bBornePingOk, out bool bBorneCmdEncours, out bool bBorneWaitPwd, out bool bBorneToUpdate, out string borneVersion, out bool bWaitingUpdate)
        {
            bBorneActive = m_buiBorneActive;
            bBornePingOk = m_buiBornePingOk;
            bBorneCmdEncours = m_buiBorneCmdEncours;
            bBorneWaitPwd = m_buiBorneWaitPwd;
            bBorneToUpdate = m_buiBorneToUpdate;
            borneVersion = m_uiBorneVersion;
            bWaitingUpdate = m_uibWaitingUpdate;

            // Reading clears the flag, so uiInfoToUpdate is true only when something changed since
            // the last read.
            m_uiInfoToUpdate = false;
        }


        //CONNECTION---------------------------------------------------
        private void connectionPull(out IRemoteOperation remoteOperation, out IRemoteOperationV2 remoteOperationV2, out IRemoteOperationV3 remoteOperationV3)
        {
            // The proxy is taken out rather than copied, so a concurrent Connection finds null and
            // builds its own; whichever is pushed back last stays cached.
            lock (m_thisLock)
            {
                remoteOperation = m_remoteOperation;
                remoteOperationV2 = m_remoteOperationV2;
                remoteOperationV3 = m_remoteOperationV3;
                m_remoteOperation = null;
                m_remoteOperationV2 = null;
                m_remoteOperationV3 = null;
            }

            if (remoteOperation != null)
                return;

            remoteOperation = (IRemoteOperation)Activator.GetObject(typeof(IRemoteOperation), string.Format("tcp://{0}:{1}/{2}", _Ip, Zenrotix.InterComm.Constantes.OPERATION_PORT, Zenrotix.InterComm.Constantes.OPERATION_NAME));
            remoteOperationV2 = remoteOperation as IRemoteOperationV2;
            remoteOperationV3 = remoteOperation as IRemoteOperationV3;
        }

        private void connectionPush(IRemoteOperation remoteOperation, IRemoteOperationV2 remoteOperationV2, IRemoteOperationV3 remoteOperationV3)
        {
            lock (m_thisLock)
            {
                m_remoteOperation = remoteOperation;
                m_remoteOperationV2 = remoteOperationV2;
                m_remoteOperationV3 = remoteOperationV3;
            }
        }

        /// <summary>
        /// Meant for a using block. The first access to any operation or has property pulls the
        /// proxy, Valid marks it worth keeping, and Dispose returns it or drops it.
        /// </summary>
        public class Connection : IDisposable
        {
            private BorneRow m_row;
            private IRemoteOperation m_remoteOperation;
            private IRemoteOperationV2 m_remoteOperationV2;
            private IRemoteOperationV3 m_remoteOperationV3;
            private bool m_bConnecValid = false;

            public Connection(BorneRow row)
            {
                m_row = row;
            }

            ~Connection()
            {
                try
                {
                    Dispose();
                }
                catch { }
            }

            public IRemoteOperation operation
            {
                get
                {
                    if (m_remoteOperation != null)
                        return m_remoteOperation;

                    // Pulling resets validity, so a proxy goes back only if Valid is called after
                    // this pull.
                    m_bConnecValid = false;
                    m_row.connectionPull(out m_remoteOperation, out m_remoteOperationV2, out m_remoteOperationV3);
                    return m_remoteOperation;
                }
            }

            public bool hasOperationV2
            {
                get
                {
                    if (m_remoteOperation != null)
                        return m_remoteOperationV2 != null;

                    m_bConnecValid = false;
                    m_row.connectionPull(out m_remoteOperation, out m_remoteOperationV2, out m_remoteOperationV3);
                    return m_remoteOperationV2 != null;
                }
            }

            public IRemoteOperationV2 operationV2
            {
                get
                {
                    if (m_remoteOperation != null)
                    {
                        // Instead of returning null, a proxy without V2 throws here, so callers
                        // facing older listeners check hasOperationV2 first.
                        if (m_remoteOperationV2 == null)
                            throw new Exception("IRemoteOperationV2 non implémentée par la borne");
                        return m_remoteOperationV2;
                    }

                    m_bConnecValid = false;
                    m_row.connectionPull(out m_remoteOperation, out m_remoteOperationV2, out m_remoteOperationV3);

                    if (m_remoteOperationV2 == null)
                        throw new Exception("IRemoteOperationV2 non implémentée par la borne");
                    return m_remoteOperationV2;
                }
            }

            public bool hasOperationV3
            {
                get
                {
                    if (m_remoteOperation != null)
                        return m_remoteOperationV3 != null;

                    m_bConnecValid = false;
                    m_row.connectionPull(out m_remoteOperation, out m_remoteOperationV2, out m_remoteOperationV3);
                    return m_remoteOperationV3 != null;
                }
            }

            public IRemoteOperationV3 operationV3
            {
                get
                {
                    if (m_remoteOperation != null)
                    {
                        if (m_remoteOperationV3 == null)
                            throw new Exception("IRemoteOperationV3 non implémentée par la borne");
                        return m_remoteOperationV3;
                    }

                    m_bConnecValid = false;
                    m_row.connectionPull(out m_remoteOperation, out m_remoteOperationV2, out m_remoteOperationV3);

                    if (m_remoteOperationV3 == null)
                        throw new Exception("IRemoteOperationV3 non implémentée par la borne");
                    return m_remoteOperationV3;
                }
            }

            public void Valid()
            {
                m_bConnecValid = true;
            }

            public void Dispose()
            {
                // After the first Dispose m_row is null, so a later finalizer call does nothing.
                if (m_row == null)
                    return;
                // Only a validated connection gives its proxy back; otherwise the row keeps
                // nothing and a fresh proxy is built next time.
                if (m_remoteOperation != null && m_bConnecValid)
                    m_row.connectionPush(m_remoteOperation, m_remoteOperationV2, m_remoteOperationV3);

                m_remoteOperation = null;
                m_remoteOperationV2 = null;
                m_remoteOperationV3 = null;
                m_row = null;
            }
        }
    }

}
