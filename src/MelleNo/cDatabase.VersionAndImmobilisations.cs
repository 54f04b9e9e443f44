/*
 * Maintains and reads the rhino database through the class's shared OleDb `connection`, bracketing
 * each piece of work with `open()` and `close()`. Deleting a rhino type removes its rhinos and
 * then sweeps the rows left without a parent. `checkversion` upgrades the schema in ascending
 * version steps, and `getImmobilsationPerRhino` and `updateImmobilisations` depend on what those
 * steps create: the `Cost` column, `tblImmobilisationType` and the `tblImmobilisationAction` link
 * table. Loading builds `cImmobilisation` objects with their actions, and saving runs deletes,
 * inserts and updates, then delegates each record to `updateSingleImmobilisation`, which also
 * syncs its action links. Tracking points come instead from a per-rhino SQLite file.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.ComponentModel;

namespace MelleNo
{
    public partial class cDatabase
    {
        /// <summary>
        /// Deletes every rhino of the given type, then sweeps three dependent tables in order.
        /// Sighting links and immobilisations whose RhinoID no longer exists go first. A sighting
        /// is then deleted only when no link row refers to it, so a sighting shared with a rhino of
        /// another type survives. The sweeps are global, so they also remove any orphans already
        /// present. A null type is sent as an empty string and matches only rows whose RhinoType is
        /// empty.
        /// </summary>
        public void deleteRhinoSpecies(string speciesToDelete)
        {
            open();
            OleDbDataAdapter deleter = new OleDbDataAdapter();
            OleDbCommand delCommand = new OleDbCommand("Delete FROM tblRhino WHERE RhinoType=?", connection);
            // OleDb binds parameters by position, so the "?" name is ignored and only the order of
            // AddWithValue calls matters.
            delCommand.Parameters.AddWithValue("?", speciesToDelete ?? string.Empty);
            deleter.DeleteCommand = delCommand;
            deleter.DeleteCommand.ExecuteNonQuery();

            // Must run before the tblSighting sweep below, because that sweep keeps a sighting
            // only while some tblRhinoSighting row still points at it.
            delCommand = new OleDbCommand("Delete FROM tblRhinoSighting where RhinoID not in (Select RhinoID From tblRhino)", connection);
            deleter.DeleteCommand = delCommand;
            deleter.DeleteCommand.ExecuteNonQuery();

            delCommand = new OleDbCommand("Delete FROM tblImmobilisation where RhinoID not in (Select RhinoID From tblRhino)", connection);
            deleter.DeleteCommand = delCommand;
            deleter.DeleteCommand.ExecuteNonQuery();

            // Besides sightings orphaned by this delete, this also removes sightings that never
            // had any rhino linked to them.
            delCommand = new OleDbCommand("DELETE FROM tblSighting WHERE NOT EXISTS(SELECT 1 FROM tblRhinoSighting WHERE tblSighting.SightingID = tblRhinoSighting.SightingID)",connection);
            deleter.DeleteCommand = delCommand;
            deleter.DeleteCommand.ExecuteNonQuery();
            close();
        }

        /// <summary>
        /// Stores the string it is given as the reserve's Password; nothing is hashed here. A null
        /// hash is stored as an empty string. If no reserve has that ID, no row changes and no
        /// error is raised.
        /// </summary>
        public void setpassword(string hash, Int16 reserveid)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            // The ID is an Int16, so the concatenated text can only be an optional minus sign and
            // digits.
            cmd.CommandText = "UPDATE tblReserve SET [Password] = ? WHERE ReserveID = " + reserveid.ToString();
            cmd.Parameters.AddWithValue("?", hash ?? string.Empty);
            cmd.Connection = connection;
            open();
            cmd.ExecuteNonQuery();
            close();
        }

        /// <summary>
        /// Creates the plugins folder, reads the database version from row 1 of tblVersion, and
        /// then runs each upgrade block whose threshold is above that version, in ascending order.
        /// A database at 1.3 runs the 1.4, 1.5 and 1.6 blocks in turn. dbVersion is read once, so
        /// every check compares against the starting value rather than the freshly stamped one.
        /// Each statement sits in its own try with an empty catch, so a step that fails, for
        /// example because a column already exists, does not stop the steps after it.
        /// </summary>
        public void checkversion()
        {
            if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\plugins"))
            {
                Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\plugins");
            }
            double ourVersion = 1.6;
            open();
            // Row 1 is the one created by the first insert into an AUTOINCREMENT table, which is
            // the row seeded in the catch below.
            OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT Version FROM tblVersion WHERE VersionID =1", connection);
            DataSet ds = new DataSet();
            DataTable table;
            double dbVersion;
            try
            {
                adapter.Fill(ds, "table");
            }
            catch (Exception e)
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "CREATE TABLE tblVersion (VersionID AUTOINCREMENT PRIMARY KEY, Version TEXT)";
                cmd.Connection = connection;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO tblVersion (Version) VALUES ('1.3')";
                cmd.ExecuteNonQuery();
                adapter.Fill(ds, "table");
            }
            table = ds.Tables["table"];
            // The version is stored as text. InvariantCulture makes "1.4" parse as 1.4 even under
            // a culture that uses a comma as the decimal separator. "1.4" therefore triggers only
            // the 1.5 and 1.6 blocks. An empty tblVersion makes Rows[0] throw.
            dbVersion = Convert.ToDouble(table.Rows[0].Field<string>("Version"), CultureInfo.InvariantCulture);
            // Reached only when tblVersion already existed with a value below 1.3, because a newly
            // seeded table starts at 1.3.
            if (dbVersion < 1.3)
            {
                OleDbCommand cmd = new OleDbCommand();
                // The ALTER has its own try so that an error, for example from an already existing
                // column, still lets the version stamp below run.
                try
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = "ALTER TABLE tblRhinoSighting ADD COLUMN ConditionScore Text(7)";
                    cmd.Connection = connection;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmd = new OleDbCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    // The message after this try is shown even if the stamp fails, and then the
                    // next block runs against the same starting dbVersion.
                    cmd.CommandText = "UPDATE tblVersion SET [Version] = '" + "1.3" + "' WHERE VersionID = " + 1;
                    cmd.Connection = connection;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                MessageBox.Show("Updated Database to v1.3. Condition scores avaialble per rhino sighting");
            }
            // Adds one text column to tblRhino and stamps 1.4, following the same pattern as the
            // 1.3 block.
            if (dbVersion < 1.4)
            {
                OleDbCommand cmd = new OleDbCommand();
                try
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = "ALTER TABLE tblRhino ADD COLUMN EarthRangerID Text(50)";
                    cmd.Connection = connection;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmd = new OleDbCommand();
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = "UPDATE tblVersion SET [Version] = '" + "1.4" + "' WHERE VersionID = " + 1;
                    cmd.Connection = connection;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                MessageBox.Show("Updated Database to v1.4. Allow capture of EarthRanger tracking points");
            }
            // The largest upgrade. Its order is load-bearing: the new type and link tables and the
            // seeded types must exist before the old ImmobilisationType text is mapped into link
            // rows. That mapping must read the old column before the DROP removes it. The saved
            // query that joins through the link table is created last, and the 1.5 stamp comes
            // after everything else.
            if (dbVersion < 1.5)
            {
                if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\ersettings"))
                {
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\ersettings");
                }
                if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\rhinogenetics"))
                {
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\rhinogenetics");
                }
                OleDbCommand cmdUpdate = new OleDbCommand();
                //Add in alive YES NO
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    cmdUpdate.CommandText = "ALTER TABLE tblRhino ADD COLUMN PresumedDead YESNO";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    cmdUpdate.CommandText = "ALTER TABLE tblRhino ADD COLUMN SireID INT";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }

                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    cmdUpdate.CommandText = "ALTER TABLE tblReserve ADD COLUMN EcologicalCarryingCapacityRW Text(120)";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    string queryName = "qryRhinoSightingAll";
                    string selectSql = "SELECT tblSighting.*, tblRhino.RhinoName, tblRhino.RhinoType, tblRhinoSighting.Age, tblRhinoSighting.sex, tblRhinoSighting.ConditionScore, tblRhino.RhinoID FROM tblSighting INNER JOIN (tblRhinoSighting INNER JOIN tblRhino ON tblRhinoSighting.RhinoID = tblRhino.RhinoID) ON tblSighting.SightingID = tblRhinoSighting.SightingID ORDER BY tblSighting.SightingDate DESC";
                    // Through OleDb against Access, CREATE PROCEDURE stores a saved query under
                    // this name. If one already exists, the error is swallowed and the stored
                    // query is left unchanged.
                    string createSql = $"CREATE PROCEDURE {queryName} AS {selectSql};";
                    using (OleDbCommand createCmd = new OleDbCommand(createSql, connection))
                    {
                        createCmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    string queryName = "qryMales";
                    // Lists only rhinos whose Sex is exactly 'Male', together with the reserve
                    // reached through the rhino's section, ordered by name.
                    string selectSql = @"SELECT tblRhino.RhinoID, tblRhino.RhinoName, tblReserve.ReserveID, tblRhino.RhinoType
                                    FROM tblReserve INNER JOIN(tblSection INNER JOIN tblRhino ON tblSection.SectionID = tblRhino.SectionID) ON tblReserve.ReserveID = tblSection.ReserveID
                                    WHERE(((tblRhino.Sex) = 'Male'))
                                    ORDER BY tblRhino.RhinoName";
                    string createSql = $"CREATE PROCEDURE {queryName} AS {selectSql};";
                    using (OleDbCommand createCmd = new OleDbCommand(createSql, connection))
                    {
                        createCmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                }
                //Now add table for immobilisation type and Action
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    cmdUpdate.CommandText = "CREATE TABLE tblImmobilisationType (ImmobilisationTypeID AUTOINCREMENT PRIMARY KEY, ImmobilisationTypeName TEXT (80))";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    // ImmobilisationID and ImmobilisationTypeID are LONG columns, so each row
                    // links one immobilisation to one type. An immobilisation can therefore carry
                    // several actions.
                    cmdUpdate.CommandText = "CREATE TABLE tblImmobilisationAction (ImmobilisationActionID AUTOINCREMENT PRIMARY KEY,ImmobilisationID LONG, ImmobilisationTypeID LONG)";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    // With ON DELETE CASCADE, deleting a type also deletes its link rows.
                    cmdUpdate.CommandText = @"ALTER TABLE tblImmobilisationAction
                                  ADD CONSTRAINT FK_ImmobilisationType
                                  FOREIGN KEY(ImmobilisationTypeID)
                                  REFERENCES tblImmobilisationType(ImmobilisationTypeID)
                                  ON UPDATE CASCADE
                                  ON DELETE CASCADE";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    // This cascade lets updateImmobilisations delete only from tblImmobilisation
                    // and still lose the matching action rows. The type seeding sits in the same
                    // try, so it runs only if this constraint is added. On a rerun where the
                    // constraint already exists, the statement fails and no second set of types is
                    // inserted.
                    cmdUpdate.CommandText = @"
                                    ALTER TABLE tblImmobilisationAction
                                    ADD CONSTRAINT FK_Immobilisation
                                    FOREIGN KEY (ImmobilisationID)
                                    REFERENCES tblImmobilisation(ImmobilisationID)
                                    ON UPDATE CASCADE
                                    ON DELETE CASCADE";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                    // Insert ImmobilisationTypeName values into table tblImmobilisationType
                    string[] typeStrings = {"Capture", "Dehorning", "Genetic Sample", "Notching", "Tracking Device", "Transponder", "Veterinary", "Horn Infusion", "Other"};
                    foreach (string typeName in typeStrings)
                    {
                        using (OleDbCommand cmdu = new OleDbCommand("INSERT INTO tblImmobilisationType (ImmobilisationTypeName) VALUES (?)", connection))
                        {
                            cmdu.Parameters.AddWithValue("?", typeName);
                            cmdu.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception e)
                {
                }
                //It now gets a bit complicated - need to map from existing tblImmobilisations to tblImmobilisationsActions
                try
                {
                    // Reads every immobilisation while the old ImmobilisationType text column
                    // still exists, so the mapping below can see it.
                    OleDbDataAdapter adapter2 = new OleDbDataAdapter("SELECT * FROM tblImmobilisation", connection);
                    DataSet ds2 = new DataSet();
                    adapter2.Fill(ds2, "table");
                    DataTable table2 = ds2.Tables["table"];
                    foreach (DataRow row in table2.Rows)
                    {
                        int typeID = 0;
                        // This is an exact, case-sensitive match against the case labels as
                        // written. Null or unlisted text falls to default 0 and creates no link
                        // row. No label maps to 8, so no old record gets the Horn Infusion type.
                        switch (row.Field<string>("ImmobilisationType"))
                        {
                            case "Capture":
                                typeID = 1;
                                break;
                            case "Dehorning":
                                typeID = 2;
                                break;
                            case "Genetic Sample":
                                typeID = 3;
                                break;
                            case "Notching":
                                typeID = 4;
                                break;
                            case "Tracking Device":
                                typeID = 5;
                                break;
                            case "Transponding":
                                typeID = 6;
                                break;
                            case "Veterinary":
                                typeID = 7;
                                break;
                            case "Other":
                                typeID = 9;
                                break;
                            default:
                                typeID = 0;
                                break;
                        };
                        // Each old record gets at most one action row, because the old column held
                        // a single type.
                        if (typeID > 0)
                        {
                            string InsertQuery2 = @"
                                    INSERT INTO tblImmobilisationAction (ImmobilisationID, ImmobilisationTypeID)
                                    VALUES (?, ?)";
                            cmdUpdate = new OleDbCommand(InsertQuery2, connection);
                            // Reads ImmobilisationID as an Int32. If any row throws here, the
                            // shared catch ends the loop, and the rows after it get no link.
                            cmdUpdate.Parameters.AddWithValue("?", row.Field<int>("ImmobilisationID"));
                            cmdUpdate.Parameters.AddWithValue("?", typeID);
                            cmdUpdate.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception e)
                {
                }
                //Remove redundent field
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    // Placed after the mapping loop because that loop reads this column.
                    cmdUpdate.CommandText = "ALTER TABLE tblImmobilisation DROP COLUMN ImmobilisationType";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    string queryName = "qryImmobilisationsAll";
                    // These are inner joins, so an immobilisation with no action rows does not
                    // appear. One with several actions appears once per action, each with its own
                    // type name and ID.
                    string selectSql = @"SELECT tblImmobilisation.*, tblRhino.RhinoName,  tblRhino.Sex, tblRhino.RhinoType, tblImmobilisationType.ImmobilisationTypeName, tblImmobilisationType.ImmobilisationTypeID 
                                        FROM((tblImmobilisation
                                        INNER JOIN tblRhino ON tblImmobilisation.RhinoID = tblRhino.RhinoID)
                                        INNER JOIN tblImmobilisationAction ON tblImmobilisation.ImmobilisationID = tblImmobilisationAction.ImmobilisationID )
                                        INNER JOIN tblImmobilisationType ON tblImmobilisationAction.ImmobilisationTypeID = tblImmobilisationType.ImmobilisationTypeID";
                    string createSql = $"CREATE PROCEDURE {queryName} AS {selectSql};";
                    using (OleDbCommand createCmd = new OleDbCommand(createSql, connection))
                    {
                        createCmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                }

                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    // The message sits inside the try, so unlike the 1.3 and 1.4 blocks it is
                    // shown only if the 1.5 stamp succeeds.
                    cmdUpdate.CommandText = "UPDATE tblVersion SET [Version] = '" + "1.5" + "' WHERE VersionID = " + 1;
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                    MessageBox.Show("Updated Database to v1.5. New Release with multiple aditional features and bug fixes");
                }
                catch (Exception e)
                {
                }
            }
            // Adds the Cost column. getImmobilsationPerRhino reads it and
            // updateSingleImmobilisation always writes it, so saving an immobilisation needs this
            // step to have run.
            if (dbVersion < 1.6)
            {
                OleDbCommand cmdUpdate = new OleDbCommand();
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    cmdUpdate.CommandText = "ALTER TABLE tblImmobilisation ADD COLUMN Cost Text(50)";
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                }
                try
                {
                    cmdUpdate = new OleDbCommand();
                    cmdUpdate.CommandType = System.Data.CommandType.Text;
                    cmdUpdate.CommandText = "UPDATE tblVersion SET [Version] = '" + "1.6" + "' WHERE VersionID = " + 1;
                    cmdUpdate.Connection = connection;
                    cmdUpdate.ExecuteNonQuery();
                    MessageBox.Show("Updated Database to v1.6. Multiple bug fixes and form resizing to better handle scaling");
                }
                catch (Exception e)
                {
                }
            }
            close();
        }

        /// <summary>
        /// Loads one rhino's immobilisations, newest first, and their type table under a single
        /// open/close, then builds the objects offline. Each column is read in its own try. A
        /// string column holding NULL simply yields null, while a missing column or a failed cast
        /// throws. That leaves the property at its initial value, and the same happens with a NULL
        /// in a date or Double column. The result can be edited and passed back to
        /// updateImmobilisations.
        /// </summary>
        public List<cImmobilisation> getImmobilsationPerRhino(double rhinoID)
        {
            List<cImmobilisation> immobilisations = new List<cImmobilisation>();
            open();
            // The double is formatted with the current culture. A whole-number ID such as 12.0
            // becomes "12", so the concatenated filter is a plain integer comparison.
            OleDbDataAdapter immAdapter = new OleDbDataAdapter("SELECT * FROM tblImmobilisation WHERE RhinoID ="+rhinoID.ToString()+" ORDER By ImmobilisationDate DESC", connection);
            DataSet immDataSet = new DataSet();
            immAdapter.Fill(immDataSet, "table");
            DataTable allImmobilisations = immDataSet.Tables["table"];
            //Now need to get actions for this immobilisation - first get types
            OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM tblImmobilisationType", connection);
            DataSet ds = new DataSet();
            adapter.Fill(ds, "table");
            DataTable actionTypes = ds.Tables["table"];
            close();
            foreach (DataRow row in allImmobilisations.Rows)
            {
                cImmobilisation imm = new cImmobilisation();
                imm.immobilisationID = row.Field<int>("ImmobilisationID");
                try
                {
                    imm.rhinoID = row.Field<int>("RhinoID");
                }
                catch { }
                // The type table is loaded once above and passed in for every row, so types are
                // not re-queried per immobilisation. Each returned action is then attached to the
                // record through addAction.
                BindingList<cImmobilisationAction> immActions = getImmobilisationActions(actionTypes,imm.immobilisationID);
                foreach (cImmobilisationAction act in immActions)
                {
                    imm.addAction(act);
                }
                
                try
                {
                    // Field<DateTime> cannot return null, so a NULL date throws here and the date
                    // keeps its default.
                    imm.date = row.Field<DateTime>("ImmobilisationDate");
                }
                catch { }
                try
                {
                    imm.dds = row.Field<Double>("ImmobilisationDDS");
                }
                catch { }
                try
                {
                    imm.dde = row.Field<Double>("ImmobilisationDDE");
                }
                catch { }
                try
                {
                    // Cost exists only in databases upgraded to 1.6. In older ones this throws and
                    // cost keeps its initial value.
                    imm.cost = row.Field<string>("Cost");
                }
                catch { }
                try
                {
                    imm.vglSampleNo = row.Field<string>("VGLSampleNo");
                }
                catch { }
                try
                {
                    imm.sampleCode = row.Field<string>("UniqueSampleCode");
                }
                catch { }
                try
                {
                    imm.antTransponder = row.Field<string>("AntTransponder");
                }
                catch { }
                try
                {
                    imm.postTransponder = row.Field<string>("PostTransponder");
                }
                catch { }
                try
                {
                    imm.neckTransponder = row.Field<string>("NeckTransponder");
                }
                catch { }
                try
                {
                    imm.dhAntLength = row.Field<string>("DehornAntLength");
                }
                catch { }
                try
                {
                    imm.dhAntMass = row.Field<string>("DehornAntMass");
                }
                catch { }
                try
                {
                    imm.dhAntBasalCircum = row.Field<string>("DehornAntBasalCircum");
                }
                catch { }
                try
                {
                    imm.dhAntTag = row.Field<string>("DehornAntTag");
                }
                catch { }
                try
                {
                    imm.dhPostLength = row.Field<string>("DehornPostLength");
                }
                catch { }
                try
                {
                    imm.dhPostMass = row.Field<string>("DehornPostMass");
                }
                catch { }
                try
                {
                    imm.dhPostBasalCircum = row.Field<string>("DehornPostBasalCircum");
                }
                catch { }
                try
                {
                    imm.dhPostTag = row.Field<string>("DehornPostTag");
                }
                catch { }
                try
                {
                    imm.dhDestination = row.Field<string>("DehornDestination");
                }
                catch { }
                try
                {
                    imm.rhinoAntLength = row.Field<string>("RhinoAntLength");
                }
                catch { }
                    try
                {
                    imm.rhinoAntBasalCircum = row.Field<string>("RhinoAntBasalCircum");
                }
                catch { }
                try
                {
                    imm.rhinoPostLength = row.Field<string>("RhinoPostLength");
                }
                catch { }
                try
                {
                    imm.rhinoPostBasalCircum = row.Field<string>("RhinoPostBasalCircum");
                }
                catch { }
                try
                {
                    // Transmitter dates are read like the immobilisation date, so a NULL leaves
                    // the property at its initial value.
                    imm.transmitterOn = row.Field<DateTime>("TransDateOn");
                }
                catch { }
                try
                {
                    imm.transmitterOff = row.Field<DateTime>("TransDateOff");
                }
                catch { }
                try
                {
                    imm.transmitterType = row.Field<string>("TransType");
                }
                catch { }
                try
                {
                    imm.transmitterFrequency = row.Field<string>("TransFreq");
                }
                catch { }
                try
                {
                    imm.immobilisationNotes = row.Field<string>("ImmobilisationNotes");
                }
                catch { }
                // Resets the flag after all properties are set, so a freshly loaded record counts
                // as unchanged. updateImmobilisations rewrites an existing record only when this
                // flag is set.
                imm.changed = false;
                immobilisations.Add(imm);
            }
            return immobilisations;

        }
        
        /// <summary>
        /// Processes deletions before saves. In toupdate, an item whose immobilisationID is 0 is
        /// treated as new. A stub row holding only RhinoID is inserted, the newest ID is read back,
        /// and the full record is written under that key. An existing item is rewritten only when
        /// changed is true, and unchanged ones are skipped. The new key is not copied back into the
        /// object, so a new item keeps ID 0 and the second branch does not run for it as well.
        /// </summary>
        public void updateImmobilisations(List<cImmobilisation> toupdate, List<cImmobilisation> todelete)
        {
            open();
            foreach (cImmobilisation item in todelete)
            {
                OleDbCommand cmd;
                OleDbDataAdapter delAdapter = new OleDbDataAdapter();
                cmd = new OleDbCommand();
                delAdapter.DeleteCommand = cmd;
                // Only tblImmobilisation is deleted here. The record's action rows go with it
                // through the ON DELETE CASCADE constraint added in the 1.5 upgrade, where that
                // constraint exists.
                delAdapter.DeleteCommand.CommandText = "DELETE FROM tblImmobilisation WHERE (ImmobilisationID = " + item.immobilisationID.ToString() + ")";
                delAdapter.DeleteCommand.Connection = connection;
                delAdapter.DeleteCommand.ExecuteNonQuery();
            }
            foreach (cImmobilisation item in toupdate)
            {
                if (item.immobilisationID == 0)
                {
                    OleDbCommand cmd;
                    OleDbDataAdapter insertAdapter = new OleDbDataAdapter();
                    cmd = new OleDbCommand();
                    // at this point need to retrieve the primary key from database
                    insertAdapter.InsertCommand = cmd;
                    // Only RhinoID is set in the stub row. Every other column is filled by
                    // updateSingleImmobilisation right after, using the key read back below.
                    insertAdapter.InsertCommand.CommandText = "INSERT INTO tblImmobilisation(RhinoID) VALUES (" + item.rhinoID.ToString() + ")";
                    insertAdapter.InsertCommand.Connection = connection;
                    insertAdapter.InsertCommand.ExecuteNonQuery();
                    // The highest ImmobilisationID is taken as the row just inserted. The first
                    // column of that row is converted with Convert.ToInt16, so a key above 32767
                    // throws an OverflowException.
                    OleDbDataAdapter newpkA = new OleDbDataAdapter("SELECT TOP 1 * FROM tblImmobilisation ORDER BY ImmobilisationID DESC", connection);
                    DataTable newpkQ = new DataTable();
                    newpkA.Fill(newpkQ);
                    updateSingleImmobilisation(item, Convert.ToInt16(newpkQ.Rows[0][0]));
                }
                if (item.changed && item.immobilisationID != 0)
                {
                    updateSingleImmobilisation(item, item.immobilisationID);
                }
            }
            close();
        }
        
        
        /// <summary>
        /// Writes every column of one immobilisation under the given key, then syncs its action
        /// links. It first sets every null public string property of the passed object to an empty
        /// string, which changes the caller's object. The three dates are spliced into the SQL from
        /// the object's formatting methods, and all other values are bound as positional
        /// parameters.
        /// </summary>
        private void updateSingleImmobilisation(cImmobilisation update, int key)
        {
            //make sure no nulls
            foreach (System.Reflection.PropertyInfo prop in update.GetType().GetProperties())
            {
                if (prop.PropertyType == typeof(System.String))
                {
                    if (prop.GetValue(update, null) == null)
                    {
                        prop.SetValue(update, String.Empty, null);
                    }
                }
            }
            OleDbCommand cmd;
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            cmd = new OleDbCommand();
            adapter.UpdateCommand = cmd;
            string commandString;
            commandString = "UPDATE tblImmobilisation SET ";
            commandString = commandString + "RhinoID = ?,ImmobilisationDate =" + update.datetostring();
            commandString = commandString + ",ImmobilisationDDS = ?, ImmobilisationDDE = ?";
            commandString = commandString + ",VGLSampleNo = ?";
            commandString = commandString + ",UniqueSampleCode = ?,AntTransponder = ?" +
                    ",PostTransponder = ?,NeckTransponder = ?,DehornAntLength = ?" +
                    ",DehornAntMass = ?,DehornAntBasalCircum = ?, DehornAntTag = ?";
            commandString = commandString + ",DehornPostLength = ?, DehornPostMass = ?" +
                    ",DehornPostBasalCircum = ?,DehornPostTag = ?" +
                    ",DehornDestination = ?, RhinoAntLength = ?" +
                    ",RhinoAntBasalCircum = ?,RhinoPostLength = ?" +
                    ",RhinoPostBasalCircum = ?" +
                    ",TransDateOn = " + update.dateTransOnToString() + ",TransDateOff = " + update.dateTransOffToString() +
                    ",TransType = ?,TransFreq = ?" +
                    ",ImmobilisationNotes = ?,Cost = ?" +
                    " WHERE ImmobilisationID  = ?";
            // The SQL has 26 placeholders, and the AddWithValue calls below supply 26 values in
            // the same order, ending with the key for the WHERE clause. The inline date text adds
            // no placeholders. Inserting, removing or reordering a column means changing both
            // lists in step, because OleDb binds by position only.
            adapter.UpdateCommand.CommandText = commandString;
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.rhinoID);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dds);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dde);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.vglSampleNo ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.sampleCode ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.antTransponder ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.postTransponder ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.neckTransponder ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhAntLength ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhAntMass ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhAntBasalCircum ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhAntTag ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhPostLength ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhPostMass ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhPostBasalCircum ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhPostTag ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.dhDestination ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.rhinoAntLength ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.rhinoAntBasalCircum ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.rhinoPostLength ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.rhinoPostBasalCircum ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.transmitterType ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.transmitterFrequency ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.immobilisationNotes ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", update.cost ?? string.Empty);
            adapter.UpdateCommand.Parameters.AddWithValue("?", key);
            adapter.UpdateCommand.Connection = connection;
            adapter.UpdateCommand.ExecuteNonQuery();
            // Sync rules: an action that already has a row (id not 0) but is no longer selected is
            // deleted. A new action (id 0) that is selected is inserted under key. A stored action
            // that is still selected, or a new one that is not selected, is left alone.
            foreach (cImmobilisationAction item in update.immobilisationActions)
            {
                if (item.id != 0 && item.immobilisationActionSelected==false)
                {
                    OleDbCommand delCommand;
                    OleDbDataAdapter deleter = new OleDbDataAdapter();
                    delCommand = new OleDbCommand();
                    deleter.DeleteCommand = delCommand;
                    deleter.DeleteCommand.CommandText = "DELETE FROM tblImmobilisationAction WHERE (ImmobilisationActionID = " + item.id.ToString() + ")";
                    deleter.DeleteCommand.Connection = connection;
                    deleter.DeleteCommand.ExecuteNonQuery();
                }
                else if (item.id == 0 && item.immobilisationActionSelected==true)
                {
                    string InsertQuery = @"
                                    INSERT INTO tblImmobilisationAction (ImmobilisationID, ImmobilisationTypeID)
                                    VALUES (?, ?)";
                    // Reuses the method-level cmd variable. Using key rather than
                    // update.immobilisationID is what links actions to a record that was just
                    // inserted, whose object still holds ID 0.
                    cmd = new OleDbCommand(InsertQuery, connection);
                    cmd.Parameters.AddWithValue("?",key);
                    cmd.Parameters.AddWithValue("?", item.immobilisationTypeID);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads a rhino's tracking points from its own SQLite file at
        /// trackingdata\&lt;id&gt;\&lt;id&gt;.db. New=True lets SQLite create the file if it does
        /// not exist. With no bounds, all points are returned, newest first. Otherwise the bounds
        /// are inclusive Unix-epoch seconds, and a missing one leaves that side open.
        /// </summary>
        public DataTable getTrackingData(double rhinoID, int? startEpoch = null, int? endEpoch = null)
        {
            // The connection comes open from opentrackingdata for this rhino, and the finally
            // below closes it.
            SQLiteConnection sqliteConnection = opentrackingdata(rhinoID);
            SQLiteCommand command = sqliteConnection.CreateCommand();
            string query;
            if (startEpoch is null && endEpoch is null)
            {
                query = "SELECT datetime(pointDT, 'unixepoch') as 'DateTime' , collarID as 'Collar ID', observationID as 'Observation ID', lat as 'Lat', lon as 'Lon' FROM TrackingData ORDER BY pointDT DESC";
            } else
            {
                // Both bounds are inclusive. Example: startEpoch 1000 with no end gives the range
                // 1000 to 2147483647.
                query = "SELECT datetime(pointDT, 'unixepoch') as 'DateTime' , collarID as 'Collar ID', observationID as 'Observation ID', lat as 'Lat', lon as 'Lon' FROM TrackingData WHERE (pointDT >= @start AND pointDT <= @end) ORDER BY pointDT DESC";
            }
            var da = new SQLiteDataAdapter(query, sqliteConnection);
            // The parameters are added even for the unbounded query, which has no placeholders to
            // bind them to.
            da.SelectCommand.Parameters.AddWithValue("@start", startEpoch ?? int.MinValue);
            da.SelectCommand.Parameters.AddWithValue("@end", endEpoch ?? int.MaxValue);
            DataTable dt = new DataTable();
            try
            {
                da.Fill(dt);
                // SQLite's datetime(…, 'unixepoch') returns UTC text in the form "YYYY-MM-DD
                // HH:MM:SS". This extra column holds the same instant parsed into a typed
                // DateTime, alongside the text column.
                dt.Columns.Add("Date", typeof(DateTime));
                foreach (DataRow row in dt.Rows)
                {
                    // A NULL pointDT gives an empty string, and DateTime.Parse throws on it. The
                    // exception leaves the method after the finally closes the connection.
                    row["Date"] = DateTime.Parse(row["DateTime"].ToString());
                }
            }
            finally
            {
                sqliteConnection.Close();
            }
            return dt;
        }
    }
}
