/*
 * Starts the desktop program: it loads the settings, moves any legacy settings.ini into the JSON
 * settings, sets the thread's decimal separator and then opens the main window or, with the
 * argument resetpass, the password form. checkSettingsVersion deletes the ini once it has read it,
 * so later starts skip the conversion.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace MelleNo
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.SetCompatibleTextRenderingDefault(false);
            // An error in an event handler is shown and the program goes on, as on .NET (Mono
            // would otherwise end the program).
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message);
            GlobalVars.Load();
            checkSettingsVersion();

            // Always use a dot as the decimal separator
            CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            // With no arguments the main window runs; with resetpass as the first argument only
            // the password dialog is shown; any other first argument ends Main without showing a
            // form.
            if (args == null || args.Length == 0)
            {
                Application.Run(new frmMain());
            }
            else if (args[0] == "resetpass")
            {
                frmPassword passwordForm = new frmPassword(true);
                passwordForm.ShowDialog();
            }
        }

        // Converts a legacy settings.ini into the JSON settings
        private static void checkSettingsVersion()
        {
            // The ini is looked for beside the executable, while the JSON below goes to
            // appsettings.json relative to the working directory.
            string settingsPath = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\settings.ini";
            if (!File.Exists(settingsPath))
                return;

            GlobalVars.Load();
            string line;
            using (StreamReader reader = new StreamReader(settingsPath))
            {
                // Every line is tested against every key in turn, and Remove(0, n) drops the first
                // n characters, the key's length, so "reserve=12" gives "12"; the value comes out
                // right only when the key starts the line.
                while ((line = reader.ReadLine()) != null)
                {
                    // A failed conversion jumps to the empty catch, so the remaining checks on
                    // that line are skipped and the next line is read, while values already set
                    // stay.
                    try
                    {
                        if (line.Contains("reserve="))
                            GlobalVars.Current.reserve = Convert.ToInt16(line.Remove(0, 8), CultureInfo.InvariantCulture);
                        if (line.Contains("mapLat="))
                            GlobalVars.Current.mapLat = Convert.ToDouble(line.Remove(0, 7), CultureInfo.InvariantCulture);
                        if (line.Contains("mapLon="))
                            GlobalVars.Current.mapLon = Convert.ToDouble(line.Remove(0, 7), CultureInfo.InvariantCulture);
                        if (line.Contains("map="))
                            GlobalVars.Current.map = line.Remove(0, 4);
                        if (line.Contains("validshapefile="))
                            GlobalVars.Current.validshapefile = Convert.ToBoolean(line.Remove(0, 15));
                        if (line.Contains("shapefileloc="))
                            GlobalVars.Current.shapefileloc = line.Remove(0, 13);
                        if (line.Contains("defaultspecies="))
                            GlobalVars.Current.rhinotype = line.Remove(0, 15);
                        if (line.Contains("autoagesex="))
                            GlobalVars.Current.importagesex = Convert.ToBoolean(line.Remove(0, 11));
                        if (line.Contains("reporttitle="))
                            GlobalVars.Current.reporttitle = line.Remove(0, 12);
                        if (line.Contains("overrideorangegreen="))
                            GlobalVars.Current.overwritegreenorange = Convert.ToBoolean(line.Remove(0, 20));
                        if (line.Contains("green="))
                            GlobalVars.Current.green = Convert.ToInt16(line.Remove(0, 6));
                        if (line.Contains("orange="))
                            GlobalVars.Current.orange = Convert.ToInt16(line.Remove(0, 7));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Deleting the ini makes the existence check above return early on later starts, so
            // the conversion is not repeated.
            File.Delete(settingsPath);
            string json = JsonConvert.SerializeObject(GlobalVars.Current, Formatting.Indented);
            File.WriteAllText("appsettings.json", json);
            GlobalVars.Save();
        }
    }
}
