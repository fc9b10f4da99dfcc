// Stand-in for PdfSharp.Pdf.Printing.PdfFilePrinter of PDFsharp 1.x, which printed a PDF file by
// starting Adobe Reader (a host program, not served; PDFsharp 6.x has no printing). This one hands
// the file to the system's printing: the program named by AdobeReaderPath, or CUPS "lp" when it is
// empty, is started as "<program> -d <printer> <file>" and waited for.
using System;
using System.Diagnostics;
using System.IO;

namespace PdfSharp.Pdf.Printing
{
    /// <summary>
    /// Prints a PDF file on a named printer through the system's print command.
    /// </summary>
    public class PdfFilePrinter
    {
        private static string adobeReaderPath = "";
        private readonly string pdfFileName;
        private readonly string printerName;

        /// <summary>
        /// The program the file is handed to; empty means "lp".
        /// </summary>
        public static string AdobeReaderPath
        {
            get { return adobeReaderPath; }
            set { adobeReaderPath = value ?? ""; }
        }

        public PdfFilePrinter(string pdfFileName, string printerName)
        {
            this.pdfFileName = pdfFileName;
            this.printerName = printerName;
        }

        /// <summary>
        /// Hands the file to the printer and waits until the print command has queued it.
        /// </summary>
        public void Print()
        {
            if (!File.Exists(pdfFileName))
            {
                throw new FileNotFoundException("PDF file not found", pdfFileName);
            }

            string program = adobeReaderPath.Length > 0 ? adobeReaderPath : "lp";
            ProcessStartInfo startInfo = new ProcessStartInfo(program,
                string.Format("-d \"{0}\" \"{1}\"", printerName, pdfFileName));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;

            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("Printing {0} on {1} failed: {2}{3}",
                        pdfFileName, printerName, error, output).Trim());
                }
            }
        }
    }
}
