/*
 * Describes the update package found in the local install folder and streams it to a kiosk's V3
 * listener. IsAvailable rescans the folder only when the caller's change counter differs from the
 * last one: it reads the package version from TelriTia.exe, lists every file beneath the folder,
 * and caches the result until the counter changes. softUpdateUpload sends a start signal, then
 * each file as one byte buffer under its folder-relative path, then an end signal with the file
 * count. If anything fails, it sends a cancel instead.
 */
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System;
using Zenrotix.InterComm;
using Zenrotix.Tools;
using NorroVel.Properties;

namespace NorroVel.BorneManager
{
    public class UpdateAvailable
    {
        private string m_serverVersion;
        private string[] m_serverFiles;
        /// <summary>
        /// Starts at -1 so the first IsAvailable call with any other counter performs a scan.
        /// </summary>
        private long m_cUpdateChg = -1;

        private string m_updatePath = FrmUpdater.PathTelriTiaUpdateInstall;

        public UpdateAvailable()
        {
        }

        public bool IsAvailable(long cUpdateChg)
        {
            // Same counter: the cached outcome is reused, true only if both version and file list
            // were set.
            if (m_cUpdateChg == cUpdateChg)
                return (m_serverVersion != null && m_serverFiles != null);
            //
            m_cUpdateChg = cUpdateChg; //update avaible 
            m_serverVersion = null;
            m_serverFiles = null;
            if (!Directory.Exists(m_updatePath))
                //pas d'update
                return false;
            try
            {
                AssemblyName lAssName = AssemblyName.GetAssemblyName(m_updatePath + @"\TelriTia.exe");

                m_serverVersion = lAssName.Version.ToString(3);
                m_serverFiles = Directory.GetFiles(m_updatePath, "*.*", SearchOption.AllDirectories);

                return true;
            }
            catch (Exception e)
            {
                // The error text replaces the version while the file list stays null, so this
                // counter reports no update but serverVersion exposes the reason.
                m_serverVersion = e.Message;
            }

            return false;
        }

        public string serverVersion
        {
            get { return m_serverVersion; }
        }

        protected string serverPathSub(string dir, string file)
        {
            // E.g. dir "pkg" and file "pkg\bin\x.dll" give "bin\x.dll"; a file outside dir throws.
            dir += Path.DirectorySeparatorChar;
            if (!file.StartsWith(dir))
                throw new Exception("serverPathSub pb !");
            file = file.Substring(dir.Length);
            return file.Replace('/', '\\');
        }

        public void softUpdateUpload(IRemoteOperationV3 iremote, BackgroundWorker worker, ref long cUpdateChg, out bool bBorneToUpdate, ref string borneVersion, out bool bWaitingUpdate)
        {
            bWaitingUpdate = false;

            try
            {
                // Snapshot taken at call time. If IsAvailable rescans with a new counter
                // meanwhile, the counter check in the loop stops the transfer.
                string version = serverVersion;
                string[] serverFiles = m_serverFiles;
                try
                {
                    //Sent start signal to update borne
                    iremote.BorneSoftToUpdateSendStart(version);

                    //send all files
                    long cStreamLen;
                    byte[] buffer;
                    FileStream fs;
                    foreach (string serverFile in serverFiles)
                    {
                        if (worker.CancellationPending)
                            throw new Exception("Cancel pending");
                        if (cUpdateChg != m_cUpdateChg)
                            throw new Exception("Cancel pending: new update available");

                        //prepare
                        fs = new FileStream(serverFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                        try
                        {
                            cStreamLen = fs.Length;
                            // Each file is read whole into memory and sent in a single call
                            // together with its length.
                            buffer = new byte[cStreamLen];
                            fs.Read(buffer, 0, (int)cStreamLen);
                        }
                        finally
                        {
                            if (fs != null)
                                fs.Dispose();
                        }
                        //send
                        iremote.BorneSoftToUpdateSend(version, serverPathSub(m_updatePath, serverFile), buffer, cStreamLen);
                    }

                    //send end
                    iremote.BorneSoftToUpdateSendEnd(version, serverFiles.Length, Settings.Default.UPDATE_PBBORNE_MODE);
                }
                catch
                {
                    //send the cancel order
                    try { iremote.BorneSoftToUpdateSendCancel(version); }
                    catch { }

                    //next catch will handle error message
                    throw;
                }

                //next update
                bBorneToUpdate = false;
                // On success the kiosk has the package, so it is marked waiting rather than to
                // update.
                bWaitingUpdate = true;
            }
            catch (Exception ex)
            {
                // Any error, cancellation included, arrives here after the inner catch has sent
                // the cancel order; the kiosk stays flagged to update and borneVersion carries the
                // error message.
                bBorneToUpdate = true;
                borneVersion = ex.Message;
            }
        }
    }
}
