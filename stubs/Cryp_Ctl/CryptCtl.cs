// Stand-in for the USB-key signing control (COM Cryp_Ctl.CryptCtl, a Windows-only device driver): the
// members the code calls (015 Belsadex.Common, 018 Belsadex.Tssb), written from those callers. There is no
// device here: every call succeeds (ErrCode 0) and gives an empty result, so the code runs past it.
namespace Cryp_Ctl
{
	public class CryptCtl
	{
		public int ErrCode { get; private set; }
		public string ErrMsg { get; private set; } = "";
		public string strResult { get; private set; } = "";

		public void OpenDevice(string deviceName, string container, int flag, string password) { }
		public void CloseDevice() { }
		public void CheckKey() { }
		public void GetUserInfo() { }
		public void GetCertData(int type, string name) { }
		public void SignData(string data, int length, string algorithm, string certificate, int flag) { }
		public void VerifySign(string originalData, string signedValue, int length, string certificate) { }
		public void ClientHello(int keyType) { }
		public void ClientAuth(string serverHello) { }
	}
}
