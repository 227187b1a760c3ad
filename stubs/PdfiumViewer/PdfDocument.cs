// Plain stand-in for PdfiumViewer: a PDF document that renders blank white pages (there is no PDF renderer).
using System;
using System.Drawing;
using System.IO;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        PdfDocument()
        {
        }

        public static PdfDocument Load(Stream stream)
        {
            return new PdfDocument();
        }

        /// <summary>
        /// Throws FileNotFoundException when the file is missing.
        /// </summary>
        public static PdfDocument Load(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("PDF file not found", path);
            return new PdfDocument();
        }

        /// <summary>
        /// A white page of the given size in pixels.
        /// </summary>
        public Image Render(int page, float width, float height, bool forPrinting)
        {
            var image = new Bitmap((int)Math.Round(width), (int)Math.Round(height));
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.White);
            return image;
        }

        public void Dispose()
        {
        }
    }
}
