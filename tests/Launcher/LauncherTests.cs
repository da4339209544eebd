/*
 * Runs the real Launcher.exe under mono. It runs in a temporary folder that holds copies of its
 * dependencies and freshly compiled Internal.dll.exe programs, placed in version-named subfolders
 * or beside the launcher. The log the started program writes shows which folder ran and with which
 * arguments. CompareVersion and GetRevisionList are also tested directly, including which folder
 * names count as versions.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using CommonHelper.SingleClass;
using Microsoft.CSharp;
using Xunit;

namespace Tests.Launcher
{
    public class LauncherTests
    {
        // A stand-in main program: assembly name "Internal.dll"; it writes its folder and arguments to the file that LAUNCH_LOG names.
        const string Program = @"class P { static void Main(string[] a) { System.IO.File.WriteAllText(System.Environment.GetEnvironmentVariable(""LAUNCH_LOG""),
            System.IO.Path.GetFileName(System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')) + ""|"" + string.Join("" "", a)); } }";

        /// <summary>
        /// The started program may write its log after the launcher exits. Launch therefore polls
        /// up to 100 × 100 ms = 10 s and returns null if no log appears.
        /// </summary>
        static string Launch(string[] versions, bool beside, string argument)
        {
            string dir = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in new[] { "Launcher.exe", "CommonHelper.dll", "OCR340Library.dll", "M_Model.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(dir, file));
            foreach (string version in versions)
                Compile(Path.Combine(dir, version));
            if (beside)
                Compile(dir);
            string log = Path.Combine(dir, "launched.txt");
            // UseShellExecute must be false for EnvironmentVariables to apply. The argument
            // follows the quoted launcher path unquoted.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "Launcher.exe") + "\" " + argument) { UseShellExecute = false };
            psi.EnvironmentVariables["LAUNCH_LOG"] = log;
            using (Process launcher = Process.Start(psi))
                Assert.True(launcher.WaitForExit(30000));
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                System.Threading.Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllText(log) : null;
        }

        static void Compile(string dir)
        {
            Directory.CreateDirectory(dir);
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(dir, "Internal.dll.exe") };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, Program);
            // Errors also holds warnings, so any compiler diagnostic fails the test.
            Assert.Empty(results.Errors);
        }

        [Fact]
        public void StartsTheProgramInTheNewestVersionFolder()
        {
            // "1.10.0" wins because 10 > 9, although "1.9.3" sorts later as text. The argument
            // arrives upper-cased as "/SLIENT".
            Assert.Equal("1.10.0|/SLIENT", Launch(new[] { "1.0", "1.9.3", "1.10.0", "1.0.1" }, true, "/slient"));
            Assert.Equal("1.0.1|", Launch(new[] { "1.0", "1.0.1" }, false, ""));
        }

        [Fact]
        public void StartsTheProgramBesideItWithoutVersionFoldersAndNothingWithoutAProgram()
        {
            // With no version folders the program beside the launcher runs, so its folder is the
            // "launcher-" temporary folder. A lone "logs" folder is not a version, and with no
            // program beside the launcher nothing runs.
            string besideName = Launch(new string[0], true, "").Split('|')[0];
            Assert.StartsWith("launcher-", besideName);
            Assert.Null(Launch(new[] { "logs" }, false, "/slient"));
        }

        [Theory]
        [InlineData("1.10.0", "1.9.3", true)]
        [InlineData("1.9.3", "1.10.0", false)]
        [InlineData("1.0.1", "1.0", true)]
        [InlineData("1.0", "1.0.1", false)]
        [InlineData("2.0", "2.0", false)]
        [InlineData("2", "1.99.99", true)]
        public void CompareVersionOrdersByNumberPerComponent(string newer, string older, bool expected)
        {
            // Components are compared as numbers, so "2" beats "1.99.99" on its first component.
            // "1.0.1" beats "1.0" through its extra component, and equal versions are not newer.
            Assert.Equal(expected, UtilitySingle.CompareVersion(newer, older));
        }

        [Fact]
        public void RevisionListKeepsOnlyVersionNamedFolders()
        {
            string dir = Path.Combine(Path.GetTempPath(), "revisions-" + Guid.NewGuid().ToString("N"));
            foreach (string name in new[] { "1.0.2", "4.4", "10.1.2.3", "log", "v1.0", "1", "1.0-beta" })
                Directory.CreateDirectory(Path.Combine(dir, name));
            var list = UtilitySingle.GetRevisionList(dir);
            list.Sort(StringComparer.Ordinal);
            Assert.Equal(new[] { "1.0.2", "10.1.2.3", "4.4" }, list);
        }
    }
}
