/*
 * Reads, writes and checks rhino sighting records, and converts tables to and from tab-separated
 * text. A sighting is one row of tblSighting, and each rhino seen at it is a row of
 * tblRhinoSighting. The read methods build cSighting objects holding cRhinoSighting children, and
 * updateSightings writes such objects back, treating an id of 0 as a row not yet stored. The other
 * methods return DataTables from stored queries for display, reports, population checks and
 * duplicate checks, some with extra computed columns. Each database method calls open() on entry
 * and close() before returning, and getbulkreportrhinos closes its own connection before it calls
 * getsightings, which opens it again.
 */
using ClosedXML.Excel;
using LumenWorks.Framework.IO.Csv;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
namespace MelleNo
{
    public partial class cDatabase
    {
        /// <summary>
        /// Loads the tblSighting row with this SightingID, which gives a list of zero or one entry
        /// when the id is unique. Every tblRhinoSighting row for that sighting is attached to it
        /// through addrhino.
        /// </summary>
        public List<cSighting> returnSightings(short sightingid)
        {
            open();

            // The id is a short, so its text is only digits with an optional minus sign.
            OleDbDataAdapter dataadapter = new OleDbDataAdapter("Select * FROM tblSighting WHERE SightingID = " + sightingid.ToString(), connection);

            DataSet tempdata = new DataSet();
            dataadapter.Fill(tempdata, "table");

            List<cSighting> sightings = new List<cSighting>();

            DataTable tempdatatable = tempdata.Tables["table"];

            // The query selects every row unchanged and only exposes the table as an IEnumerable.
            IEnumerable<DataRow> query = from sightingdata in tempdatatable.AsEnumerable() select sightingdata;

            foreach (DataRow row in query)
            {
                cSighting tempsighting = new cSighting();

                // This read has no try, so a null SightingID makes Field<Int32> throw and ends the
                // whole load, while every column below falls back silently.
                tempsighting.id = row.Field<Int32>("SightingID");

                // Field<T> throws for a value type when the column is DBNull or holds another
                // type, and the empty catch then leaves the field at whatever the cSighting
                // constructor set. Field<string> returns null for DBNull instead of throwing.
                try
                {
                    tempsighting.date = row.Field<DateTime>("SightingDate");
                }
                catch { }
                try
                {
                    tempsighting.dde = row.Field<float>("SightingDDE");
                }
                catch { }
                try
                {
                    tempsighting.dds = row.Field<float>("SightingDDS");
                }
                catch { }
                try
                {
                    tempsighting.location = row.Field<string>("SightingLocation");
                }
                catch { }
                try
                {
                    tempsighting.groupsize = row.Field<Int16>("SightingGroupSize");
                }
                catch { }
                try
                {
                    tempsighting.source = row.Field<string>("SightingSource");
                }
                catch { }
                try
                {
                    tempsighting.comment = row.Field<string>("SightingComment");
                }
                catch { }

                // A second query runs for each sighting, so N sightings cost N+1 queries on the
                // same open connection.
                OleDbDataAdapter dataadapterrhino = new OleDbDataAdapter("Select * FROM tblRhinoSighting WHERE SightingID = " + tempsighting.id.ToString(), connection);
                DataSet temprhinodata = new DataSet();
                dataadapterrhino.Fill(temprhinodata, "table");
                DataTable temprhinodatatable = temprhinodata.Tables["table"];
                IEnumerable<DataRow> queryrhino = from rhinosightingdata in temprhinodatatable.AsEnumerable() select rhinosightingdata;
                foreach (DataRow rowrhino in queryrhino)
                {
                    cRhinoSighting temprhino = new cRhinoSighting();
                    try
                    {
                        temprhino.sightingid = rowrhino.Field<Int32>("SightingID");
                    }
                    catch { }
                    try
                    {
                        temprhino.id = rowrhino.Field<Int32>("RhinoSightingID");
                    }
                    catch { }
                    try
                    {
                        temprhino.rhinoid = rowrhino.Field<Int32>("RhinoID");
                    }
                    catch { }
                    try
                    {
                        temprhino.age = rowrhino.Field<string>("Age");
                    }
                    catch { }
                    try
                    {
                        temprhino.sex = rowrhino.Field<string>("Sex");
                    }
                    catch { }
                    try
                    {
                        temprhino.conditionscore = rowrhino.Field<string>("ConditionScore");
                    }
                    catch { }
                    tempsighting.addrhino(temprhino);
                }
                sightings.Add(tempsighting);
            }
            close();

            return sightings;
        }
        /// <summary>
        /// Builds the same shape of result as returnSightings, but for every sighting of one rhino,
        /// newest SightingDate first, from qryRhinoSighting. The rhinos at each sighting come from
        /// qryRhinoSightingName, so they include the requested rhino and any rhino seen with it.
        /// </summary>
        public List<cSighting> returnRhinoSightings(double rhinoID)
        {
            open();
            // Math.Round(rhinoID, 0) turns 12.0 into the text "12". It rounds halves to even, so
            // 12.5 becomes 12 and 13.5 becomes 14.
            OleDbDataAdapter dataadapter = new OleDbDataAdapter("Select * FROM qryRhinoSighting WHERE RhinoID =" + Math.Round(rhinoID, 0).ToString() + " ORDER BY SightingDate DESC", connection);
            DataTable tempdata = new DataTable();
            dataadapter.Fill(tempdata);
            List<cSighting> sightings = new List<cSighting>();
            foreach (DataRow r in tempdata.Rows)
            {
                cSighting tempsighting = new cSighting();
                tempsighting.id = r.Field<Int32>("SightingID");

                // Each field uses the same per-field fallback as returnSightings.
                try
                {
                    tempsighting.date = r.Field<DateTime>("SightingDate");
                }
                catch { }
                try
                {
                    tempsighting.dde = r.Field<float>("SightingDDE");
                }
                catch { }
                try
                {
                    tempsighting.dds = r.Field<float>("SightingDDS");
                }
                catch { }
                try
                {
                    tempsighting.location = r.Field<string>("SightingLocation");
                }
                catch { }
                try
                {
                    tempsighting.groupsize = r.Field<Int16>("SightingGroupSize");
                }
                catch { }
                try
                {
                    tempsighting.source = r.Field<string>("SightingSource");
                }
                catch { }
                try
                {
                    tempsighting.comment = r.Field<string>("SightingComment");
                }
                catch { }
                //now get the rhinos
                dataadapter = new OleDbDataAdapter("Select * FROM qryRhinoSightingName WHERE SightingID =" + r["SightingID"].ToString(), connection);
                DataTable temprhinodata = new DataTable();
                dataadapter.Fill(temprhinodata);
                //now create the rhino object in the sighting object
                foreach (DataRow rhinorow in temprhinodata.Rows)
                {
                    cRhinoSighting rhinosighting = new cRhinoSighting();
                    try
                    {
                        rhinosighting.sightingid = rhinorow.Field<Int32>("SightingID");
                    }
                    catch { }
                    try
                    {
                        rhinosighting.id = rhinorow.Field<Int32>("RhinoSightingID");
                    }
                    catch { }
                    try
                    {
                        rhinosighting.rhinoid = rhinorow.Field<Int32>("RhinoID");
                    }
                    catch { }
                    try
                    {
                        rhinosighting.age = rhinorow.Field<string>("Age");
                    }
                    catch { }
                    try
                    {
                        rhinosighting.sex = rhinorow.Field<string>("Sex");
                    }
                    catch { }
                    try
                    {
                        rhinosighting.conditionscore = rhinorow.Field<string>("ConditionScore");
                    }
                    catch { }
                    tempsighting.addrhino(rhinosighting);
                }

                sightings.Add(tempsighting);
            }
            close();

            return sightings;
        }
        /// <summary>
        /// Applies the deletions first and then inserts or updates every sighting in
        /// sightingsToUpdate. op, import, rhinos and rhinospecies are used only for the report
        /// built at the end.
        /// </summary>
        public void updateSightings(List<cSighting> sightingsToUpdate, List<cSighting> sightingsToDelete, OP_TYPE op, string import, DataTable rhinos, string rhinospecies)
        {
            open();
            // Only the rhino rows listed in rhinosatsighting are removed here, one by one by
            // RhinoSightingID, before the sighting row itself. deleteSighting, by contrast,
            // removes every row that carries the SightingID.
            foreach (cSighting sighting in sightingsToDelete)
            {
                OleDbDataAdapter dataadapter = new OleDbDataAdapter();
                OleDbCommand sql_delete_commmand = new OleDbCommand();
                dataadapter.DeleteCommand = sql_delete_commmand;
                dataadapter.DeleteCommand.Connection = connection;
                foreach (cRhinoSighting rhino in sighting.rhinosatsighting)
                {
                    dataadapter.DeleteCommand.CommandText = "DELETE FROM tblRhinoSighting WHERE (RhinoSightingID = " + rhino.id.ToString() + ")";
                    dataadapter.DeleteCommand.ExecuteNonQuery();
                }
                dataadapter.DeleteCommand.CommandText = "DELETE FROM tblSighting WHERE (SightingID = " + sighting.id.ToString() + ")";
                dataadapter.DeleteCommand.ExecuteNonQuery();
            }

            // Each of the four adapters only holds one command, and each command is reused for
            // several statements within the same sighting.
            foreach (cSighting sighting in sightingsToUpdate)
            {
                OleDbDataAdapter dataadapter_d = new OleDbDataAdapter();
                OleDbCommand sql_delete_commmand = new OleDbCommand();
                dataadapter_d.DeleteCommand = sql_delete_commmand;
                dataadapter_d.DeleteCommand.Connection = connection;

                OleDbDataAdapter dataadapter_i = new OleDbDataAdapter();
                OleDbCommand sql_create_commmand = new OleDbCommand();
                dataadapter_i.InsertCommand = sql_create_commmand;
                dataadapter_i.InsertCommand.Connection = connection;

                OleDbDataAdapter dataadapter_u = new OleDbDataAdapter();
                OleDbCommand sql_update_commmand = new OleDbCommand();
                dataadapter_u.UpdateCommand = sql_update_commmand;
                dataadapter_u.UpdateCommand.Connection = connection;

                OleDbDataAdapter dataadapter_s = new OleDbDataAdapter();
                OleDbCommand sql_newest_id_command = new OleDbCommand();
                dataadapter_s.SelectCommand = sql_newest_id_command;
                dataadapter_s.SelectCommand.Connection = connection;

                // An id of 0 marks a sighting that is not yet in tblSighting.
                if (sighting.id == 0)
                {
                    // Text values are embedded with each single quote doubled, so it's becomes
                    // it''s and stays inside the SQL string literal. The numbers and the
                    // datetostring() text go in unquoted.
                    dataadapter_i.InsertCommand.CommandText = "INSERT INTO tblSighting(SightingDate,SightingDDS,SightingDDE,SightingLocation,SightingGroupSize,SightingSource,SightingComment) VALUES (" + sighting.datetostring() + "," + sighting.dds.ToString() + "," + sighting.dde.ToString() + ",'" + sighting.location.Replace("'", "''") + "'," + sighting.groupsize.ToString() + ",'" + sighting.sourcetostring().Replace("'", "''") + "','" + sighting.commentostring().Replace("'", "''") + "')";
                    dataadapter_i.InsertCommand.ExecuteNonQuery();

                    // The new id is read back as the highest SightingID. That is the row just
                    // inserted only if no other insert into tblSighting happened in between.
                    dataadapter_s.SelectCommand.CommandText = "SELECT TOP 1 SightingID FROM tblSighting ORDER BY SightingID DESC";
                    // The id is stored back into the object, so the rhino rows below and the
                    // report at the end use the stored id.
                    sighting.id = Convert.ToDouble(dataadapter_s.SelectCommand.ExecuteScalar());
                    //create all the individual sightings 
                    foreach (cRhinoSighting rhino in sighting.rhinosatsighting)
                    {
                        // RhinoID and SightingID are written into the text. The three ? are OLE DB
                        // positional parameters and are bound in the order the values are added
                        // (Sex, Age, ConditionScore), not by their @ names.
                        dataadapter_i.InsertCommand.CommandText = "INSERT INTO tblRhinoSighting(RhinoID,Sex,Age,SightingID,ConditionScore) VALUES (" + rhino.rhinoid.ToString() + ",?,?," + sighting.id.ToString() + ",?)";
                        // The same command is reused for every rhino. Without Clear, the new
                        // values would be appended after the old ones, and the first rhino's three
                        // values would be bound again.
                        dataadapter_i.InsertCommand.Parameters.Clear();
                        // A null string is stored as an empty string, and the same holds for Age
                        // and ConditionScore.
                        dataadapter_i.InsertCommand.Parameters.AddWithValue("@Sex", rhino.sex ?? "");
                        dataadapter_i.InsertCommand.Parameters.AddWithValue("@Age", rhino.age ?? "");
                        dataadapter_i.InsertCommand.Parameters.AddWithValue("@ConditionScore", rhino.conditionscore ?? "");
                        dataadapter_i.InsertCommand.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Rewrites every sighting column from the object, keyed by SightingID. DDE is
                    // listed before DDS here, but each value still goes to its named column.
                    dataadapter_u.UpdateCommand.CommandText = "UPDATE tblSighting SET SightingDate =" + sighting.datetostring() + ",SightingDDE =" + sighting.dde.ToString() + ",SightingDDS = " + sighting.dds.ToString() + ",SightingLocation ='" + sighting.location.Replace("'", "''") + "',SightingGroupSize = " + sighting.groupsize.ToString() + ",SightingSource = '" + sighting.sourcetostring().Replace("'", "''") + "',SightingComment ='" + sighting.commentostring().Replace("'", "''") + "' WHERE SightingID  = " + sighting.id.ToString();
                    dataadapter_u.UpdateCommand.ExecuteNonQuery();

                    //Deleted Sightings
                    foreach (cRhinoSighting rhino in sighting.deletedsightings)
                    {
                        // Rhinos removed from an existing sighting are held in deletedsightings
                        // and are deleted by their own RhinoSightingID.
                        dataadapter_d.DeleteCommand.CommandText = "DELETE FROM tblRhinoSighting WHERE (RhinoSightingID = " + rhino.id.ToString() + ")";
                        dataadapter_d.DeleteCommand.ExecuteNonQuery();
                    }

                    //If they have a zero value these have been added
                    foreach (cRhinoSighting rhino in sighting.rhinosatsighting)
                    {
                        // A rhino row with id 0 was added to an existing sighting. It is inserted
                        // with its own sightingid rather than sighting.id, so that field must
                        // already hold the sighting's id.
                        if (rhino.id == 0)
                        {
                            dataadapter_i.InsertCommand.CommandText = "INSERT INTO tblRhinoSighting(RhinoID,Sex,Age,SightingID,ConditionScore) VALUES (" + rhino.rhinoid.ToString() + ",?,?," + rhino.sightingid.ToString() + ",?)";
                            dataadapter_i.InsertCommand.Parameters.Clear();
                            dataadapter_i.InsertCommand.Parameters.AddWithValue("@Sex", rhino.sex ?? "");
                            dataadapter_i.InsertCommand.Parameters.AddWithValue("@Age", rhino.age ?? "");
                            dataadapter_i.InsertCommand.Parameters.AddWithValue("@ConditionScore", rhino.conditionscore ?? "");
                            dataadapter_i.InsertCommand.ExecuteNonQuery();
                        }
                        else
                        {
                            // An existing rhino row is rewritten in full, including RhinoID, so
                            // one rhino can replace another in the same row.
                            dataadapter_u.UpdateCommand.CommandText = "UPDATE tblRhinoSighting SET RhinoID =" + rhino.rhinoid.ToString() + ",Sex =?,Age = ?,ConditionScore =? WHERE RhinoSightingID  = " + rhino.id.ToString();
                            dataadapter_u.UpdateCommand.Parameters.Clear();
                            dataadapter_u.UpdateCommand.Parameters.AddWithValue("@Sex", rhino.sex ?? "");
                            dataadapter_u.UpdateCommand.Parameters.AddWithValue("@Age", rhino.age ?? "");
                            dataadapter_u.UpdateCommand.Parameters.AddWithValue("@ConditionScore", rhino.conditionscore ?? "");
                            dataadapter_u.UpdateCommand.ExecuteNonQuery();
                        }
                    }
                }
            }
            close();

            // This runs after the connection is closed. An import that saved at least one sighting
            // constructs a cPDFPrinter from the species, the saved sightings (new ones now carry
            // their database ids), the import string and the rhino table. The object is not kept.
            if (sightingsToUpdate.Count > 0 && op == OP_TYPE.IMPORT)
            {
                cPDFPrinter mydoc = new cPDFPrinter(rhinospecies, sightingsToUpdate, import, rhinos);
            }
        }

        /// <summary>
        /// Removes one sighting and then every tblRhinoSighting row with its SightingID, child rows
        /// first, whatever the object's rhino list holds.
        /// </summary>
        public void deleteSighting(cSighting sighting)
        {
            open();
            OleDbDataAdapter dataadapter = new OleDbDataAdapter();
            OleDbCommand sql_delete_commmand = new OleDbCommand();
            dataadapter.DeleteCommand = sql_delete_commmand;
            dataadapter.DeleteCommand.Connection = connection;

            dataadapter.DeleteCommand.CommandText = "DELETE FROM tblRhinoSighting WHERE (SightingID = " + sighting.id.ToString() + ")";
            dataadapter.DeleteCommand.ExecuteNonQuery();

            dataadapter.DeleteCommand.CommandText = "DELETE FROM tblSighting WHERE (SightingID = " + sighting.id.ToString() + ")";
            dataadapter.DeleteCommand.ExecuteNonQuery();
            close();
        }
        /// <summary>
        /// Returns one rhino's sightings, newest first. It adds a "Seen With" column listing the
        /// other rhinos at each sighting, renames SightingDDS and SightingDDE to Latitude and
        /// Longitude, and drops an Edited column if the query returns one.
        /// </summary>
        public DataTable getsightings(double rhinoID)
        {
            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("Select * FROM qryRhinoSighting WHERE RhinoID =" + Math.Round(rhinoID, 0).ToString() + " ORDER BY SightingDate DESC", connection);
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);

            // System.Type.GetType("System.String") gives the same type as typeof(string).
            temptable.Columns.Add("Seen With", System.Type.GetType("System.String"));
            foreach (DataRow r in temptable.Rows)
            {
                // One extra query runs for each sighting row.
                tempdataadaptersightings = new OleDbDataAdapter("Select * FROM qryRhinoSightingName WHERE SightingID =" + r["SightingID"].ToString(), connection);
                DataTable temptable2 = new DataTable();
                tempdataadaptersightings.Fill(temptable2);

                foreach (DataRow y in temptable2.Rows)
                {
                    // The rhino itself is skipped by comparing text: the double 12.0 prints as
                    // "12", the same as the int RhinoID 12.
                    if (y["RhinoID"].ToString() != rhinoID.ToString())
                    {
                        // The new column starts as DBNull, whose ToString() is empty, so the first
                        // name needs no special case. Every name is followed by ", ".
                        r["Seen With"] = r["Seen With"]?.ToString() + y["RhinoName"].ToString() + ", ";
                    }
                }
                string seenWith = r["Seen With"].ToString();
                // "A, B, " becomes "A, B," after TrimEnd(' ') and "A, B" after TrimEnd(','). A
                // sighting with no other rhino reads as empty and keeps its DBNull.
                if (seenWith.EndsWith(", "))
                {
                    r["Seen With"] = seenWith.TrimEnd(' ').TrimEnd(',');
                }
            }
            close();
            // Only the headers change; the column data stays as it is.
            temptable.Columns["SightingDDS"].ColumnName = "Latitude";
            temptable.Columns["SightingDDE"].ColumnName = "Longitude";

            if (temptable.Columns.Contains("Edited")) temptable.Columns.Remove("Edited");

            return temptable;
        }
        /// <summary>
        /// Returns the NoRows newest sightings of a rhino with no extra columns.
        /// getbulkreportrhinos calls it with NoRows 1.
        /// </summary>
        public DataTable getsightings(double rhinoID, int NoRows)
        {
            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("Select Top " + NoRows.ToString() + " * FROM qryRhinoSighting WHERE RhinoID =" + Math.Round(rhinoID, 0).ToString() + " ORDER BY SightingDate DESC", connection);
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);
            close();
            return temptable;
        }
        /// <summary>
        /// Returns every sighting of one species, newest first, with two added columns. SeenWith
        /// lists every rhino at the sighting, separated by " , ", and Year holds the SightingDate
        /// year as text. The names for all sightings come from one query that is grouped in memory,
        /// not from one query per sighting.
        /// </summary>
        public DataTable getsightings(string rhinospecies)
        {
            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("Select * FROM qryRhinoSpeciesSighting WHERE RhinoType = ? ORDER BY SightingDate DESC", connection);
            tempdataadaptersightings.SelectCommand.Parameters.AddWithValue("@RhinoType", rhinospecies ?? "");
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);
            temptable.Columns.Add("SeenWith", System.Type.GetType("System.String"));
            temptable.Columns.Add("Year", System.Type.GetType("System.String"));
            // Ordered by SightingID so that each sighting's rows are consecutive. The grouping
            // below relies on that order, because a sighting whose rows were split apart would be
            // added twice and Add would throw.
            tempdataadaptersightings = new OleDbDataAdapter("Select * FROM qryRhinoSightingName ORDER BY tblRhinoSighting.SightingID", connection);
            DataTable temptable2 = new DataTable();
            tempdataadaptersightings.Fill(temptable2);
            close();
            //get all the seenwith rhinos to populate a dictionary
            string rhinolistnames = "";
            Dictionary<int, string> lookup = new Dictionary<int, string>();
            // A sightingID of 0 with an empty name list means no group has started yet.
            int sightingID = 0;
            int x = 0;
            // Trace for rows with SightingID 5, 5, 7 and names A, B, C. Row 1 adds (0, "") and
            // starts 5 with "A"; row 2 makes "A , B"; row 3 adds (5, "A , B") and starts 7 with
            // "C". Being the last row, row 3 also stores lookup[7] = "C". Unless the first
            // SightingID is itself 0, key 0 always ends up with an empty list.
            foreach (DataRow r in temptable2.Rows)
            {
                x++;
                if (r.Field<int>("SightingID") != sightingID)
                {
                    lookup.Add(sightingID, rhinolistnames);
                    sightingID = r.Field<int>("SightingID");
                    rhinolistnames = r.Field<string>("RhinoName");
                }
                else
                {
                    rhinolistnames = rhinolistnames + " , " + r.Field<string>("RhinoName");
                }
                // No later change of id closes the group open at the last row, so that group is
                // stored here.
                if (x == temptable2.Rows.Count)
                {
                    lookup[sightingID] = rhinolistnames;
                }
            }

            // Every SightingID in temptable needs at least one row in temptable2, or the lookup
            // indexer throws KeyNotFoundException. A null SightingDate makes Field<DateTime>
            // throw.
            foreach (DataRow r in temptable.Rows)
            {
                r["SeenWith"] = lookup[r.Field<int>("SightingID")];
                r["Year"] = r.Field<DateTime>("SightingDate").Year.ToString();
            }
            return temptable;
        }

        /// <summary>
        /// Lists the rhinos to offer for a reserve and species: those of the reserve with the given
        /// RhinoType, plus every SystemRhino of that type. They are ordered by name and preceded by
        /// a blank first row.
        /// </summary>
        public DataTable getrhinoIDs(Int16 reserve, string rhinospecies)
        {
            open();
            OleDbDataAdapter tempdataadapterrhinoIDs = new OleDbDataAdapter("SELECT * FROM qryRhinoNames WHERE (ReserveID =" + reserve.ToString() + " AND RhinoType =?) OR (SystemRhino = yes AND Rhinotype = ?) ORDER By RhinoName ASC", connection);
            // The two ? are bound by position, so both receive the species; the names @RhinoType
            // and @SystemRhinoType play no part.
            tempdataadapterrhinoIDs.SelectCommand.Parameters.AddWithValue("@RhinoType", rhinospecies ?? "");
            tempdataadapterrhinoIDs.SelectCommand.Parameters.AddWithValue("@SystemRhinoType", rhinospecies ?? "");
            DataSet tempdatasetrhinoIDs = new DataSet();
            tempdataadapterrhinoIDs.Fill(tempdatasetrhinoIDs, "table");
            DataTable temptablerhinoIDs = tempdatasetrhinoIDs.Tables["table"];
            // A placeholder row with RhinoID 0, an empty name and Sex "Unknown" is put at index 0,
            // so anything bound to this table starts with a blank entry. The other columns of that
            // row stay DBNull.
            DataRow newRow = temptablerhinoIDs.NewRow();
            newRow["RhinoID"] = 0;
            newRow["RhinoName"] = "";
            newRow["Sex"] = "Unknown";
            temptablerhinoIDs.Rows.InsertAt(newRow, 0);
            close();
            return temptablerhinoIDs;
        }
        /// <summary>
        /// The rhinos of a reserve and species in the population, as the bulk report
        /// (cPDFPrinter.createreport) reads them: with the date and place of each one's last
        /// sighting added as LastSighting and SightingLocation (empty when never sighted). Like the
        /// reports' own population table, rhinos with no date of birth are left out.
        /// </summary>
        public DataTable getbulkreportrhinos(Int16 reserve, string rhinospecies)
        {
            open();
            OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM qryRhinosInReserve WHERE ReserveID = ? AND RhinoType = ? AND InPopulation = True AND DateOfBirth IS NOT NULL", connection);
            // Bound by position, ReserveID first and then RhinoType, matching the order of the ?
            // marks.
            adapter.SelectCommand.Parameters.AddWithValue("@ReserveID", reserve);
            adapter.SelectCommand.Parameters.AddWithValue("@RhinoType", rhinospecies ?? "");
            DataTable rhinos = new DataTable();
            adapter.Fill(rhinos);
            // The connection is closed before the loop, because each getsightings call below opens
            // and closes it itself.
            close();
            rhinos.Columns.Add("LastSighting", typeof(DateTime));
            rhinos.Columns.Add("SightingLocation", typeof(string));
            foreach (DataRow row in rhinos.Rows)
            {
                // The int RhinoID goes to the double overload, where rounding leaves it unchanged.
                // With NoRows 1, the result is the newest sighting.
                DataTable last = getsightings(row.Field<int>("RhinoID"), 1);
                // Rhinos that were never sighted keep DBNull in both added columns.
                if (last.Rows.Count > 0)
                {
                    row["LastSighting"] = last.Rows[0]["SightingDate"];
                    row["SightingLocation"] = last.Rows[0]["SightingLocation"];
                }
            }
            return rhinos;
        }
        /// <summary>
        /// Loads all of qryRhinoInPop, the query checkifrhinoinpopulation reads one row of. Passing
        /// this table to checkifrhinoinpopulationNew checks many rhinos without a query each.
        /// </summary>
        public DataTable rhinoPop()
        {
            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("SELECT * FROM qryRhinoInPop", connection);
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);
            close();
            return temptable;
        }

        /// <summary>
        /// Decides from a preloaded table whether a rhino counts as in the population at date. A
        /// rhino not in the table gives false and a SystemRhino gives true. Any other rhino gives
        /// true unless it was born after date, captured more than 24 hours before date, or dead
        /// before date.
        /// </summary>
        public bool checkifrhinoinpopulationNew(int rhinoID, DateTime date, DataTable rhinos)
        {
            bool inpop = true;
            DataRow rhino = rhinos.AsEnumerable().Where(row => row.Field<int>("RhinoID") == rhinoID).FirstOrDefault();
            if (rhino != null)
            {
                // Field<bool> throws on a null SystemRhino, so every row needs a value there.
                if (rhino.Field<bool>("SystemRhino"))
                {
                    inpop = true;
                }
                else
                {
                    // Comparisons on DateTime? are false when the value is null, so an unknown
                    // birth, capture or death date never excludes the rhino.
                    if (rhino.Field<DateTime?>("DateOfBirth") > date) { inpop = false; }
                    // The capture limit lies one day before date. With date at noon, a capture 30
                    // hours earlier excludes the rhino, and one 20 hours earlier does not.
                    if (rhino.Field<DateTime?>("CaptureDate") < date.Subtract(new TimeSpan(24, 0, 0))) { inpop = false; }
                    if (rhino.Field<DateTime?>("DateOfDeath") < date) { inpop = false; }
                }
            }
            else
            {
                inpop = false;
            }
            return inpop;
        }
        /// <summary>
        /// Applies the same rules as checkifrhinoinpopulationNew, but queries qryRhinoInPop on
        /// every call and uses only the first row returned.
        /// </summary>
        public bool checkifrhinoinpopulation(int rhinoID, DateTime date)
        {
            bool inpop = true;
            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("SELECT * FROM qryRhinoInPop WHERE RhinoID =" + rhinoID.ToString(), connection);
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);
            close();
            if (temptable.Rows.Count > 0)
            {
                if (temptable.Rows[0].Field<bool>("SystemRhino"))
                {
                    inpop = true;
                }
                else
                {
                    if (temptable.Rows[0].Field<DateTime?>("DateOfBirth") > date) { inpop = false; }
                    if (temptable.Rows[0].Field<DateTime?>("CaptureDate") < date.Subtract(new TimeSpan(24, 0, 0))) { inpop = false; }
                    if (temptable.Rows[0].Field<DateTime?>("DateOfDeath") < date) { inpop = false; }
                }
            }
            else
            {
                inpop = false;
            }
            return inpop;
        }
        /// <summary>
        /// Loads all of qrySightingDupe once, to be passed to sightingDupeCheckNew.
        /// </summary>
        public DataTable sightingDupeCheckDataTable()
        {
            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("SELECT * FROM qrySightingDupe", connection);
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);
            close();
            return temptable;
        }


        /// <summary>
        /// A sighting counts as a duplicate when a stored row has the same date, coordinates and
        /// group size and also the RhinoID of one of its rhinos. A match on place and size alone is
        /// not enough.
        /// </summary>
        public bool sightingDupeCheckNew(DateTime? sightingdate, double dds, double dde, int groupsize, cSighting sightingtovalidate, DataTable sightingData)
        {
            bool dupe = false;

            // sightingdate must not be null, or .Value throws. Its time part is dropped, so stored
            // dates match only when they carry no time. dds and dde are cast to float so they
            // compare at the columns' precision: 0.1f read back as a double is 0.100000001490116,
            // which would not equal 0.1.
            var query = from row in sightingData.AsEnumerable()
                        where row.Field<DateTime>("SightingDate") == sightingdate.Value.Date && row.Field<float>("SightingDDS") == (float)dds && row.Field<float>("SightingDDE") == (float)dde && row.Field<Int16>("SightingGroupSize") == (Int16)groupsize
                        select row;

            // The query is deferred, so Count() and every pass of the inner loop filter
            // sightingData again.
            if (query.Count() > 0)
            {
                // The loops go on after a match, and the result only says whether any pair
                // matched.
                foreach (cRhinoSighting rhino in sightingtovalidate.rhinosatsighting)
                {
                    foreach (DataRow r in query)
                    {
                        if (rhino.rhinoid == r.Field<int>("RhinoID"))
                        {
                            dupe = true;
                        }
                    }
                }
            }
            return dupe;
        }
        /// <summary>
        /// Runs the same check against the database. sightingdate is put into the SQL as given, so
        /// it must already be a date literal the database accepts, and dds and dde are written with
        /// double ToString.
        /// </summary>
        public bool sightingdupecheck(string sightingdate, double dds, double dde, int groupsize, cSighting sightingtovalidate)
        {
            bool dupe = false;

            open();
            OleDbDataAdapter tempdataadaptersightings = new OleDbDataAdapter("SELECT * FROM qrySightingDupe WHERE ((SightingDate =" + sightingdate + ") AND (SightingDDS=" + dds.ToString() + ") AND (SightingDDE=" + dde.ToString() + ") AND (SightingGroupSize=" + groupsize.ToString() + "))", connection);
            DataTable temptable = new DataTable();
            tempdataadaptersightings.Fill(temptable);
            close();
            if (temptable.Rows.Count > 0)
            {
                foreach (cRhinoSighting rhino in sightingtovalidate.rhinosatsighting)
                {
                    foreach (DataRow r in temptable.Rows)
                    {
                        if (rhino.rhinoid == r.Field<int>("RhinoID"))
                        {
                            dupe = true;
                        }
                    }
                }
            }
            return dupe;
        }

        /// <summary>
        /// Writes the table as tab-separated text: a header line of column names, then one line per
        /// row built from each value's ToString(), where DBNull becomes empty. Values are not
        /// quoted, and an existing file at uri is overwritten.
        /// </summary>
        public void dataTableToTab(string uri, DataTable temptable)
        {
            TextWriter tw = new StreamWriter(uri);

            // write a line of text to the file
            string line = "";
            for (int y = 0; y < temptable.Columns.Count; y++)
            {
                // The separator is added only once the line already holds text, so the first
                // column has no leading tab.
                if (line.Length < 1)
                {
                    line = line + temptable.Columns[y].ColumnName;
                }
                else
                {
                    line = line + "\t" + temptable.Columns[y].ColumnName;
                }
            }
            tw.WriteLine(line);
            for (int r = 0; r < temptable.Rows.Count; r++)
            {
                line = "";
                for (int c = 0; c < temptable.Columns.Count; c++)
                {
                    if (line.Length < 1)
                    {
                        line = line + temptable.Rows[r][c].ToString();
                    }
                    else
                    {
                        line = line + "\t" + temptable.Rows[r][c].ToString();
                    }
                }
                tw.WriteLine(line);
            }
            // close the stream
            tw.Close();
        }

        /// <summary>
        /// Reads a tab-separated file whose first line holds the column names into a table of
        /// string columns. A missing file gives an empty table with no columns.
        /// </summary>
        public DataTable tabToDataTable(string uri)
        {
            if (File.Exists(uri))
            {
                // true marks the first record as the header line, and '\t' is the delimiter.
                CsvReader csvreader = new CsvReader(new StreamReader(uri), true, '\t');

                int fieldCount;
                try
                {
                    // Reading FieldCount parses the header. On failure, the reader is disposed,
                    // the message is shown and an empty table is returned.
                    fieldCount = csvreader.FieldCount;
                }
                catch (Exception)
                {
                    csvreader.Dispose();
                    MessageBox.Show("You have multiple blank columns at the end of your TSV file. Please remove first");
                    return new DataTable();
                }

                string[] headers = csvreader.GetFieldHeaders();
                DataTable temptable = new DataTable("Table");
                for (int i = 0; i < fieldCount; i++)
                {
                    // Column names come from the header, so two equal header names make
                    // Columns.Add throw.
                    temptable.Columns.Add(headers[i].ToString());
                }

                while (csvreader.ReadNextRecord())
                {
                    DataRow row = temptable.NewRow();
                    for (int i = 0; i < fieldCount; i++)
                    {
                        // Each value is copied as text, with no type conversion.
                        row[i] = csvreader[i];
                    }
                    temptable.Rows.Add(row);
                }
                csvreader.Dispose();
                return temptable;
            }
            else
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Runs any SQL statement given as text between open() and close(). The count of affected
        /// rows is discarded.
        /// </summary>
        public void updateTable(string commandText)
        {
            open();
            OleDbDataAdapter dataadapter = new OleDbDataAdapter();
            OleDbCommand sql_update_commmand = new OleDbCommand();
            dataadapter.UpdateCommand = sql_update_commmand;
            dataadapter.UpdateCommand.CommandText = commandText;
            dataadapter.UpdateCommand.Connection = connection;
            dataadapter.UpdateCommand.ExecuteNonQuery();
            close();
        }
        /// <summary>
        /// Writes SectionName, Size_Ha, ResponsiblePerson and AreaNotAvailable from each row back
        /// to tblSection, keyed by SectionID.
        /// </summary>
        public void savesectioninfo(DataTable sections)
        {
            open();
            foreach (DataRow r in sections.Rows)
            {
                OleDbDataAdapter dataadapter = new OleDbDataAdapter();
                OleDbCommand sql_update_commmand = new OleDbCommand();
                dataadapter.UpdateCommand = sql_update_commmand;
                Nullable<Int32> sizeha = r.Field<Nullable<Int32>>("Size_Ha");
                Nullable<Int32> areanotavailable = r.Field<Nullable<Int32>>("AreaNotAvailable");
                // A missing Size_Ha or AreaNotAvailable is stored as 0.
                if (!sizeha.HasValue) { sizeha = 0; }
                if (!areanotavailable.HasValue) { areanotavailable = 0; }
                // The two text fields are bound by position, SectionName first and then
                // ResponsiblePerson, while the numbers and SectionID are written into the text. A
                // null SectionID makes Field<Int32> throw.
                dataadapter.UpdateCommand.CommandText = "UPDATE tblSection SET SectionName =?,Size_Ha =" + sizeha.ToString() + ",ResponsiblePerson =?,AreaNotAvailable=" + areanotavailable.ToString() + " WHERE SectionID  = " + r.Field<Int32>("SectionID").ToString();
                dataadapter.UpdateCommand.Parameters.AddWithValue("@SectionName", r.Field<string>("SectionName") ?? "");
                dataadapter.UpdateCommand.Parameters.AddWithValue("@ResponsiblePerson", r.Field<string>("ResponsiblePerson") ?? "");
                dataadapter.UpdateCommand.Connection = connection;
                dataadapter.UpdateCommand.ExecuteNonQuery();
            }

            close();
        }
    }
}
