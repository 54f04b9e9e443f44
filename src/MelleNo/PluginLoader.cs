/*
 * Loads each .dll in one folder and instantiates its concrete IDataConnector classes through their
 * parameterless constructors, collecting them in one list; a DLL that throws shows a message box
 * and is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using PluginContracts;

namespace MelleNo
{
    public class PluginLoader
    {
        public static List<IDataConnector> LoadPlugins(string path)
        {
            var plugins = new List<IDataConnector>();

            // Directory.GetFiles sits outside the try, so a missing or unreadable folder throws to
            // the caller instead of showing a message box.
            foreach (var dllFile in Directory.GetFiles(path, "*.dll"))
            {
                try
                {
                    var asm = Assembly.LoadFrom(dllFile);

                    var connectorTypes = asm.GetTypes()
                        .Where(t => typeof(IDataConnector).IsAssignableFrom(t)
                                 && !t.IsInterface
                                 && !t.IsAbstract);

                    foreach (var type in connectorTypes)
                    {
                        // An exception here ends the loop for this DLL, but connectors already
                        // added from it stay in the list.
                        if (Activator.CreateInstance(type) is IDataConnector connector)
                        {
                            plugins.Add(connector);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Failed to load {dllFile}: {ex.Message}");
                }
            }

            return plugins;
        }
    }

}
