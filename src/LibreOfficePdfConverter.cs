using System;

namespace newPDFConversion
{
    public class LibreOfficePdfConverter
    {
        /// <summary>
        /// Converts inputFile to a PDF in outputPath, waits for the conversion to end, then stops
        /// LibreOffice.
        /// </summary>
        public void convert_to_pdf(string inputFile, string outputPath)
        {
            StartLibreOffice(inputFile, outputPath);
            StopLibreOffice();
        }

        private static void StartLibreOffice(string inputFile, string outputPath)
        {
            // Refuse to continue if a LibreOffice process is already running.
            if(System.Diagnostics.Process.GetProcessesByName("soffice.exe").Length != 0)
                throw new System.InvalidProgramException("LibreOffice not found.  Is LibreOffice installed?");

            // LibreOffice is not running.  Start it.
            var proc = new System.Diagnostics.Process();
            // Quoting both paths keeps a path containing spaces as one argument. The PDF lands in
            // outputPath and takes the input file's name with a pdf extension.
            proc.StartInfo.Arguments = "-headless -nologo -norestore -nofirststartwizard -convert-to pdf \"" + System.IO.Path.GetFullPath(inputFile) + "\" -outdir \"" + System.IO.Path.GetFullPath(outputPath) + "\"";
            proc.StartInfo.FileName = "soffice.exe";

            // Add the working directory so we can see the results.
            proc.StartInfo.WorkingDirectory = outputPath;
            
            // Start the process.
            var started = false;
            try
            {
                started = proc.Start();
            }
            catch (Exception exc)
            {
                // Only the message is carried over; the original exception type and stack trace
                // are lost.
                throw new Exception(exc.Message);
            }

            // Wait for LibreOffice to exit, which ends the conversion, then release the process.
            proc.WaitForExit();
            proc.Dispose();

            // Check that we started successfully.
            if (!started)
            {
                throw new Exception("LibreOffice failed to start.");
            }
        }

        private static void StopLibreOffice()
        {
            System.Diagnostics.Process[] proc = System.Diagnostics.Process.GetProcessesByName("soffice.exe");
            // Only the first matching process is killed.
            if (proc != null && proc.Length > 0)
                proc[0].Kill();
        }
    }
}
