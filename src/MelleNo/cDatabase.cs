/*
 * Loads, lists and writes rhino records and their genetic samples in a Jet/Access database through
 * one shared OleDbConnection. Reads fill a DataTable through an OleDbDataAdapter and copy columns
 * into cRhino or cGeneticSample objects, swallowing per-column cast errors so missing or null
 * columns keep the object's defaults. getevents flattens each rhino row into dated event rows for
 * one reserve and species. rhinoDataOperation and updateGenetics build INSERT, UPDATE and DELETE
 * statements from object values. Each public method brackets its database work with open() and
 * close() on the shared connection, so calls run one after another rather than nested.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;

using MelleNo;


namespace MelleNo
{
  public partial class cDatabase
  {

    /// <summary>
    /// Built once by the constructor and shared by every method; each method calls open() before
    /// using it and close() when done, so it is never held across calls.
    /// </summary>
    OleDbConnection connection;
    List<string> treeOutput;

    public cDatabase(string location)
    {
      // Uses the Jet 4.0 OLE DB provider with location as the data source; the connection is only
      // created here, not opened, so a bad path surfaces on the first open().
      connection = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + location);
    }

    /// <summary>
    /// Runs "Select * FROM name query", so query must be a trailing clause or empty; getsamples
    /// passes name "tblGeneticSample" and "WHERE RhinoID =42", giving "Select * FROM
    /// tblGeneticSample WHERE RhinoID =42".
    /// </summary>
    public DataTable returnDataTable(string name, string query)
    {
      // open() sits outside the try, so close() in the finally runs only once open() has returned
      // and then runs even when Fill throws.
      open();
      OleDbDataAdapter adapter = new OleDbDataAdapter("Select * FROM " + name + " " + query, connection);
      DataTable table = new DataTable();
      try
      {
        adapter.Fill(table);
      }
      finally
      {
        close();
      }
      return table;
    }

    /// <summary>
    /// A non-negative ID loads that row; any negative ID loads the row with the highest RhinoID.
    /// When no row matches, the returned cRhino holds only its default values, including its
    /// default ID.
    /// </summary>
    public cRhino returnRhino(int ID)
    {
      open();
      OleDbDataAdapter adapter;
      // ID 0 takes the first branch, so only values below zero, such as -1, reach the TOP 1 query.
      if (ID >= 0)
      {
        adapter = new OleDbDataAdapter("Select * FROM tblRhino WHERE rhinoID = " + ID.ToString(), connection);
      }
      else
      {
        adapter = new OleDbDataAdapter("SELECT  TOP 1 *  FROM tblRhino ORDER BY RhinoID DESC", connection);
      }

      //create a subrhino
      cRhino subrhino = new cRhino();
      //create a new datatable
      DataTable table = new DataTable();
      //fill it from the adapter 
      adapter.Fill(table);
      //build a query colleection based around the datatable
      var collection = from rhinodata in table.AsEnumerable() select rhinodata;
      // iterate through the collection - should only be 1 !
      foreach (var rhinoData in collection)
      {
        // rhinoID is read outside any try, so a missing column or null here throws out of the
        // method before close() is reached. The name differs in case from the RhinoID used in the
        // SQL; DataTable column lookup falls back to a case-insensitive match.
        subrhino.ID = rhinoData.Field<int>("rhinoID");
        // Each column is read in its own try so one failing read leaves only that property at its
        // default. Field<T> throws InvalidCastException for a null in a value-type column or a
        // type that does not match the stored one, and ArgumentException for a missing column.
        try
        {
          subrhino.name = rhinoData.Field<string>("rhinoName");
          // oldname takes the value as loaded; if the rhinoName read throws, neither property is
          // set.
          subrhino.oldname = subrhino.name;
        }
        catch { }

        try
        {

          subrhino.sex = rhinoData.Field<string>("sex");
        }
        catch { }

        try
        {

          // Field<int> requires SectionID to be stored as a 32-bit integer; a null or other stored
          // type is caught and section keeps its default.
          subrhino.section = rhinoData.Field<int>("SectionID");
        }
        catch { }

        try
        {

          subrhino.mothersid = rhinoData.Field<int>("MothersID");
        }
        catch { }

        try
        {

          subrhino.sireid = rhinoData.Field<int>("SireID");
        }
        catch { }
        try
        {

          subrhino.calfname = rhinoData.Field<string>("CalfName");
        }
        catch { }

        try
        {

          subrhino.area = rhinoData.Field<string>("Area");
        }
        catch { }

        try
        {

          // A null DateOfBirth cannot convert to a non-nullable DateTime, so the exception is
          // caught and dateofbirth keeps its default.
          subrhino.dateofbirth = rhinoData.Field<DateTime>("DateOfBirth");
        }
        catch { }

        try
        {

          subrhino.inpopulation = rhinoData.Field<bool>("InPopulation");
        }
        catch { }

        try
        {

          subrhino.atmothersfoot = rhinoData.Field<bool>("AtMothersFoot");
        }
        catch { }

        try
        {

          subrhino.notes = rhinoData.Field<string>("Notes");
        }
        catch { }

        try
        {

          subrhino.clean = rhinoData.Field<bool>("Clean");
        }
        catch { }

        try
        {

          // NotchNumber must be stored as a 16-bit integer for this read to succeed; a stored
          // 32-bit value would throw InvalidCastException here and notchno would keep its default.
          subrhino.notchno = rhinoData.Field<short>("NotchNumber");
        }
        catch { }

        try
        {

          subrhino.notchdate = rhinoData.Field<DateTime>("NotchDate");
        }
        catch { }

        try
        {

          // The DDS and DDE pairs are read as double, and getevents writes them into the Latitude
          // and Longitude columns respectively.
          subrhino.notchdds = rhinoData.Field<double>("NotchDDS");
        }
        catch { }

        try
        {

          subrhino.notchdde = rhinoData.Field<double>("NotchDDE");
        }
        catch { }

        try
        {

          subrhino.notcharea = rhinoData.Field<string>("NotchArea");
        }
        catch { }

        try
        {

          subrhino.transmitterfreq = rhinoData.Field<string>("TransmitterFreq");

        }
        catch { }

        try
        {

          subrhino.anttransponder = rhinoData.Field<string>("AntTransponder");

        }
        catch { }

        try
        {

          subrhino.postransponder = rhinoData.Field<string>("PosTransponder");

        }
        catch { }

        try
        {

          subrhino.necktransponder = rhinoData.Field<string>("NeckTransponder");

        }
        catch { }

        try
        {

          subrhino.introductiondate = rhinoData.Field<DateTime>("IntroductionDate");

        }
        catch { }

        try
        {

          subrhino.introductiondds = rhinoData.Field<double>("IntroductionDDS");

        }
        catch { }

        try
        {

          subrhino.introductiondde = rhinoData.Field<double>("IntroductionDDE");

        }
        catch { }

        try
        {

          subrhino.introductionarea = rhinoData.Field<string>("IntroductionArea");

        }
        catch { }

        try
        {

          subrhino.sourcepopulation = rhinoData.Field<string>("SourcePopulation");

        }
        catch { }

        try
        {

          subrhino.bodycondition = rhinoData.Field<string>("BodyCondition");

        }
        catch { }

        try
        {

          subrhino.capturedate = rhinoData.Field<DateTime>("CaptureDate");

        }
        catch { }

        try
        {

          subrhino.capturedds = rhinoData.Field<double>("CaptureDDS");

        }
        catch { }

        try
        {

          subrhino.capturedde = rhinoData.Field<double>("CaptureDDE");

        }
        catch { }

        try
        {

          subrhino.capturearea = rhinoData.Field<string>("CaptureArea");

        }
        catch { }

        try
        {

          subrhino.destination = rhinoData.Field<string>("Destination");

        }
        catch { }

        try
        {

          subrhino.destination = rhinoData.Field<string>("Destination");

        }
        catch { }

        try
        {

          subrhino.successfulltranslocation = rhinoData.Field<bool>("SuccessfullTranslocation");

        }
        catch { }

        try
        {

          subrhino.capturecomments = rhinoData.Field<string>("CaptureComments");

        }
        catch { }

        try
        {

          subrhino.datecarcassfound = rhinoData.Field<DateTime>("DateCarcassFound");

        }
        catch { }

        try
        {

          subrhino.timesincedeath = rhinoData.Field<string>("TimeSinceDeath");

        }
        catch { }

        try
        {

          subrhino.dateofdeath = rhinoData.Field<DateTime>("DateOfDeath");

        }
        catch { }

        try
        {

          subrhino.mortalitydds = rhinoData.Field<double>("MortalityDDS");

        }
        catch { }

        try
        {

          subrhino.mortalitydde = rhinoData.Field<double>("MortalityDDE");

        }
        catch { }

        try
        {

          subrhino.mortalityarea = rhinoData.Field<string>("MortalityArea");

        }
        catch { }

        try
        {

          subrhino.causeofdeath = rhinoData.Field<string>("CauseOfDeath");

        }
        catch { }

        try
        {

          subrhino.howcarcassfound = rhinoData.Field<string>("HowCarcassFound");

        }
        catch { }

        try
        {

          subrhino.pmconducted = rhinoData.Field<bool>("PMConducted");

        }
        catch { }

        try
        {

          subrhino.presumeddead = rhinoData.Field<bool>("PresumedDead");

        }
        catch { }

        try
        {

          subrhino.mortalitynotes = rhinoData.Field<string>("MortalityNotes");

        }
        catch { }

        try
        {

          subrhino.causeofdeath = rhinoData.Field<string>("CauseOfDeath");

        }
        catch { }

        try
        {

          subrhino.skullcollected = rhinoData.Field<bool>("SkullCollected");

        }
        catch { }

        try
        {

          subrhino.hornscollected = rhinoData.Field<bool>("HornsCollected");

        }
        catch { }

        try
        {

          subrhino.hornswhynot = rhinoData.Field<string>("HornsWhyNot");

        }
        catch { }

        try
        {

          subrhino.skullwhynot = rhinoData.Field<string>("SkullWhyNot");

        }
        catch { }

        try
        {

          subrhino.skulldestination = rhinoData.Field<string>("SkullDestination");

        }
        catch { }

        try
        {

          subrhino.skulltagno = rhinoData.Field<string>("SkullTag");

        }
        catch { }

        try
        {

          subrhino.anthorndestination = rhinoData.Field<string>("AntHornDestination");

        }
        catch { }

        try
        {

          subrhino.anthorntagno = rhinoData.Field<string>("AntHornTagNo");

        }
        catch { }

        try
        {

          subrhino.anthornmass = rhinoData.Field<string>("AntHornMass");

        }
        catch { }

        try
        {

          subrhino.anthornlength = rhinoData.Field<string>("AntHornLength");

        }
        catch { }

        try
        {

          subrhino.anthornbasalcircum = rhinoData.Field<string>("AntHornBasalCircum");

        }
        catch { }

        try
        {

          subrhino.poshorndestination = rhinoData.Field<string>("PosHornDestination");

        }
        catch { }

        try
        {

          subrhino.poshorntagno = rhinoData.Field<string>("PosHornTagNo");

        }
        catch { }

        try
        {

          subrhino.poshornmass = rhinoData.Field<string>("PosHornMass");

        }
        catch { }

        try
        {

          subrhino.poshornlength = rhinoData.Field<string>("PosHornLength");

        }
        catch { }

        try
        {

          subrhino.poshornbasalcircum = rhinoData.Field<string>("PosHornBasalCircum");

        }
        catch { }

        try
        {

          subrhino.ignoreinpopestimate = rhinoData.Field<bool>("IgnoreInPopEstimate");

        }
        catch { }

        try
        {

          subrhino.ownership = rhinoData.Field<string>("Ownership");

        }
        catch { }

        try
        {

          subrhino.ageatdeathgoddard = rhinoData.Field<string>("AgeAtDeathGoddard");

        }
        catch { }

        try
        {

          subrhino.ageatdeathhitchins = rhinoData.Field<string>("AgeAtDeathHitchins");

        }
        catch { }

        try
        {

          subrhino.dateownershipconferred = rhinoData.Field<DateTime>("DateOwnershipConferred");

        }
        catch { }

        try
        {

          subrhino.earthrangerid = rhinoData.Field<string>("EarthRangerID");

        }
        catch { }
      }           //end looping through collection

      //close the database
      close();
      // close() is reached only when every read above was caught or succeeded; the returned object
      // is a new instance on every call.
      return subrhino;
    }

    /// <summary>
    /// Returns one row per dated event for every rhino in the current reserve whose RhinoType
    /// equals rhinospecies. A source row can yield up to five rows: Removal, Introduction,
    /// Mortality, Notching and Birth, each added only when its date column is not DBNull. Example:
    /// a rhino with CaptureDate 2019-03-04 and DateOfBirth 2015-06-01 only produces a Removal row
    /// with Year "2019" and a Birth row with Year "2015".
    /// </summary>
    public DataTable getevents(string rhinospecies)
    {
      // The output schema is fixed here so the result always has these eight columns, even when
      // the query returns no rows.
      DataTable combinedTable = new DataTable();
      combinedTable.Columns.Add("ID",
                                System.Type.GetType("System.Int16"));
      combinedTable.Columns.Add("Rhino Name",
                                System.Type.GetType("System.String"));
      combinedTable.Columns.Add("Date",
                                System.Type.GetType("System.DateTime"));
      combinedTable.Columns.Add("Event Type",
                                System.Type.GetType("System.String"));
      combinedTable.Columns.Add("Location",
                                System.Type.GetType("System.String"));
      combinedTable.Columns.Add("Latitude",
                                System.Type.GetType("System.Double"));
      combinedTable.Columns.Add("Longitude",
                                System.Type.GetType("System.Double"));
      combinedTable.Columns.Add("Year",
                                System.Type.GetType("System.String"));
      open();
      // The reserve comes from GlobalVars.Current.reserve and is spliced into the text; the
      // species is bound to the ? placeholder below.
      OleDbDataAdapter adapter = new OleDbDataAdapter("Select * FROM qryFullRhinoReserve WHERE ReserveID =" + GlobalVars.Current.reserve.ToString() + " AND RhinoType = ?", connection);
      // OLE DB binds parameters by position, not by name, so this first added parameter fills the
      // only ?; a null species is sent as an empty string.
      adapter.SelectCommand.Parameters.AddWithValue("@RhinoType", rhinospecies ?? "");
      DataTable table = new DataTable();
      adapter.Fill(table);
      // The connection is closed before the loop because the rows are already held in table and
      // the loop needs no database access.
      close();
      foreach (DataRow row in table.Rows)
      {
        // Each check reads the event's own date column, so an event whose date is null is left out
        // even if its area or coordinates are set.
        if (row["CaptureDate"] != DBNull.Value)
        {
          DataRow myRow = combinedTable.NewRow();
          // RhinoID is stored into an Int16 column, so the DataTable converts it on assignment.
          myRow["ID"] = row["RhinoID"];
          myRow["Date"] = row["CaptureDate"];
          myRow["Rhino Name"] = row["RhinoName"];
          myRow["Event Type"] = "Removal";
          myRow["Location"] = row["CaptureArea"];
          // DDS becomes Latitude and DDE becomes Longitude for every event type.
          myRow["Latitude"] = row["CaptureDDS"];
          myRow["Longitude"] = row["CaptureDDE"];
          // Year is taken from the date by Convert.ToDateTime, so a date of 2019-03-04 gives
          // "2019"; the DBNull check above keeps Convert from seeing a null here.
          myRow["Year"] = Convert.ToDateTime(row["CaptureDate"]).Year.ToString();
          combinedTable.Rows.Add(myRow);
        }

        if (row["IntroductionDate"] != DBNull.Value)
        {
          DataRow myRow = combinedTable.NewRow();
          myRow["ID"] = row["RhinoID"];
          myRow["Date"] = row["IntroductionDate"];
          myRow["Rhino Name"] = row["RhinoName"];
          myRow["Event Type"] = "Introduction";
          myRow["Location"] = row["IntroductionArea"];
          myRow["Latitude"] = row["IntroductionDDS"];
          myRow["Longitude"] = row["IntroductionDDE"];
          myRow["Year"] = Convert.ToDateTime(row["IntroductionDate"]).Year.ToString();
          combinedTable.Rows.Add(myRow);
        }

        // DateOFDeath resolves to the DateOfBirth-style column DateOfDeath through the DataTable's
        // case-insensitive column lookup.
        if (row["DateOFDeath"] != DBNull.Value)
        {
          DataRow myRow = combinedTable.NewRow();
          myRow["ID"] = row["RhinoID"];
          myRow["Date"] = row["DateOfDeath"];
          myRow["Rhino Name"] = row["RhinoName"];
          myRow["Event Type"] = "Mortality";
          myRow["Location"] = row["MortalityArea"];
          myRow["Latitude"] = row["MortalityDDS"];
          myRow["Longitude"] = row["MortalityDDE"];
          myRow["Year"] = Convert.ToDateTime(row["DateOFDeath"]).Year.ToString();
          combinedTable.Rows.Add(myRow);
        }

        if (row["NotchDate"] != DBNull.Value)
        {
          DataRow myRow = combinedTable.NewRow();
          myRow["ID"] = row["RhinoID"];
          myRow["Date"] = row["NotchDate"];
          myRow["Rhino Name"] = row["RhinoName"];
          myRow["Event Type"] = "Notching";
          myRow["Location"] = row["NotchArea"];
          myRow["Latitude"] = row["NotchDDS"];
          myRow["Longitude"] = row["NotchDDE"];
          myRow["Year"] = Convert.ToDateTime(row["NotchDate"]).Year;
          combinedTable.Rows.Add(myRow);
        }

        // Birth rows set only ID, Date, Rhino Name, Event Type and Year; Location, Latitude and
        // Longitude stay DBNull in the output.
        if (row["DateOfBirth"] != DBNull.Value)
        {
          DataRow myRow = combinedTable.NewRow();
          myRow["ID"] = row["RhinoID"];
          myRow["Date"] = row["DateOfBirth"];
          myRow["Rhino Name"] = row["RhinoName"];
          myRow["Event Type"] = "Birth";
          myRow["Year"] = Convert.ToDateTime(row["DateOfBirth"]).Year;
          combinedTable.Rows.Add(myRow);
        }

      }

      return combinedTable;
    } //end getevents  method

    /// <summary>
    /// Returns lightweight cRhino objects for one reserve and species, filtered by sex and by
    /// population membership. allrhinos true drops the InPopulation = True filter; allrhinos false
    /// keeps only rhinos in the population. sex must be exactly "all", "male" or "female", lower
    /// case, to match a branch.
    /// </summary>
    public List<cRhino> shortrhinoList(Int32 reserveID, string sex, string rhinospecies, bool allrhinos = false)
    {

      List<cRhino> rhinoCollection = new List<cRhino>();
      open();
      // Starts with an adapter that has no SelectCommand; it only gets one when one of the six
      // branches below matches.
      OleDbDataAdapter rhinoadapter = new OleDbDataAdapter();
      // The six branches are the product of allrhinos (true or false) and sex; "all" adds no Sex
      // clause, while "male" and "female" add Sex = 'Male' or Sex = 'Female'.
      if (allrhinos && sex == "all")
      {
        rhinoadapter = new OleDbDataAdapter("Select * FROM qryRhinosInReserve Where ReserveID = " + reserveID.ToString() + " AND Rhinotype = ?", connection);
      }
      else if (allrhinos && sex == "male")
      {
        rhinoadapter = new OleDbDataAdapter("Select * FROM qryRhinosInReserve Where (ReserveID = " + reserveID.ToString() + ") AND (Sex = 'Male') AND Rhinotype = ?", connection);
      }
      else if (allrhinos && sex == "female")
      {
        rhinoadapter = new OleDbDataAdapter("Select * FROM qryRhinosInReserve Where (ReserveID = " + reserveID.ToString() + ") AND (Sex = 'Female') AND Rhinotype = ?", connection);
      }
      else if (!allrhinos && sex == "all")
      {
        rhinoadapter = new OleDbDataAdapter("Select * FROM qryRhinosInReserve Where (ReserveID = " + reserveID.ToString() + ") AND (InPopulation = True) AND Rhinotype = ?", connection);

      }
      else if (!allrhinos && sex == "male")
      {
        rhinoadapter = new OleDbDataAdapter("Select * FROM qryRhinosInReserve Where (ReserveID = " + reserveID.ToString() + ") AND (InPopulation = True)  AND (Sex = 'Male') AND Rhinotype = ?", connection);

      }
      else if (!allrhinos && sex == "female")
      {
        rhinoadapter = new OleDbDataAdapter("Select * FROM qryRhinosInReserve Where (ReserveID = " + reserveID.ToString() + ") AND (InPopulation = True)  AND (Sex = 'Female') AND Rhinotype = ?", connection);

      }
      // Parameter binding only happens when a branch set the SelectCommand; every branch ends with
      // the single ? for Rhinotype, so this one positional parameter fills it.
      if (rhinoadapter.SelectCommand != null)
      {
        rhinoadapter.SelectCommand.Parameters.AddWithValue("@RhinoType", rhinospecies ?? "");
      }
      DataTable rhinotable = new DataTable();
      rhinoadapter.Fill(rhinotable);
      var collection = from rhinodata in rhinotable.AsEnumerable() select rhinodata;
      cRhino rhino;
      foreach (var rhinoData in collection)
      {
        rhino = new cRhino();
        // Only a subset of columns is copied, including SectionName rather than SectionID, so
        // these objects do not carry the full record that returnRhino loads.
        rhino.ID = rhinoData.Field<int>("rhinoID");
        try
        {
          rhino.name = rhinoData.Field<string>("rhinoName");
        }
        catch { }
        try
        {
          rhino.sex = rhinoData.Field<string>("sex");
        }
        catch { }
        try
        {
          // As in returnRhino, NotchNumber must be stored as a 16-bit integer or notchno stays at
          // its default.
          rhino.notchno = rhinoData.Field<short>("NotchNumber");
        }
        catch { }
        try
        {
          rhino.sectionname = rhinoData.Field<string>("SectionName");
        }
        catch { }
        try
        {
          rhino.area = rhinoData.Field<string>("Area");
        }
        catch { }
        try
        {
          rhino.dateofbirth = rhinoData.Field<DateTime>("DateOfBirth");
        }
        catch { }
        try
        {
          rhino.inpopulation = rhinoData.Field<bool>("InPopulation");
        }
        catch { }

        // A rhino is added even when every optional read failed, so the list has exactly one entry
        // per returned row, in the order the query returns them.
        rhinoCollection.Add(rhino);
      }


      //close the database
      close();


      return rhinoCollection;
    }


    /// <summary>
    /// Writes one rhino to tblRhino according to operation. INSERT builds a new row, using the
    /// mother columns only when withmother is true; UPDATE rewrites every editable column of the
    /// row whose RhinoID equals rhino.ID; DELETE removes the rhino, its sightings and any calf
    /// links to it. rhinotype is used only by INSERT.
    /// </summary>
    public void rhinoDataOperation(cRhino rhino, OP_TYPE operation, bool withmother, string rhinotype)
    {
      open();
      // An operation value not named in the switch does nothing between open() and close().
      switch (operation)
      {
        case OP_TYPE.INSERT:
          OleDbDataAdapter adapter = new OleDbDataAdapter();
          OleDbCommand command = new OleDbCommand();
          adapter.InsertCommand = command;
          // With a mother the insert also sets MothersID, AtMothersFoot, Clean and CalfName, and
          // CalfName is filled from rhino.name rather than rhino.calfname.
          if (withmother)
          {
            // Text values are wrapped in single quotes with each ' doubled, so a name like O'Neil
            // is sent as 'O''Neil'. Boolean fields are written by bool.ToString() as True or
            // False, which Jet SQL reads as boolean literals. The date helper's text is spliced
            // unquoted, so it must already form a valid SQL value.
            adapter.InsertCommand.CommandText = "INSERT INTO tblRhino(RhinoName,SectionID,Sex,DateOfBirth,MothersID,InPopulation,AtMothersFoot,Clean,CalfName,RhinoType) VALUES ('"
                                       + rhino.name.Replace("'", "''") + "','" + rhino.section.ToString() + "',?," +
                                       rhino.dateofbirthtostring() + "," + rhino.mothersid.ToString() +
                                       "," + rhino.inpopulation.ToString() + "," + rhino.atmothersfoot.ToString() + "," +
                                       rhino.clean.ToString() + ",'"
                                       + rhino.name.Replace("'", "''") + "',?)";
          }
          else
          {
            adapter.InsertCommand.CommandText = "INSERT INTO tblRhino(RhinoName,SectionID,Sex,DateOfBirth,InPopulation,RhinoType) VALUES ('"
                                       + rhino.name.Replace("'", "''") + "','" + rhino.section.ToString() + "',?," +
                                       rhino.dateofbirthtostring() + "," + rhino.inpopulation.ToString() +
                                       ",?)";
          }
          // The two placeholders appear in the text as Sex first and RhinoType last, and
          // positional binding needs the parameters added in that same order; nulls are sent as
          // empty strings.
          adapter.InsertCommand.Parameters.AddWithValue("@Sex", rhino.sex ?? "");
          adapter.InsertCommand.Parameters.AddWithValue("@RhinoType", rhinotype ?? "");

          // The command is given the connection only after its text and parameters are set, and
          // ExecuteNonQuery needs the connection already opened by open() at the start.
          adapter.InsertCommand.Connection = connection;
          adapter.InsertCommand.ExecuteNonQuery();
          break;
        case OP_TYPE.UPDATE:
          OleDbDataAdapter adapterU = new OleDbDataAdapter();
          OleDbCommand commandU = new OleDbCommand();
          // Helps deal with removing null fields in last section of function that are of string type.......
          System.Type rhinoType = rhino.GetType();
          // Sets every null public string property of rhino to "" so the Replace calls below do
          // not throw NullReferenceException. This changes the caller's object: after an UPDATE,
          // its null string properties read as "".
          IList<System.Reflection.PropertyInfo> properties = new List<System.Reflection.PropertyInfo>(rhinoType.GetProperties());
          foreach (System.Reflection.PropertyInfo property in properties)
          {
            if (property.PropertyType == typeof(string))
            {
              object objectvalue = property.GetValue(rhino, null);
              if (objectvalue == null)
              {
                property.SetValue(rhino, "", null);
              }

            }
          }

          adapterU.UpdateCommand = commandU;
          string query;
          query = "UPDATE tblRhino SET ";
          // Every text column is quoted and has its apostrophes doubled, while dates, coordinates,
          // notch number and mother id come from cRhino's string helpers and are spliced without
          // quotes.
          query = query + "RhinoName ='" + rhino.name.Replace("'", "''") + "',Sex ='" + rhino.sex.Replace("'", "''") + "'";
          // NotchNumber, MothersID, the dates and the DDS/DDE coordinates all go through helper
          // methods on cRhino instead of ToString(), so their exact SQL text is decided there.
          query = query + ",NotchNumber = " + rhino.notchstring();
          query = query + ",Clean =" + rhino.clean.ToString() + ", Area = '";
          query = query + rhino.area.Replace("'", "''") + "'";
          query = query + ",DateofBirth = " + rhino.dateofbirthtostring();
          query = query + ",AtMothersFoot = " + rhino.atmothersfoot.ToString() + ",InPopulation = " + rhino.inpopulation.ToString() + ",Notes = '"
                + rhino.notes.Replace("'", "''") + "',CalfName='" + rhino.calfname.Replace("'", "''") + "',MothersID=" + rhino.motherstring() + ",SectionID = "
                  + rhino.section.ToString() + ",NotchDate = " + rhino.notchdatestring() + ", TransmitterFreq = '" + rhino.transmitterfreq.Replace("'", "''") + "'";

          query = query + ",AntTransponder = '" + rhino.anttransponder.Replace("'", "''") + "', PosTransponder = '" + rhino.postransponder.Replace("'", "''") + "'" + ",NeckTransponder = '" + rhino.necktransponder.Replace("'", "''") + "',IntroductionDate = "
                                        + rhino.dateofintroductiontostring() + ",SourcePopulation = '" + rhino.sourcepopulation.Replace("'", "''") + "', BodyCondition = '" + rhino.bodycondition.Replace("'", "''") + "',CaptureDate = "
                                        + rhino.dateofcapturetostring() + ",CaptureDDS = " + rhino.captureddstostring() + ",CaptureDDE = " + rhino.captureddetostring() + ",Destination = '"
                                        + rhino.destination.Replace("'", "''") + "',SuccessfullTranslocation =" + rhino.successfulltranslocation.ToString() + ",CaptureComments = '" + rhino.capturecomments.Replace("'", "''") + "',DateCarcassFound = "
                                        + rhino.carcassdatetostring() + ",TimeSinceDeath = '" + rhino.timesincedeath.Replace("'", "''") + "'";
          query = query + ",DateOfDeath = " + rhino.dateofdeathtostring() + ",CauseOfDeath = '"
                                        + rhino.causeofdeath.Replace("'", "''") + "',HowCarcassFound = '"
                                        + rhino.howcarcassfound.Replace("'", "''") + "',PMConducted ="
                                        + rhino.pmconducted.ToString() + ",MortalityNotes = '";
          query = query + rhino.mortalitynotes.Replace("'", "''") + "'";
          // Boolean columns rely on bool.ToString() producing True or False, as in the INSERT
          // branch.
          query = query + ",PresumedDead =" + rhino.presumeddead.ToString() + ",SkullCollected ="
                                        + rhino.skullcollected.ToString()
                                        + ",HornsCollected =" + rhino.hornscollected.ToString() + ",SkullWhyNot = '"
                                        + rhino.skullwhynot.Replace("'", "''") + "',HornsWhyNot = '"
                                        + rhino.hornswhynot.Replace("'", "''") + "',SkullDestination = '"
                                        + rhino.skulldestination.Replace("'", "''") + "',SkullTag = '"
                                        + rhino.skulltagno.Replace("'", "''") + "'";
          query = query + ",AntHornDestination = '" + rhino.anthorndestination.Replace("'", "''") + "',AntHornTagNo = '"
                                        + rhino.anthorntagno.Replace("'", "''") + "',AntHornMass = '"
                                        + rhino.anthornmass.Replace("'", "''") + "',AntHornLength = '"
                                        + rhino.anthornlength.Replace("'", "''") + "',AntHornBasalCircum = '"
                                        + rhino.anthornbasalcircum.Replace("'", "''") + "',PosHornDestination = '"
                                        + rhino.poshorndestination.Replace("'", "''") + "',PosHornTagNo = '"
                                        + rhino.poshorntagno.Replace("'", "''") + "',PosHornMass = '"
                                        + rhino.poshornmass.Replace("'", "''") + "',PosHornLength = '"
                                        + rhino.poshornlength.Replace("'", "''") + "',PosHornBasalCircum = '" + rhino.poshornbasalcircum.Replace("'", "''")
                                        + "'";
          // SireID is written with plain ToString(), unlike MothersID which goes through
          // motherstring().
          query = query + ",MortalityDDS = " + rhino.mortalityddstostring() + ",MortalityDDE = "
                                        + rhino.mortalityddetostring() + ",MortalityArea ='"
                                        + rhino.mortalityarea.Replace("'", "''") + "',CaptureArea = '"
                                        + rhino.capturearea.Replace("'", "''") + "',IntroductionArea = '"
                                        + rhino.introductionarea.Replace("'", "''") + "',IntroductionDDS = "
                                        + rhino.introductionddstostring() + ",IntroductionDDE = "
                                        + rhino.introductionddetostring() + ",NotchDDS = " + rhino.notchddsstring()
                                        + ",NotchDDE = " + rhino.notchddestring() + ",NotchArea = '"
                                        + rhino.notcharea.Replace("'", "''") + "',IgnoreInPopEstimate = "
                                        + rhino.ignoreinpopestimate.ToString() + ",DateOwnershipConferred = "
                                        + rhino.dateofownershiptostring() + ",Ownership = '" + rhino.ownership.Replace("'", "''")
                                        + "',AgeAtDeathHitchins ='" + rhino.ageatdeathhitchins.Replace("'", "''")
                                        + "',AgeAtDeathGoddard ='" + rhino.ageatdeathgoddard.Replace("'", "''")
                                        + "',EarthRangerID = '" + rhino.earthrangerid.Replace("'", "''") + "',SireID = " + rhino.sireid.ToString()
                                        + " WHERE RhinoID  = " + rhino.ID.ToString();

          adapterU.UpdateCommand.CommandText = query;

          adapterU.UpdateCommand.Connection = connection;
          adapterU.UpdateCommand.ExecuteNonQuery();
          break;
        case OP_TYPE.DELETE:


          OleDbDataAdapter adapterD = new OleDbDataAdapter();
          OleDbCommand commandD = new OleDbCommand();
          adapterD.DeleteCommand = commandD;

          // The rhino row is deleted first; the later calf lookup filters on MothersID, not on the
          // deleted row, so it still finds the calves.
          adapterD.DeleteCommand.CommandText = "DELETE FROM tblRhino WHERE (RhinoID = " + rhino.ID.ToString() + ")";
          adapterD.DeleteCommand.Connection = connection;
          adapterD.DeleteCommand.ExecuteNonQuery();
          // Reuses the same command object with new text; the connection assigned above stays
          // attached.
          adapterD.DeleteCommand.CommandText = "DELETE FROM tblRhinoSighting WHERE (RhinoID = " + rhino.ID.ToString() + ")";
          adapterD.DeleteCommand.ExecuteNonQuery();
          // need now to find any rhinos whose mother is this rhino and delete that ID and replace with nothing.

          OleDbDataAdapter adapterU1 = new OleDbDataAdapter();
          OleDbCommand commandU1 = new OleDbCommand();
          adapterU1.UpdateCommand = commandU1;
          adapterU1.UpdateCommand.Connection = connection;


          // Calves are found by MothersID equal to the deleted ID, and each one is updated
          // separately by its own RhinoID, so a mother with three calves runs three UPDATE
          // statements.
          OleDbDataAdapter calvesAdapter = new OleDbDataAdapter("Select * FROM tblRhino WHERE MothersID = " + rhino.ID.ToString(), connection);
          DataTable calves = new DataTable();
          calvesAdapter.Fill(calves);
          foreach (System.Data.DataRow row in calves.Rows)
          {
            // Setting MothersID to NULL leaves each calf in tblRhino with no mother rather than
            // removing the calf.
            adapterU1.UpdateCommand.CommandText = "UPDATE tblRhino SET MothersID = NULL WHERE RhinoID = " + row["RhinoID"].ToString();
            adapterU1.UpdateCommand.ExecuteNonQuery();
          }


          break;

      }
      close();


    }

    //get the samples for a rhino
    public BindingList<cGeneticSample> getsamples(double rhinoid)
    {
      // Returns a BindingList so the result can be bound directly; an ID with no samples gives an
      // empty list.
      BindingList<cGeneticSample> samples = new BindingList<cGeneticSample>();
      // returnDataTable opens and closes the connection itself, so this method makes no open() or
      // close() call of its own. A rhinoid of 42 produces the clause "WHERE RhinoID =42".
      DataTable d = returnDataTable("tblGeneticSample", "WHERE RhinoID =" + rhinoid.ToString());
      foreach (DataRow da in d.Rows)
      {
        cGeneticSample g = new cGeneticSample();
        g.id = da.Field<Int32>("GeneticSampleID");
        // Reading SampleDate as DateTime? turns a DBNull date into null instead of throwing, and
        // the string columns read DBNull as null.
        g.sampleDate = da.Field<DateTime?>("SampleDate");
        g.sampleSource = da.Field<string>("SampleSource");
        g.uniqueSampleNumber = da.Field<string>("UniqueSampleNumber");
        samples.Add(g);

      }
      return samples;
    }

    //update the samples for a rhino
    public void updateGenetics(BindingList<cGeneticSample> samples, List<cGeneticSample> samplestodelete, double ID)
    {
      open();
      foreach (cGeneticSample sample in samples)
      {
        // id 0 marks a sample that has no row yet; any other id is treated as an existing
        // GeneticSampleID.
        if (sample.id == 0)  //is a new element - do an insert
        {
          OleDbDataAdapter adapter = new OleDbDataAdapter();
          OleDbCommand command = new OleDbCommand();
          adapter.InsertCommand = command;
          // The placeholders are UniqueSampleNumber then SampleSource, with the date helper's text
          // spliced between them, so the parameters below must be added in that order.
          adapter.InsertCommand.CommandText = "INSERT INTO tblGeneticSample(RhinoID,UniqueSampleNumber,SampleDate,SampleSource) VALUES ("
                                       + ID.ToString() + ",?," + sample.datetostring() + ",? )";
          // Null sample number or source is sent as an empty string rather than as DBNull.
          adapter.InsertCommand.Parameters.AddWithValue("@UniqueSampleNumber", sample.uniqueSampleNumber ?? "");
          adapter.InsertCommand.Parameters.AddWithValue("@SampleSource", sample.sampleSource ?? "");

          adapter.InsertCommand.Connection = connection;
          adapter.InsertCommand.ExecuteNonQuery();
        }
        else
        {
          OleDbDataAdapter adapterU = new OleDbDataAdapter();
          OleDbCommand commmandU = new OleDbCommand();
          adapterU.UpdateCommand = commmandU;
          // The UPDATE text has the same placeholder order as the INSERT, UniqueSampleNumber
          // before SampleSource, matching the order the parameters are added.
          adapterU.UpdateCommand.CommandText = "UPDATE tblGeneticSample SET UniqueSampleNumber = ?,SampleDate =" + sample.datetostring() +
                                               ",SampleSource = ? WHERE GeneticSampleID  = " + sample.id.ToString();
          adapterU.UpdateCommand.Parameters.AddWithValue("@UniqueSampleNumber", sample.uniqueSampleNumber ?? "");
          adapterU.UpdateCommand.Parameters.AddWithValue("@SampleSource", sample.sampleSource ?? "");
          adapterU.UpdateCommand.Connection = connection;
          adapterU.UpdateCommand.ExecuteNonQuery();
        }
      }

      // now delete samples that are in this array
      foreach (cGeneticSample sample in samplestodelete)
      {
        OleDbDataAdapter adapter = new OleDbDataAdapter();
        OleDbCommand command = new OleDbCommand();
        adapter.DeleteCommand = command;
        // Deletion is by GeneticSampleID only, so a sample in samplestodelete with id 0 matches no
        // existing row and nothing is deleted.
        adapter.DeleteCommand.CommandText = "DELETE FROM tblGeneticSample WHERE (GeneticSampleID = " + sample.id.ToString() + ")";
        adapter.DeleteCommand.Connection = connection;
        adapter.DeleteCommand.ExecuteNonQuery();

      }


      // If any statement above throws, close() is not reached and the statements that already ran
      // stay applied.
      close();


    }



  }

}
