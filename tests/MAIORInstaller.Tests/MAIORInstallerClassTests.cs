/*
 * Tests the installer's Commit step against files on fixed absolute paths. The Commit helper
 * creates each requested file and then runs Commit while a timer closes open windows and counts
 * them. Each test checks that count and then the file contents, where the text "GUI+" marks a file
 * that came from the GUI+ folder.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MAIORInstaller.Tests
{
    public class MAIORInstallerClassTests
    {
        const string Etc = @"C:\cygroot\asterisk\etc\";
        const string Gui = @"C:\Program Files\CYLADEX\GUI+\";
        const string Startup = @"C:\Documents and Settings\All Users\Start Menu\Programs\Startup\";

        // Writes the files into a fresh current folder, runs Commit as installutil does and returns how many boxes it showed
        static int Commit(params string[] files)
        {
            // Each call starts in a new, empty current folder, which NoMaiorTouchesNoFile later
            // checks is still empty.
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName);
            foreach (string file in files)
            {
                // Files under the GUI+ folder contain "GUI+" and all others contain "old", so a
                // later read shows whether Commit replaced a file.
                File.WriteAllText(file, file.StartsWith(Gui) ? "GUI+" : "old");
            }
            int boxes = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                // Every 50 ms the timer closes the first open form and counts it, which lets
                // Commit continue past each box it shows.
                timer.Tick += (sender, e) =>
                {
                    if (Application.OpenForms.Count > 0)
                    {
                        Application.OpenForms[0].Close();
                        boxes++;
                    }
                };
                timer.Start();
                new MAIORInstallerClass().Commit(new Hashtable());
            }
            return boxes;
        }

        [Fact]
        public void MaiorPcGetsGuiLinkAndConfs()
        {
            string[] confs = { "extensions_custom.conf", "iax_custom.conf", "sip_custom.conf" };
            // With the full set of files, four boxes are expected. The GUI+ link must reach
            // Startup, both videophone links must be gone, and each Etc conf must hold its GUI+
            // copy.
            Assert.Equal(4, Commit(Etc + confs[0], Etc + confs[1], Etc + confs[2], Gui + confs[0], Gui + confs[1], Gui + confs[2],
                Gui + "GUI+.lnk", Startup + "DIVUS Videophone.lnk", Startup + "Videophone Starting.lnk"));
            Assert.Equal("GUI+", File.ReadAllText(Startup + "GUI+.lnk"));
            Assert.False(File.Exists(Startup + "DIVUS Videophone.lnk"));
            Assert.False(File.Exists(Startup + "Videophone Starting.lnk"));
            foreach (string conf in confs)
            {
                Assert.Equal("GUI+", File.ReadAllText(Etc + conf));
            }
        }

        [Fact]
        public void NoMaiorTouchesNoFile()
        {
            // With no files, Commit still shows one box and leaves the current folder empty.
            Assert.Equal(1, Commit());
            Assert.Empty(Directory.GetFiles("."));
        }

        [Fact]
        public void MaiorWithoutIaxAndSipKeepsConf()
        {
            // Only the extensions conf exists here, so the link is still copied but the Etc conf
            // keeps its "old" text.
            Commit(Etc + "extensions_custom.conf", Gui + "extensions_custom.conf", Gui + "GUI+.lnk");
            Assert.Equal("GUI+", File.ReadAllText(Startup + "GUI+.lnk"));
            Assert.Equal("old", File.ReadAllText(Etc + "extensions_custom.conf"));
        }
    }
}
