/*
 * Tests drive the program end to end through its entry point, building small PDFs with PdfPig and
 * checking exit codes and the log file. WritePdf places words apart with no space characters, so a
 * match on "total due" depends on extraction putting the spaces back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace pdf1.Tests
{
    public class ProgramTests
    {
        // Runs the program's own Main, as the console would.
        static int Run(params string[] args)
        {
            // Main takes one string[] parameter, so the args go inside an object array, and its
            // boxed int result is cast back.
            return (int)typeof(pdf1.result).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        // Writes a PDF with one line of text on each page, each word placed on its own with no
        // space character between, as many PDFs do.
        static void WritePdf(string path, params string[] pages)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (string text in pages)
            {
                PdfPageBuilder page = builder.AddPage(PageSize.A4);
                double x = 25;
                foreach (string word in text.Split(' '))
                {
                    IReadOnlyList<Letter> letters = page.AddText(word, 12, new PdfPoint(x, 700), font);
                    // The next word starts 5 units past the last letter's baseline end, leaving a
                    // visible gap with no space character.
                    x = letters[letters.Count - 1].EndBaseLine.X + 5;
                }
            }
            File.WriteAllBytes(path, builder.Build());
        }

        [Fact]
        public void CountsMatchesPerPageAndWritesReport()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            // The log sits beside the directory, not inside it, so the "*" pattern never counts it
            // among the files searched.
            string log = dir + ".log";
            string a = Path.Combine(dir, "a.PDF");
            WritePdf(a, "Total Due: 5, then TOTAL due again", "nothing here", "the total dUE is paid");
            WritePdf(Path.Combine(dir, "b.pdf"), "no match in this one");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "total due");

            // The expected total of 3 takes in "Total Due", "TOTAL due" and "dUE", so matching
            // ignores case; page 2 has no match and gets no line in the report.
            Assert.Equal(3, Run(dir, "*", "total due", log));
            Assert.Equal("Params:\t" + dir + "\t*\ttotal due\tfiles:3/2/1\toccurrence:3\r\n"
                + "File:\t" + a + "\tpages:3\toccurrence:3\r\n"
                + "\tpage:1\toccurrence:2\r\n"
                + "\tpage:3\toccurrence:1\r\n", File.ReadAllText(log));
            // Uppercase escapes keep their meaning: \W is a non-word character.
            Assert.Equal(3, Run(dir, "*", "DUE\\W", log));
            Directory.Delete(dir, true);
            File.Delete(log);
        }

        [Fact]
        public void ErrorPathsReturnTheirCodes()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string log = dir + ".log";
            string bad = Path.Combine(dir, "bad.pdf");
            File.WriteAllText(bad, "this is not a PDF");

            Assert.Equal(-1, Run(dir, "*.pdf"));
            Assert.Equal(-2, Run(dir, "*.none", "x", log));
            // bad.pdf fails to open, giving -9, and the log must then hold the same message the
            // reader constructor throws directly.
            Assert.Equal(-9, Run(dir, "*.pdf", "x", log));
            Exception ex = Record.Exception(() => new iTextSharp.text.pdf.PdfReader(bad));
            Assert.Equal(ex.Message, File.ReadAllText(log));
            Directory.Delete(dir, true);
            File.Delete(log);
        }
    }
}
