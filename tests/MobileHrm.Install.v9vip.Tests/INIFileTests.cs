/*
 * Tests INIFile on a fresh temp file and compare the whole file text after a sequence of WriterIni
 * calls. The expected text fixes the layout. Servcie entries go into [Srv] as ServiceName1,
 * ServiceName2 and so on. Exe entries go into [Exe] as file1, file2 and so on. Each entry also
 * gets its own section with ServiceName=hasplms.
 */
using System.IO;
using MILELOR.V9VIP.Install;
using Xunit;

namespace MobileHrm.Install.v9vip.Tests
{
    public class INIFileTests
    {
        /// <summary>
        /// Each test gets its own random name, because xUnit creates a new class instance for every
        /// test.
        /// </summary>
        private string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");

        [Fact]
        public void WriterIniListsEachServiceOnceAndKeepsItsServiceName()
        {
            // The existing section shows that WriterIni keeps a ServiceName already set and adds
            // no second [BWMobileServiceB]. Repeating BWMobileServiceA adds no ServiceName3.
            File.WriteAllText(file, "[BWMobileServiceB]\nServiceName=keep\n");
            INIFile ini = new INIFile(file);
            ini.WriterIni("BWMobileServiceA", INIFile.SvrType.Servcie, "");
            ini.WriterIni("BWMobileServiceB", INIFile.SvrType.Servcie, "");
            ini.WriterIni("BWMobileServiceA", INIFile.SvrType.Servcie, "");
            Assert.Equal("[BWMobileServiceB]\nServiceName=keep\n\n[Srv]\nServiceName1=BWMobileServiceA\nServiceName2=BWMobileServiceB\n\n"
                + "[BWMobileServiceA]\nServiceName=hasplms\n", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void WriterIniCreatesTheFileAndListsPrograms()
        {
            // The file does not exist yet, so WriterIni must create it.
            INIFile ini = new INIFile(file);
            ini.WriterIni("", INIFile.SvrType.Exe, @"C:\BW\a.exe");
            ini.WriterIni("", INIFile.SvrType.Exe, @"C:\BW\b.exe");
            Assert.Equal("[Exe]\nfile1=C:\\BW\\a.exe\nfile2=C:\\BW\\b.exe\n\n[file1]\nServiceName=hasplms\n\n[file2]\nServiceName=hasplms\n", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void ClearSectionDeletesOnlyThatSection()
        {
            INIFile ini = new INIFile(file);
            ini.WriterIni("BWMobileServiceA", INIFile.SvrType.Servcie, "");
            // The expected text shows that neither call removes the per-service [BWMobileServiceA]
            // section.
            ini.ClearSection("Srv");
            ini.ClearAllSection();
            Assert.Equal("[BWMobileServiceA]\nServiceName=hasplms\n", File.ReadAllText(file));
            File.Delete(file);
        }
    }
}
