/*
 * Checks the NorroVelServiceClient proxy against a service hosted in the test process on a free
 * loopback port. The service class is emitted once at run time and turns every IHPTLabService call
 * into a call of the static Handler, so each test assigns Handler before using the client and
 * answers only what it sends. What the tests assert is what survives serialization to the host and
 * back.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.ServiceModel;
using Zenrotix.TelriTia.ServiceClient.Service;
using Xunit;

namespace Tests.ServiceClient
{
    /// <summary>
    /// The proxy NorroVelServiceClient against a ServiceHost of the same contract (IHPTLabService) on
    /// http://127.0.0.1:port/NorroVelService.svc with BasicHttpBinding. The hosted service is a type made
    /// at run time that hands every operation to Handler, so a test answers only the operations it calls.
    /// </summary>
    public class NorroVelServiceClientTests : IDisposable
    {
        /// <summary>
        /// The emitted methods load this static field on every call; xUnit runs a class's tests one
        /// after another, so each test's assignment is the one in effect.
        /// </summary>
        public static Func<string, object[], object> Handler;

        private readonly ServiceHost _Host;
        private readonly NorroVelServiceClient _Client;

        public NorroVelServiceClientTests()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string url = "http://127.0.0.1:" + port + "/NorroVelService.svc";
            // The host is built from the type, so the emitted class needs the public parameterless
            // constructor defined for it.
            _Host = new ServiceHost(ServiceType.Value);
            _Host.AddServiceEndpoint(typeof(IHPTLabService), new BasicHttpBinding(), url);
            _Host.Open();
            _Client = new NorroVelServiceClient(new BasicHttpBinding(), new EndpointAddress(url));
        }

        public void Dispose()
        {
            // Abort ends the proxy without the closing exchange and does not throw when the
            // channel has faulted.
            _Client.Abort();
            _Host.Close();
        }

        [Fact]
        public void Login_SendsTheDemandeurAndReturnsTheAnswer()
        {
            // True only when the Demandeur's login matches the login argument, its profile is
            // METIER and the password is the one sent; the second call sends autre, so the logins
            // differ and the answer is false.
            Handler = (op, a) => op == "Login" && ((Demandeur)a[0]).Login == (string)a[1]
                                 && ((Demandeur)a[0]).TypeDemandeur == Demandeur.Profil.METIER && (string)a[2] == "pwd";
            Demandeur dem = new Demandeur { Login = "phot", Password = "pwd", TypeDemandeur = Demandeur.Profil.METIER };

            Assert.True(_Client.Login(dem, "phot", "pwd"));
            Assert.False(_Client.Login(dem, "autre", "pwd"));
        }

        [Fact]
        public void AddOrderAlbum_KeepsPagesFramesAndTariffTypeAndGetOrderGivesTheAlbumSubtype()
        {
            CommandeAlbum recue = null;
            // Keeps the received album, gives it id 42 and the pages sent as the fourth argument,
            // and hands it back for GetOrder; any other operation gets null.
            Handler = (op, a) =>
            {
                if (op == "AddOrderAlbum")
                {
                    recue = (CommandeAlbum)a[1];
                    recue.Id = 42;
                    recue.AlbumPages = (CommandeAlbumPage[])a[3];
                    return recue;
                }
                return op == "GetOrder" ? recue : null;
            };
            // Sent as ALBUM and EnPacks, the values are expected back as Album and Pack.
            CommandeAlbum cmd = new CommandeAlbum { Numero = "C-1", Type = Commande.TypeCommande.ALBUM, AlbumTypeTarif = Tarif.TypeTarif.EnPacks };
            CommandeAlbumPage page = new CommandeAlbumPage { NumeroPage = 3, Cadres = new[] { new CommandeAlbumCadre { X = 1.5, CouleurLisere = "#FF0000" } } };

            CommandeAlbum ret = _Client.AddOrderAlbum(new Demandeur { Login = "c" }, cmd, new[] { new LigneDeCommande { Quantite = 2 } }, new[] { page });

            Assert.Equal(42, ret.Id);
            Assert.Equal(Commande.TypeCommande.Album, ret.Type);
            Assert.Equal(Tarif.TypeTarif.Pack, ret.AlbumTypeTarif);
            Assert.Equal(3, ret.AlbumPages[0].NumeroPage);
            Assert.Equal("#FF0000", ret.AlbumPages[0].Cadres[0].CouleurLisere);
            // IsType checks that the album subtype, not just its base type, comes out of the
            // reply.
            CommandeAlbum lue = Assert.IsType<CommandeAlbum>(_Client.GetOrder(new Demandeur(), 42));
            Assert.Equal("C-1", lue.Numero);
        }

        private static readonly Lazy<Type> ServiceType = new Lazy<Type>(BuildServiceType);

        // A public class implementing IHPTLabService whose every method returns Handler(name, arguments).
        private static Type BuildServiceType()
        {
            ModuleBuilder mb = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("NorroVelServiceTest"), AssemblyBuilderAccess.Run)
                .DefineDynamicModule("NorroVelServiceTest");
            TypeBuilder tb = mb.DefineType("NorroVelServiceTest", TypeAttributes.Public | TypeAttributes.Class);
            tb.AddInterfaceImplementation(typeof(IHPTLabService));
            // IncludeExceptionDetailInFaults lets an exception from Handler or the emitted code
            // reach the client as a fault with its details.
            tb.SetCustomAttribute(new CustomAttributeBuilder(typeof(ServiceBehaviorAttribute).GetConstructor(Type.EmptyTypes), new object[0],
                new[] { typeof(ServiceBehaviorAttribute).GetProperty("IncludeExceptionDetailInFaults") }, new object[] { true }));
            tb.DefineDefaultConstructor(MethodAttributes.Public);
            FieldInfo handler = typeof(NorroVelServiceClientTests).GetField("Handler");
            MethodInfo invoke = typeof(Func<string, object[], object>).GetMethod("Invoke");
            foreach (MethodInfo im in typeof(IHPTLabService).GetMethods())
            {
                ParameterInfo[] ps = im.GetParameters();
                // Virtual, Final and HideBySig are the attributes an interface implementation
                // needs; DefineMethodOverride below maps each method to its interface method.
                MethodBuilder m = tb.DefineMethod(im.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig,
                    im.ReturnType, Array.ConvertAll(ps, p => p.ParameterType));
                ILGenerator il = m.GetILGenerator();
                // The body calls Handler(name, args): for Login(dem, login, password) it fills a
                // three-element object array, reading argument i from slot i + 1 because slot 0 is
                // this, and boxing value types.
                il.Emit(OpCodes.Ldsfld, handler);
                il.Emit(OpCodes.Ldstr, im.Name);
                il.Emit(OpCodes.Ldc_I4, ps.Length);
                il.Emit(OpCodes.Newarr, typeof(object));
                for (int i = 0; i < ps.Length; i++)
                {
                    il.Emit(OpCodes.Dup);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldarg, i + 1);
                    if (ps[i].ParameterType.IsValueType) il.Emit(OpCodes.Box, ps[i].ParameterType);
                    il.Emit(OpCodes.Stelem_Ref);
                }
                il.Emit(OpCodes.Callvirt, invoke);
                // A void result is dropped; otherwise Unbox_Any unboxes a value type or casts a
                // reference type, so a null answer for an operation returning a value type throws.
                if (im.ReturnType == typeof(void)) il.Emit(OpCodes.Pop);
                else il.Emit(OpCodes.Unbox_Any, im.ReturnType);
                il.Emit(OpCodes.Ret);
                tb.DefineMethodOverride(m, im);
            }
            return tb.CreateType();
        }
    }
}
