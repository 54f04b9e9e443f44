namespace PluginContracts
{
    /// <summary>
    /// What a data connector plug-in in the plugins folder implements; PluginLoader finds and
    /// creates them. The program calls none of its members.
    /// </summary>
    public interface IDataConnector
    {
    }
}
