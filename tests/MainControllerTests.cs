/*
 * Exercises the singleton MainController through its list, default compiler and config file
 * operations: saving and loading, merging and adding compiler sets, duplicate checks, and corrupt,
 * invalid and non-XML files. Each test starts from a reset controller and a config file in its own
 * temp folder, and reads shown errors from the shared recording handler.
 */
using System.Collections.Generic;
using System.IO;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controllers;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Exceptions;
using Xunit;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Tests
{
    public class MainControllerTests : EditorTestBase
    {
        [Fact]
        public void SavedFileLoadsBackWithoutMessageAndWithoutMissingFolders()
        {
            string gcc = this.ExistingFolder("gcc");
            string msvc = this.ExistingFolder("vc");
            CompilerInformation defaultCompiler = new CompilerInformation("GCC", "3.4.5", gcc, "GNU");
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                defaultCompiler,
                new CompilerInformation("MSVC", "9.0", msvc, ""),
                new CompilerInformation("MSVC", "10.0", Path.Combine(this.Folder, "gone"), "")
            };
            MainController.Instance.DefaultCompiler = defaultCompiler;

            MainController.Instance.SaveConfigFile();
            // Reset between save and load makes the loaded list come only from the file, not from
            // the entries still held in memory.
            MainController.Reset();
            MainController.Instance.LoadConfigFile();

            List<CompilerInformation> loaded = MainController.Instance.CompilerInformation;
            Assert.Equal(2, loaded.Count);
            Assert.Equal(new[] { "GCC", "3.4.5", gcc, "GNU" }, new[] { loaded[0].Name, loaded[0].Version, loaded[0].Path, loaded[0].Description });
            Assert.Equal(new[] { "MSVC", "9.0", msvc }, new[] { loaded[1].Name, loaded[1].Version, loaded[1].Path });
            Assert.Equal("GCC (3.4.5)", MainController.Instance.DefaultCompiler.DisplayName);
            Assert.Empty(Shown.Messages);

            // Saved again, the loaded default stays in the file.
            MainController.Instance.SaveConfigFile();
            Assert.Contains("<DefaultCompiler>", File.ReadAllText(MainController.ConfigFilename));
        }

        [Fact]
        public void UpdateCompilerSetSetsThePathOfTheSameNameAndVersionAndAddsTheRest()
        {
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                new CompilerInformation("GCC", "3.4.5", "/old", "kept")
            };

            // Entries are matched by name and version: GCC 3.4.5 takes the new path "/new" but
            // keeps its description "kept", and MSVC 9.0, which has no match, is appended.
            MainController.Instance.UpdateCompilerSet(new List<CompilerInformation>
            {
                new CompilerInformation("GCC", "3.4.5", "/new", ""),
                new CompilerInformation("MSVC", "9.0", "/vc", "")
            });

            List<CompilerInformation> list = MainController.Instance.CompilerInformation;
            Assert.Equal(2, list.Count);
            Assert.Equal("/new", list[0].Path);
            Assert.Equal("kept", list[0].Description);
            Assert.Equal("MSVC", list[1].Name);
        }

        [Fact]
        public void AddCompilerSetRepeatsNoNameVersionAndPath()
        {
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                new CompilerInformation("MSVC", "9.0", "/VS/VC", "")
            };

            // "/vs/vc" differs from the held "/VS/VC" only in case and is not added, so the path
            // match ignores case; "/other/vc" is appended as the second entry.
            MainController.Instance.AddCompilerSet(new List<CompilerInformation>
            {
                new CompilerInformation("MSVC", "9.0", "/vs/vc", ""),
                new CompilerInformation("MSVC", "9.0", "/other/vc", "")
            });

            List<CompilerInformation> list = MainController.Instance.CompilerInformation;
            Assert.Equal(2, list.Count);
            Assert.Equal("/other/vc", list[1].Path);
        }

        [Fact]
        public void CheckDoubleOccurencesReportsTheSameNameAndVersionTwice()
        {
            MainController.Instance.CompilerInformation = new List<CompilerInformation>
            {
                new CompilerInformation("GCC", "3.4.5", "/a", ""),
                new CompilerInformation("GCC", "4.0", "/b", "")
            };
            Assert.False(MainController.Instance.CheckDoubleOccurences());

            // Changing the second version to "3.4.5" gives two GCC 3.4.5 entries, which the check
            // reports under one error caption.
            MainController.Instance.CompilerInformation[1].Version = "3.4.5";

            Assert.True(MainController.Instance.CheckDoubleOccurences());
            Assert.Equal("Error at updating compiler set information.", Assert.Single(Shown.Captions));
            Assert.Contains("Multiple definition for: GCC 3.4.5", Shown.Messages[0]);
        }

        [Fact]
        public void DeleteConfigFileRemovesTheFile()
        {
            MainController.Instance.SaveConfigFile();
            Assert.True(File.Exists(MainController.ConfigFilename));

            MainController.Instance.DeleteConfigFile();

            Assert.False(File.Exists(MainController.ConfigFilename));
        }

        [Fact]
        public void AWrongRootElementIsReportedAsCorruptedAndKeepsTheList()
        {
            MainController.Instance.CompilerInformation.Add(new CompilerInformation("GCC", "3.4.5", "/gcc", ""));
            // The root element differs from the one the loader expects, so the file counts as
            // corrupted; the entry held before loading stays as the only one.
            File.WriteAllText(MainController.ConfigFilename, "<Compilers><Compiler name=\"MSVC\"/></Compilers>");

            MainController.Instance.LoadConfigFile();

            Assert.Equal("GCC", Assert.Single(MainController.Instance.CompilerInformation).Name);
            // Several messages may be shown here, so the test finds this message by its text and
            // checks the caption at the same index.
            int corrupted = Shown.Messages.IndexOf("Can not write to configuration file, return code: {0}");
            Assert.Equal("Error at loading configuration file.", Shown.Captions[corrupted]);
        }

        [Fact]
        public void ASchemaErrorIsShownAndLoadingGoesOn()
        {
            // The Unknown element breaks the schema but not the XML, so validation fails with a
            // shown error while the compiler entry is still read.
            File.WriteAllText(MainController.ConfigFilename,
                "<CompilerInstallationPaths version=\"1.0\"><Compiler name=\"GCC\"><Version>3.4.5</Version>" +
                "<Path>/gcc</Path><Description/><Unknown/></Compiler></CompilerInstallationPaths>");

            MainController.Instance.LoadConfigFile();

            Assert.Equal("/gcc", Assert.Single(MainController.Instance.CompilerInformation).Path);
            Assert.Equal("Error at loading configuration file.", Assert.Single(Shown.Captions));
            Assert.Contains("Can not validate configuration file.", Shown.Messages[0]);
        }

        [Fact]
        public void AFileThatIsNotXmlCannotBeLoaded()
        {
            // The root element is never closed, so the file is not well-formed XML and loading
            // throws instead of only showing a message.
            File.WriteAllText(MainController.ConfigFilename, "<CompilerInstallationPaths>");

            Assert.Throws<CanNotLoadFileException>(() => MainController.Instance.LoadConfigFile());
        }
    }
}
