/*
 * Searches one folder's PDF files for a pattern and reports how often it matches. Main opens each
 * file whose extension is .pdf, pulls the text of every page, and counts the matches per page. It
 * keeps a hely entry for each page that has matches and a result for each file that has matches.
 * It then builds a tab-separated report from these, writes it to the optional log file, and
 * returns the total match count or a negative error code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using System.Text.RegularExpressions;

namespace pdf1
{
    /// <summary>
    /// Holds a page number and how many matches were found on that page.
    /// </summary>
    public class hely
    {
        public long oldal;
        public long darab;

        public hely()
        {
        }
    }

    /// <summary>
    /// Holds one file's path, its page count and its total matches, with helyek listing only the
    /// pages that matched.
    /// </summary>
    public class result
    {
        public string fnev;
        public long darab;
        public long oldal;
        public List<hely> helyek;

        public result()
        {

        }
    }

    class Program
    {
        static int Main(string[] args)
        {
            string logf = "";

            // Counts the files that were opened as PDFs and is reported as the middle number of
            // the files: field.
            int pdfCount = 0;
            try
            {
                // Needs a folder, a file pattern and a regex; a fourth argument, the log path, is
                // optional.
                if (args.Length < 3)
                    return -1;

                List<result> list = new List<result>();
                list.Clear();

                string[] files = Directory.GetFiles(args[0],args[1]);
                if (files.Length == 0)
                    return -2;

                string keresett = args[2];

                int totalCount = 0;

                if (args.Length > 3)
                    logf = args[3];

                for (int i = 0; i < files.Length; i++)
                {
                    string f = files[i];
                    FileInfo fi = new FileInfo(f);
                    // Lowercasing the extension lets .PDF files through as well.
                    if (fi.Extension.ToLower() == ".pdf")
                    {
                        pdfCount++;
                        PdfReader reader = new PdfReader(f);

                        string actualPage = "";
                        result res = new result();
                        res.fnev = f;
                        res.oldal = reader.NumberOfPages;
                        res.helyek = new List<hely>();
                        res.darab = 0;

                        for (int page = 1; page <= reader.NumberOfPages; page++)
                        {
                            SimpleTextExtractionStrategy strategy = new SimpleTextExtractionStrategy();
                            actualPage = PdfTextExtractor.GetTextFromPage(reader, page, strategy).ToLower();
                            // The pattern is matched ignoring case; lowercasing it would turn
                            // escapes such as \D, \S and \W into their opposites.
                            Regex regex = new Regex(keresett, RegexOptions.IgnoreCase);
                            MatchCollection mc = regex.Matches(actualPage);
                            if (mc.Count > 0)
                            {
                                hely h = new hely();
                                h.oldal = page;
                                h.darab = 0;
                                foreach (Match m in mc)
                                {
                                    h.darab++;
                                    res.darab++;
                                    totalCount++;
                                }
                                res.helyek.Add(h);
                            }
                        }
                        reader.Close();
                        // A file with no matches still counts in pdfCount but is left out of the report.
                        if (res.darab > 0)
                            list.Add(res);
                    }
                }
                // For example, files:5/3/2 means 5 files matched the file pattern, 3 of them were
                // PDFs and 2 of those had matches.
                string s = "Params:\t" + args[0] + "\t" + args[1] + "\t" + args[2] + "\tfiles:" + files.Length.ToString() + "/" + pdfCount.ToString() + "/" + list.Count.ToString() + "\toccurrence:" + totalCount.ToString() + "\r\n";

                foreach (result r in list)
                {
                    s = s + "File:\t" + r.fnev + "\tpages:" + r.oldal.ToString() + "\toccurrence:" + r.darab.ToString() + "\r\n";
                    foreach (hely h in r.helyek)
                        s = s + "\tpage:" + h.oldal.ToString() + "\toccurrence:" + h.darab.ToString() + "\r\n";
                }

                if (logf != "")
                {
                    try
                    {
                        // A failed log write is ignored, so the match count is still returned.
                        File.WriteAllText(logf, s);
                    }catch (Exception)
                    { }
                }

                return totalCount;
            }
            catch (Exception ex)
            {
                // On any earlier failure, only the exception message goes to the log and the exit
                // code is -9.
                if (logf != "")
                {
                    try
                    {
                        File.WriteAllText(logf, ex.Message);
                    }
                    catch (Exception)
                    { }
                }

                return -9;
            }
        }
    }
}
