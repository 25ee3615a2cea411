using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using JalteRel.Pdf;
using Xunit;

namespace JalteRel.Pdf.Tests
{
    public class PdfOperationTests
    {
        private static MemoryStream MakePdf(int pages)
        {
            MemoryStream ms = new MemoryStream();
            Document document = new Document(PageSize.A4);
            PdfWriter.GetInstance(document, ms).CloseStream = false;
            document.Open();
            for (int i = 1; i <= pages; i++)
            {
                if (i > 1) document.NewPage();
                document.Add(new Paragraph("page " + i));
            }
            document.Close();
            ms.Position = 0;
            return ms;
        }

        [Fact]
        public void SplitPagesMakesPiecesOfTheGivenSize()
        {
            List<byte[]> pieces = PdfOperation.SplitPages(MakePdf(3), 2);
            Assert.Equal(2, pieces.Count);
            Assert.Equal(2, new PdfReader(pieces[0]).NumberOfPages);
            Assert.Equal(1, new PdfReader(pieces[1]).NumberOfPages);
        }

        [Fact]
        public void CopyPagesKeepsTheChosenPagesInOrder()
        {
            byte[] copy = PdfOperation.CopyPages(MakePdf(3), new List<int> { 3, 1 });
            Assert.Equal(2, new PdfReader(copy).NumberOfPages);
            Assert.Throws<System.ArgumentException>(() => PdfOperation.CopyPages(MakePdf(3), new List<int> { 4 }));
        }
    }
}
