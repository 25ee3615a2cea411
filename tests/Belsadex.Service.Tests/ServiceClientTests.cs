using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using Belsadex.Tssb;
using Xunit;

namespace Belsadex.Service.Tests
{
    // The server half of five IService operations, under the contract name, namespace and actions
    // that IService gives them; it keeps what arrived and answers with fixed values.
    [ServiceContract(Name = "IService", Namespace = "http://tempuri.org/")]
    public interface IServerSide
    {
        [OperationContract(Action = ServiceClientTests.A + "GetAllSwCmcode", ReplyAction = ServiceClientTests.A + "GetAllSwCmcodeResponse"), XmlSerializerFormat]
        GetAllSwCmcodeResponse GetAllSwCmcode(GetAllSwCmcodeRequest request);
        [OperationContract(Action = ServiceClientTests.A + "SaveTssbCookieHeader", ReplyAction = ServiceClientTests.A + "SaveTssbCookieHeaderResponse"), XmlSerializerFormat]
        SaveTssbCookieHeaderResponse SaveTssbCookieHeader(SaveTssbCookieHeaderRequest request);
        [OperationContract(Action = ServiceClientTests.A + "DownloadCloudDocument", ReplyAction = ServiceClientTests.A + "DownloadCloudDocumentResponse"), DataContractFormat]
        CloudDocumentMessage DownloadCloudDocument(CloudDocumentMessage request);
        [OperationContract(Action = ServiceClientTests.A + "UploadFile", ReplyAction = ServiceClientTests.A + "UploadFileResponse"), DataContractFormat]
        UploadFileResponse UploadFile(FileUploadMessage request);
        [OperationContract(Action = ServiceClientTests.A + "Login", ReplyAction = ServiceClientTests.A + "LoginResponse"), XmlSerializerFormat]
        LoginResponse Login(LoginRequest request);
    }

    public class ServerSide : IServerSide
    {
        public static object Got;

        public GetAllSwCmcodeResponse GetAllSwCmcode(GetAllSwCmcodeRequest request)
        {
            Got = request;
            DataTable table = new DataTable("swcmcode");
            table.Columns.Add("code");
            table.Columns.Add("content");
            table.Rows.Add("1", "2023.12版");
            return new GetAllSwCmcodeResponse { GetAllSwCmcodeResult = table };
        }

        public SaveTssbCookieHeaderResponse SaveTssbCookieHeader(SaveTssbCookieHeaderRequest request)
        {
            Got = request;
            return new SaveTssbCookieHeaderResponse();
        }

        public CloudDocumentMessage DownloadCloudDocument(CloudDocumentMessage request)
        {
            Got = request;
            return new CloudDocumentMessage { Bsm = request.Bsm, FileName = request.Bsm + ".pdf", FileSize = 3, DocumentType = CloudDocumentType.报关横版, DocumentDate = new DateTime(2024, 5, 6), FileData = new MemoryStream(new byte[] { 37, 80, 68 }) };
        }

        public UploadFileResponse UploadFile(FileUploadMessage request)
        {
            Got = new[] { request.FileName, request.SavePath, new StreamReader(request.FileData).ReadToEnd() };
            return new UploadFileResponse();
        }

        public LoginResponse Login(LoginRequest request)
        {
            Got = request;
            return new LoginResponse { LoginResult = new LoginResult { ErrorMessage = "拒绝", VersionType = VersionType.服务版, EndDate = new DateTime(2020, 1, 1) } };
        }
    }

    public class ServiceClientTests : IDisposable
    {
        public const string A = "http://tempuri.org/IService/";
        private readonly ServiceHost host;
        private readonly ServiceClient client;

        public ServiceClientTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://127.0.0.1:" + port + "/belsadexservice/Service.svc";
            host = new ServiceHost(typeof(ServerSide));
            host.AddServiceEndpoint(typeof(IServerSide), new BasicHttpBinding(), address);
            host.Open();
            client = new ServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
        }

        public void Dispose()
        {
            client.Abort();
            host.Close();
        }

        [Fact]
        public void DataTableResultComesBack()
        {
            DataTable table = client.GetAllSwCmcode("3302960123", "swcmcode.code='1'");
            GetAllSwCmcodeRequest got = (GetAllSwCmcodeRequest)ServerSide.Got;
            Assert.Equal(new[] { "3302960123", "swcmcode.code='1'" }, new[] { got.cpcode, got.filterSql });
            Assert.Equal("2023.12版", table.Rows[0]["content"]);
        }

        [Fact]
        public void VoidOperationCarriesItsArguments()
        {
            client.SaveTssbCookieHeader("3302960123", "JSESSIONID=ab; path=/", TssbCookieType.SingleWindow);
            SaveTssbCookieHeaderRequest got = (SaveTssbCookieHeaderRequest)ServerSide.Got;
            Assert.Equal("JSESSIONID=ab; path=/", got.cookieHeader);
            Assert.Equal(TssbCookieType.SingleWindow, got.tssbCookieType);
        }

        [Fact]
        public void RefParametersTakeTheAnswer()
        {
            string bsm = "530120240000001", contract = null, cpcode = "3302960123", id = "d1", name = null, file = null, nsrsbh = null;
            DateTime date = new DateTime(2024, 1, 2);
            CloudDocumentType type = CloudDocumentType.Notice;
            long size = 0;
            Stream data = new MemoryStream();
            client.DownloadCloudDocument(ref bsm, ref contract, ref cpcode, ref date, ref id, ref name, ref type, ref file, ref size, ref nsrsbh, ref data);
            CloudDocumentMessage got = (CloudDocumentMessage)ServerSide.Got;
            Assert.Equal(new object[] { "530120240000001", "3302960123", "d1", CloudDocumentType.Notice, new DateTime(2024, 1, 2) }, new object[] { got.Bsm, got.Cpcode, got.DocumentID, got.DocumentType, got.DocumentDate });
            Assert.Equal(new object[] { "530120240000001.pdf", 3L, CloudDocumentType.报关横版, new DateTime(2024, 5, 6), null }, new object[] { file, size, type, date, cpcode });
            Assert.Equal("%PD", new StreamReader(data).ReadToEnd());
        }

        [Fact]
        public void StreamUploadArrivesWithItsHeaders()
        {
            client.UploadFile("ca.pfx", "CA\\3302960123", new MemoryStream(Encoding.UTF8.GetBytes("证书内容")));
            Assert.Equal(new[] { "ca.pfx", "CA\\3302960123", "证书内容" }, (string[])ServerSide.Got);
        }

        [Fact]
        public void LoginResultComesBackWhole()
        {
            LoginResult result = client.Login("3302960123", "x");
            Assert.Equal("3302960123", ((LoginRequest)ServerSide.Got).regCode);
            Assert.Equal(new object[] { "拒绝", VersionType.服务版, new DateTime(2020, 1, 1), null }, new object[] { result.ErrorMessage, result.VersionType, result.EndDate, result.RegCode });
        }
    }
}
