/*
 * Decides which portable device ids the program watches. GetDevices enumerates devices through the
 * WPD manager, up to a clamped WPD_DEVICES_MAX. It drops devices that match a removable drive
 * path, that have an excluded manufacturer, that have no content, or that throw while being
 * checked. If the first enumeration throws, WPD is disabled for the rest of the process. A
 * snapshot taken at startup by WPDstartupDevicesLoad serves as the baseline for GetNewDevices.
 * GetNewDevices compares ids without regard to case, reports the ones not in its baseline, and
 * removes vanished ones from the snapshot. GetDevicesToEject and GetDevicesVisible wrap it, and
 * the last two methods manage a temporary download folder.
 */
using static MediaUtils;
using PortableDeviceApiLib;
using System;
using System.Collections.Generic;
using System.IO;

namespace TelriTia
{
    class WPDutils
    {
        /// <summary>
        /// Null until a full enumeration finishes or the first one throws. It becomes true after a
        /// completed run. It becomes false only when the first attempt throws, and from then on
        /// GetDevices returns an empty array without touching COM.
        /// </summary>
        private static bool? s_bGetDevicesOk = null;
        /// <summary>
        /// Device ids present at startup. It is null until WPDstartupDevicesLoad runs, then shrinks
        /// as GetNewDevices sees devices disappear.
        /// </summary>
        private static string[] m_startupWPDdevices = null;

        /// <summary>
        /// liste des périphériques connectés au démarrage, ou null
        /// </summary>
        /// <returns></returns>
        public static string[] GetWPDstartupDevices()
        {
            if (m_startupWPDdevices == null) { return null; }
            // A copy is returned so callers cannot change the snapshot.
            return (string[])m_startupWPDdevices.Clone();
        }
        /// <summary>
        /// charge les périphériques connectés au démarrage
        /// à appeller après StorageUtils.Setup
        /// </summary>
        public static void WPDstartupDevicesLoad(List<PBDriveInfo> drvList)
        {
            // drvList lets GetDevices skip devices already reachable as removable drives.
            m_startupWPDdevices = GetDevices(drvList);
        }
        /// <summary>
        /// retire la liste les périphériques connectés au démarrage des périphériques
        /// </summary>
        public static void WPDstartupDevicesRemove(string devIdToDel)
        {
            // A null snapshot means nothing was loaded, so there is nothing to remove.
            if (m_startupWPDdevices == null) { return; }
            // remove from list
            List<string> devCollec = new List<string>();
            foreach (string devUsb in m_startupWPDdevices)
            {
                // Matching ignores case, so "usb#a" also removes "USB#A"; every match is dropped
                // and the array is rebuilt.
                if (!devUsb.ToLower().Equals(devIdToDel.ToLower()))
                {
                    devCollec.Add(devUsb);
                }
            }
            m_startupWPDdevices = devCollec.ToArray();
        }
        /// <summary>
        /// Obtient les périphériques que l'on souhaite surveiller
        /// </summary>
        /// <returns>liste des périphériques surveillés ou null</returns>
        private static string[] GetDevices(List<PBDriveInfo> drvList)
        {
            if (s_bGetDevicesOk != null && !(bool)s_bGetDevicesOk)
            {
                if (TelriTia.Properties.Settings.Default.DEBUG)
                {
                    App.LOGGER.Info("WPD: disabled by enumeration error at start-up");
                }
                return new string[0];
            }

            try
            {
                // exclusion du config
                if (Properties.Settings.Default.WPD_DEVICE_EXCLUDED == "*")
                {
                    if (TelriTia.Properties.Settings.Default.DEBUG)
                    {
                        App.LOGGER.Info("WPD: disabled by config");
                    }
                    return new string[0];
                }

                // mise à jour des périphériques
                PortableDeviceManagerClass pdm = new PortableDeviceManagerClass();
                // The list is refreshed first, so devices plugged in since the last call are
                // included.
                pdm.RefreshDeviceList();
                // settings  1 à 50
                uint maxDevCount = (uint)Properties.Settings.Default.WPD_DEVICES_MAX;
                // The setting is clamped to 1..50: for example 0 becomes 1 and 80 becomes 50. The
                // result sizes the id buffer.
                if (maxDevCount < 1)
                {
                    maxDevCount = 1;
                }
                else if (maxDevCount > 50)
                {
                    maxDevCount = 50;
                }
                uint devCount = maxDevCount;
                string[] devIds = new string[devCount];
                // devCount goes in as the buffer capacity and comes back as the number of ids
                // written.
                pdm.GetDevices(devIds, ref devCount);
                if (devCount <= 0)
                {
                    if (TelriTia.Properties.Settings.Default.DEBUG)
                    {
                        App.LOGGER.Info("WPD: no device found");
                    }
                    return new string[0];
                }
                // This cap keeps the loop below from reading past devIds.
                if (devCount >= maxDevCount)
                {
                    devCount = maxDevCount;
                }

                if (TelriTia.Properties.Settings.Default.DEBUG)
                {
                    App.LOGGER.Info("WPD: enum start>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
                }
                // on retire les périphériques exclus
                List<string> devCollec = new List<string>();
                for (int i = 0; i < devCount; i++)
                {
                    string devId = devIds[i];
                    // The drive-duplicate check runs only when a drive list is given and
                    // WPD_ONENESS_DISABLED is false.
                    if (drvList!=null && !Properties.Settings.Default.WPD_ONENESS_DISABLED)
                    {
                        // cas fréquent carte sd branchée sur windows selon config device avec 2 accés
                        bool bDriveOk = false;
                        foreach (MediaUtils.PBDriveInfo drv in drvList)
                        {
                            if (drv.IsRemovable)
                            {
                                // Backslashes (double ones first, then single) become '#' and the
                                // text is lowercased, so it can be matched inside the device id;
                                // for example "a\\b\c" becomes "a#b#c".
                                string vpath = drv.Vpath.Replace("\\\\", "#").Replace("\\", "#").ToLower();
                                // This is a substring match, so any removable drive whose path
                                // appears in the id excludes the device.
                                if (devId.ToLower().IndexOf(vpath)>=0)
                                {
                                    if (TelriTia.Properties.Settings.Default.DEBUG)
                                    {
                                        App.LOGGER.Info("WPD: drive " + devId + " present but excluded by devname (WPD_ONENESS_DISABLED=False)");
                                    }
                                    bDriveOk = true;
                                    break;
                                }
                            }
                        }
                        // pas de pb si déjà trouvée par File mon.
                        if (bDriveOk)
                        {
                            // The device is skipped because it is already reachable as a drive.
                            continue;
                        }
                    }
                    try
                    {
                        // Opening the device and reading its manufacturer sit inside a try, so a
                        // failure drops only this device and the loop goes on.
                        WPDdevice uSBdevice = OpenDevice(devId);
                        string manufacturer = uSBdevice.manufacturer.ToLower();
                        // An empty manufacturer bypasses the exclusion list entirely.
                        if (!String.IsNullOrEmpty(manufacturer))
                        {
                            // on split
                            string[] arrDevs = TelriTia.Properties.Settings.Default.WPD_DEVICE_EXCLUDED.Split(new char[] { ';' });
                            bool bNeedBreak = false;
                            foreach (string wpddevname in arrDevs)
                            {
                                if (wpddevname != null && wpddevname != "")
                                {
                                    if (manufacturer.IndexOf(wpddevname.ToLower()) >= 0)
                                    {
                                        bNeedBreak = true;
                                        if (TelriTia.Properties.Settings.Default.DEBUG)
                                        {
                                            App.LOGGER.Info("WPD: drive " + devId + " present but excluded by manufacturer(" + uSBdevice.manufacturer + ") (WPD_DEVICE_EXCLUDED)");
                                        }
                                        break;
                                    }
                                }
                            }
                            if (bNeedBreak)
                            {
                                continue;
                            }
                        }
                        try
                        {
                            // hasDetectedContent fetches at most one child object, and a device
                            // with none is dropped. It has its own try, so the error log can
                            // include the manufacturer.
                            if (!uSBdevice.hasDetectedContent)
                            {
                                if (TelriTia.Properties.Settings.Default.DEBUG)
                                {
                                    App.LOGGER.Info("WPD: drive " + devId + " present (manufacturer='" + manufacturer + "') but excluded : no content");
                                }
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // cas Orange
                            String strTrace = "WPD: drive " + devId + " present (manufacturer='" + manufacturer + "'), but Exception ! ";
                            App.LOGGER.Error(strTrace, ex);

                            continue;
                        }

                        if (TelriTia.Properties.Settings.Default.DEBUG)
                        {
                            App.LOGGER.Info("WPD: drive " + devId + " present, manufacturer='" + manufacturer + "'");
                        }
                    }
                    catch (Exception ex)
                    {
                        // cas Orange
                        String strTrace = "WPD: drive " + devId + " present, but Exception ! ";
                        App.LOGGER.Error(strTrace, ex);
                        continue;
                    }

                    // on retient l'id
                    devCollec.Add(devId);
                }
                if (TelriTia.Properties.Settings.Default.DEBUG)
                {
                    App.LOGGER.Info("WPD: enum stop<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<\r\n");
                }
                // Only the first completed run sets true; once set, a later exception no longer
                // disables WPD.
                if (s_bGetDevicesOk == null)
                {
                    s_bGetDevicesOk = true;
                }
                return devCollec.ToArray();
            }
            catch (Exception ex)
            {
                String strTrace = "";
                // An exception on the first attempt disables WPD permanently; later exceptions are
                // only logged, and the method returns an empty array.
                if (s_bGetDevicesOk == null)
                {
                    s_bGetDevicesOk = false;
                    strTrace = " WPDutils.GetDevices disabled : Exception ! ";
                    App.LOGGER.Error(strTrace, ex);
                }
                else
                {
                    strTrace = " WPDutils.GetDevices : Exception ! ";
                    App.LOGGER.Error(strTrace, ex);
                }
            }
            // This is reached only after an exception.
            return new string[0];
        }
        /// <summary>
        /// regarde le tableau actuel contre
        /// le tableau passé en paramètre et le réassigne
        /// s'il y a des différences (devices exclus).
        /// </summary>
        public static string[] GetNewDevices(ref string[] oldDevices, List<MediaUtils.PBDriveInfo> drvList, bool bToEject = false)
        {
            // The current list is always enumerated, and it is empty when WPD is disabled.
            string[] devices = GetDevices(drvList);

            // With no baseline, the startup snapshot is used when ejecting or outside DEBUG. In
            // DEBUG without ejecting, or when no snapshot exists, every current device comes back
            // as new.
            if (oldDevices==null)
            {
                if (bToEject || !TelriTia.Properties.Settings.Default.DEBUG)
                {
                    oldDevices = GetWPDstartupDevices();
                }
            }
            // With no baseline at all, every current device is returned and becomes the caller's
            // baseline.
            if (oldDevices == null)
            {
                oldDevices = devices;
                return devices;
            }

            // trouve les nouveaux dans devices
            List<string> devCollec = new List<string>();
            foreach (string dev in devices)
            {
                // For example, a baseline {A} and a current list {B, a} return {B}, because
                // matching ignores case.
                if (!inArrayNC(dev, oldDevices))
                {
                    devCollec.Add(dev);
                    if (!bToEject && TelriTia.Properties.Settings.Default.DEBUG)
                    {
                        App.LOGGER.Info("WPD: new drive " + dev + " detected !");
                    }
                }
            }

            // si des périphériques on disparu on les retire de la startup list
            foreach (string devOld in oldDevices)
            {
                // Devices gone from the current list leave the startup snapshot, so if reconnected
                // they count as new.
                if (!inArrayNC(devOld, devices))
                {
                    WPDstartupDevicesRemove(devOld);
                }
            }

            // ok :
            oldDevices = devices;
            return devCollec.ToArray();
        }
        /// <summary>
        /// équivalent de GetNewDevices, mais on garde les devices du startup
        /// renvoi les devices à ejecter
        /// </summary>
        /// <returns>WPD device ids to eject</returns>
        public static string[] GetDevicesToEject(List<PBDriveInfo> drvList)
        {
            // This local null baseline makes GetNewDevices fall back to the startup snapshot, so
            // the result is the devices connected now that were not there at startup.
            string[] devices = null;
            string[] devicesToEject = GetNewDevices(ref devices, drvList, true);
            // alerte debuggage pour l'incident (ok en prod il n'y en aura ps tout le temps)
            if (TelriTia.Properties.Settings.Default.DEBUG)
            {
                if (devicesToEject.Length > 0)
                {
                    // Only the first id is logged.
                    App.LOGGER.Info("WPD: drive " + devicesToEject[0] + " to eject !");
                }
            }
            return devicesToEject;
        }
        /// <summary>
        /// équivalent de GetNewDevices (premier démarrage) et de GetAllDevices (ensuite)
        /// .. utilisé pour faire apparaitre dans la liste des disques visibles
        /// </summary>
        public static string[] GetDevicesVisible(List<PBDriveInfo> drvList, bool bAllMedias)
        {
            // With bAllMedias, the full filtered list is returned, including devices present at
            // startup; otherwise only devices absent from the startup snapshot are returned (all
            // devices in DEBUG).
            if (bAllMedias)
            {
                // "avec-daisy" = laisser les périphériques connectés au démarrage
                return GetDevices(drvList);
            }
            else {
                // "sans-daisy" = éjecter les périphériques connectés au démarrage
                string[] oldDevices = null;
                // The updated baseline is thrown away after this call.
                return GetNewDevices(ref oldDevices, drvList);
            }
        }

        /// <summary>
        /// recherche sans tenir compte de la casse
        /// </summary>
        private static bool inArrayNC(string devId, string[] array)
        {
            foreach (string item in array)
            {
                // The comparison lowercases both sides; devId and every item must be non-null.
                if (devId.ToLower().Equals(item.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// ouvre un device USB
        /// </summary>
        public static WPDdevice OpenDevice(string devId)
        {
            return new WPDdevice(devId);
        }
        /// <summary>
        /// répertoire temporaire pour les téléchargements usb
        /// </summary>
        /// <returns>chemin du répertoire</returns>
        public static string TempDirPath()
        {
            string strLocDestPath = System.IO.Path.GetTempPath();
            // The result is the system temp path followed by "\telriTiaTemp\wpd"; the directory is
            // not created here.
            strLocDestPath += "\\telriTiaTemp\\wpd";
            return strLocDestPath;
        }
        /// <summary>
        /// nettoi le répertoire temporaire
        /// </summary>
        public static void TempDirClean()
        {

            string strPath = TempDirPath();
            if (!System.IO.Directory.Exists(strPath))
            {
                return;
            }
            // Only files directly in the folder are deleted, from last to first. Subfolders and
            // the folder itself remain, and a file that cannot be deleted throws and stops the
            // loop.
            string[] arrFiles = System.IO.Directory.GetFiles(strPath);
            for (int i = (arrFiles.Length - 1); i > -1; i--)
            {
                System.IO.File.Delete(arrFiles[i]);
            }
        }
    }
}
