/*
 * Builds the yearly status report for one rhino species as a PDF, after the user picks a file
 * name, and then hands the finished file to Process.Start. It reads reserve, area and section rows
 * through the class's database helper and gets population tables for 31 December and 1 January
 * from returnPopTable. It sorts animals into green, orange and red counts by the days since their
 * last sighting, and writes numbered sections: header details, a summary table, estimates, sex and
 * age structure, introductions, mortalities, removals, growth and fecundity, notching needs, a
 * mortality appendix and a population summary. The introduction, death, carcass and removal counts
 * filter one in-memory rhino table, and the tables listing those animals reuse the same filters.
 * The document must be opened before content is added, page size changes apply only from the next
 * new page, and the document is closed before the file is opened.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using System.IO;

namespace MelleNo
{
    internal partial class cPDFPrinter
    {  
        /// <summary>
        /// year must be text that forms a date when "-01-01" or "-12-31" is appended, because it is
        /// parsed into the start and end fields. rhinospecies is compared literally with "Black",
        /// written into titles, and embedded in the rhino query. The method also works through the
        /// class fields data, start, end and the counters, so it sets data, start and end before
        /// anything else.
        /// </summary>
        private void createyearlyreport(string year, string rhinospecies)
        {
            // A new database helper is created from the configured location on every call and kept
            // in the data field. Every query below goes through it, and returnPopTable receives it
            // as an argument.
            data = new cDatabase(GlobalVars.Current.databaselocation);

            // start is midnight on 1 January and end is midnight at the start of 31 December. The
            // date filters below use >= start and <= end, so a stored date on 31 December counts
            // only if its time of day is midnight.
            start = Convert.ToDateTime(year + "-01-01");
            end = Convert.ToDateTime(year + "-12-31");

            PdfWriter writer;
            Document doc = new Document();
            // The save dialog is set up again on each call, and the default file name is the same
            // text later given to the page event as the document name. If the dialog is cancelled,
            // the method ends without creating a file.
            sfOutput.Title = "Select filename for interim report";
            sfOutput.Filter = "PDF Document|*.pdf";
            sfOutput.DefaultExt = "pdf";
            sfOutput.FileName = GlobalVars.Current.reservename + " " + rhinospecies + " Rhino Annual Status Report " + year;
            DialogResult dlg = sfOutput.ShowDialog();

            if (dlg == DialogResult.OK)
            {
                FileStream file;
                try
                {
                    // FileMode.Create replaces an existing file of the same name. Any exception
                    // from opening the stream or creating the writer, for example when another
                    // program holds the file open, shows a message and leaves the method before
                    // the document is opened.
                    writer = PdfWriter.GetInstance(doc, file = new FileStream(sfOutput.FileName, FileMode.Create));
                }
                catch
                {
                    MessageBox.Show("Unable to access the file. Make sure the file is not already open"); return;
                }
                // The file is closed when the method ends, also when the report fails half-way;
                // doc.Close() flushes the stream but leaves it open.
                using FileStream closing = file;

                // The page event object is attached before doc.Open, so it is already in place
                // when the first page starts. Its documentname gets the same text as the default
                // file name.
                pdfPage pdfp = new pdfPage();
                pdfp.documentname = GlobalVars.Current.reservename + " " + rhinospecies + " Rhino Annual Status Report " + year;
                writer.PageEvent = pdfp;

                //Open the document
                doc.SetPageSize(PageSize.A4);
                // Page size and margins must be set before Open to apply to the first page.
                // SetMargins takes left, right, top and bottom in points, which leaves a larger
                // bottom margin than the other three.
                doc.SetMargins(10, 10, 10, 20);
                doc.Open();

                // Each header line is a Paragraph built from chunks, with a bold label followed by
                // a plain value, so a single line can mix fonts. The title uses the report title
                // rather than the reserve name.
                Paragraph para = new Paragraph(GlobalVars.Current.reporttitle + " " + rhinospecies + " Rhinoceros Annual Status Report – " + year, timesHeading);
                para.SetAlignment("CENTER");
                para.SpacingAfter = 15;
                doc.Add(para);

                para = new Paragraph();
                Chunk chunk = new Chunk("REPORTING YEAR:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk(year, timesSmall); para.Add(chunk);
                chunk = new Chunk("          (Reports cover January to December)", timesSmallBold); para.Add(chunk);
                para.SetAlignment("LEFT");
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("RESERVE/PARK/AREA NAME:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk(GlobalVars.Current.reservename, timesSmall); para.Add(chunk);
                para.SetAlignment("LEFT");
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("CONSERVATION AUTHORITY:  ", timesSmallBold); para.Add(chunk);
                // When brepsite is true, the reserve name fills the conservation authority line.
                // Otherwise the report title is used, as in the heading.
                if (GlobalVars.Current.brepsite) { chunk = new Chunk(GlobalVars.Current.reservename, timesSmall); }
                else { chunk = new Chunk(GlobalVars.Current.reporttitle, timesSmall); }
                para.Add(chunk);
                para.SetAlignment("LEFT");
                para.SpacingAfter = 5;
                doc.Add(para);

                // The subspecies line appears only when rhinospecies is exactly "Black". The
                // comparison is case-sensitive, so any other spelling leaves the line out.
                if (rhinospecies == "Black")
                {
                    para = new Paragraph();
                    chunk = new Chunk("               • Tormetro subspecies:  ", timesSmallBold); para.Add(chunk);
                    chunk = new Chunk("D. bicornis minor", timesSmall); para.Add(chunk);
                    para.SetAlignment("LEFT");
                    doc.Add(para);
                }

                para = new Paragraph();
                chunk = new Chunk("               • Total property size (ha):  ", timesSmallBold); para.Add(chunk);
                // areatable is read once and used for both area lines. If the query returns no
                // rows, Rows[0] throws. If the column is null, Field<double> throws. Either way
                // the catch prints N/A here, and None on the unavailable-area line.
                DataTable areatable = data.returnDataTable("qryArea", "Where ReserveID = " + GlobalVars.Current.reserve);
                try { chunk = new Chunk(areatable.Rows[0].Field<double>("TotalSize").ToString(), timesSmall); para.Add(chunk); }
                catch (Exception) { chunk = new Chunk("N/A", timesSmall); para.Add(chunk); }
                para.SetAlignment("LEFT");

                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("               • Area (ha) not available to rhino:  ", timesSmallBold); para.Add(chunk);
                try { chunk = new Chunk(areatable.Rows[0].Field<double>("TotalNotAvailable").ToString(), timesSmall); para.Add(chunk); }
                catch (Exception) { chunk = new Chunk("None", timesSmall); para.Add(chunk); }
                para.SetAlignment("LEFT");
                para.SpacingAfter = 5;
                doc.Add(para);

                // The reserve row is read without a row check. If no row matches, Rows[0] throws
                // and the report stops there, while the using declaration still closes the file. A
                // null column prints as an empty string through ToString.
                DataTable reservetable = data.returnDataTable("tblReserve", "WHERE ReserveID =" + GlobalVars.Current.reserve);
                para = new Paragraph();
                chunk = new Chunk("Author’s Of Report:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk(reservetable.Rows[0]["ReportingOfficer"].ToString(), timesSmall); para.Add(chunk);




                chunk = new Chunk("                                                   Date:  ", timesSmallBold); para.Add(chunk);
                // The date printed beside the author is the day the report is generated, not a
                // date inside the report year.
                chunk = new Chunk(DateTime.Now.ToString("dd/MM/yyyy"), timesSmall); para.Add(chunk);
                para.SetAlignment("LEFT");
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("Contact Person:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk(reservetable.Rows[0]["ContactPerson"].ToString(), timesSmall); para.Add(chunk);
                para.SetAlignment("LEFT");
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("Phone:  ", timesSmallBold); para.Add(chunk);
                // The trailing spaces after the phone and email values pad the centred line so the
                // two pairs stay apart.
                chunk = new Chunk(reservetable.Rows[0]["ContactPhone"].ToString() + "             ", timesSmall); para.Add(chunk);
                chunk = new Chunk("Email:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk(reservetable.Rows[0]["ContactEmail"].ToString() + "             ", timesSmall); para.Add(chunk);
                para.SetAlignment("CENTER");
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("ACKNOWLEDGEMENTS:  ", timesSmallBold); para.Add(chunk);
                doc.Add(para);

                // PdfPTable fills cells left to right and starts a new row after every three
                // cells. The header adds three cells, and each section adds exactly three: name,
                // size and responsible person. With no sections, only the header row is drawn.
                PdfPTable acktable = new PdfPTable(3);
                acktable.WidthPercentage = 80;
                acktable.DefaultCell.Padding = 3;
                acktable.SpacingBefore = 3;
                acktable.SpacingAfter = 5;

                acktable.AddCell(new Phrase("SUB-AREA NAME (if applicable)", timesSmallBold));
                acktable.AddCell(new Phrase("SIZE (ha)", timesSmallBold));
                acktable.AddCell(new Phrase("AUTHOR(S) AND ACKNOWLEDGEMENTS", timesSmallBold));
                DataTable sectiontable = data.returnDataTable("tblSection", "WHERE ReserveID =" + GlobalVars.Current.reserve);
                foreach (DataRow row in sectiontable.Rows)
                {
                    acktable.AddCell(new Phrase(row["SectionName"].ToString(), timesSmall));
                    acktable.AddCell(new Phrase(row["Size_ha"].ToString(), timesSmall));
                    acktable.AddCell(new Phrase(row["ResponsiblePerson"].ToString(), timesSmall));
                }
                doc.Add(acktable);

                para = new Paragraph();
                chunk = new Chunk(" Summary table of " + rhinospecies + " rhino information for the current reporting year:  ", timesSmallBold); para.Add(chunk);
                doc.Add(para);

                // The acktable variable is reused for the two-column summary table. Widths 2 and 1
                // make the label column twice as wide as the value column.
                acktable = new PdfPTable(2);
                acktable.WidthPercentage = 80;
                acktable.DefaultCell.Padding = 3;
                acktable.SpacingBefore = 3;
                acktable.SpacingAfter = 5;
                float[] widthstableset3 = new float[] { 2, 1 };
                acktable.SetWidths(widthstableset3);

                // The empty cell and "For the current year" form the header row, and each label
                // and value pair below forms one row.
                acktable.AddCell(new Phrase("", timesSmallBold));

                acktable.AddCell(new Phrase("For the current year", timesSmallBold));


                // poptable is the population as of end, taken from returnPopTable, and it is
                // reused later for the age table and the notching list. Each row adds to the three
                // counters by its days since last sighting, and the counts nest: green within
                // orange within red. For example, 200 days adds one to all three, 800 days adds to
                // red and orange, and 2000 days or no sighting adds to red only.
                DataTable poptable = returnPopTable(data, end, rhinospecies);
                foreach (DataRow row in poptable.Rows)
                {
                    if (row["TimeSinceLastSighting"] == DBNull.Value) { redestimate = redestimate + 1; }
                    else
                    {
                        if (Convert.ToDouble(row["TimeSinceLastSighting"]) <= 365) { redestimate = redestimate + 1; orangeestimate = orangeestimate + 1; greenestimate = greenestimate + 1; }
                        else if (Convert.ToDouble(row["TimeSinceLastSighting"]) <= 1095) { redestimate = redestimate + 1; orangeestimate = orangeestimate + 1; }
                        else if (Convert.ToDouble(row["TimeSinceLastSighting"]) > 1095) { redestimate = redestimate + 1; }

                    }
                }
                acktable.AddCell(new Phrase("Population estimate (N) at 31 December:", timesSmallBold));
                // The population estimate printed for 31 December is the orange count, which
                // covers the animals last seen within 1095 days of end.
                acktable.AddCell(new Phrase(orangeestimate.ToString() + " (Orange) ", timesSmallOrange));

                // births holds every non-system rhino of this type born on or before 31 December,
                // and those with no date of birth, as the introductions and removals below need.
                // The embedded species text has its single quotes doubled so it stays inside the
                // SQL string literal, and the # delimiters are Access date-literal syntax. The
                // counts and tables that follow all filter this one table in memory.
                DataTable births = data.returnDataTable("tblRhino", "WHERE (DateOfBirth <= #" + end.ToString("yyyy-MM-dd", culture) + "# OR DateOfBirth IS NULL) AND SystemRhino = False AND RhinoType ='" + (rhinospecies ?? "").Replace("'", "''") + "'");
                // These two counts are filled by the calf loop below. Their sum is then checked
                // against the number of calves.
                int birthstoclean = 0;
                int birthstorecognisable = 0;
                int totalbirths;

                // The calves are the non-ignored animals in births born in the report year. Because
                // it is a LINQ query, it is re-evaluated each time it is enumerated or counted.
                var calves = from calf in births.AsEnumerable() where !calf.Field<bool>("IgnoreInPopEstimate") && calf.Field<DateTime?>("DateOfBirth") >= start
                             select calf;
         
                foreach (DataRow row in calves)
                {
                    // Each calf is matched to the row whose RhinoID equals its MothersID. The
                    // birth is counted against the mother's Clean flag: a recognisable mother adds
                    // to birthstorecognisable and a clean mother adds to birthstoclean. A calf whose
                    // mother is missing from births, or whose MothersID is null, adds to neither
                    // count.
                    var mother = from mom in births.AsEnumerable()
                                 where mom.Field<int?>("RhinoID") == row.Field<int?>("MothersID")
                                 select mom;

                    foreach (DataRow innerrow in mother)
                    {
                        if (innerrow.Field<bool>("Clean") == false) { birthstorecognisable = birthstorecognisable + 1; }
                        else { birthstoclean = birthstoclean + 1; }

                    }

                }

                totalbirths = birthstorecognisable + birthstoclean;
                // calves.Count() runs the query over births again. If some calves matched no
                // mother, the sum is smaller and the warning is shown, but the report carries on
                // with the lower birth counts.
                if (totalbirths < calves.Count()) { MessageBox.Show("One or more calves born this year do not have a mother allocated. The report will be inacurate until this is fixed"); }

                acktable.AddCell(new Phrase("Number of births to recognisable females:", timesSmallBold));
                acktable.AddCell(new Phrase(birthstorecognisable.ToString(), timesSmall));



                acktable.AddCell(new Phrase("Estimated number of births to clean females:", timesSmallBold));
                acktable.AddCell(new Phrase(birthstoclean.ToString(), timesSmall));

                // introductions counts rows with no date of birth whose IntroductionDate falls
                // within the year and which are not flagged DisplayOnPopulationReport. A
                // comparison on a null DateTime? is false, so rows with no IntroductionDate drop
                // out. The introductions table applies the same filter, so this count equals its
                // number of rows.
                int introductions = births.AsEnumerable().Where(d => d.Field<bool>("SystemRhino") == false && d.Field<DateTime?>("DateOfBirth") == null && d.Field<DateTime?>("IntroductionDate") >= start && d.Field<DateTime?>("IntroductionDate") <= end && d.Field<bool>("DisplayOnPopulationReport") == false).Count();

                // deaths counts animals not ignored in the estimate whose DateOfDeath lies between
                // start and end. A null date fails both comparisons and is not counted. The
                // mortalities table and the appendix use the same conditions.
                int deaths = births.AsEnumerable().Where(death => death.Field<DateTime?>("DateOfDeath") >= start && death.Field<DateTime?>("DateOfDeath") <= end && death.Field<bool>("IgnoreInPopEstimate") == false).Count();

                // carcasses counts every row in births whose name ends in U, with no date
                // condition. Substring(Length - 1) takes that last character.
                int carcasses = births.AsEnumerable().Where(death => death.Field<string>("RhinoName").Substring(death.Field<string>("RhinoName").Length - 1) == "U").Count();

                // removals counts every row with no date of birth, not flagged for the population
                // report, and with ExitAtDeath true. The condition has no date range, and the
                // removals table lists exactly these rows.
                int removals = births.AsEnumerable().Where(death => death.Field<bool>("SystemRhino") == false && death.Field<DateTime?>("DateOfBirth") == null && death.Field<bool>("DisplayOnPopulationReport") == false && death.Field<bool>("ExitAtDeath") == true).Count();


                acktable.AddCell(new Phrase("Number of " + rhinospecies + " rhino introduced:", timesSmallBold));
                acktable.AddCell(new Phrase(introductions.ToString(), timesSmall));
               
                acktable.AddCell(new Phrase("Number of deaths this year of known animals:", timesSmallBold));
                acktable.AddCell(new Phrase((deaths).ToString(), timesSmall));

                acktable.AddCell(new Phrase("Number of carcasses to which an ID cannot yet be assigned:", timesSmallBold));
                acktable.AddCell(new Phrase(carcasses.ToString(), timesSmall));

                acktable.AddCell(new Phrase("Number of " + rhinospecies + " rhino removed:", timesSmallBold));
                acktable.AddCell(new Phrase(removals.ToString(), timesSmall));

                doc.Add(acktable);



                // NewPage moves section 1 onto a fresh portrait page, after the summary table.
                doc.NewPage();
                //Report Updates

                para = new Paragraph();
                chunk = new Chunk("1. Report Updates / Additional Information", timesHeading); para.Add(chunk);
                doc.Add(para);

                para = new Paragraph();
                // comments is a class field holding free text. It is printed as one plain
                // paragraph under the heading.
                chunk = new Chunk(comments, timesSmall); para.Add(chunk);
                para.SpacingAfter = 10;
                doc.Add(para);

                // POPULATION ESTIMATE
                para = new Paragraph();
                chunk = new Chunk("2. Population Estimates", timesHeading); para.Add(chunk);
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("  • Population estimation method:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("Completely Known Population", timesSmall); para.SpacingAfter = 5; para.Add(chunk);

                doc.Add(para);





                para = new Paragraph();
                chunk = new Chunk("Notes:   ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("  This is notes to the population estimate summary ", timesSmall); para.Add(chunk);
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph();
                // SetTextRise lifts the 1 and the 2 by five points so they read as raised note
                // marks. The same raised marks start the notes below the table.
                chunk = new Chunk(rhinospecies + "rhino population estimate (Refer to Notes ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("1", timesSmallBold); chunk.SetTextRise(5.0f); para.Add(chunk);
                chunk = new Chunk(" and ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("2", timesSmallBold); chunk.SetTextRise(5.0f); para.Add(chunk);
                chunk = new Chunk("below)", timesSmallBold); para.Add(chunk);
                para.SpacingAfter = 5;
                doc.Add(para);

                // The three columns give one header row and one value row. The values are the
                // green, orange and red counters filled from poptable, each in its own colour
                // font.
                PdfPTable pestable = new PdfPTable(3);
                pestable.WidthPercentage = 80;
                pestable.DefaultCell.Padding = 3;
                pestable.SpacingBefore = 5;
                pestable.SpacingAfter = 5;

                pestable.AddCell(new Phrase("Minimum Estimate (Green Code animals)", timesSmallBold));
                pestable.AddCell(new Phrase("Actual Estimate (Green + Orange Code)", timesSmallBold));
                pestable.AddCell(new Phrase("Max Estimate (Green + Orange + Red Code)", timesSmallBold));
                pestable.AddCell(new Phrase(greenestimate.ToString(), timesSmallGreen));
                pestable.AddCell(new Phrase(orangeestimate.ToString(), timesSmallOrange));
                pestable.AddCell(new Phrase(redestimate.ToString(), timesSmallRed));

                doc.Add(pestable);

                para = new Paragraph();
                chunk = new Chunk("1", timesSmallBold); chunk.SetTextRise(5.0f); para.Add(chunk);
                chunk = new Chunk("Note", timesSmallBold); para.Add(chunk);
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("Green Code:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("Recognisable + associates + known clean animals re-sighted during the year under review.", timesSmall); para.Add(chunk);
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("Orange Code:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("Recognisable animals not re-sighted in the year under review, but seen in the two years prior to the year under review", timesSmall); para.Add(chunk);
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("Red code:  ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("Recognisable animals not re-sighted in the year under review, but seen in the two years prior to the year under review", timesSmall); para.Add(chunk);
                doc.Add(para);

                para = new Paragraph();
                chunk = new Chunk("2", timesSmallBold); chunk.SetTextRise(5.0f); para.Add(chunk);
                chunk = new Chunk("Note:", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("Recognisable animals not re-sighted for last 5 years must be removed from the population estimate.", timesSmall); para.Add(chunk);
                para.SpacingAfter = 8;
                doc.Add(para);


                para = new Paragraph("Discussion:  (relevant discussion about the population estimate(s))", timesSmallBold); doc.Add(para);

                para = new Paragraph("", timesSmall); doc.Add(para);


                doc.NewPage();
                //SEX AND AGE STRUCTURE SUMMARY
                para = new Paragraph();
                chunk = new Chunk("3. Sex and age structure", timesHeading); para.Add(chunk);
                para.SpacingAfter = 5;
                doc.Add(para);

                para = new Paragraph("Summarise sex and age data from three sources: Known Identifiable animals in the population; Clean animals; All sightings (complete and incomplete) in which the sex and age but not necessarily the ID of the animal was determined. Please note, if all animals are individually identifiable and known, only complete the table under the ‘Identifiable’ heading and ignore the other columns.", timesSmall);
                doc.Add(para);

                // There are 36 counters, one for each combination of group, sex and age class.
                // ident is for identifiable animals and clean for clean ones, and the letters A to
                // F are the first character of getagecat's result. cleantotal and identtotal go up
                // with each increment in their group, so they equal the sums of their columns.
                int identmaleA = 0;
                int identfemaleA = 0;
                int identunknownA = 0;
                int cleanmaleA = 0;
                int cleanfemaleA = 0;
                int cleanunknownA = 0;
                int identmaleB = 0;
                int identfemaleB = 0;
                int identunknownB = 0;
                int cleanmaleB = 0;
                int cleanfemaleB = 0;
                int cleanunknownB = 0;
                int identmaleC = 0;
                int identfemaleC = 0;
                int identunknownC = 0;
                int cleanmaleC = 0;
                int cleanfemaleC = 0;
                int cleanunknownC = 0;
                int identmaleD = 0;
                int identfemaleD = 0;
                int identunknownD = 0;
                int cleanmaleD = 0;
                int cleanfemaleD = 0;
                int cleanunknownD = 0;
                int identmaleE = 0;
                int identfemaleE = 0;
                int identunknownE = 0;
                int cleanmaleE = 0;
                int cleanfemaleE = 0;
                int cleanunknownE = 0;
                int identmaleF = 0;
                int identfemaleF = 0;
                int identunknownF = 0;
                int cleanmaleF = 0;
                int cleanfemaleF = 0;
                int cleanunknownF = 0;
                int cleantotal = 0;
                int identtotal = 0;



                // The five columns are age class, sex, identifiable, known clean and all
                // sightings. Cells added as plain strings use the table's default font rather than
                // the report fonts.
                PdfPTable agesextable = new PdfPTable(5); agesextable.SpacingBefore = 20; agesextable.SpacingAfter = 20; agesextable.WidthPercentage = 80;
                agesextable.AddCell("Age Class");
                agesextable.AddCell("Sex");
                agesextable.AddCell("Identifiable");
                agesextable.AddCell("Known Clean");
                agesextable.AddCell("All Sightings");

                // orangeset keeps the animals last seen within 1095 days. The lifted <= is false
                // for a null TimeSinceLastSighting, so animals never sighted are left out. This is
                // the same set counted as the orange estimate.
                var orangeset = from seen in poptable.AsEnumerable() where seen.Field<double?>("TimeSinceLastSighting") <= 1095 select seen;

                foreach (DataRow animal in orangeset)
                {
                    // Age is measured at 31 December of the report year in 365-day years, rounded
                    // to two decimals. For example, an animal born five and a half years before
                    // that date is about 2009 days old, which gives 5.5. Each row in orangeset
                    // needs a DateOfBirth that reads as a date, because the text is parsed here.
                    DateTime? dateofbirth = Convert.ToDateTime(animal["DateOfBirth"].ToString());
                    DateTime today = DateTime.ParseExact(year + "-12-31", "yyyy-MM-dd", culture);
                    TimeSpan diff = today.Subtract(dateofbirth.Value);

                    // Clean animals that are not at their mother's foot go to the clean columns.
                    // All the others, including clean calves still at foot, go to the identifiable
                    // columns.
                    if (animal.Field<bool>("Clean") == true && animal.Field<bool>("AtMothersFoot") == false)
                    {

                        // Only the exact strings Male, Female and Unknown are counted, so any
                        // other Sex value adds to no counter. getagecat is called once for each
                        // letter, but only the test that matches its first character succeeds, so
                        // each animal adds one to one counter and one to its group total. A result
                        // whose first letter is not A to F adds to nothing.
                        if (animal.Field<string>("Sex") == "Male")
                        {
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "F") { cleanmaleF = cleanmaleF + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "E") { cleanmaleE = cleanmaleE + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "D") { cleanmaleD = cleanmaleD + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "C") { cleanmaleC = cleanmaleC + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "B") { cleanmaleB = cleanmaleB + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "A") { cleanmaleA = cleanmaleA + 1; cleantotal = cleantotal + 1; }
                        }

                        if (animal.Field<string>("Sex") == "Female")
                        {
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "F") { cleanfemaleF = cleanfemaleF + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "E") { cleanfemaleE = cleanfemaleE + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "D") { cleanfemaleD = cleanfemaleD + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "C") { cleanfemaleC = cleanfemaleC + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "B") { cleanfemaleB = cleanfemaleB + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "A") { cleanfemaleA = cleanfemaleA + 1; cleantotal = cleantotal + 1; }
                        }

                        if (animal.Field<string>("Sex") == "Unknown")
                        {
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "F") { cleanunknownF = cleanunknownF + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "E") { cleanunknownE = cleanunknownE + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "D") { cleanunknownD = cleanunknownD + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "C") { cleanunknownC = cleanunknownC + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "B") { cleanunknownB = cleanunknownB + 1; cleantotal = cleantotal + 1; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "A") { cleanunknownA = cleanunknownA + 1; cleantotal = cleantotal + 1; }
                        }
                    }

                    else
                    {
                        // The identifiable branch runs the same six letter tests as the clean
                        // branch, adding to the ident counters and identtotal instead.
                        if (animal.Field<string>("Sex") == "Male")
                        {
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "F") { identmaleF = identmaleF + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "E") { identmaleE = identmaleE + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "D") { identmaleD = identmaleD + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "C") { identmaleC = identmaleC + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "B") { identmaleB = identmaleB + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "A") { identmaleA = identmaleA + 1; identtotal++; }
                        }

                        if (animal.Field<string>("Sex") == "Female")
                        {
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "F") { identfemaleF = identfemaleF + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "E") { identfemaleE = identfemaleE + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "D") { identfemaleD = identfemaleD + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "C") { identfemaleC = identfemaleC + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "B") { identfemaleB = identfemaleB + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "A") { identfemaleA = identfemaleA + 1; identtotal++; }
                        }

                        if (animal.Field<string>("Sex") == "Unknown")
                        {
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "F") { identunknownF = identunknownF + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "E") { identunknownE = identunknownE + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "D") { identunknownD = identunknownD + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "C") { identunknownC = identunknownC + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "B") { identunknownB = identunknownB + 1; identtotal++; }
                            if (getagecat(Math.Round((diff.TotalDays / 365), 2)).Substring(0, 1) == "A") { identunknownA = identunknownA + 1; identtotal++; }
                        }
                    }
                }
                // greycell is a single shaded, empty cell object. It is added five times to draw a
                // full separator row after each age class.
                PdfPCell greycell = new PdfPCell();
                greycell.BackgroundColor = BaseColor.LightGray;
                // Each age class gives four rows of five cells: Male, Female and Unknown with
                // identifiable, clean and their sum, then a TOTAL row adding up the three sexes.
                // For example, 2 identifiable and 1 clean adult males show 2, 1 and 3, and the All
                // Sightings column is always the identifiable plus clean figure of its row.
                agesextable.AddCell("A");
                agesextable.AddCell("Male");
                agesextable.AddCell(identmaleA.ToString());
                agesextable.AddCell(cleanmaleA.ToString());
                agesextable.AddCell((identmaleA + cleanmaleA).ToString());



                agesextable.AddCell("A");
                agesextable.AddCell("Female");
                agesextable.AddCell(identfemaleA.ToString());
                agesextable.AddCell(cleanfemaleA.ToString());
                agesextable.AddCell((identfemaleA + cleanfemaleA).ToString());


                agesextable.AddCell("A");
                agesextable.AddCell("Unknown");
                agesextable.AddCell(identunknownA.ToString());
                agesextable.AddCell(cleanunknownA.ToString());
                agesextable.AddCell((identunknownA + cleanunknownA).ToString());


                agesextable.AddCell("A");
                agesextable.AddCell("TOTAL");
                agesextable.AddCell((identmaleA + identfemaleA + identunknownA).ToString());
                agesextable.AddCell((cleanmaleA + cleanfemaleA + cleanunknownA).ToString());
                agesextable.AddCell((identmaleA + identfemaleA + identunknownA + cleanmaleA + cleanfemaleA + cleanunknownA).ToString());

                agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell);

                agesextable.AddCell("B");
                agesextable.AddCell("Male");
                agesextable.AddCell(identmaleB.ToString());
                agesextable.AddCell(cleanmaleB.ToString());
                agesextable.AddCell((identmaleB + cleanmaleB).ToString());


                agesextable.AddCell("B");
                agesextable.AddCell("Female");
                agesextable.AddCell(identfemaleB.ToString());
                agesextable.AddCell(cleanfemaleB.ToString());
                agesextable.AddCell((identfemaleB + cleanfemaleB).ToString());

                agesextable.AddCell("B");
                agesextable.AddCell("Unknown");
                agesextable.AddCell(identunknownB.ToString());
                agesextable.AddCell(cleanunknownB.ToString());
                agesextable.AddCell((identunknownB + cleanunknownB).ToString());


                agesextable.AddCell("B");
                agesextable.AddCell("TOTAL");
                agesextable.AddCell((identmaleB + identfemaleB + identunknownB).ToString());
                agesextable.AddCell((cleanmaleB + cleanfemaleB + cleanunknownB).ToString());
                agesextable.AddCell((identmaleB + identfemaleB + identunknownB + cleanmaleB + cleanfemaleB + cleanunknownB).ToString());

                agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell);


                agesextable.AddCell("C");
                agesextable.AddCell("Male");
                agesextable.AddCell(identmaleC.ToString());
                agesextable.AddCell(cleanmaleC.ToString());
                agesextable.AddCell((identmaleC + cleanmaleC).ToString());




                agesextable.AddCell("C");
                agesextable.AddCell("Female");
                agesextable.AddCell(identfemaleC.ToString());
                agesextable.AddCell(cleanfemaleC.ToString());
                agesextable.AddCell((identfemaleC + cleanfemaleC).ToString());


                agesextable.AddCell("C");
                agesextable.AddCell("Unknown");
                agesextable.AddCell(identunknownC.ToString());
                agesextable.AddCell(cleanunknownC.ToString());
                agesextable.AddCell((identunknownC + cleanunknownC).ToString());


                agesextable.AddCell("C");
                agesextable.AddCell("TOTAL");
                agesextable.AddCell((identmaleC + identfemaleC + identunknownC).ToString());
                agesextable.AddCell((cleanmaleC + cleanfemaleC + cleanunknownC).ToString());
                agesextable.AddCell((identmaleC + identfemaleC + identunknownC + cleanmaleC + cleanfemaleC + cleanunknownC).ToString());

                agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell);

                agesextable.AddCell("D");
                agesextable.AddCell("Male");
                agesextable.AddCell(identmaleD.ToString());
                agesextable.AddCell(cleanmaleD.ToString());
                agesextable.AddCell((identmaleD + cleanmaleD).ToString());

                agesextable.AddCell("D");
                agesextable.AddCell("Female");
                agesextable.AddCell(identfemaleD.ToString());
                agesextable.AddCell(cleanfemaleD.ToString());
                agesextable.AddCell((identfemaleD + cleanfemaleD).ToString());

                agesextable.AddCell("D");
                agesextable.AddCell("Unknown");
                agesextable.AddCell(identunknownD.ToString());
                agesextable.AddCell(cleanunknownD.ToString());
                agesextable.AddCell((identunknownD + cleanunknownD).ToString());

                agesextable.AddCell("D");
                agesextable.AddCell("TOTAL");
                agesextable.AddCell((identmaleD + identfemaleD + identunknownD).ToString());
                agesextable.AddCell((cleanmaleD + cleanfemaleD + cleanunknownD).ToString());
                agesextable.AddCell((identmaleD + identfemaleD + identunknownD + cleanmaleD + cleanfemaleD + cleanunknownD).ToString());

                agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell);

                agesextable.AddCell("E");
                agesextable.AddCell("Male");
                agesextable.AddCell(identmaleE.ToString());
                agesextable.AddCell(cleanmaleE.ToString());
                agesextable.AddCell((identmaleE + cleanmaleE).ToString());

                agesextable.AddCell("E");
                agesextable.AddCell("Female");
                agesextable.AddCell(identfemaleE.ToString());
                agesextable.AddCell(cleanfemaleE.ToString());
                agesextable.AddCell((identfemaleE + cleanfemaleE).ToString());

                agesextable.AddCell("E");
                agesextable.AddCell("Unknown");
                agesextable.AddCell(identunknownE.ToString());
                agesextable.AddCell(cleanunknownE.ToString());
                agesextable.AddCell((identunknownE + cleanunknownE).ToString());

                agesextable.AddCell("E");
                agesextable.AddCell("TOTAL");
                agesextable.AddCell((identmaleE + identfemaleE + identunknownE).ToString());
                agesextable.AddCell((cleanmaleE + cleanfemaleE + cleanunknownE).ToString());
                agesextable.AddCell((identmaleE + identfemaleE + identunknownE + cleanmaleE + cleanfemaleE + cleanunknownE).ToString());

                agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell);

                agesextable.AddCell("F");
                agesextable.AddCell("Male");
                agesextable.AddCell(identmaleF.ToString());
                agesextable.AddCell(cleanmaleF.ToString());
                agesextable.AddCell((identmaleF + cleanmaleF).ToString());





                agesextable.AddCell("F");
                agesextable.AddCell("Female");
                agesextable.AddCell(identfemaleF.ToString());
                agesextable.AddCell(cleanfemaleF.ToString());
                agesextable.AddCell((identfemaleF + cleanfemaleF).ToString());

                agesextable.AddCell("F");
                agesextable.AddCell("Unknown");
                agesextable.AddCell(identunknownF.ToString());
                agesextable.AddCell(cleanunknownF.ToString());
                agesextable.AddCell((identunknownF + cleanunknownF).ToString());

                agesextable.AddCell("F");
                agesextable.AddCell("TOTAL");
                agesextable.AddCell((identmaleF + identfemaleF + identunknownF).ToString());
                agesextable.AddCell((cleanmaleF + cleanfemaleF + cleanunknownF).ToString());
                agesextable.AddCell((identmaleF + identfemaleF + identunknownF + cleanmaleF + cleanfemaleF + cleanunknownF).ToString());

                agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell); agesextable.AddCell(greycell);

                // In the final row, identtotal and cleantotal equal the sums of the class totals.
                // Their sum is marked Orange because every animal counted comes from orangeset.
                agesextable.AddCell(""); agesextable.AddCell("TOTAL");
                agesextable.AddCell(new Phrase(identtotal.ToString(), timesSmallBold));
                agesextable.AddCell(new Phrase(cleantotal.ToString(), timesSmallBold));
                agesextable.AddCell(new Phrase((cleantotal + identtotal).ToString() + " (Orange)", timesSmallBold));


                doc.Add(agesextable);

                // SetPageSize affects only pages started afterwards, so the rotation takes hold
                // with the NewPage that follows. Sections 4 to 6 are therefore landscape.
                doc.SetPageSize(PageSize.A4.Rotate());
                doc.NewPage();

                //Introductions
                para = new Paragraph();
                chunk = new Chunk("4. Introductions", timesHeading); para.Add(chunk);
                para.SpacingAfter = 10;
                doc.Add(para);
                para = new Paragraph("Rhinos introduced during the reporting period.", timesSmall);
                doc.Add(para);

                // This uses the same filter as the introductions count, so the table rows and the
                // number in the summary table agree.
                var introductable = from intro in births.AsEnumerable() where intro.Field<bool>("SystemRhino") == false && intro.Field<DateTime?>("DateOfBirth") == null && intro.Field<DateTime?>("IntroductionDate") >= start && intro.Field<DateTime?>("IntroductionDate") <= end && intro.Field<bool>("DisplayOnPopulationReport") == false
                                    select intro;

                // The table has seven columns. Five header cells span two rows and the sixth spans
                // two columns, so the second header row holds only Date of Death and Cause. Each
                // data row adds exactly seven cells in column order.
                PdfPTable introtable = new PdfPTable(7); introtable.SpacingBefore = 20; introtable.SpacingAfter = 20; introtable.WidthPercentage = 90;
                PdfPCell intcell = new PdfPCell();
                intcell.Rowspan = 2; intcell.AddElement(new Phrase("Source Population", timesSmallBold)); introtable.AddCell(intcell);
                intcell = new PdfPCell();
                intcell.Rowspan = 2; intcell.AddElement(new Phrase("Date of Introduction", timesSmallBold)); introtable.AddCell(intcell);
                intcell = new PdfPCell();
                intcell.Rowspan = 2; intcell.AddElement(new Phrase("Name of Rhino", timesSmallBold)); introtable.AddCell(intcell);
                intcell = new PdfPCell();
                intcell.Rowspan = 2; intcell.AddElement(new Phrase("Notch Number", timesSmallBold)); introtable.AddCell(intcell);
                intcell = new PdfPCell();
                intcell.Rowspan = 2; intcell.AddElement(new Phrase("Condition", timesSmallBold)); introtable.AddCell(intcell);
                intcell = new PdfPCell();
                intcell.Rowspan = 1; intcell.Colspan = 2; intcell.HorizontalAlignment = Element.ALIGN_RIGHT; intcell.AddElement(new Phrase("If rhino died within 6 months", timesSmallBold)); introtable.AddCell(intcell);
                introtable.AddCell(new Phrase("Date of Death", timesSmallBold));
                introtable.AddCell(new Phrase("Cause", timesSmallBold));

                foreach (var row in introductable)
                {

                    introtable.AddCell(row.Field<string>("SourcePopulation"));
                    // The filter requires an IntroductionDate within the year, so the non-nullable
                    // read always finds a value for these rows.
                    introtable.AddCell(row.Field<DateTime>("IntroductionDate").ToString("dd/MM/yyyy"));
                    introtable.AddCell(row.Field<string>("RhinoName"));
                    // The Notch Number column shows Clean for clean animals, the notch number when
                    // there is one, and an empty cell otherwise. Every branch adds exactly one
                    // cell, so the row keeps its seven cells.
                    if (row.Field<bool>("Clean") == true)
                    {
                        introtable.AddCell("Clean");
                    }
                    else
                    {
                        if (row.Field<short?>("NotchNumber") != null)
                        {
                            introtable.AddCell(row.Field<short>("NotchNumber").ToString());
                        }
                        else { introtable.AddCell(""); }
                    }

                    introtable.AddCell(row.Field<string>("BodyCondition"));

                    // The death columns are filled only when the rhino died within 180 days of its
                    // introduction, and a death on or before the introduction day also qualifies.
                    // For example, an animal introduced on 1 March that died on 20 June is 111
                    // days, so both cells are filled. Otherwise two empty cells keep the row at
                    // seven.
                    if (row.Field<DateTime?>("DateOfDeath") != null && row.Field<DateTime?>("IntroductionDate") != null)
                    {
                        if ((row.Field<DateTime>("DateOfDeath") - row.Field<DateTime>("IntroductionDate")).TotalDays <= 180)
                        {
                            introtable.AddCell(row.Field<DateTime>("DateOfDeath").ToString("dd/MM/yyyy"));
                            introtable.AddCell(row.Field<string>("CauseOfDeath"));
                        }
                        else
                        {
                            introtable.AddCell("");
                            introtable.AddCell("");
                        }
                    }
                    else 
                    {
                        introtable.AddCell("");
                        introtable.AddCell("");
                    }

                }

                doc.Add(introtable);

                doc.NewPage();


                //Mortalities
                para = new Paragraph();
                chunk = new Chunk("5. Mortalities", timesHeading); para.Add(chunk);
                para.SpacingAfter = 10;
                doc.Add(para);
                para = new Paragraph("Known and recognisable animals.", timesSmall);
                doc.Add(para);

                // This uses the same filter as the deaths count, so the listed rows match the
                // summary number.
                var mortintable = from mortin in births.AsEnumerable() where mortin.Field<DateTime?>("DateOfDeath") >= start && mortin.Field<DateTime?>("DateOfDeath") <= end && mortin.Field<bool>("IgnoreInPopEstimate") == false
                                  select mortin;

                // Location of Death spans two columns, and its second header row holds DDS and
                // DDE. The data cells follow the column order: name, date, DDS, DDE, age, sex and
                // cause.
                PdfPTable mortinintable = new PdfPTable(7); mortinintable.SpacingBefore = 20; mortinintable.SpacingAfter = 20; mortinintable.WidthPercentage = 90;
                PdfPCell mortincell = new PdfPCell();
                mortincell.Rowspan = 2; mortincell.AddElement(new Phrase("Rhino ID", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 2; mortincell.AddElement(new Phrase("Date of Death", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 1; mortincell.Colspan = 2; mortincell.AddElement(new Phrase("Location of Death", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 2; mortincell.AddElement(new Phrase("Age", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 2; mortincell.AddElement(new Phrase("Sex", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 2; mortincell.AddElement(new Phrase("Cause of Death", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 1; mortincell.AddElement(new Phrase("DDS", timesSmallBold)); mortinintable.AddCell(mortincell);
                mortincell = new PdfPCell();
                mortincell.Rowspan = 1; mortincell.AddElement(new Phrase("DDE", timesSmallBold)); mortinintable.AddCell(mortincell);

                foreach (var row in mortintable)
                {
                    mortinintable.AddCell(row.Field<string>("RhinoName"));
                    mortinintable.AddCell(row.Field<DateTime>("DateOfDeath").ToString("dd/MM/yyyy"));
                    // A null double? prints as an empty string through ToString, so a missing DDS
                    // or DDE leaves an empty cell instead of failing.
                    mortinintable.AddCell(row.Field<double?>("MortalityDDS").ToString());
                    mortinintable.AddCell(row.Field<double?>("MortalityDDE").ToString());


                    // Age at death here uses 360-day years rounded to one decimal. For example,
                    // 3,600 days gives 10.0. The sex and age table above uses 365-day years.
                    // An animal with no date of birth gets an empty age cell.
                    mortinintable.AddCell(row.Field<DateTime?>("DateOfBirth") == null ? "" : Math.Round(((row.Field<DateTime>("DateOfDeath") - row.Field<DateTime>("DateOfBirth")).TotalDays / 360), 1).ToString());
                    mortinintable.AddCell(row.Field<string>("Sex"));
                    mortinintable.AddCell(row.Field<string>("CauseOfDeath"));

                }
                doc.Add(mortinintable);

                para = new Paragraph("Unknown Animals - Carcasses that cannot yet be assigned to an invividual.", timesSmall);
                doc.Add(para);

                // This is the same "ends in U" test as the carcass count, so the two always agree.
                // Rows need a DateOfDeath; one with no DateOfBirth gets an empty age cell.
                var carcassrows = from carcass in births.AsEnumerable() where carcass.Field<string>("RhinoName").Substring(carcass.Field<string>("RhinoName").Length - 1) == "U"
                                  select carcass;


                // The carcass table uses the same seven-column layout and header spans as the
                // mortalities table above.
                PdfPTable carcasstable = new PdfPTable(7); carcasstable.SpacingBefore = 20; carcasstable.SpacingAfter = 20; carcasstable.WidthPercentage = 90;
                PdfPCell carcasscell = new PdfPCell();
                carcasscell.Rowspan = 2; carcasscell.AddElement(new Phrase("Rhino ID", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 2; carcasscell.AddElement(new Phrase("Date of Death", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 1; carcasscell.Colspan = 2; carcasscell.AddElement(new Phrase("Location of Death", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 2; carcasscell.AddElement(new Phrase("Age", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 2; carcasscell.AddElement(new Phrase("Sex", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 2; carcasscell.AddElement(new Phrase("Cause of Death", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 1; carcasscell.AddElement(new Phrase("DDS", timesSmallBold)); carcasstable.AddCell(carcasscell);
                carcasscell = new PdfPCell();
                carcasscell.Rowspan = 1; carcasscell.AddElement(new Phrase("DDE", timesSmallBold)); carcasstable.AddCell(carcasscell);

                // carcassrows includes every U-named rhino in births, not only those that died in
                // the report year. The rows are listed in the table's own order.
                foreach (var row in carcassrows)
                {
                    carcasstable.AddCell(row.Field<string>("RhinoName"));
                    carcasstable.AddCell(row.Field<DateTime>("DateOfDeath").ToString("dd/MM/yyyy"));

                    carcasstable.AddCell(row.Field<double?>("MortalityDDS").ToString());
                    carcasstable.AddCell(row.Field<double?>("MortalityDDE").ToString());

                    carcasstable.AddCell(row.Field<DateTime?>("DateOfBirth") == null ? "" : Math.Round(((row.Field<DateTime>("DateOfDeath") - row.Field<DateTime>("DateOfBirth")).TotalDays / 360), 1).ToString());
                    carcasstable.AddCell(row.Field<string>("Sex"));
                    carcasstable.AddCell(row.Field<string>("CauseOfDeath"));

                }
                doc.Add(carcasstable);



                // REMOVALS
                doc.NewPage();


                para = new Paragraph();
                chunk = new Chunk("6. Removals", timesHeading); para.Add(chunk);
                para.SpacingAfter = 10;
                doc.Add(para);
                para = new Paragraph("Animals removed during the reporting period.", timesSmall);
                doc.Add(para);


                // The table has ten columns. Eight header cells span two rows, and Location of
                // Removal spans two columns with DDS and DDE beneath it.
                PdfPTable removetable = new PdfPTable(10); removetable.SpacingBefore = 20; removetable.SpacingAfter = 20; removetable.WidthPercentage = 90;

                // This uses the same filter as the removals count, so the table lists exactly the
                // animals counted in the summary.
                var removalrows = from removal in births.AsEnumerable() where removal.Field<bool>("SystemRhino") == false && removal.Field<DateTime?>("DateOfBirth") == null && removal.Field<bool>("DisplayOnPopulationReport") == false && removal.Field<bool>("ExitAtDeath") == true
                                  select removal;

                PdfPCell removecell = new PdfPCell();
                                removecell.Rowspan = 2;removecell.AddElement( new Phrase("Rhino Name", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Notch Number", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Age", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Live Or Dead", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Date Captured", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 1; removecell.Colspan = 2; removecell.AddElement(new Phrase("Location of Removal", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Destination", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Successful", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 2; removecell.AddElement(new Phrase("Comments", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 1; removecell.AddElement(new Phrase("DDS", timesSmallBold)); removetable.AddCell(removecell);
                removecell = new PdfPCell();
                removecell.Rowspan = 1; removecell.AddElement(new Phrase("DDE", timesSmallBold)); removetable.AddCell(removecell);

                foreach (var row in removalrows)
                {
                    
                    removetable.AddCell(row.Field<string>("RhinoName"));

                    // The notch cell follows the same rule as in the introductions table: Clean,
                    // then the notch number, then an empty cell.
                    if (row.Field<bool>("Clean") == true)
                    {
                        removetable.AddCell("Clean");
                    }
                    else
                    {
                        if (row.Field<short?>("NotchNumber") != null)
                        {
                            removetable.AddCell(row.Field<short>("NotchNumber").ToString());
                        }
                        else { removetable.AddCell(""); }
                    }

                    // Age at capture uses 360-day years. The filter keeps only rows whose
                    // DateOfBirth is null, and such a row gets an empty age cell.
                    removetable.AddCell(row.Field<DateTime?>("DateOfBirth") == null ? "" : Math.Round(((row.Field<DateTime>("CaptureDate") - row.Field<DateTime>("DateOfBirth")).TotalDays / 360), 1).ToString());
                    // Every listed row is written as Live. CaptureDate is read as non-nullable on
                    // the next line, so each listed row needs a capture date.
                    removetable.AddCell("Live");
                    removetable.AddCell(row.Field<DateTime>("CaptureDate").ToString("dd/MM/yyyy"));


                    removetable.AddCell(row.Field<double?>("CaptureDDS").ToString());
                    removetable.AddCell(row.Field<double?>("CaptureDDE").ToString());
                    removetable.AddCell(row.Field<string>("Destination"));
                    // The bool is printed through ToString as True or False.
                    removetable.AddCell(row.Field<bool>("SuccessfullTranslocation").ToString());
                    removetable.AddCell(row.Field<string>("CaptureComments"));
                }
                doc.Add(removetable);

                // The page size returns to portrait A4 from the next page onward.
                doc.SetPageSize(PageSize.A4);
                doc.NewPage();

                //POPULATION PERFORMANCE
                para = new Paragraph();
                chunk = new Chunk("7. Population Performance", timesHeading); para.Add(chunk);
                para.SpacingAfter = 20;
                doc.Add(para);
                para = new Paragraph("Two indices of population performance.", timesSmall);
                doc.Add(para);

                para = new Paragraph();
                para.SpacingBefore = 15;
                chunk = new Chunk("Growth rate (r) = ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("This Years Population Estimate – Last Years Population Estimate + Removals - Introductions) / Last years population estimate X 100", timesSmall); para.Add(chunk);
                doc.Add(para);

                // ptable is the population as of start, 1 January. popatstart counts its animals
                // seen within 1095 days, the same rule as the orange estimate, so the start and
                // end figures use one definition. Rows with no sighting are skipped.
                DataTable ptable = returnPopTable(data, start, rhinospecies);

                int popatstart = 0;

                foreach (DataRow row in ptable.Rows)
                {
                    if (row["TimeSinceLastSighting"] == DBNull.Value) { }
                    else
                    {
                        if (Convert.ToDouble(row["TimeSinceLastSighting"]) <= 1095) { popatstart++; }
                    }
                }

                // r = ((N end − N start) + removals − introductions) / N start × 100, rounded to
                // two decimals. For example, with N end 52, N start 50, 1 removal and 2
                // introductions: (2 + 1 − 2) / 50 × 100 = 2.00%, which falls below the 5% target.
                // With no animals at the start of the year r is NaN, printed as N/A.
                double growthrate = popatstart == 0 ? double.NaN : Math.Round(((((orangeestimate - popatstart) + removals - introductions) / popatstart) * 100), 2);

                para = new Paragraph();
                // When growthrate is NaN the value prints as N/A; otherwise it is followed by a
                // percent sign.
                chunk = new Chunk("\uF05CGrowth rate (r) = " + (double.IsNaN(growthrate) ? "N/A" : growthrate + "%"), timesSmallBold); para.Add(chunk);
                doc.Add(para);
                // The target counts as achieved only when growth is above 5%. Exactly 5.00, or
                // N/A, is reported as not achieved.
                if (growthrate <= 5 || double.IsNaN(growthrate))
                {
                    para = new Paragraph();
                    chunk = new Chunk("Target population growth of 5% NOT ACHIEVED", timesSmallRed); para.Add(chunk);
                    doc.Add(para);
                }
                else
                {
                    para = new Paragraph();
                    chunk = new Chunk("Target population growth of 5% ACHIEVED", timesSmallGreen); para.Add(chunk);
                    doc.Add(para);
                }
                para = new Paragraph();
                para.SpacingBefore = 15;
                chunk = new Chunk("Fecundity rate (FEC) = ", timesSmallBold); para.SpacingBefore = 30; para.Add(chunk);
                chunk = new Chunk("Number of ", timesSmall); para.Add(chunk);
                chunk = new Chunk("Surviving ", timesSmallBold); para.Add(chunk);
                chunk = new Chunk("rhino calves born this year / Number of adult females (≥ 7 yr) at the end of last year", timesSmall); para.Add(chunk);
                doc.Add(para);

                // fecundity is the calves born this year that have not died, divided by the adult
                // females (7 years and older) of the start-of-year population, counted with the
                // same 1095-day rule. When the divisor is zero the rate is NaN, which prints as
                // N/A and counts as not achieved.
                int survivingcalves = calves.Where(calf => calf.Field<DateTime?>("DateOfDeath") == null).Count();
                int adultfemales = ptable.AsEnumerable().Where(female => female.Field<string>("Sex") == "Female" && female.Field<double>("Age") >= 7 && female.Field<double?>("TimeSinceLastSighting") <= 1095).Count();
                double fecundity = adultfemales == 0 ? double.NaN : Math.Round((((double)survivingcalves / adultfemales)), 2);

                // The fecundity rate is printed rounded to two decimals, or as N/A when there were
                // no adult females to divide by.
                if (!double.IsNaN(fecundity))
                {
                    para = new Paragraph();
                    chunk = new Chunk("Fecundity rate = " + Math.Round(fecundity, 2), timesSmallBold); para.Add(chunk);
                    doc.Add(para);
                }
                else
                {
                    para = new Paragraph();
                    chunk = new Chunk("Fecundity rate = N/A", timesSmallBold); para.Add(chunk);
                    doc.Add(para);
                }
                // As with growth, a rate of exactly 0.25 is reported as not achieved. A comparison
                // with NaN is false, so the IsNaN check is what routes N/A to the not-achieved
                // line.
                if (fecundity <= 0.25 || double.IsNaN(fecundity))
                {
                    para = new Paragraph();
                    chunk = new Chunk("Target fecundity rate of 0.25 NOT ACHIEVED", timesSmallRed); para.Add(chunk);
                    doc.Add(para);
                }
                else
                {
                    para = new Paragraph();
                    chunk = new Chunk("Target fecundity rate of 0.25 ACHIEVED", timesSmallGreen); para.Add(chunk);
                    doc.Add(para);
                }

                doc.NewPage();

                //NOTCHING REQUIREMENTS
                para = new Paragraph();
                chunk = new Chunk("8. " + rhinospecies + " Rhino notching requirements", timesHeading); para.Add(chunk);
                para.SpacingAfter = 20;
                doc.Add(para);
                para = new Paragraph("Clean animals 18 months and older at the time of the report that require notching", timesSmall);
                doc.Add(para);

                // notnotched lists clean animals aged 1.5 years or more from poptable, sorted by
                // name, and Age is read as a non-nullable double. Unlike the age table it has no
                // sighting filter, so animals not seen for years are listed too, in red.
                var notnotched = from notno in poptable.AsEnumerable().Where(candidate => candidate.Field<bool>("Clean") == true && candidate.Field<double>("Age") >= 1.5)
                                 orderby notno.Field<string>("RhinoName")
                                 select notno;

                PdfPTable notnotchedtable = new PdfPTable(5); notnotchedtable.SpacingBefore = 20; notnotchedtable.SpacingAfter = 20; notnotchedtable.WidthPercentage = 90;
                PdfPCell ncell = new PdfPCell();
                ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase("Rhino Name", timesSmallBold)); notnotchedtable.AddCell(ncell);
                ncell = new PdfPCell();
                ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase("Age", timesSmallBold)); notnotchedtable.AddCell(ncell);
                ncell = new PdfPCell();
                ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase("Section", timesSmallBold)); notnotchedtable.AddCell(ncell);
                ncell = new PdfPCell();
                ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase("Date Of Last Sighting", timesSmallBold)); notnotchedtable.AddCell(ncell);
                ncell = new PdfPCell();
                ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase("Area of Last Sighting", timesSmallBold)); notnotchedtable.AddCell(ncell);
                int greencount = 0;
                int orangecount = 0;
                int redcount = 0;

                foreach (var row in notnotched)
                {
                    // days is counted back from the current time, not from the end of the report
                    // year, and rounded to whole days. A missing or unreadable LastSighting throws
                    // inside the try and becomes 5000, which falls in the red range.
                    double days;
                    try
                    {
                        DateTime lastseen = Convert.ToDateTime(row["LastSighting"].ToString());
                        TimeSpan sincelastseen = DateTime.Now.Subtract(lastseen);
                        days = Math.Round(sincelastseen.TotalDays, 0);
                    }
                    catch
                    {

                        days = 5000;
                    }

                    // The totals nest like the population estimate: a green animal adds to all
                    // three counts, an orange one to orange and red, and a red one to red only, so
                    // redcount equals the number of listed animals. Because days is a whole
                    // number, the ranges up to 365, 366 to 1095 and from 1096 leave no gap. For
                    // example, 400 days adds to orange and red and picks the orange font.
                    // timesSmallestColor is reassigned before the row's five colorcell calls.
                    if (days >= 366 && days <= 1095) { orangecount = orangecount + 1; redcount = redcount + 1; timesSmallestColor = new Font(bfTimes, 9, Font.BOLD, new iTextSharp.text.BaseColor(255, 128, 0)); }
                    if (days >= 1096) { redcount = redcount + 1; timesSmallestColor = new Font(bfTimes, 9, Font.BOLD, new iTextSharp.text.BaseColor(175, 18, 18)); }
                    if (days <= 365) { orangecount = orangecount + 1; redcount = redcount + 1; greencount = greencount + 1; timesSmallestColor = new Font(bfTimes, 9, Font.BOLD, new iTextSharp.text.BaseColor(0, 128, 0)); }

                    notnotchedtable.AddCell(colorcell(row.Field<string>("RhinoName")));
                    notnotchedtable.AddCell(colorcell(Math.Round(row.Field<double>("Age"), 1).ToString()));

                    notnotchedtable.AddCell(colorcell(row.Field<string>("SectionName")));
                    notnotchedtable.AddCell(colorcell(row.Field<DateTime?>("LastSighting") == null ? "" : row.Field<DateTime>("LastSighting").ToString("yyyy-MM-dd")));

                    notnotchedtable.AddCell(colorcell(row.Field<string>("LastSightingArea")));
                }

                // The total row is added only when the list has rows, and Count() runs the query
                // again. Total: spans the name and age columns, and the green, orange and red
                // counts sit in the last three columns.
                if (notnotched.Count() > 0)
                {
                    ncell = new PdfPCell();
                    ncell.Rowspan = 1; ncell.Colspan = 2; ncell.AddElement(new Phrase("Total:", timesSmallBold)); notnotchedtable.AddCell(ncell);
                    ncell = new PdfPCell();
                    ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase(greencount.ToString(), timesSmallGreen)); notnotchedtable.AddCell(ncell);
                    ncell = new PdfPCell();
                    ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase(orangecount.ToString(), timesSmallOrange)); notnotchedtable.AddCell(ncell);
                    ncell = new PdfPCell();
                    ncell.Rowspan = 1; ncell.Colspan = 1; ncell.AddElement(new Phrase(redcount.ToString(), timesSmallRed)); notnotchedtable.AddCell(ncell);
                }
                doc.Add(notnotchedtable);

                // mortalities uses the same conditions as the deaths count and is sorted by date
                // of death, so the appendix pages follow the order in which the deaths happened.
                var mortalities = from mort in births.AsEnumerable()
                                  where mort.Field<DateTime?>("DateOfDeath") >= start && mort.Field<DateTime?>("DateOfDeath") <= end && mort.Field<bool>("IgnoreInPopEstimate") == false
                                  orderby mort.Field<DateTime?>("DateOfDeath")
                                  select mort;
                int mortalitycount = 0;
                foreach (var row in mortalities)
                {
                    // Each mortality starts a new landscape page, and the appendix heading is
                    // printed only above the first one. With no mortalities, no page is added and
                    // the document stays on the last page size set.
                    doc.SetPageSize(PageSize.A4.Rotate());
                    doc.NewPage();
                    if (mortalitycount == 0)
                    {
                        para = new Paragraph();
                        chunk = new Chunk("Appendix 1 :  " + rhinospecies + " Rhino Mortalities", timesHeading); para.Add(chunk);
                        para.SpacingAfter = 20;
                        doc.Add(para);
                    }

                    // The section name is found by SectionID among the sections read earlier. The
                    // last match wins, and no match leaves it empty. Both SectionID values are
                    // read as non-nullable int.
                    string section = "";
                    foreach (DataRow sectionrow in sectiontable.Rows)
                    {

                        if (sectionrow.Field<int>("SectionID") == row.Field<int>("SectionID")) { section = sectionrow.Field<string>("SectionName"); }
                    }
                    addheader(rhinospecies + " Rhino Mortality", doc, section, row.Field<DateTime>("DateOfDeath").Year.ToString(), row.Field<DateTime>("DateOfDeath").ToString("MMMM"));

                    // The full record for the rhino is loaded by id through returnRhino, and the
                    // cells below read its properties instead of the row.
                    cRhino rhino = data.returnRhino(row.Field<int>("RhinoID"));

                    PdfPTable t = new PdfPTable(6);

                    PdfPCell c = headercell("MORTALITY INFORMATION");
                    c.Colspan = 6; c.HorizontalAlignment = Element.ALIGN_CENTER;
                    t.AddCell(c);
                    t.AddCell(darkcellnew("Reserve", 2, 1));
                    t.AddCell(lightcell(GlobalVars.Current.reservename + ": " + section, 4));

                    t.AddCell(darkcellnew("Date Carcass Found", 1, 1));

                    // If datecarcassfound has no value, .Value throws, and the catch writes
                    // 00/00/0000 instead, so the row keeps its cell.
                    try { t.AddCell(lightcell(rhino.datecarcassfound.Value.ToString("dd/MM/yyyy"), 1)); }
                    catch (Exception) { t.AddCell(lightcell("00/00/0000", 1)); }

                    t.AddCell(darkcellnew("Sex", 1, 1));
                    t.AddCell(lightcell(rhino.sex.ToString(), 1));
                    t.AddCell(darkcellnew("DDS", 1, 1));
                    t.AddCell(lightcell(rhino.mortalitydds.ToString(), 1));
                    t.AddCell(darkcellnew("Time Since Death", 1, 1));
                    t.AddCell(lightcell(rhino.timesincedeath.ToString(), 1));
                    // The age cell needs both dates on the loaded record: dateofdeath is read
                    // through .Value whenever a date of birth is present.
                    t.AddCell(darkcellnew("Age", 1, 1));
                    // This uses the same 360-day year as the mortality table; without a date of
                    // birth on the rhino object the cell is empty.
                    t.AddCell(lightcell(rhino.dateofbirth == null ? "" : Math.Round(((rhino.dateofdeath.Value - rhino.dateofbirth.Value).TotalDays / 360), 1).ToString(), 1));
                    t.AddCell(darkcellnew("DDE", 1, 1));
                    t.AddCell(lightcell(rhino.mortalitydde.ToString(), 1));


                    t.AddCell(darkcellnew("Estimated Date of Death", 1, 1));
                    t.AddCell(lightcell(rhino.dateofdeath.Value.ToString("dd/MM/yyyy"), 1));
                    t.AddCell(darkcellnew("Area", 1, 1));
                    t.AddCell(lightcell(rhino.mortalityarea.ToString(), 1));
                    t.AddCell(darkcellnew("ID", 1, 1));
                    t.AddCell(lightcell(rhino.name.ToString(), 1));

                    c = darkcellnew("Cause of Death", 1, 1); c.Colspan = 2; t.AddCell(c);
                    c = lightcell(rhino.causeofdeath, 1); c.Colspan = 4; t.AddCell(c);
                    c = darkcellnew("Post Mortum Conducted", 1, 1); c.Colspan = 2; t.AddCell(c);
                    c = lightcell(rhino.pmconducted.ToString(), 1); c.Colspan = 4; t.AddCell(c);
                    c = darkcellnew("Notes", 1, 1); c.Colspan = 1; t.AddCell(c);
                    c = lightcell(rhino.mortalitynotes, 1); c.Colspan = 5; t.AddCell(c);

                    c = lightcell("", 1); c.Colspan = 6; t.AddCell(c);

                    c = headercell("CARCASS INFORMATION");
                    c.Colspan = 6; c.HorizontalAlignment = Element.ALIGN_CENTER;
                    t.AddCell(c);

                    c = darkcellnew("Skull Collected", 1, 1); c.Colspan = 1; t.AddCell(c);
                    c = lightcell(rhino.skullcollected.ToString(), 1); c.Colspan = 1; t.AddCell(c);
                    c = darkcellnew("Why Not", 1, 1); c.Colspan = 1; t.AddCell(c);
                    c = lightcell(rhino.skullwhynot.ToString(), 1); c.Colspan = 3; t.AddCell(c);

                    c = darkcellnew("Horns Collected", 1, 1); c.Colspan = 1; t.AddCell(c);
                    c = lightcell(rhino.hornscollected.ToString(), 1); c.Colspan = 1; t.AddCell(c);
                    c = darkcellnew("Why Not", 1, 1); c.Colspan = 1; t.AddCell(c);
                    c = lightcell(rhino.hornswhynot.ToString(), 1); c.Colspan = 3; t.AddCell(c);

                    c = lightcell("", 1); c.Colspan = 6; t.AddCell(c);


                    c = darkcellnew("SKULL", 1, 1); c.HorizontalAlignment = Element.ALIGN_CENTER; c.Colspan = 2; t.AddCell(c);
                    c = darkcellnew("ANTERIOR HORN", 1, 1); c.HorizontalAlignment = Element.ALIGN_CENTER; c.Colspan = 2; t.AddCell(c);
                    c = darkcellnew("POSTERIOR HORN", 1, 1); c.HorizontalAlignment = Element.ALIGN_CENTER; c.Colspan = 2; t.AddCell(c);

                    t.AddCell(darkcellnew("Destination", 1, 1));
                    t.AddCell(lightcell(rhino.skulldestination, 1));
                    t.AddCell(darkcellnew("Destination", 1, 1));
                    t.AddCell(lightcell(rhino.anthorndestination, 1));
                    t.AddCell(darkcellnew("Destination", 1, 1));
                    t.AddCell(lightcell(rhino.poshorndestination, 1));

                    t.AddCell(darkcellnew("Tag No", 1, 1));
                    t.AddCell(lightcell(rhino.skulltagno, 1));
                    t.AddCell(darkcellnew("Tag No", 1, 1));
                    t.AddCell(lightcell(rhino.anthorntagno, 1));
                    t.AddCell(darkcellnew("Tag No", 1, 1));
                    t.AddCell(lightcell(rhino.poshorntagno, 1));

                    // c is one borderless, empty cell object reused as filler. Two copies start
                    // each of the length, mass and circumference rows, which keeps the skull
                    // columns blank and lines the horn values up under ANTERIOR HORN and POSTERIOR
                    // HORN.
                    c = lightcell("", 1); c.HorizontalAlignment = Element.ALIGN_CENTER; c.Colspan = 1; c.Border = 0;
                    t.AddCell(c);
                    t.AddCell(c);


                    // Each measurement is joined to its unit text with +, so a null value prints
                    // as the unit alone.
                    t.AddCell(darkcellnew("Length", 1, 1)); t.AddCell(lightcell(rhino.anthornlength + " cm", 1));
                    t.AddCell(darkcellnew("Length", 1, 1)); t.AddCell(lightcell(rhino.poshornlength + " cm", 1));
                    t.AddCell(c); t.AddCell(c);

                    t.AddCell(darkcellnew("Mass", 1, 1)); t.AddCell(lightcell(rhino.anthornmass + " kg", 1));
                    t.AddCell(darkcellnew("Mass", 1, 1)); t.AddCell(lightcell(rhino.poshornmass + " kg", 1));
                    t.AddCell(c); t.AddCell(c);


                    t.AddCell(darkcellnew("Basal Circumference", 1, 1)); t.AddCell(lightcell(rhino.anthornbasalcircum + " cm", 1));
                    t.AddCell(darkcellnew("Basal Circumference", 1, 1)); t.AddCell(lightcell(rhino.poshornbasalcircum + " cm", 1));




                    doc.Add(t);
                    mortalitycount++;
                }

                // addpopsummary is given the end-of-year population table and adds its content
                // after the mortality appendix.
                addpopsummary(doc,poptable);


                // doc.Close finishes the PDF and writes it to the stream, so it must come before
                // the file is opened. report is a class field closed here as well.
                doc.Close();
                report.Close();


                // Process.Start is called with the saved path only after the document has been
                // closed, so the file it is given is complete.
                Process.Start(sfOutput.FileName);

            }
        }
    }
}
