using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelleNo;
using Timer = System.Windows.Forms.Timer;

namespace MelleNo.Tests
{
    /// <summary>
    /// A fresh copy of the shipped rhino.mdb in a folder of its own, set as the program's
    /// database; the settings start from the shipped appsettings.json.
    /// </summary>
    public static class TestDb
    {
        public static string ExeFolder => Path.GetDirectoryName(typeof(cDatabase).Assembly.Location);

        public static string Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rhinotest", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "rhino.mdb");
            File.Copy(Path.Combine(ExeFolder, "rhino.mdb"), db);
            GlobalVars.Load();
            GlobalVars.Current.databaselocation = db;
            return db;
        }
    
        // Runs a test in German, with the program's "." decimal separator (as Program.Main sets it).
        public static void InGermanCulture(Action test)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = (CultureInfo)CultureInfo.GetCultureInfo("de-DE").Clone();
            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            try { test(); }
            finally { Thread.CurrentThread.CurrentCulture = old; }
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // Runs a form's private handler or method, as the form itself would.
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        // A form's private control or field.
        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        /// <summary>
        /// Runs the action, closing each message box it shows (or, with yes, clicking its Yes or
        /// OK); gives how many there were.
        /// </summary>
        public static int AnswerMessageBoxes(Action action, bool yes = false)
        {
            int shown = 0;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown++;
                        if (yes) f.Controls.OfType<Button>().First(b => b.Text.Contains("Yes") || b.Text.Contains("OK")).PerformClick();
                        else f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
