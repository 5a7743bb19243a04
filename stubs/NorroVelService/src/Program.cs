// The stand-in of the back-end service NorroVelService.svc, which cannot be had: a console program that hosts 005's
// contract IHPTLabService with ServiceHost + BasicHttpBinding on http://127.0.0.1:PORT/NorroVelService.svc
// (also answering http://localhost:PORT/...), its data in a folder of XML files started from seed/.
// The payment pages beside it (ProcessPaymentPaybox.aspx, ProcessPayment.aspx...) answer that nothing was paid.
//   mono NorroVelService.exe [--port 8731] [--data DIR]
using System;
using System.IO;
using System.Net;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Threading;
using Zenrotix.TelriTia.ServiceClient.Service;

namespace NorroVelService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8731;
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            string data = Path.Combine(exeDir, "data");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
            }

            Service service = new Service(new Magasin(Path.GetFullPath(data), Path.Combine(exeDir, "seed")));
            BasicHttpBinding binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                ReceiveTimeout = TimeSpan.FromMinutes(10),
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 256;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;

            ServiceHost host = new ServiceHost(service);
            host.Description.Behaviors.Add(new Journal());
            host.AddServiceEndpoint(typeof(IHPTLabService), binding, "http://127.0.0.1:" + port + "/NorroVelService.svc");
            host.Open();

            // Mono's ServiceHost listens on every address of the port: the pages share that listener.
            HttpListener pages = new HttpListener();
            pages.Prefixes.Add("http://*:" + port + "/");
            pages.Start();
            new Thread(() => ServirPages(pages)) { IsBackground = true }.Start();

            Console.WriteLine("NorroVelService stand-in: http://127.0.0.1:" + port + "/NorroVelService.svc, data " + Path.GetFullPath(data));
            new ManualResetEvent(false).WaitOne();
            return 0;
        }

        /// <summary>The payment pages: the stand-in takes no payment, every page says the payment was not made.</summary>
        private static void ServirPages(HttpListener pages)
        {
            while (true)
            {
                HttpListenerContext c = pages.GetContext();
                string photid = WebUtility.HtmlEncode(c.Request.QueryString["photid"] ?? "");
                string refcmd = WebUtility.HtmlEncode(c.Request.QueryString["refcmd"] ?? c.Request.QueryString["cmdId"] ?? "");
                bool page = c.Request.Url.AbsolutePath.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase);
                string html = page
                    ? "<html><body><p>Payment not made: this service takes no payment (order " + refcmd + ").</p>"
                      + "<script>try{window.external.OnPayboxRejected('" + photid + "','" + refcmd + "','unpaid');}catch(e){}</script></body></html>"
                    : "<html><body><p>Not found.</p></body></html>";
                byte[] b = Encoding.UTF8.GetBytes(html);
                c.Response.StatusCode = page ? 200 : 404;
                c.Response.ContentType = "text/html; charset=utf-8";
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }
    }

    /// <summary>Writes on the console the error of an operation that failed.</summary>
    public class Journal : IServiceBehavior, IErrorHandler
    {
        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            foreach (ChannelDispatcher d in host.ChannelDispatchers) d.ErrorHandlers.Add(this);
        }

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }

        public void Validate(ServiceDescription description, ServiceHostBase host) { }

        public bool HandleError(Exception error)
        {
            Console.Error.WriteLine(DateTime.Now + " " + error);
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault) { }
    }
}
