/*
 * Reads rhino records from the Access database and turns one rhino's maternal line into PlantUML
 * work-breakdown text. It also lists database views and builds an immobilisation action list.
 * getFamilyTree loads the rhino table once, and highestParent climbs MothersID links to the oldest
 * ancestor. buildTree then walks down from that ancestor depth first, and addToTree appends one
 * line per rhino to the shared treeOutput list. treeOutput is reset at the start of each
 * getFamilyTree call, so the header, tree lines and legend must be added in that order. findRhino
 * works on a separate dynamic collection whose rows carry id, name and additional.sex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;


namespace MelleNo
{
    /// <summary>
    /// The database class. Works with the Microsoft Access database.
    /// </summary>
    public partial class cDatabase
    {
        /// <summary>
        /// Gets the name and sex of a specified rhino from the passed collection
        /// </summary>
        /// <param name="rhinos">The collection of all Rhino information</param>
        /// <param name="rhinoID">The ID of the Rhino to find the name and sex for</param>
        /// <returns>Array rhinoInfo with the Rhino name as element 0 and the Rhino sex as element 1</returns>
        string[] findRhino(dynamic rhinos, string rhinoID)
        {
            // Both elements stay null when no row has the given id; if several rows match, the
            // last one wins.
            string[] rhinoInfo = new string[2];
            foreach (var row in rhinos)
            {
                // An exception from any row is caught and the loop moves on, so one bad row does
                // not stop the search.
                try
                {
                    //Find the rhino we are looking for
                    if (row["id"] == rhinoID)
                    {
                        rhinoInfo[0] = row["name"];
                        string gender = row["additional"]["sex"];
                        // Only lowercase "female" and "male" are mapped; any other value,
                        // including different casing, becomes "Unknown".
                        switch (gender)
                        {
                            case "female":
                                rhinoInfo[1] = "Female";
                                break;
                            case "male":
                                rhinoInfo[1] = "Male";
                                break;
                            default:
                                rhinoInfo[1] = "Unknown";
                                break;
                        }
                    }                    
                }
                catch(Exception)
                {

                }
            }
            
            return rhinoInfo;
        }

        public string getFamilyTree(int rhinoID, string rhinospecies)
        {
            //Call to the database and get table of rhinos
            open();
            // The whole table is read once, so the recursive climb and walk below query memory
            // rather than the database.
            OleDbDataAdapter oleDbAdapter = new OleDbDataAdapter("SELECT RhinoID, RhinoName, Sex, MothersID FROM tblRhino", connection);
            DataTable rhinos = new DataTable();
            oleDbAdapter.Fill(rhinos);
            close();

            // 1. Gets the highest parent
            var parent = highestParent(rhinos, rhinoID);

            // treeOutput is a field shared with addToTree; resetting it here drops the lines from
            // any earlier call.
            treeOutput = new List<string>();

            // Create the header parts
            treeOutput.Add("@startwbs");
            treeOutput.Add("scale 1200 width");
            treeOutput.Add("scale 650 height");

            // 2. Build the tree
            buildTree(rhinos, parent, rhinoID, 1);           

            // create legend
            treeOutput.Add("skinparam legend {");
            treeOutput.Add("backgroundColor #GhostWhite");
            treeOutput.Add("entrySeparator #GhostWhite");
            treeOutput.Add("}");
            treeOutput.Add("skinparam LegendBorderThickness 0");
            treeOutput.Add("legend left");
            // These colours match the tags addToTree gives each sex.
            treeOutput.Add("  |<#5AA3B1>   | Male |");
            treeOutput.Add("  |<#A492F0>  | Female |");
            treeOutput.Add("endlegend");

            treeOutput.Add("@endwbs");

            return String.Join(Environment.NewLine, treeOutput.ToArray());
        }

        /// <summary>
        /// Follows MothersID links upward until a rhino's MothersID is null or 0. Example: rhino 7
        /// with mother 3, whose MothersID is 0, returns 3. The starting ID must be in the table,
        /// since the found row is used without a null check.
        /// </summary>
        private int highestParent(DataTable rhinos, int rhinoID)
        {
            var results = from myRow in rhinos.AsEnumerable()
            where (myRow.Field<int>("RhinoID") == rhinoID)
            select myRow;

            DataRow rhinoFind = results.FirstOrDefault();
            if(rhinoFind.IsNull("MothersID")){ // If its null then its the original rhino
                return rhinoID;
            }
            else if ((int)rhinoFind["MothersID"] == 0)
            { // if the mothers ID is 0 then its the original rhino
                return rhinoID;
            }
            else
            {
                return highestParent(rhinos, (int)rhinoFind["MothersID"]);
            }
        }

        private void buildTree(DataTable rhinos, int rhinoID, int OriginalID, int level)
        {
            // Field<int?> lets rows with a null MothersID be read without throwing; those rows
            // never equal rhinoID.
            var results = from myRow in rhinos.AsEnumerable()
                          where (myRow.Field<int?>("MothersID") == rhinoID)
                          select myRow;

            // Both branches add this rhino before its children, so the output is a pre-order walk
            // where each child sits one level deeper than its mother.
            if (results.ToList().Count == 0)
            {
                addToTree(rhinos, rhinoID, OriginalID, level);
            }
            else
            {
                addToTree(rhinos, rhinoID, OriginalID, level);
                
                foreach (DataRow row in results)
                {
                    buildTree(rhinos, (int)row["RhinoID"], OriginalID, level + 1);
                }
            }
        }

        /// <summary>
        /// Builds one PlantUML WBS line from the level's stars, a colour tag for Male or Female, a
        /// space and the name. Example: a female at level 2 gives "**[#A492F0] Name". A sex other
        /// than exactly "Male" or "Female" gets no colour.
        /// </summary>
        private void addToTree(DataTable rhinos, int animalID, int originalID, int level)
        {
            string levelsString = "";
            var results = from myRow in rhinos.AsEnumerable()
                          where (myRow.Field<int>("RhinoID") == animalID)
                          select myRow;

            DataRow rhinoFind = results.FirstOrDefault();

            for (int i = 1; i <= level; i++) // create one * per tree level in front of the name
            {
                levelsString = levelsString + "*";
            }

            if (rhinoFind.Field<string>("Sex") == "Male")
            {
                levelsString = levelsString + "[#5AA3B1]";
            }
            if (rhinoFind.Field<string>("Sex") == "Female")
            {
                levelsString = levelsString + "[#A492F0]";
            }

            levelsString = levelsString + " ";

            // Double asterisks around the name render it bold, marking the rhino the tree was
            // requested for.
            if (animalID == originalID) // If its the original animal put ** around name to make it standout
            {
                levelsString = levelsString + "**" + rhinoFind.Field<string>("RhinoName") + "**";
            }
            else
            {
                levelsString = levelsString + rhinoFind.Field<string>("RhinoName");
            }

            treeOutput.Add(levelsString);
        }

        public DataTable listCustomViews()
        {
            open();
            // Passing null as the restrictions returns every view in the schema.
            DataTable tblSchema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Views, null);

            close();
            return tblSchema;
        }

        /// <summary>
        /// Returns one action per row of immobilisationTypes. It then marks the actions that
        /// already have a stored row for this immobilisation ID and copies that row's ID. Types
        /// without a stored row stay unselected, and stored rows whose type is not in the list are
        /// ignored.
        /// </summary>
        public BindingList<cImmobilisationAction> getImmobilisationActions(DataTable immobilisationTypes, int immobilisationID)
        {
            BindingList<cImmobilisationAction> immobilisationActions = new BindingList<cImmobilisationAction>();

            foreach (DataRow item in immobilisationTypes.Rows)
            {
                cImmobilisationAction action = new cImmobilisationAction();
                action.immobilisationTypeID = item.Field<int>("ImmobilisationTypeID");
                action.immobilisationID = immobilisationID;
                action.name = item.Field<string>("ImmobilisationTypeName");
                immobilisationActions.Add(action);
            }

            // Fill opens the connection itself if it is closed and closes it again afterwards.
            OleDbDataAdapter oleDbAdapter = new OleDbDataAdapter("SELECT * FROM tblImmobilisationAction where ImmobilisationID = " + immobilisationID.ToString(), connection);
            DataSet ds = new DataSet();
            oleDbAdapter.Fill(ds, "table");
            DataTable tbl = ds.Tables["table"];

            close();

            foreach (DataRow row in tbl.Rows)
            {
                cImmobilisationAction temp = immobilisationActions.FirstOrDefault(i => i.immobilisationTypeID == row.Field<int>("ImmobilisationTypeID"));
                if(temp != null)
                {
                    temp.immobilisationActionSelected = true;
                    temp.id = row.Field<int>("ImmobilisationActionID");
                }
            }

            return immobilisationActions;
        }

        /// <summary>
        /// Open the connection to the database if needed
        /// </summary>
        private void open()
        {
            // Checking the state first avoids the exception Open throws on a connection that is
            // already open.
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
        }
        /// <summary>
        /// Close the connection to the database if needed
        /// </summary>
        private void close()
        {
            if (connection.State != System.Data.ConnectionState.Closed)
            {
                connection.Close();
            }
        }
    }
}
