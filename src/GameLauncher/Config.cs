using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Configure
{
    /// <summary>
    /// Values are compiled in, so changing any of them means rebuilding the launcher.
    /// </summary>
    class Config
    {
        /* --- BEGIN OF EDITABLE PART (WISH TO EDIT, PLEASE BE CAREFUL!) --- */
        public static string AppTitle = "Gods of Renrivik -2 Game Launcher"; // This is the title shown on your launcher
        public static string MessageBoxErrorTitle = "Gods of Renrivik - Game Launcher";
        public static string ServerName = "EvsaTro"; // This is the name that will be shown on your loading bar
        public static string ConfigureClientPath = "config.exe";
        // Launcher[0] = the name of the file to be executed after clicking the "Start" button on the launcher
        // Launcher[1] = parameters to be passed to the executed file
        public static string[] Launcher = new string[] { "GzClient.exe", " -rez gods.art -rez mod.art -rez tex.art -rez scp.art -rez models.art -rez script.art 127.0.0.1 -rez  .. -rez ." };
        public static string Website = "http://www.gamesite.example"; // This line is under the progress bar representing the Server's website
        // exchangelink - the link to your Exchange Page (Renrivik Points)
        public static string exchangelink = "http://portal.example/Pages/Renrivik-Points-Exchange.php";
        // webshoplink - the link to your Web Shop Page
        public static string webshoplink = "http://portal.example/Pages/Renrivik-Shop.php";
        // redeemlink - the link to your Web Shop Recharge Code Page
        public static string redeemlink = "http://portal.example/Pages/Renrivik-Redeem.php";
        // buylink - the link to your Web Shop Purchase Page
        public static string buylink = "http://portal.example/Pages/Renrivik-Charge.php";
        public static string updateslink = "http://server3.gamesite.example/ClientSide/update.html"; // The link to your Update's Changelog
        public static string CrcWebSite = "http://cdn.gamesite.example/evsatro.hash"; // The link to your Hash List
        public static string ListWebSite = "http://cdn.gamesite.example/down_list.hash"; 
        public static string UpdateWebSite = "http://cdn.gamesite.example/public/"; // The link to your Update Patch Server
        /// <summary>
        /// Shown as a Yes/No question when fetching a URL fails. Yes runs Launcher[0] with
        /// Launcher[1] as its argument string, but only if that file exists. Either answer then
        /// exits the launcher. The \n splits the text over two lines.
        /// </summary>
        public static string MessageBoxErrorWebSiteOffline = "Failed to connect to server.\nDo you want to start the game without updates?";
        // --- Bellow this line are the names of the Progress Bar - They will be shown on the top right as shown on the official launcher ---
        public static string[] Translate = { " Checking for updates..", "Checking", "Files to download", "Starting download", " Downloading", "Download Progress", "Download Complete.", "Starting game...", "New Update found...", "Complete." };
        // Replace the above lines with your names if you desire to personalize more..
        public static string LauncherName = "GameLauncher.exe";
        /// <summary>
        /// Sha1FileCompare matches file names against LauncherName exactly. On a hash mismatch it
        /// moves that file to this name before deleting, because Windows lets a running executable
        /// be renamed but not deleted. The move throws if this name already exists.
        /// </summary>
        public static string curFile = "godsofzushin.temp"; // Leave as is..
        /* --- END OF EDITABLE PART - The following lines are being managed by the launcher, further editing is not required --- */
    }
}
