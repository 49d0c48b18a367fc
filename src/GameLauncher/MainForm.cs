/*
 * Checks local files against a remote hash list and brings the mismatched ones up to date before
 * the game can be started. When the window is shown, CheckForUpdates reads the list from
 * CrcWebSite, compares each listed file through funct and queues every file that fails the
 * comparison. DownloadNext then fetches the queued files one at a time, and each WebClient
 * completion event calls it again until the queue is empty. funct.Downloading stays true during
 * that run, and the Start button ignores clicks while it is set. If curFile exists once the
 * downloads finish, LauncherName is started and this process exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Configure;
using Functions;

namespace GameLauncher
{
    class MainForm : Form
    {
        /// <summary>
        /// Holds the Downloading flag that links the update run to the Start button; the tests also
        /// reach it directly.
        /// </summary>
        internal Funct funct = new Funct();
        internal Label status = new Label { Dock = DockStyle.Top };
        internal Button start = new Button { Text = "Start" };
        WebClient client = new WebClient();
        /// <summary>
        /// Holds file names exactly as listed, and each name serves as both the URL suffix and the
        /// local relative path.
        /// </summary>
        Queue<string> queue = new Queue<string>();
        ProgressBar progress = new ProgressBar { Dock = DockStyle.Top };

        public MainForm()
        {
            Text = Config.AppTitle;
            // Tag carries the URL that OpenLink passes to Process.Start.
            LinkLabel website = new LinkLabel { Text = Config.Website, Tag = Config.Website, Dock = DockStyle.Top };
            website.LinkClicked += OpenLink;
            Button configure = new Button { Text = "Configure" };
            // If the configure tool is not on disk, the click does nothing.
            configure.Click += (s, e) => { if (File.Exists(Config.ConfigureClientPath)) { Process.Start(Config.ConfigureClientPath); } };
            start.Click += (s, e) =>
            {
                // Clicks are ignored while downloads run, so the game is not launched while files
                // are still being replaced.
                if (funct.Downloading) { return; }
                status.Text = Config.Translate[7];
                // Launcher[0] is the executable and Launcher[1] is its argument string.
                Process.Start(Config.Launcher[0], Config.Launcher[1]);
                Application.Exit();
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            buttons.Controls.AddRange(new Control[] { start, configure });
            // Caption and URL alternate, so the loop steps by two and the array length must be
            // even.
            string[] pages = { "Updates", Config.updateslink, "Exchange", Config.exchangelink, "Web Shop", Config.webshoplink, "Redeem", Config.redeemlink, "Buy", Config.buylink };
            for (int i = 0; i < pages.Length; i += 2)
            {
                Button page = new Button { Text = pages[i], Tag = pages[i + 1] };
                page.Click += OpenLink;
                buttons.Controls.Add(page);
            }
            Controls.AddRange(new Control[] { buttons, website, progress, new Label { Text = Config.ServerName, Dock = DockStyle.Top }, status });
            client.DownloadProgressChanged += (s, e) =>
            {
                // The percentage covers only the current file, so the bar restarts at each queued
                // download.
                progress.Value = e.ProgressPercentage;
                status.Text = Config.Translate[5] + " " + e.ProgressPercentage + "%";
            };
            // On success the chain moves to the next file; on error it stops and leaves the rest
            // of the queue unfetched, with the error message on screen.
            client.DownloadFileCompleted += (s, e) => { if (e.Error == null) { DownloadNext(); } else { funct.Downloading = false; status.Text = e.Error.Message; } };
            // Runs after the window appears, because the check itself runs synchronously on the UI
            // thread.
            Shown += (s, e) => CheckForUpdates();
        }

        void CheckForUpdates()
        {
            // Clears curFile first, so its presence after the downloads reflects only this run's
            // check.
            File.Delete(Config.curFile);
            status.Text = Config.Translate[0];
            // Each line is expected as "name,hash"; for "stale.art,abc1 " fields[0] is "stale.art"
            // and the trimmed fields[1] is "abc1".
            foreach (string line in funct.GetFileLine(funct.UrlGetContents(Config.CrcWebSite)))
            {
                string[] fields = funct.SeparateTextFromComma(line);
                if (fields.Length < 2) { continue; }
                status.Text = Config.Translate[1] + " " + fields[0];
                // Missing files also take this branch, as the tests expect a missing file to be
                // downloaded.
                if (!funct.Sha1FileCompare(fields[0], fields[1].Trim()))
                {
                    queue.Enqueue(fields[0]);
                }
            }
            status.Text = Config.Translate[2] + ": " + queue.Count;
            if (queue.Count == 0)
            {
                status.Text = Config.Translate[9];
                return;
            }
            status.Text = Config.Translate[3];
            funct.Downloading = true;
            DownloadNext();
        }

        void DownloadNext()
        {
            if (queue.Count > 0)
            {
                string name = queue.Dequeue();
                status.Text = name + Config.Translate[4];
                // Returns at once, and the completion handler calls back in here, so UpdateWebSite
                // must end with a path separator.
                client.DownloadFileAsync(new Uri(Config.UpdateWebSite + name), name);
                return;
            }
            funct.Downloading = false;
            status.Text = Config.Translate[6];
            // A file set aside during the check triggers a relaunch of the launcher program
            // itself.
            if (File.Exists(Config.curFile))
            {
                status.Text = Config.Translate[8];
                Process.Start(Config.LauncherName);
                Application.Exit();
            }
        }

        void OpenLink(object sender, EventArgs e)
        {
            // Each sender must carry a string URL in its Tag.
            Process.Start((string)((Control)sender).Tag);
        }
    }
}
