using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using FramedPrintPrimitives;
using PrintPrimitives;

namespace be.cyladex.print.print
{
	/// <summary>
	/// Prints the objects added with AddPrintObject, in that order. Each object fills its own
	/// PrintElement; the elements are stacked down the page and one that does not fit on what is
	/// left of a page starts a new page, as does every change of list type. Every page gets the
	/// file name framed on top and the page number and date at the bottom.
	/// </summary>
	public class PrintEngine
	{
		private const string TOKEN_FILE = "[FILE]";
		private const string TOKEN_PAGE = "[PAGE]";
		private const string TOKEN_PAGES = "[PAGES]";
		private const string TOKEN_DATE = "[DATE]";

		/// <summary>
		/// The brush every primitive draws its text with.
		/// </summary>
		internal readonly Brush LEEhmynyby = Brushes.Black;

		private DoipTable mTable;
		private string mFilename;
		private List<PrintObject> mObjects = new List<PrintObject>();
		private List<List<IPrintPrimitive>> mPages;
		private int mCurrentPage;
		private IPrintPrimitive mHeader;
		private IPrintPrimitive mFooter;

		public PrintEngine(DoipTable table, string filename)
		{
			mTable = table;
			mFilename = filename == null ? "" : Path.GetFileName(filename);
			mHeader = new FramedTextPrimitive(TOKEN_FILE);
			mFooter = new TextPrimitive(TOKEN_PAGE + " / " + TOKEN_PAGES + "    " + TOKEN_DATE, 1, 3);
		}

		public void AddPrintObject(IPrintable item, int key, int type)
		{
			AddPrintObject(item, key, type, false, 1);
		}

		public void AddPrintObject(IPrintable item, int key, int type, int page)
		{
			AddPrintObject(item, key, type, false, page);
		}

		public void AddPrintObject(IPrintable item, int key, int type, bool extended)
		{
			AddPrintObject(item, key, type, extended, 1);
		}

		public void AddPrintObject(IPrintable item, int key, int type, bool extended, int page)
		{
			mObjects.Add(new PrintObject(item, key, type, extended, page));
		}

		/// <summary>
		/// Replaces the file name, page, page count and date tokens in a text.
		/// </summary>
		public string ReplaceTokens(string text)
		{
			if (text == null)
			{
				return "";
			}
			int pages = mPages == null ? 0 : mPages.Count;
			return text.Replace(TOKEN_FILE, mFilename)
				.Replace(TOKEN_PAGES, pages.ToString())
				.Replace(TOKEN_PAGE, (mCurrentPage + 1).ToString())
				.Replace(TOKEN_DATE, DateTime.Now.ToShortDateString());
		}

		/// <summary>
		/// Asks for the printer first; a cancelled dialog prints nothing.
		/// </summary>
		public void Print()
		{
			PrintDocument document = CreateDocument();
			PrintDialog dialog = new PrintDialog();
			dialog.Document = document;
			dialog.UseEXDialog = true;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				document.Print();
			}
		}

		public void ShowPreview()
		{
			PrintPreviewDialog preview = new PrintPreviewDialog();
			preview.Document = CreateDocument();
			preview.WindowState = FormWindowState.Maximized;
			preview.ShowDialog();
		}

		private PrintDocument CreateDocument()
		{
			PrintDocument document = new PrintDocument();
			document.DocumentName = mFilename;
			document.BeginPrint += Document_BeginPrint;
			document.PrintPage += Document_PrintPage;
			return document;
		}

		private void Document_BeginPrint(object sender, PrintEventArgs e)
		{
			// The layout is made on the first page, when a graphics of the printer is known.
			mPages = null;
			mCurrentPage = 0;
		}

		private void Document_PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle bounds = e.MarginBounds;
			float headerHeight = mHeader.CalculateHeight(this, e.Graphics) + 10;
			float footerHeight = mFooter.CalculateHeight(this, e.Graphics) + 10;
			if (mPages == null)
			{
				mPages = Paginate(e.Graphics, bounds.Height - headerHeight - footerHeight);
			}
			mHeader.Draw(this, bounds.Top, e.Graphics, bounds);
			float y = bounds.Top + headerHeight;
			if (mCurrentPage < mPages.Count)
			{
				foreach (IPrintPrimitive line in mPages[mCurrentPage])
				{
					line.Draw(this, y, e.Graphics, bounds);
					y += line.CalculateHeight(this, e.Graphics);
				}
			}
			mFooter.Draw(this, bounds.Bottom - footerHeight + 10, e.Graphics, bounds);
			mCurrentPage++;
			e.HasMorePages = mCurrentPage < mPages.Count;
		}

		/// <summary>
		/// Lets every object fill its element and divides the lines over pages of the given
		/// height. An element higher than a page is split over as many pages as it needs.
		/// </summary>
		private List<List<IPrintPrimitive>> Paginate(Graphics graphics, float pageHeight)
		{
			List<List<IPrintPrimitive>> pages = new List<List<IPrintPrimitive>>();
			List<IPrintPrimitive> page = new List<IPrintPrimitive>();
			float used = 0;
			int lastType = -1;
			foreach (PrintObject item in mObjects)
			{
				PrintElement element = new PrintElement();
				item.Item.Print(element, mTable, item.Key, item.Extended, item.Page);
				float height = 0;
				foreach (IPrintPrimitive line in element.Lines)
				{
					height += line.CalculateHeight(this, graphics);
				}
				if (page.Count > 0 && (item.Type != lastType || used + height > pageHeight))
				{
					pages.Add(page);
					page = new List<IPrintPrimitive>();
					used = 0;
				}
				lastType = item.Type;
				foreach (IPrintPrimitive line in element.Lines)
				{
					float lineHeight = line.CalculateHeight(this, graphics);
					if (page.Count > 0 && used + lineHeight > pageHeight)
					{
						pages.Add(page);
						page = new List<IPrintPrimitive>();
						used = 0;
					}
					page.Add(line);
					used += lineHeight;
				}
				// A blank line separates the elements on a page.
				IPrintPrimitive blank = new TextPrimitive("", 3, 1);
				used += blank.CalculateHeight(this, graphics);
				page.Add(blank);
			}
			if (page.Count > 0 || pages.Count == 0)
			{
				pages.Add(page);
			}
			return pages;
		}

		private class PrintObject
		{
			public IPrintable Item;
			public int Key;
			public int Type;
			public bool Extended;
			public int Page;

			public PrintObject(IPrintable item, int key, int type, bool extended, int page)
			{
				Item = item;
				Key = key;
				Type = type;
				Extended = extended;
				Page = page;
			}
		}
	}
}
