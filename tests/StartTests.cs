/*
 * Drives the main window, the password dialog, start-up settings conversion and plugin loading
 * against a fresh test database. The rhino tests seed rows through cDatabase, open frmMain and
 * check both its grid and the stored tables after a menu action. The password test sets a hash
 * through the reset form, logs in with it, and then cancels the log-in to check which menus stay
 * usable. The settings test runs the built program in its own process under mono, and the plugin
 * test compiles a connector assembly on the fly.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleNo;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>
    /// Each test calls TestDb.Fresh first and then works through GlobalVars.Current, which the
    /// program's forms also read.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void MainWindowListsRhinosAndAddsOne()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            data.rhinoDataOperation(new cRhino { name = "Zola", section = 1, inpopulation = true }, OP_TYPE.INSERT, false, "Black");
            using (var main = new frmMain())
            {
                main.Show();
                var grid = TestDb.Get<DataGridView>(main, "dgvRhinos");
                var names = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value as string).ToList();
                Assert.Contains("Zola", names);
                Assert.True(GlobalVars.Current.loggedin);

                // Closes every form but the main window, so nothing opened during start-up is
                // still showing when the menu handler runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Close();
                TestDb.Call(main, "mnuAddRhino_Click", null, EventArgs.Empty);
                Assert.Equal(names.Count + 1, grid.Rows.Count);
                // returnRhino(-1) is taken here as the most recently added rhino, which the
                // handler names New Rhino.
                Assert.Equal("New Rhino", data.returnRhino(-1).name);
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Close();
            }
        }

        [Fact]
        public void DeleteRhinoRemovesTheSelectedRhinoAndItsSightings()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            data.rhinoDataOperation(new cRhino { name = "Mum", section = 1, inpopulation = true }, OP_TYPE.INSERT, false, "Black");
            // Mum's ID is read back so that Kid can point to her as mother and the sighting can
            // name her.
            int mum = (int)data.returnRhino(-1).ID;
            data.rhinoDataOperation(new cRhino { name = "Kid", section = 1, inpopulation = true, mothersid = mum }, OP_TYPE.INSERT, true, "Black");
            var sighting = new cSighting { date = new DateTime(2025, 3, 1), location = "Dam", groupsize = 1 };
            sighting.rhinosatsighting.Add(new cRhinoSighting { rhinoid = mum, sex = "Female", age = "A" });
            data.updateSightings(new List<cSighting> { sighting }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");
            using (var main = new frmMain())
            {
                main.Show();
                var grid = TestDb.Get<DataGridView>(main, "dgvRhinos");
                // The delete acts on the rhino in the current cell, so Mum's Name cell is selected
                // first.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == "Mum").Cells["Name"];
                TestDb.Call(main, "deleterhino");
                Assert.DoesNotContain("Mum", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value as string));
            }
            Assert.Empty(data.returnDataTable("tblRhino", "WHERE RhinoID = " + mum).Rows);
            Assert.Empty(data.returnDataTable("tblRhinoSighting", "WHERE RhinoID = " + mum).Rows);
            // Kid, now the last rhino, must have its mother link cleared to 0 rather than keep the
            // removed ID.
            Assert.Equal(0, data.returnRhino(-1).mothersid);
        }

        [Fact]
        public void PasswordIsCheckedAndReset()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            using (var reset = new frmPassword(true))
            {
                TestDb.Get<TextBox>(reset, "txtPassword").Text = "horn";
                TestDb.Get<TextBox>(reset, "txtConfirm").Text = "horns";
                // The confirmation differs, so nothing is stored and the stored hash stays empty.
                TestDb.Call(reset, "btnOK_Click", null, EventArgs.Empty);
                Assert.Equal("", frmPassword.storedhash(data));
                TestDb.Get<TextBox>(reset, "txtConfirm").Text = "horn";
                TestDb.Call(reset, "btnOK_Click", null, EventArgs.Empty);
                // A matching confirmation stores the hash of the password, not the password
                // itself.
                Assert.Equal(frmPassword.hash("horn"), frmPassword.storedhash(data));
            }
            using (var login = new frmPassword(false))
            {
                TestDb.Get<TextBox>(login, "txtPassword").Text = "wrong";
                TestDb.Call(login, "btnOK_Click", null, EventArgs.Empty);
                Assert.False(GlobalVars.Current.loggedin);
                Assert.Equal("Wrong password", TestDb.Get<Label>(login, "lblMessage").Text);
                TestDb.Get<TextBox>(login, "txtPassword").Text = "horn";
                TestDb.Call(login, "btnOK_Click", null, EventArgs.Empty);
                Assert.True(GlobalVars.Current.loggedin);
            }
            // The log-in cancelled: the main window opens but changes nothing.
            GlobalVars.Current.loggedin = false;
            // frmMain shows the log-in as a modal dialog during Show. The dialog runs its own
            // message loop, so this timer still ticks and closes it, which acts as a cancel.
            using (var cancel = new Timer { Interval = 100 })
            using (var main = new frmMain())
            {
                cancel.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
                cancel.Start();
                main.Show();
                Assert.False(GlobalVars.Current.loggedin);
                // After a cancelled log-in the menus that change data are disabled, while opening
                // a rhino stays allowed.
                foreach (string item in new[] { "mnuAddRhino", "mnuDeleteRhino", "mnuImportER", "mnuDeleteSpecies" })
                    Assert.False(TestDb.Get<ToolStripMenuItem>(main, item).Enabled, item);
                Assert.True(TestDb.Get<ToolStripMenuItem>(main, "mnuOpenRhino").Enabled);
            }
        }

        [Fact]
        public void LegacySettingsIniIsConvertedOnce()
        {
            string dir = Path.GetDirectoryName(TestDb.Fresh());
            // The old ini must sit next to the executable. Its defaultspecies key is expected to
            // come back as rhinotype.
            string ini = Path.Combine(TestDb.ExeFolder, "settings.ini");
            File.WriteAllText(ini, "reserve=3\ndefaultspecies=White\ngreen=90\n");
            // Any argument but "resetpass" runs the start without a window.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestDb.ExeFolder, "MelleNo.exe") + "\" none")
            { WorkingDirectory = dir, UseShellExecute = false };
            Process.Start(start).WaitForExit();
            // The ini is removed once converted, so the next start does not convert it again.
            Assert.False(File.Exists(ini));
            var settings = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(dir, "appsettings.json")));
            Assert.Equal(3, (int)settings["reserve"]);
            Assert.Equal("White", (string)settings["rhinotype"]);
            Assert.Equal(90, (int)settings["green"]);
        }

        [Fact]
        public void PluginLoaderLoadsConcreteConnectors()
        {
            string dir = Path.Combine(Path.GetDirectoryName(TestDb.Fresh()), "plugins");
            Directory.CreateDirectory(dir);
            // The assembly references only the contract assembly and is written into the plugins
            // folder that LoadPlugins scans.
            var options = new CompilerParameters(new[] { typeof(PluginContracts.IDataConnector).Assembly.Location }, Path.Combine(dir, "Connector.dll"));
            var result = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options,
                "public class Connector : PluginContracts.IDataConnector {} public abstract class Base : PluginContracts.IDataConnector {}");
            Assert.False(result.Errors.HasErrors);
            var plugins = PluginLoader.LoadPlugins(dir);
            Assert.Equal("Connector", Assert.Single(plugins).GetType().Name);
        }
    }
}
