// Stand-in for ThoughtWorks.QRCode's QRCodeEncoder (the library is not served here): only the members
// Belsadex.Common calls (Server.GetEwmcodeImage/SaveEwmcodeImage), handing the work on to QRCoder.
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
	public class QRCodeEncoder
	{
		public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }
		public enum ERROR_CORRECTION { L, M, Q, H }

		public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;
		public int QRCodeScale { get; set; } = 4;
		//0: the smallest version the data fits in
		public int QRCodeVersion { get; set; }
		public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

		public Bitmap Encode(string content, Encoding encoding)
		{
			QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)System.Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
			bool utf8 = QRCodeEncodeMode == ENCODE_MODE.BYTE && encoding.CodePage == Encoding.UTF8.CodePage;
			using (QRCodeGenerator generator = new QRCodeGenerator())
			using (QRCodeData data = generator.CreateQrCode(content, level, utf8, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
				return new QRCoder.QRCode(data).GetGraphic(QRCodeScale, Color.Black, Color.White, true);
		}
	}
}
