using System;
using System.IO;
using Xunit;

namespace Zapusk.Tests
{
    // The element count in Launcher is static, so every test of it stays in this one class.
    public class LauncherTests
    {
        public LauncherTests()
        {
            // Each test starts as a new program does: nothing loaded, and a data file in a folder
            // of its own that does not exist yet.
            typeof(Launcher).GetField("ElementsCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
            Launcher.DataFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Zapusk", "settings.vldf");
        }

        // Writes the data file in the layout that Element.cs documents.
        private static void WriteDataFile(int header, int version, params string[] descriptionPathPairs)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Launcher.DataFilePath));
            using (BinaryWriter writer = new BinaryWriter(File.Open(Launcher.DataFilePath, FileMode.Create)))
            {
                writer.Write(header);
                writer.Write(version);
                writer.Write(descriptionPathPairs.Length / 2);
                foreach (string text in descriptionPathPairs)
                {
                    writer.Write(text);
                }
            }
        }

        [Fact]
        public void FirstStartCreatesAnEmptyList()
        {
            Assert.Equal(1, Launcher.LoadElements(new Launcher.Element[1024]));

            Launcher.Element[] elements = new Launcher.Element[1024];
            Assert.Equal(1, Launcher.LoadElements(elements));
            Assert.Null(elements[0].Path);
        }

        [Fact]
        public void SavedListLoadsAndRenameSaves()
        {
            WriteDataFile(1178881110, 50, "Notes", @"C:\notes.txt", "Editor", @"C:\Tools\edit.exe", "Setup", @"C:\SETUP.EXE");
            Launcher.Element[] elements = new Launcher.Element[1024];
            Assert.Equal(1, Launcher.LoadElements(elements));
            Assert.Equal(new[] { "Notes", "Editor", "Setup" }, new[] { elements[0].Description, elements[1].Description, elements[2].Description });
            Assert.Equal(@"C:\Tools\edit.exe", elements[1].Path);
            Assert.Equal(new[] { false, true, true }, new[] { elements[0].IsApplication, elements[1].IsApplication, elements[2].IsApplication });

            elements[0].Description = "Shopping";
            Launcher.RewriteDataFile(elements);
            Launcher.Element[] reloaded = new Launcher.Element[1024];
            Assert.Equal(1, Launcher.LoadElements(reloaded));
            Assert.Equal(new[] { "Shopping", "Editor", "Setup" }, new[] { reloaded[0].Description, reloaded[1].Description, reloaded[2].Description });
            Assert.Null(reloaded[3].Path);
        }

        [Theory]
        [InlineData(0, 50, Launcher.ERROR_HEADER)]
        [InlineData(1178881110, 51, Launcher.ERROR_VERSION)]
        public void BadDataFileIsReported(int header, int version, int expected)
        {
            WriteDataFile(header, version);
            Assert.Equal(expected, Launcher.LoadElements(new Launcher.Element[1024]));
        }

        [Fact]
        public void AboutWindowResourcesAreEmbedded()
        {
            // AboutWindow reads its licence through a ComponentResourceManager for its own type name.
            System.Reflection.Assembly program = typeof(Launcher).Assembly;
            Assert.False(string.IsNullOrEmpty(new System.Resources.ResourceManager("Zapusk.AboutWindow", program).GetString("License")));
            // Its picture is the WPF resource that AboutWindow.xaml names.
            Assert.NotNull(new System.Resources.ResourceSet(program.GetManifestResourceStream("Zapusk.g.resources")).GetObject("aboutimage.png"));
        }
    }
}
