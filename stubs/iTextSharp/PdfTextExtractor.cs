/*
 * Stand-in for iTextSharp's text extraction: only the members that src/pdf1.cs calls, handing the
 * work on to PdfPig.
 */
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    public class SimpleTextExtractionStrategy
    {
    }

    public static class PdfTextExtractor
    {
        // The page's text in content order, with spaces between words and line breaks between lines.
        public static string GetTextFromPage(PdfReader reader, int pageNumber, SimpleTextExtractionStrategy strategy)
        {
            return ContentOrderTextExtractor.GetText(reader.document.GetPage(pageNumber));
        }
    }
}
