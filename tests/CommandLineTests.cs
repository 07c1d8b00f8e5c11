/*
 * Checks how the program's private command-line parser turns arguments into compiler entries, and
 * reads what it asked to show from the recording handler set up by the base class. The tests cover
 * well-formed entries, help, registry autodetection and a malformed entry.
 */
using System.Collections.Generic;
using System.Reflection;
using torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Entities;
using Xunit;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Tests
{
    public class CommandLineTests : EditorTestBase
    {
        /// <summary>
        /// Looks up the non-public static checkCommandLine on OfflineSimulatorMain and invokes it;
        /// the string array is wrapped in an object array so it is passed as one parameter rather
        /// than spread over several.
        /// </summary>
        private static List<CompilerInformation> CheckCommandLine(params string[] args)
        {
            MethodInfo method = typeof(OfflineSimulatorMain).GetMethod("checkCommandLine", BindingFlags.NonPublic | BindingFlags.Static);
            return (List<CompilerInformation>)method.Invoke(null, new object[] { args });
        }

        [Fact]
        public void CompilerEntriesGiveNameVersionAndPath()
        {
            List<CompilerInformation> entries = CheckCommandLine("x-y-z-k=GCC-v=3.4.5-p=/opt/gcc", "x-y-z-k=MSVC-v=9.0-p=/opt/vc");

            Assert.Equal(2, entries.Count);
            Assert.Equal(new[] { "GCC", "3.4.5", "/opt/gcc" }, new[] { entries[0].Name, entries[0].Version, entries[0].Path });
            Assert.Equal("MSVC", entries[1].Name);
            Assert.Empty(Shown.Messages);
        }

        [Fact]
        public void HelpShowsTheHelpTextAndAddsNothing()
        {
            Assert.Empty(CheckCommandLine("--help"));

            Assert.StartsWith("Usage: CompilerInstallationPathsEditor.exe", Assert.Single(Shown.Messages));
        }

        [Fact]
        public void AutodetectTakesTheRegistryPathWithoutTrailingBackslashes()
        {
            List<CompilerInformation> entries = null;
            // The registry value ends in a backslash and is set only while the call runs; the
            // assertion shows the returned path without it.
            WithProductDir("10.0", @"\\server\vs\VC\", () => entries = CheckCommandLine("--autodetect"));

            Assert.Contains(entries, e => e.Name == "MSVC" && e.Version == "10.0" && e.Path == @"\\server\vs\VC");
        }

        [Fact]
        public void AMalformedEntryShowsTheErrorAndStopsParsing()
        {
            // The second argument lacks the prefix and the path part, so parsing stops there: the
            // first entry is kept, the third is never read, and one error is shown.
            List<CompilerInformation> entries = CheckCommandLine("x-y-z-k=GCC-v=3.4.5-p=/opt/gcc", "k=MSVC-v=9.0", "x-y-z-k=MSVC-v=9.0-p=/opt/vc");

            Assert.Equal("GCC", Assert.Single(entries).Name);
            Assert.Equal("Error at reading/processing input arguments.", Assert.Single(Shown.Messages));
        }
    }
}
