using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace newPDFConversion.Tests
{
    public class LibreOfficePdfConverterTests
    {
        [Fact]
        public void ConvertsDocumentToPdfNamedAfterIt()
        {
            var dir = Path.GetRelativePath(Environment.CurrentDirectory, Directory.CreateTempSubdirectory().FullName);
            // The space must carry over into the output name checked below.
            var input = Path.Combine(dir, "my file.txt");
            File.WriteAllLines(input, Enumerable.Range(0, 100000).Select(i => "Line " + i));

            new LibreOfficePdfConverter().convert_to_pdf(input, dir);

            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(dir, "my file.pdf")));
        }

        [Fact]
        public void RefusesWhileSofficeRuns()
        {
            var fake = Path.Combine(Directory.CreateTempSubdirectory().FullName, "soffice.exe");
            // Needs /bin/sleep; the copy only provides a running process named soffice.
            File.Copy("/bin/sleep", fake);
            using var running = Process.Start(fake, "60");
            try
            {
                Assert.Throws<InvalidProgramException>(() => new LibreOfficePdfConverter().convert_to_pdf("a.txt", "."));
            }
            finally
            {
                // Killed even on failure, so the 60-second sleep never outlives the test.
                running.Kill();
                running.WaitForExit();
            }
        }

        [Fact]
        public void FailedStartNamesTheFolder()
        {
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            // Assert.Throws matches the exact type, so a subclass of Exception fails here.
            var error = Assert.Throws<Exception>(() => new LibreOfficePdfConverter().convert_to_pdf("a.txt", missing));

            Assert.Contains(missing, error.Message);
        }
    }
}
