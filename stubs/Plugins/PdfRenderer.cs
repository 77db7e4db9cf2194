// Stands in for Paroxe PDF Renderer (namespace Paroxe.PdfRenderer, a renderer): the page count is
// read from the PDF bytes (the page objects, "/Type /Page" not followed by "s"); a rendered page
// is a blank texture of the asked size.
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Paroxe.PdfRenderer
{
	public class PDFDocument
	{
		int pageCount;

		public PDFDocument(byte[] buffer)
		{
			pageCount = Regex.Matches(Encoding.Latin1.GetString(buffer), "/Type ?/Page(?!s)").Count;
		}

		public int GetPageCount()
		{
			return pageCount;
		}

		public void Dispose()
		{
		}

		public PDFPage GetPage(int index)
		{
			return new PDFPage { PageIndex = index };
		}
	}

	public class PDFPage
	{
		public int PageIndex;
	}

	public class PDFRenderer
	{
		public Texture2D RenderPageToTexture(PDFPage page, int width, int height)
		{
			return new Texture2D(width, height, TextureFormat.RGB24, false);
		}
	}
}
