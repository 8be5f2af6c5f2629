/*
 * Runs the built MyKad_Reading.exe under mono as a separate process, each time in a fresh folder
 * with its own configuration. The checks cover the files written by headless mode 00 and whether
 * window modes stay open with a window of the expected name. Folder prepares the folder, Start
 * launches a process with standard output redirected, and Run waits for it, requires exit code 0
 * and checks the named files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace MyKad_Reading.Tests
{
    [Collection("display")]
    public class ProgramTests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        // A fresh working folder with the sample card (when given) and its own configuration.txt.
        internal static string Folder(bool card, string config)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            if (card)
                File.Copy(Path.Combine(Bin, "card.json"), Path.Combine(dir, "card.json"));
            // DIR is replaced by the folder path, so imagePath1:DIR sends image output into it.
            // Every configuration also gets a day-first dobFormat, which is why the tests expect
            // 17/05/1990.
            File.WriteAllText(Path.Combine(dir, "configuration.txt"), config.Replace("DIR", dir) + "\ndobFormat:dd/MM/yyyy\n");
            return dir;
        }

        static Process Start(string dir, string program = "mono", string arguments = null)
        {
            return Process.Start(new ProcessStartInfo(program, arguments ?? Path.Combine(Bin, "MyKad_Reading.exe"))
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true });
        }

        static string Run(string dir, params string[] files)
        {
            using (Process p = Start(dir))
            {
                // Output is read to the end before waiting, so a child blocked on a full pipe
                // cannot stall both processes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                foreach (string file in files)
                    Assert.True(File.Exists(Path.Combine(dir, file)), file);
                return output;
            }
        }

        [Fact]
        public void HeadlessReadWritesJsonAndPhoto()
        {
            // image:0 should give a png photo and image:1 a jpg, both named after the IC.
            string dir = Folder(true, "mode:00\nimagePath1:DIR\nimage:0");
            string output = Run(dir, "900517145678_full.png");
            string json = File.ReadAllText(Path.Combine(dir, "mykadresult.txt"));
            Assert.Contains("\"IC\":\"900517145678\",\"Name\":\"AHMAD BIN ALI\",\"DOB\":\"17/05/1990\"", json);
            Assert.Contains(json, output);

            Run(Folder(true, "mode:00\nimagePath1:DIR\nimage:1"), "900517145678_full.jpg");

            dir = Folder(true, "mode:00\nimagePath1:\nimage:0");
            Run(dir);
            Assert.Contains("\"fullImage\":null", File.ReadAllText(Path.Combine(dir, "mykadresult.txt")));
            Assert.Empty(Directory.GetFiles(dir, "*_full.*"));
            Run(Folder(true, "mode:00"), "mykadresult.txt");

            // Without a card, an earlier mykadresult.txt must be removed rather than left looking
            // like a fresh result.
            dir = Folder(false, "mode:00\nimagePath1:DIR");
            File.WriteAllText(Path.Combine(dir, "mykadresult.txt"), "stale");
            Run(dir);
            Assert.False(File.Exists(Path.Combine(dir, "mykadresult.txt")));
        }

        [Theory]
        [InlineData("1", "Form1")]
        [InlineData("9", "Form2")]
        [InlineData("8", "FloatingWindows2")]
        [InlineData("7", "FloatingWindows")]
        public void WindowModesStayOpen(string mode, string window)
        {
            using (Process p = Start(Folder(true, "mode:" + mode)))
            {
                Thread.Sleep(5000);
                Assert.False(p.HasExited);
                // Exit code 0 from xwininfo -name counts as the window being found. The app is
                // killed before that assertion, so a failed check still ends it.
                Process xwininfo = Start(dir: ".", program: "xwininfo", arguments: "-name " + window);
                xwininfo.WaitForExit();
                p.Kill();
                Assert.Equal(0, xwininfo.ExitCode);
            }
        }
    }
}
