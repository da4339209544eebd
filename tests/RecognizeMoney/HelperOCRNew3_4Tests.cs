/*
 * Checks that the 3.4 OCR recogniser keeps a program named OCR running. The test compiles with gcc
 * a native program that blocks in pause() forever, then starts the recogniser. It kills the first
 * OCR process, waits for a new one, and checks that StopService ends it. Running and WaitForStart
 * find processes only by name, so another OCR process on the machine would affect the result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GlobalParams;
using RecognizeMoney;
using Xunit;

namespace Tests.RecognizeMoney
{
    public class HelperOCRNew3_4Tests
    {
        static Process[] Running()
        {
            return Process.GetProcessesByName("OCR");
        }

        /// <summary>
        /// Polls every 100 ms, so the wait is rounded up to a multiple of 100. Returns null when no
        /// OCR process appeared in time.
        /// </summary>
        static Process WaitForStart(int timeout)
        {
            for (int waited = 0; waited < timeout; waited += 100)
            {
                Process process = Running().FirstOrDefault();
                if (process != null)
                    return process;
                Thread.Sleep(100);
            }
            return null;
        }

        // The recogniser keeps <AppStartPath>/4.4/OCR.exe running (started again after it ends) and looks for its window,
        // which this machine does not have, so no amount comes; StopService ends the program.
        [Fact]
        public void KeepsTheOcrProgramRunning()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ocr34-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "4.4"));
            string source = Path.Combine(dir, "ocr.c");
            // The program never exits on its own, so every end the test sees comes from Kill or
            // StopService.
            File.WriteAllText(source, "#include <unistd.h>\nint main(void) { for (;;) pause(); }\n");
            using (Process gcc = Process.Start(new ProcessStartInfo("gcc", "-o \"" + Path.Combine(dir, "4.4", "OCR.exe") + "\" \"" + source + "\"") { UseShellExecute = false }))
                gcc.WaitForExit();
            // No file is created at this path; the test relies only on its folder, dir.
            GlobalStatic.AppStartFile = Path.Combine(dir, "Internal.dll.exe");
            // A leftover OCR process would make WaitForStart return at once, so the test requires
            // none at the start.
            Assert.Empty(Running());

            var recogniser = new HelperOCRNew3_4();
            int amounts = 0;
            recogniser.RecognizeEvent += (money, sender) => amounts++;
            string directory = Environment.CurrentDirectory;
            recogniser.StartService();
            try
            {
                Process first = WaitForStart(7000);
                Assert.NotNull(first);
                first.Kill();
                first.WaitForExit();
                Process second = WaitForStart(7000);
                Assert.NotNull(second);
                // A different id shows the recogniser started a new program, rather than the
                // killed one still being listed.
                Assert.NotEqual(first.Id, second.Id);
                Assert.Equal(0, amounts);
                recogniser.StopService();
                // Gives the process up to 2 s to leave the process list after StopService.
                for (int waited = 0; Running().Length > 0 && waited < 2000; waited += 100)
                    Thread.Sleep(100);
                Assert.Empty(Running());
            }
            finally
            {
                // Stopping again in finally means a failed assertion still stops the recogniser.
                // Killing any remaining OCR processes leaves later runs starting from none.
                recogniser.StopService();
                Directory.SetCurrentDirectory(directory);
                foreach (Process process in Running())
                    process.Kill();
            }
        }
    }
}
