// Stand-in for the vendor's web service (Belsadex.Service.IService, a WCF service that cannot be had):
// hosts the operations the suite calls over BasicHttpBinding and keeps their data in a SQLite file.
//   mono BelsadexServiceStandIn.exe [address] [database file]
// Defaults come from BelsadexServiceStandIn.exe.config: http://127.0.0.1:8558/belsadexservice/Service.svc
// and BelsadexService.db beside the program. It runs until it is killed.
// It also serves the vendor's cloud download page (CloudPage.cs) at CloudAddress, http://*:8559/.
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace BelsadexServiceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Address"];
            string database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Database"]);
            ServiceHost host = Start(address, database);
            Console.WriteLine("Belsadex service stand-in: " + address + " (data in " + database + ")");
            CloudPage.Start(ConfigurationManager.AppSettings["CloudAddress"]);
            Console.WriteLine("Cloud download page: " + ConfigurationManager.AppSettings["CloudAddress"] + " (as the clients' HTTP proxy)");
            Thread.Sleep(Timeout.Infinite);
            host.Close();
            return 0;
        }

        /// <summary>
        /// Opens the service at the address with its data in the SQLite file.
        /// </summary>
        public static ServiceHost Start(string address, string database)
        {
            Service.Db = new Store(database);
            BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            ServiceHost host = new ServiceHost(Contract.Implementation);
            host.AddServiceEndpoint(Contract.Interface, binding, address);
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return host;
        }
    }
}
