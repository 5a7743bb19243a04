/*
 * Serves a TestKiosk object over .NET remoting on a loopback TCP channel and calls it through an
 * IRemoteOperation proxy. TestKiosk works on folders under the static Root: Ready holds order
 * folders with an IMAGE subfolder, Archive receives archived orders, and Shop holds the shop
 * pictures. Each test instance builds its own folder tree and a channel on a free port, then
 * points Root at that tree. The service type is registered once per process under
 * Constantes.OPERATION_NAME as a singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Xunit;
using Zenrotix.InterComm;

namespace Tests.Tools
{
    /// <summary>
    /// Test-side kiosk: its ready orders are the folders of Orders/Ready, and the shop pictures
    /// those of a pictures folder.
    /// </summary>
    public class TestKiosk : MarshalByRefObject, IRemoteOperation, IRemoteOperationV2
    {
        /// <summary>
        /// These are static because remoting creates the singleton itself. The test constructor
        /// sets Root before any call.
        /// </summary>
        public static string Root;
        public static bool WaitingPwd;

        public bool isBorneActive() { return true; }
        public bool isCmdEnCours() { return false; }
        public bool isBorneWaitingPwd() { return WaitingPwd; }
        public void BorneWaitingPwdUnlock() { WaitingPwd = false; }
        public void BorneSoftToUpdateSendCancel(string serverVersion) { }

        public List<OrderInfo> GetOrdersReady()
        {
            List<OrderInfo> orders = new List<OrderInfo>();
            // Each subfolder of Ready becomes one order. Files are listed only from its IMAGE
            // subfolder, each with a path relative to the order folder (IMAGE joined to the file
            // name) and its length.
            foreach (string dir in Directory.GetDirectories(Path.Combine(Root, "Ready")))
            {
                OrderInfo info = new OrderInfo() { DirName = Path.GetFileName(dir), OrderDate = new DateTime(2026, 12, 1) };
                foreach (string file in Directory.GetFiles(Path.Combine(dir, "IMAGE")))
                    info.FileInfoList.Add(new OrderFileInfo(Path.Combine("IMAGE", Path.GetFileName(file)), new FileInfo(file).Length));
                orders.Add(info);
            }
            return orders;
        }

        public byte[] GetOrderFileData(string orderName, string fileRelativePath)
        {
            string file = Path.Combine(Root, "Ready", orderName, fileRelativePath);
            // A missing file gives null instead of an exception, which Orders_PulledAndArchived
            // checks.
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public bool ArchiveOrder(string orderName)
        {
            // Moves the whole order folder, so the next GetOrdersReady no longer lists it.
            Directory.Move(Path.Combine(Root, "Ready", orderName), Path.Combine(Root, "Archive", orderName));
            return true;
        }

        public List<PhotoFileInfo> GetPhotoFileInfos()
        {
            List<PhotoFileInfo> infos = new List<PhotoFileInfo>();
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "Shop")))
                infos.Add(new PhotoFileInfo(file, Path.Combine(Root, "Shop")));
            return infos;
        }

        public void SupprimerPhotoFile(List<PhotoFileInfo> aSupprimer)
        {
            foreach (PhotoFileInfo pfi in aSupprimer)
                File.Delete(Path.Combine(Root, "Shop") + pfi.RelPathImg);
        }

        public void AjouterPhotoFile(List<FileTransfert> aAjouter)
        {
            foreach (FileTransfert ft in aAjouter)
                File.WriteAllBytes(Path.Combine(Root, "Shop") + ft.RelPath, ft.Data);
        }
    }

    /// <summary>
    /// The back office pulls the kiosk's ready orders and pushes the shop pictures over .NET
    /// remoting on TCP (tcp://kiosk:OPERATION_PORT/OPERATION_NAME).
    /// </summary>
    public class InterCommTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "kiosk-" + Guid.NewGuid().ToString("N"));
        private readonly TcpChannel _Channel;
        private readonly int _Port;
        /// <summary>
        /// The well-known type registration applies to the whole process, so the flag, checked
        /// under the lock, limits it to the first instance. Channels are registered again by each
        /// instance.
        /// </summary>
        private static bool s_registered;

        public InterCommTests()
        {
            foreach (string sub in new[] { "Ready/0001/IMAGE", "Archive", "Shop", "Local" })
                Directory.CreateDirectory(Path.Combine(_Dir, sub));
            File.WriteAllBytes(Path.Combine(_Dir, "Ready/0001/IMAGE/p1.jpg"), new byte[] { 1, 2, 3 });
            TestKiosk.Root = _Dir;

            // Port 0 lets the OS pick a free port. It is read back and released before the channel
            // binds to it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            _Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // Putting the port in the channel name gives each instance's channel a distinct name,
            // and bindTo keeps it on loopback.
            IDictionary props = new Hashtable() { { "name", "kiosk" + _Port }, { "port", _Port }, { "bindTo", "127.0.0.1" } };
            _Channel = new TcpChannel(props, null, null);
            ChannelServices.RegisterChannel(_Channel, false);
            lock (typeof(InterCommTests))
            {
                if (!s_registered)
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(TestKiosk), Constantes.OPERATION_NAME, WellKnownObjectMode.Singleton);
                s_registered = true;
            }
        }

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(_Channel);
            Directory.Delete(_Dir, true);
        }

        private IRemoteOperation Connect()
        {
            // Activator.GetObject only builds a proxy. The first remote call is the one that goes
            // through the channel.
            return (IRemoteOperation)Activator.GetObject(typeof(IRemoteOperation), string.Format("tcp://127.0.0.1:{0}/{1}", _Port, Constantes.OPERATION_NAME));
        }

        [Fact]
        public void Orders_PulledAndArchived()
        {
            IRemoteOperation kiosk = Connect();
            Assert.True(kiosk.isBorneActive());
            OrderInfo order = Assert.Single(kiosk.GetOrdersReady());
            Assert.Equal("0001", order.DirName);
            OrderFileInfo file = Assert.Single(order.FileInfoList);
            Assert.Equal(3, file.FileSize);
            Assert.Equal(new byte[] { 1, 2, 3 }, kiosk.GetOrderFileData(order.DirName, file.FilePath));
            Assert.Null(kiosk.GetOrderFileData(order.DirName, "IMAGE/none.jpg"));
            Assert.True(kiosk.ArchiveOrder(order.DirName));
            Assert.Empty(kiosk.GetOrdersReady());

            TestKiosk.WaitingPwd = true;
            // The same proxy is cast to the V2 interface. The password flag is static in
            // TestKiosk, so setting it here is seen by the object served in this same process.
            IRemoteOperationV2 v2 = kiosk as IRemoteOperationV2;
            Assert.True(v2.isBorneWaitingPwd());
            v2.BorneWaitingPwdUnlock();
            Assert.False(v2.isBorneWaitingPwd());
        }

        [Fact]
        public void ShopPictures_Synchronised()
        {
            // as the kiosks manager does: send what the kiosk lacks, remove what it has too much
            string local = Path.Combine(_Dir, "Local");
            File.WriteAllBytes(Path.Combine(local, "new.jpg"), new byte[] { 9 });
            File.WriteAllBytes(Path.Combine(_Dir, "Shop", "old.jpg"), new byte[] { 8 });
            PhotoFileInfo mine = new PhotoFileInfo(Path.Combine(local, "new.jpg"), local);

            IRemoteOperation kiosk = Connect();
            List<PhotoFileInfo> remote = kiosk.GetPhotoFileInfos();
            // PhotoFileInfo equality is what DoesNotContain and the final Equal compare. The
            // kiosk's old.jpg does not match the local new.jpg.
            Assert.DoesNotContain(mine, remote);
            // Every remote picture is removed because none matches the local one, and then the
            // missing one is sent. FileTransfert carries the file's bytes and its path relative to
            // the local folder.
            kiosk.SupprimerPhotoFile(remote);
            kiosk.AjouterPhotoFile(new List<FileTransfert>() { new FileTransfert(Path.Combine(local, "new.jpg"), local) });

            Assert.Equal(mine, Assert.Single(kiosk.GetPhotoFileInfos()));
            Assert.False(File.Exists(Path.Combine(_Dir, "Shop", "old.jpg")));
        }
    }
}
