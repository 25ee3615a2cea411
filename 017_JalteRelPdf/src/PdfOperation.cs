using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace JalteRel.Pdf
{
    public class PdfOperation
    {
        /// <summary>
        /// copy pages from an existing pdf document.
        /// </summary>
        /// <param name="sourcePdfFileStream">source pdf file stream.</param>
        /// <param name="pageNumbers">
        ///   the pages you want copyed.
        ///   insure the pages be ordered ascending.
        /// </param>
        /// <returns>
        ///   return the result pdf file as byte array.
        /// </returns>
        public static byte[] CopyPages(Stream sourcePdfFileStream, List<Int32> pageNumbers)
        {
            // Sorting changes the caller's list. After it, only the first and last entries need
            // range checks. An empty list throws at the index access, and a duplicated page number
            // is copied twice.
            pageNumbers.Sort();
            if (pageNumbers[0] < 1) throw new ArgumentException("the minum pageNumbers can't less than 0.");
            PdfReader reader = new PdfReader(sourcePdfFileStream);
            if (pageNumbers[pageNumbers.Count - 1] > reader.NumberOfPages) throw new ArgumentException("the maxium pageNumbers can't great than max pageNumber");
            MemoryStream ms = new MemoryStream();
            iTextSharp.text.Document document = new iTextSharp.text.Document();
            try
            {
                PdfWriter writer = PdfWriter.GetInstance(document, ms);
                document.Open();
                PdfContentByte cb = writer.DirectContent;
                int index = 1;
                foreach (int pageNumber in pageNumbers)
                {
                    // The size must be set before NewPage, because the new page takes the size
                    // current at that moment, with width and height already swapped for rotated
                    // pages.
                    document.SetPageSize(reader.GetPageSizeWithRotation(pageNumber));
                    document.NewPage();
                    document.PageCount = index++;
                    PdfImportedPage importedPage = writer.GetImportedPage(reader, pageNumber);
                    int rotation = reader.GetPageRotation(pageNumber);
                    if (rotation == 90)
                    {
                        // Pages rotated 90 are rotated back a quarter turn and shifted up by the
                        // height of the rotated size. A 612x792 page rotated 90 becomes 792x612
                        // and is lifted by 612, so it lands upright on the landscape page.
                        cb.AddTemplate(importedPage, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(pageNumber).Height);
                    }
                    else if (rotation == 270)
                    {
                        cb.AddTemplate(importedPage, 0, 1f, -1f, 0, reader.GetPageSizeWithRotation(pageNumber).Width, 0);
                    }
                    else
                    {
                        cb.AddTemplate(importedPage, 1f, 0, 0, 1f, 0, 0);
                    }
                }
                try { writer.Close(); }
                catch { }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                document.Close();
            }
            // MemoryStream.ToArray still returns the data after the writer has closed the stream.
            return ms.ToArray();
        }

        /// <summary>
        /// split the pdf file to some pieces.
        /// </summary>
        /// <param name="sourcePdfFileStream">source pdf file stream.</param>
        /// <param name="pageCount">
        ///   the number of pages in each piece.
        /// </param>
        /// <returns>
        ///   return the result pdf files as a list of byte arrays.
        /// </returns>
        public static List<byte[]> SplitPages(Stream sourcePdfFileStream, int pageCount)
        {
            List<byte[]> returnVal = new List<byte[]>();
            PdfReader reader = new PdfReader(sourcePdfFileStream);
            // The loop runs while pages remain beyond the pieces already built. With 10 pages and
            // pageCount 4, the pieces hold 1-4, 5-8 and 9-10. pageCount must be at least 1 for the
            // loop to end.
            while (reader.NumberOfPages > returnVal.Count * pageCount)
            {
                MemoryStream ms = new MemoryStream();
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                try
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, ms);
                    document.Open();
                    PdfContentByte cb = writer.DirectContent;
                    int index = 1;
                    for (int i = 1; i <= pageCount; i++)
                    {
                        // This stops the last piece early when fewer than pageCount pages are
                        // left.
                        if (i + returnVal.Count * pageCount > reader.NumberOfPages) break;
                        document.SetPageSize(reader.GetPageSizeWithRotation(i + returnVal.Count * pageCount));
                        document.NewPage();
                        document.PageCount = index++;
                        PdfImportedPage importedPage = writer.GetImportedPage(reader, i + returnVal.Count * pageCount);
                        int rotation = reader.GetPageRotation(i + returnVal.Count * pageCount);
                        if (rotation == 90)
                        {
                            // This uses the same quarter-turn placement as CopyPages, with the
                            // offset taken from the rotated height.
                            cb.AddTemplate(importedPage, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(i + returnVal.Count * pageCount).Height);
                        }
                        else if (rotation == 270)
                        {
                            cb.AddTemplate(importedPage, 0, 1f, -1f, 0, reader.GetPageSizeWithRotation(i + returnVal.Count * pageCount).Width, 0);
                        }
                        else
                        {
                            cb.AddTemplate(importedPage, 1f, 0, 0, 1f, 0, 0);
                        }
                    }
                    try { writer.Close(); }
                    catch { }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    document.Close();
                }
                // returnVal.Count grows here, which moves the next piece's page offset forward by
                // pageCount.
                returnVal.Add(ms.ToArray());
            }
            return returnVal;
        }
    }
}
