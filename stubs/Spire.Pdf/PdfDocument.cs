// Stand-in for Spire.Pdf (the library is not served here): only the members that InvoiceAssistant.Business
// (DzfpLogForm, DzfpLocalLogForm, directly and by reflection), Belsadex.Business (PrintBgdForm) and
// TaxAssistant (BgdBrowseForm) call. Reading, merging, turning and adding pages and saving hand on to
// iTextSharp; printing is a device, so Print() does nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Spire.Pdf.Graphics;
using Spire.Pdf.Print;
using Spire.Pdf.Widget;
using Rectangle = iTextSharp.text.Rectangle;

namespace Spire.Pdf
{
	//the callers hand RotateAngle270 over by reflection as 3
	public enum PdfPageRotateAngle { RotateAngle0, RotateAngle90, RotateAngle180, RotateAngle270 }

	public static class PdfPageSize
	{
		//in points (1/72 inch)
		public static readonly SizeF A4 = new SizeF(210 / 25.4f * 72, 297 / 25.4f * 72);
	}

	public class PdfDocumentBase : IDisposable
	{
		private readonly List<PdfReader> readers = new List<PdfReader>();

		public PdfPageCollection Pages { get; } = new PdfPageCollection();

		//adds the pages of a PDF after those the document holds
		internal void Load(byte[] data)
		{
			PdfReader reader = new PdfReader(data);
			readers.Add(reader);
			for (int i = 1; i <= reader.NumberOfPages; i++)
				Pages.list.Add(new PdfPageBase(reader, i));
		}

		public void Save(Stream stream)
		{
			//pages added to the document are drawn first into a PDF of their own; then every page is copied in order
			PdfReader added = DrawAddedPages();
			Document document = new Document();
			PdfCopy copy = new PdfCopy(document, stream);
			copy.CloseStream = false;
			document.Open();
			int n = 0;
			foreach (PdfPageBase page in Pages.list)
			{
				PdfReader reader = page.reader ?? added;
				int number = page.reader != null ? page.number : ++n;
				reader.GetPageN(number).Put(PdfName.Rotate, new PdfNumber((int)page.Rotation * 90));
				copy.AddPage(copy.GetImportedPage(reader, number));
			}
			document.Close();
			added?.Close();
		}

		private PdfReader DrawAddedPages()
		{
			List<PdfPageBase> pages = Pages.list.FindAll(p => p.reader == null);
			if (pages.Count == 0)
				return null;
			MemoryStream ms = new MemoryStream();
			Document document = new Document();
			PdfWriter writer = PdfWriter.GetInstance(document, ms);
			for (int i = 0; i < pages.Count; i++)
			{
				PdfPageBase page = pages[i];
				document.SetPageSize(new Rectangle(page.Size.Width, page.Size.Height));
				if (i == 0)
					document.Open();
				else
					document.NewPage();
				foreach ((Graphics.PdfTemplate template, PointF location) in page.drawn)
				{
					//the location is taken from the top left corner inside the margins
					PdfPageBase source = template.page;
					float x = page.margins.Left + location.X;
					float y = page.Size.Height - page.margins.Top - location.Y - source.Size.Height;
					writer.DirectContent.AddTemplate(writer.GetImportedPage(source.reader, source.number), x, y);
				}
				writer.PageEmpty = false;
			}
			document.Close();
			return new PdfReader(ms.ToArray());
		}

		public void Dispose()
		{
			foreach (PdfReader reader in readers)
				reader.Close();
		}
	}

	public class PdfDocument : PdfDocumentBase
	{
		public PdfPrintSettings PrintSettings { get; } = new PdfPrintSettings();

		public void LoadFromFile(string fileName)
		{
			Load(File.ReadAllBytes(fileName));
		}

		public void LoadFromBytes(byte[] bytes)
		{
			Load(bytes);
		}

		//the callers hand over a stream they have just written, so it is read from its start
		public void LoadFromStream(Stream stream)
		{
			if (stream.CanSeek)
				stream.Position = 0;
			MemoryStream ms = new MemoryStream();
			stream.CopyTo(ms);
			Load(ms.ToArray());
		}

		//printing is a device; there is none here
		public void Print()
		{
		}

		public static PdfDocument MergeFiles(params string[] fileNames)
		{
			PdfDocument merged = new PdfDocument();
			foreach (string fileName in fileNames)
				merged.LoadFromFile(fileName);
			return merged;
		}

		public static PdfDocument MergeFiles(Stream[] streams)
		{
			PdfDocument merged = new PdfDocument();
			foreach (Stream stream in streams)
				merged.LoadFromStream(stream);
			return merged;
		}
	}

	public class PdfPageBase
	{
		//a page read from a PDF (reader, number), or one added to the document (margins, what is drawn on it)
		internal readonly PdfReader reader;
		internal readonly int number;
		internal readonly PdfMargins margins;
		internal readonly List<(Graphics.PdfTemplate, PointF)> drawn = new List<(Graphics.PdfTemplate, PointF)>();

		internal PdfPageBase(PdfReader reader, int number)
		{
			this.reader = reader;
			this.number = number;
			Rectangle box = reader.GetPageSize(number);
			Size = new SizeF(box.Width, box.Height);
			Rotation = (PdfPageRotateAngle)(reader.GetPageRotation(number) / 90 % 4);
		}

		internal PdfPageBase(SizeF size, PdfMargins margins)
		{
			Size = size;
			this.margins = margins;
		}

		//in points, as the page stands in the file (without its rotation)
		public SizeF Size { get; }

		public PdfPageRotateAngle Rotation { get; set; }

		public Graphics.PdfTemplate CreateTemplate()
		{
			return new Graphics.PdfTemplate(this);
		}
	}
}

namespace Spire.Pdf.Widget
{
	public class PdfPageCollection
	{
		internal readonly List<PdfPageBase> list = new List<PdfPageBase>();

		public int Count => list.Count;

		public PdfPageBase this[int index] => list[index];

		public PdfPageBase Add(SizeF size, PdfMargins margins)
		{
			PdfPageBase page = new PdfPageBase(size, margins);
			list.Add(page);
			return page;
		}
	}
}

namespace Spire.Pdf.Graphics
{
	public class PdfMargins
	{
		internal readonly float Left, Top;

		//one margin left and right, one top and bottom
		public PdfMargins(float leftRight, float topBottom)
		{
			Left = leftRight;
			Top = topBottom;
		}
	}

	//a page's content, to be drawn onto another page
	public class PdfTemplate
	{
		internal readonly PdfPageBase page;

		internal PdfTemplate(PdfPageBase page)
		{
			this.page = page;
		}

		public void Draw(PdfPageBase page, PointF location)
		{
			page.drawn.Add((this, location));
		}
	}
}

namespace Spire.Pdf.Print
{
	//the callers hand FitSize and ActualSize over by reflection as 0 and 1
	public enum PdfSinglePageScalingMode { FitSize, ActualSize }

	//what the callers choose for printing; the print device, which is not here, would read it
	public class PdfPrintSettings
	{
		private PdfSinglePageScalingMode scaling;
		private bool landscape;
		private int columns = 1, rows = 1;

		public PaperSize PaperSize { get; set; }

		public string PrinterName { get; set; }

		public short Copies { get; set; } = 1;

		public void SelectSinglePageLayout(PdfSinglePageScalingMode scaling, bool landscape)
		{
			this.scaling = scaling;
			this.landscape = landscape;
			columns = rows = 1;
		}

		public void SelectMultiPageLayout(int columns, int rows)
		{
			this.columns = columns;
			this.rows = rows;
		}
	}
}
