using LumenWorks.Framework.IO.Csv;
using System.Data.SQLite;

namespace MelleNo
{
    public partial class cDatabase
    {
    }
}
