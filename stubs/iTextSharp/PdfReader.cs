/*
 * Stand-in for iTextSharp's PdfReader: only the members that src/pdf1.cs calls, handing the work
 * on to PdfPig.
 */
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader
    {
        internal PdfDocument document;

        // Throws, as PdfPig does, when the file is not a PDF.
        public PdfReader(string filename)
        {
            document = PdfDocument.Open(filename);
        }

        public int NumberOfPages
        {
            get { return document.NumberOfPages; }
        }

        public void Close()
        {
            document.Dispose();
        }
    }
}
