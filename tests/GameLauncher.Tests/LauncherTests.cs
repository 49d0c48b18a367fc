/*
 * Runs MainForm against local files in place of web servers. Every test gets its own temporary
 * working directory, whose "served" folder stands in as UpdateWebSite. The test writes a hash
 * list, signals a long-lived background thread to open a fresh window, and polls the status label
 * for an expected text. The tests cover downloading stale and missing files, a failed download,
 * Start being blocked while downloading, and Sha1FileCompare setting an old launcher aside.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Configure;
using Functions;
using Xunit;

namespace GameLauncher.Tests
{
    public class LauncherTests
    {
        // Mono posts async completions to the first thread with a control: run each window there.
        static AutoResetEvent next = new AutoResetEvent(false);
        static MainForm form;

        static LauncherTests()
        {
            // A single thread is reused, so each set of next opens one new window once the
            // previous window has closed.
            new Thread(() => { while (next.WaitOne()) { Application.Run(form = new MainForm()); } }) { IsBackground = true }.Start();
        }

        public LauncherTests()
        {
            // Relative paths in the launcher and in these tests all resolve inside this fresh
            // directory.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName()).FullName;
            Config.UpdateWebSite = Directory.CreateDirectory("served").FullName + "/";
        }

        void RunLauncher(string[] names, string until)
        {
            string list = "";
            foreach (string name in names)
            {
                File.WriteAllText("served/" + name, "new " + name);
                // Produces the same "name,hash" lines that CheckForUpdates parses.
                list += name + "," + Funct.GetSha1HashFromFile("served/" + name) + "\r\n";
            }
            File.WriteAllText("list.hash", list);
            Config.CrcWebSite = Path.GetFullPath("list.hash");
            // Cleared so the polling waits for the new window and not for the previous test's
            // window.
            form = null;
            next.Set();
            // Polls for at most 200 × 50 ms = 10 s and returns even if the text never appears, so
            // callers assert afterwards.
            for (int i = 0; i < 200 && (form == null || form.status.Text != until); i++)
            {
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void UpdateCheckDownloadsStaleAndMissingFiles()
        {
            File.WriteAllText("current.art", "new current.art");
            // This file already matches its hash, so an unchanged year of 2000 shows it was not
            // downloaded again.
            File.SetLastWriteTimeUtc("current.art", new DateTime(2000, 1, 1));
            File.WriteAllText("stale.art", "old");
            string[] names = { "current.art", "stale.art", "missing.art" };
            RunLauncher(names, Config.Translate[6]);
            Assert.Equal(Config.Translate[6], form.status.Text);
            form.Invoke(new Action(form.Close));
            foreach (string name in names)
            {
                Assert.Equal("new " + name, File.ReadAllText(name));
            }
            Assert.Equal(2000, File.GetLastWriteTimeUtc("current.art").Year);
        }

        [Fact]
        public void FailedDownloadIsShown()
        {
            // Points downloads at a folder that does not exist, so the fetch fails and the wait
            // runs its full 10 s.
            Config.UpdateWebSite += "gone/";
            RunLauncher(new[] { "gone.art" }, Config.Translate[6]);
            form.Invoke(new Action(form.Close));
            Assert.NotEqual(Config.Translate[6], form.status.Text);
        }

        [Fact]
        public void StartRunsTheGameUnlessDownloading()
        {
            // Every real launch appends one line, so a single line shows that the first click was
            // ignored.
            Config.Launcher = new[] { "/bin/sh", "-c \"echo started >> started.log\"" };
            RunLauncher(new string[0], Config.Translate[9]);
            form.Invoke(new Action(() =>
            {
                form.funct.Downloading = true;
                form.start.PerformClick();
                form.funct.Downloading = false;
                form.start.PerformClick();
            }));
            // The shell runs outside this process, so the test waits before reading the log.
            Thread.Sleep(1000);
            Assert.Equal(new[] { "started" }, File.ReadAllLines("started.log"));
            Assert.Equal(Config.Translate[7], form.status.Text);
        }

        [Fact]
        public void Sha1FileCompareMovesAStaleLauncherAside()
        {
            File.WriteAllText(Config.LauncherName, "old launcher");
            // A hash of "0" cannot match, so the comparison fails and the old launcher is expected
            // in curFile.
            Assert.False(new Funct().Sha1FileCompare(Config.LauncherName, "0"));
            Assert.Equal("old launcher", File.ReadAllText(Config.curFile));
        }
    }
}
