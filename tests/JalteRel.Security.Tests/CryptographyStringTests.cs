using System.Text;
using JalteRel.Security;
using Xunit;

namespace JalteRel.Security.Tests
{
    public class CryptographyStringTests
    {
        [Fact]
        public void ChineseTextRoundTrips()
        {
            CryptographyString crypto = new CryptographyString(Encoding.ASCII.GetBytes("k3y!k3y!"), Encoding.ASCII.GetBytes("1v1v1v1v"));
            string text = "出口退税申报 0.00 admin";
            string cipher = crypto.EncryptString(text);
            Assert.NotEqual(text, cipher);
            Assert.Equal(text, crypto.DecryptString(cipher));
            Assert.Equal(" ", crypto.DecryptString(crypto.EncryptString("")));
            Assert.Equal("", crypto.DecryptString(""));
        }
    }
}
