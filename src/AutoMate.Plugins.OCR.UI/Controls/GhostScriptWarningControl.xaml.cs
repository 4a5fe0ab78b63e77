/*
 * Reads the machine's uninstall registry entries to find GPL Ghostscript, and shows a warning when
 * it is missing or newer than the supported version. The constructor runs the static check once
 * and picks one of two layouts. One shows an install message naming the process bitness. The other
 * shows text with a hyperlink that opens a redirection URL built from a keyword.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using AutoMate.Resources.Plugins.OCR;
using AutoMate.Utilities.v11;
using Microsoft.Win32;

namespace AutoMate.Plugins.OCR.UI.Controls
{
    /// <summary>
    /// Interaction logic for GhostScriptWarningControl.xaml
    /// </summary>
    public partial class GhostScriptWarningControl
    {
        public GhostScriptWarningControl()
        {
            InitializeComponent();

            var isInstalled = IsGhostScriptInstalled();

            // The control hides itself only when Ghostscript is found and its version is at most
            // the maximum; otherwise one of the two layouts below is shown.
            Visibility = isInstalled.Item1 && isInstalled.Item2 ? Visibility.Collapsed : Visibility.Visible;

            // This branch takes precedence. A missing install gives version 0, which passes the
            // version test, so this branch runs only for a too-new version or when the check
            // threw.
            if (isInstalled.Item2 == false)
            {
                layoutNotInstalled.Visibility = Visibility.Collapsed;
                layoutNotSupported.Visibility = Visibility.Visible;
                iBoxNotSupported.Inlines.Clear();
                var part1 = new Run(R.InfoGhostScript_not_supported_part1);
                var part2 = new Run(R.InfoGhostScript_not_supported_part2);
                var keyword = new Hyperlink(part2);
                keyword.Click += Hl_Click;

                iBoxNotSupported.Inlines.Add(part1);
                iBoxNotSupported.Inlines.Add(keyword);
            }
            else if (isInstalled.Item1 == false) 
            {
                layoutNotInstalled.Visibility = Visibility.Visible;
                layoutNotSupported.Visibility = Visibility.Collapsed;
                if (Environment.Is64BitProcess)
                    iBoxNotInstalled.Text = string.Format(R.InfoGhostScript_f, "(64 bit)");
                else
                    iBoxNotInstalled.Text = string.Format(R.InfoGhostScript_f, "(32 bit)");
            }          
        }

        private void Hl_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Keyword))
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = InfoManager.GetBaseRedirectionUrl() + Keyword,
                    UseShellExecute = true
                });
            }
        }


        private static double maxSupportedVersion = 9.26;
        private const string Keyword = "ghostscript";

        /// <summary>
        /// Returns (found, highest version at most 9.26). The highest version across all matching
        /// entries is the one compared.
        /// </summary>
        static public Tuple<bool, bool>  IsGhostScriptInstalled()
        {
            try
            {                
                double latestVersion = 0;
                using (var rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
                {
                    foreach (var skName in rk?.GetSubKeyNames() ?? new string[0])
                    {
                        using (var sk = rk.OpenSubKey(skName))
                        {
                            var displayName = (string)sk.GetValue("DisplayName");

                            if (!string.IsNullOrEmpty(displayName)
                                && displayName.Equals("GPL Ghostscript", StringComparison.OrdinalIgnoreCase))
                            {
                                var displayVersion = (string)sk.GetValue("DisplayVersion");
                                // Only the first two dot-separated parts are parsed as a double,
                                // so "10.02.1" becomes 10.02, which exceeds the maximum. A null
                                // version converts to 0, and a non-numeric one throws and is
                                // caught below.
                                latestVersion = Math.Max(latestVersion, Convert.ToDouble(displayVersion == null ? null : string.Join(".", displayVersion.Split('.').Take(2)), CultureInfo.InvariantCulture));                                        
                            }                                 
                        }
                    }

                    // If the uninstall key is absent, nothing is scanned and this gives (false,
                    // true).
                    return Tuple.Create(latestVersion > 0, latestVersion <= maxSupportedVersion);
                }
            }
            catch 
            {

            }

            // Any exception, such as a registry access failure or an unparsable version, reports
            // (false, false).
            return Tuple.Create(false, false);
        }
    }
}
