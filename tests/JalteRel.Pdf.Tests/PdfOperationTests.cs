using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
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

        /// <summary>
        /// Where the point (x, y) of the page drawn on the first page of copy lands: every cm of
        /// that page's content applied, the last (innermost) first.
        /// </summary>
        private static float[] Place(PdfReader copy, float x, float y)
        {
            MatchCollection cms = Regex.Matches(Encoding.ASCII.GetString(copy.GetPageContent(1)), @"(\S+) (\S+) (\S+) (\S+) (\S+) (\S+) cm");
            for (int i = cms.Count - 1; i >= 0; i--)
            {
                float[] m = new float[6];
                for (int j = 0; j < 6; j++) m[j] = float.Parse(cms[i].Groups[j + 1].Value, CultureInfo.InvariantCulture);
                float nx = m[0] * x + m[2] * y + m[4];
                y = m[1] * x + m[3] * y + m[5];
                x = nx;
            }
            return new[] { x, y };
        }

        /// <summary>
        /// A copied or split-off page turned 270 degrees keeps its box and its turn, so the page
        /// drawn on it must come out where it was, not upside down.
        /// </summary>
        [Fact]
        public void APageTurned270StaysUpright()
        {
            PdfReader source = new PdfReader(MakePdf(1));
            source.GetPageN(1).Put(PdfName.Rotate, new PdfNumber(270));
            MemoryStream rotated = new MemoryStream();
            new PdfStamper(source, rotated).Close();

            PdfReader copy = new PdfReader(PdfOperation.CopyPages(new MemoryStream(rotated.ToArray()), new List<int> { 1 }));

            float w = PageSize.A4.Width, h = PageSize.A4.Height;
            Assert.Equal(270, copy.GetPageRotation(1));
            Assert.Equal(w, copy.GetPageSize(1).Width);
            Assert.Equal(new float[] { 0, h }, Place(copy, 0, h));
            Assert.Equal(new float[] { w, 0 }, Place(copy, w, 0));
            PdfReader piece = new PdfReader(PdfOperation.SplitPages(new MemoryStream(rotated.ToArray()), 1)[0]);
            Assert.Equal(new float[] { 0, h }, Place(piece, 0, h));
            Assert.Equal(new float[] { w, 0 }, Place(piece, w, 0));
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
