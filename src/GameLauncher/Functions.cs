/*
 * Helpers for a launcher's update check: they hash local files with SHA-1 as lowercase hex, split
 * fetched text into lines and comma fields, and fetch a URL's text. A file whose hash mismatches
 * is removed, so the caller can download it again. A failed fetch offers to start the game without
 * updates, then exits.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Windows.Forms;
using Configure;

namespace Functions
{
    class Funct
    {
        public bool Downloading = false;

        public static string GetSha1HashFromFile(string fileName)
        {
            // A missing file gives an empty string, so it compares unequal to any real hash.
            if (!File.Exists(fileName)) { return "";}
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            SHA1CryptoServiceProvider sha1Obj = new SHA1CryptoServiceProvider();
            byte[] bytesResult = sha1Obj.ComputeHash(fs);
            fs.Close();
            StringBuilder sbResult = new StringBuilder();
            for (int i = 0; i < bytesResult.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, so 20 bytes give 40 characters;
                // byte 0x0A becomes "0a".
                sbResult.Append(bytesResult[i].ToString("x2"));
            }
            return sbResult.ToString();
        }
        public string[] GetFileLine(string text)
        {

            // Only '\n' splits, so CRLF text leaves '\r' on each line.
            return text.Split(new char[] { '\n' });
        }
        public string[] SeparateTextFromComma(string text)
        {

            return text.Split(new char[] { ',' });
        }
        public bool Sha1FileCompare(string filename, string sha1)
        {
            // The comparison is case-sensitive, so expected hashes must be lowercase hex.
            if (String.Compare(GetSha1HashFromFile(filename), sha1) == 0)
            {
                return true;
            }
            else
            {
                if (filename == Config.LauncherName)
                {
                    // The launcher's own file is renamed to Config.curFile, then File.Delete finds
                    // nothing at the old name.
                    Directory.Move(filename, Config.curFile);
                }
                File.Delete(filename);
                return false;
            }
        }
        public string UrlGetContents(string url)
        {
            try
            {
                return new StreamReader(new WebClient().OpenRead(url)).ReadToEnd();
            }
            catch (Exception)
            {
                if (MessageBox.Show(Config.MessageBoxErrorWebSiteOffline, Config.MessageBoxErrorTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    if (File.Exists(Config.Launcher[0]))
                    {
                        Process.Start(Config.Launcher[0], Config.Launcher[1]);
                    }
                }
                // Exit runs for either answer, and the caller still gets an empty string.
                Application.Exit();
                return "";
            }
        }
    }
}
