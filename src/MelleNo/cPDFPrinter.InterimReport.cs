/*
 * Builds an interim rhino status report as a PDF for one year and one species. createinterimreport
 * first sets the start and end fields of the reporting period from the report type and asks for a
 * file name. It then fills the document from top to bottom: a header table, population estimates
 * from returnPopTable, a sex and age breakdown, mortalities, removals, introductions, births,
 * monitoring figures, comments and finally addpopsummary. The period bounds in start and end are
 * shared with removedinperiod and introducedinperiod, which the LINQ queries call, so those fields
 * must be set before the queries run. Cancelling the save dialog ends the method without writing a
 * file.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MelleNo
{
    partial class cPDFPrinter
    {
        /// <summary>
        /// year must be a string that Convert.ToDateTime can parse once joined with a month and
        /// day. A type that matches neither report string leaves the title empty, and start and end
        /// keep whatever values the fields already hold. rhinospecies is shown in the titles and
        /// also used as the RhinoType filter in every query.
        /// </summary>
        private void createinterimreport(string year, string type, string rhinospecies)
        {
            // Every later query in this method goes through this instance, including the one made
            // by returnPopTable.
            data = new cDatabase(GlobalVars.Current.databaselocation);
            string reporttitletext = "";
            // Both report types start on the first of January. The first runs to the end of May
            // and the second to the end of October, so the second report also covers the first
            // one's period.
            if (type == "1st Interim Report")
            {
                reporttitletext = "First Interim Status Report";
                start = Convert.ToDateTime(year + "-01-01");
                end = Convert.ToDateTime(year + "-05-31");
            }
            if (type == "2nd Interim Report")
            {
                reporttitletext = "Second Interim Status Report";
                start = Convert.ToDateTime(year + "-01-01");
                end = Convert.ToDateTime(year + "-10-31");
            }
            iTextSharp.text.pdf.PdfWriter writer;
            iTextSharp.text.Document document = new iTextSharp.text.Document();
            sfOutput.Title = "Select filename for interim report";
            sfOutput.Filter = "PDF Document|*.pdf";
            sfOutput.DefaultExt = "pdf";
            // The suggested name joins the reserve, the species, the title and the year, for
            // example "<reserve> Black Rhino First Interim Status Report <year>". DefaultExt adds
            // .pdf to it.
            sfOutput.FileName = GlobalVars.Current.reservename + " " + rhinospecies + " Rhino " + reporttitletext + " " + year;
            DialogResult dlgresult;
            dlgresult = sfOutput.ShowDialog();
            if (dlgresult == DialogResult.OK)
            {
                FileStream file;
                try
                {
                    // FileMode.Create overwrites an existing file. If another program holds the
                    // file open, the constructor throws, the catch shows a message, and the method
                    // returns with nothing written. The assignment inside the call keeps the
                    // stream for the using below.
                    writer = PdfWriter.GetInstance(document, file = new FileStream(sfOutput.FileName, FileMode.Create));
                }
                catch
                {
                    MessageBox.Show("Unable to access the file. Make sure the file is not already open");
                    return;
                }
                // The file is closed when the method ends, also when the report fails half-way;
                // document.Close() flushes the stream but leaves it open.
                using FileStream closing = file;

                // The page event object gets the same text as the suggested file name. It must be
                // attached to the writer before document.Open so that it also sees the first page.
                pdfPage events = new pdfPage();
                events.documentname = GlobalVars.Current.reservename + " " + rhinospecies + " Rhino " + reporttitletext + " " + year;
                writer.PageEvent = events;

                // Page size and margins that are set before Open take effect from the first page.
                // The bottom margin of 20 is wider than the other three, which are 10.
                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(10, 10, 10, 20);
                // Open must come after the page setup and the event hookup, and nothing can be
                // added to the document before it.
                document.Open();
                iTextSharp.text.Paragraph para_title = new iTextSharp.text.Paragraph(GlobalVars.Current.reporttitle + " " + rhinospecies + " Rhino " + reporttitletext);
                para_title.SetAlignment("CENTER");
                document.Add(para_title);

                para_title = new iTextSharp.text.Paragraph(year);
                para_title.SetAlignment("CENTER");
                document.Add(para_title);

                // Four-column header table of label and value pairs. Seven pairs fill 14 cells,
                // and the two empty cells further down bring the total to 16 so the last row is
                // complete, because PdfPTable leaves out an unfinished final row.
                PdfPTable table = new PdfPTable(4);
                table.WidthPercentage = 90f;
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.DefaultCell.Padding = 3;
                table.SpacingBefore = 15f;       // Space before table
                table.SpacingAfter = 5f;
                table.AddCell(new Phrase("Protected Area: ", timesSmallBold));
                table.AddCell(new Phrase(GlobalVars.Current.reservename, timesSmall));
                table.AddCell(new Phrase("Species: ", timesSmallBold));
                table.AddCell(new Phrase(rhinospecies + " Rhino", timesSmall));
                table.AddCell(new Phrase("Report Start Date: ", timesSmallBold));
                table.AddCell(new Phrase(start.ToString("yyyy-MM-dd", culture), timesSmall));
                table.AddCell(new Phrase("Report End Date: ", timesSmallBold));
                table.AddCell(new Phrase(end.ToString("yyyy-MM-dd", culture), timesSmall));
                table.AddCell(new Phrase("Report Generated On: ", timesSmallBold));
                table.AddCell(new Phrase(DateTime.Today.ToString("yyyy-MM-dd", culture), timesSmall));
                table.AddCell(new Phrase("Reporting Officer: ", timesSmallBold));
                // Looks up the reserve row by the current reserve ID. The code reads Rows[0], so a
                // missing row throws and stops the report after the file has already been created.
                DataTable dtreserve = data.returnDataTable("tblReserve", "WHERE ReserveID =" + GlobalVars.Current.reserve.ToString());
                table.AddCell(new Phrase(dtreserve.Rows[0]["ReportingOfficer"].ToString(), timesSmall));
                table.AddCell(new Phrase("Estimated ECC: ", timesSmallBold));
                // Only the exact string "Black" selects EcologicalCarryingCapacity; any other
                // species reads the RW column.
                if (rhinospecies == "Black")
                {
                    table.AddCell(new Phrase(dtreserve.Rows[0]["EcologicalCarryingCapacity"].ToString(), timesSmall));
                }
                else
                {
                    table.AddCell(new Phrase(dtreserve.Rows[0]["EcologicalCarryingCapacityRW"].ToString(), timesSmall));
                }
                table.AddCell(new Phrase("", timesSmall));
                table.AddCell(new Phrase("", timesSmall));

                document.Add(table);

                table = new PdfPTable(3);
                table.WidthPercentage = 90f;
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.DefaultCell.Padding = 3;
                table.SpacingBefore = 5f;       // Space before table
                table.SpacingAfter = 5f;
                // Thirty counters, one for each pair of sex (male, female, unknown) and age class.
                // Each is filled in the loop below and printed in the breakdown table.
                int juvm = 0;
                int juvf = 0;
                int imm1m = 0;
                int imm1f = 0;
                int yearlingm = 0;
                int yearlingf = 0;
                int juvu = 0;
                int yearlingu = 0;
                int imm1u = 0;
                int imm2m = 0;
                int imm3m = 0;
                int imm2f = 0;
                int imm3f = 0;
                int imm2u = 0;
                int imm3u = 0;
                int subad1m = 0;
                int subad1f = 0;
                int subad1u = 0;
                int subad2m = 0;
                int subad2f = 0;
                int subad2u = 0;
                int adult1m = 0;
                int adult1f = 0;
                int adult1u = 0;
                int adult2m = 0;
                int adult2f = 0;
                int adult2u = 0;
                int adult3m = 0;
                int adult3f = 0;
                int adult3u = 0;

                // Population rows as at the end date. Each row is read for TimeSinceLastSighting,
                // Sex, AgeCatReport, NoSightings and Clean later in this method.
                DataTable dtrhinos = returnPopTable(data, end, rhinospecies);

                foreach (DataRow rrow in dtrhinos.Rows)
                {
                    if (rrow["TimeSinceLastSighting"] != DBNull.Value)
                    {
                        // Only rows whose last sighting is no more than 1095 days old (the orange
                        // estimate) go into the sex and age breakdown. Rows with no sighting value
                        // are left out.
                        if (Convert.ToDouble(rrow["TimeSinceLastSighting"]) <= 365 * 3)
                        {
                            // Sex and AgeCatReport must match these strings exactly, case
                            // included. A row with any other sex or age code passes the time
                            // filter but lands in no counter, so the breakdown totals can be lower
                            // than the orange estimate.
                            if (rrow["Sex"].ToString() == "Female")
                            {
                                if (rrow["AgeCatReport"].ToString() == "juv")
                                {
                                    juvf++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "yearling")
                                {
                                    yearlingf++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm1")
                                {
                                    imm1f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm2")
                                {
                                    imm2f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm3")
                                {
                                    imm3f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "subad1")
                                {
                                    subad1f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "subad2")
                                {
                                    subad2f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad1")
                                {
                                    adult1f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad2")
                                {
                                    adult2f++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad3")
                                {
                                    adult3f++;
                                }
                            }
                            if (rrow["Sex"].ToString() == "Male")
                            {
                                if (rrow["AgeCatReport"].ToString() == "juv")
                                {
                                    juvm++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "yearling")
                                {
                                    yearlingm++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm1")
                                {
                                    imm1m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm2")
                                {
                                    imm2m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm3")
                                {
                                    imm3m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "subad1")
                                {
                                    subad1m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "subad2")
                                {
                                    subad2m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad1")
                                {
                                    adult1m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad2")
                                {
                                    adult2m++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad3")
                                {
                                    adult3m++;
                                }
                            }
                            if (rrow["Sex"].ToString() == "Unknown")
                            {
                                if (rrow["AgeCatReport"].ToString() == "juv")
                                {
                                    juvu++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "yearling")
                                {
                                    yearlingu++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm1")
                                {
                                    imm1u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm2")
                                {
                                    imm2u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "imm3")
                                {
                                    imm3u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "subad1")
                                {
                                    subad1u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "subad2")
                                {
                                    subad2u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad1")
                                {
                                    adult1u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad2")
                                {
                                    adult2u++;
                                }
                                if (rrow["AgeCatReport"].ToString() == "ad3")
                                {
                                    adult3u++;
                                }
                            }
                        }
                    }
                    // Each row adds one to red, whether or not it has a sighting value. Orange
                    // also counts rows seen within 1095 days, and green counts rows seen within
                    // 365 days. Example: rows with 200, 800 and 1500 days and one null give green
                    // 1, orange 2 and red 4.
                    if (rrow["TimeSinceLastSighting"] == DBNull.Value)
                    {
                        redestimate++;
                    }
                    else
                    {
                        if (Convert.ToDouble(rrow["TimeSinceLastSighting"]) <= 365)
                        {
                            redestimate++;
                            orangeestimate++;
                            greenestimate++;
                        }
                        else if (Convert.ToDouble(rrow["TimeSinceLastSighting"]) <= 365 * 3)
                        {
                            redestimate++;
                            orangeestimate++;
                        }
                        else if (Convert.ToDouble(rrow["TimeSinceLastSighting"]) > 365 * 3)
                        {
                            redestimate++;
                        }
                    }

                }

                // A section heading spans all three columns, followed by one cell per estimate,
                // each in the font colour that matches its name.
                var cell = new PdfPCell(new Phrase("Population estimate at end of reporting period", timesSmallBold));
                cell.Colspan = 3;
                cell.Border = Rectangle.NO_BORDER;
                table.AddCell(cell);
                table.DefaultCell.VerticalAlignment = Element.ALIGN_JUSTIFIED;
                table.AddCell(new Phrase(greenestimate.ToString() + " (Green) ", timesSmallGreen));
                table.AddCell(new Phrase(orangeestimate.ToString() + " (Orange) ", timesSmallOrange));
                table.AddCell(new Phrase(redestimate.ToString() + " (Red) ", timesSmallRed));
                document.Add(table);

                // Two-column outer table that holds the nested tables side by side: the breakdown
                // beside the mortalities, then removals beside introductions, then the births line
                // across both columns.
                table = new PdfPTable(2);
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.AddCell(new Phrase("Sex and Age Breakdown (Orange Estimate):", timesSmallBold));
                table.AddCell(new Phrase("Mortalities:", timesSmallBold));
                table.WidthPercentage = 90f;
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.DefaultCell.Padding = 3;
                table.SpacingBefore = 5f;       // Space before table
                table.SpacingAfter = 5f;

                PdfPTable table2 = new PdfPTable(5);
                // The widths are relative, so the five columns take shares of the cell width in
                // the ratio 1.1 : 0.9 : 0.8 : 1.1 : 1.3.
                float[] widths = new float[] { 1.1F, 0.9F, 0.8F, 1.1F, 1.3F };
                table2.SetWidths(widths);
                table2.AddCell(new Phrase("Age Class", timesSmallBold));
                table2.AddCell(new Phrase("Age", timesSmallBold));
                table2.AddCell(new Phrase("# Male", timesSmallBold));
                table2.AddCell(new Phrase("# Female", timesSmallBold));
                table2.AddCell(new Phrase("# Unknown", timesSmallBold));
                // One row per age class, in age order. The Age column is a year range printed as
                // text; it plays no part in the counting, which uses AgeCatReport.
                table2.AddCell(new Phrase("Juv", timesSmallest));
                table2.AddCell(new Phrase("0 - < 1", timesSmallest));
                table2.AddCell(new Phrase(juvm.ToString(), timesSmallest));
                table2.AddCell(new Phrase(juvf.ToString(), timesSmallest));
                table2.AddCell(new Phrase(juvu.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Yearling", timesSmallest));
                table2.AddCell(new Phrase("1 - < 2", timesSmallest));
                table2.AddCell(new Phrase(yearlingm.ToString(), timesSmallest));
                table2.AddCell(new Phrase(yearlingf.ToString(), timesSmallest));
                table2.AddCell(new Phrase(yearlingu.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Imm 1", timesSmallest));
                table2.AddCell(new Phrase("2 - < 3", timesSmallest));
                table2.AddCell(new Phrase(imm1m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(imm1f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(imm1u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Imm 2", timesSmallest));
                table2.AddCell(new Phrase("3 - < 4", timesSmallest));
                table2.AddCell(new Phrase(imm2m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(imm2f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(imm2u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Imm 3", timesSmallest));
                table2.AddCell(new Phrase("4 - < 5", timesSmallest));
                table2.AddCell(new Phrase(imm3m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(imm3f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(imm3u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Sub Ad 1", timesSmallest));
                table2.AddCell(new Phrase("5 - < 6", timesSmallest));
                table2.AddCell(new Phrase(subad1m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(subad1f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(subad1u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Sub Ad 2", timesSmallest));
                table2.AddCell(new Phrase("6 - < 7", timesSmallest));
                table2.AddCell(new Phrase(subad2m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(subad2f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(subad2u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Adult 1", timesSmallest));
                table2.AddCell(new Phrase("7 - < 14", timesSmallest));
                table2.AddCell(new Phrase(adult1m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(adult1f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(adult1u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Adult 2", timesSmallest));
                table2.AddCell(new Phrase("14 - < 21", timesSmallest));
                table2.AddCell(new Phrase(adult2m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(adult2f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(adult2u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("Adult 3", timesSmallest));
                table2.AddCell(new Phrase("21 + ", timesSmallest));
                table2.AddCell(new Phrase(adult3m.ToString(), timesSmallest));
                table2.AddCell(new Phrase(adult3f.ToString(), timesSmallest));
                table2.AddCell(new Phrase(adult3u.ToString(), timesSmallest));
                table2.AddCell(new Phrase("TOTAL", timesSmallestBold));
                table2.AddCell(new Phrase("ALL", timesSmallestBold));
                // Each column total adds the ten counters for one sex. For example, 2 juvenile
                // males and 5 ad1 males with no others give 7.
                table2.AddCell(new Phrase((juvm + yearlingm + imm1m + imm2m + imm3m + subad1m + subad2m + adult1m + adult2m + adult3m).ToString(), timesSmallestBold));
                table2.AddCell(new Phrase((juvf + yearlingf + imm1f + imm2f + imm3f + subad1f + subad2f + adult1f + adult2f + adult3f).ToString(), timesSmallestBold));
                table2.AddCell(new Phrase((juvu + yearlingu + imm1u + imm2u + imm3u + subad1u + subad2u + adult1u + adult2u + adult3u).ToString(), timesSmallestBold));

                // A single borderless empty cell that is shared. Five copies add a blank final row
                // below the totals, and the later tables reuse it the same way to complete their
                // rows.
                var emptycell = new PdfPCell();
                emptycell.Border = Rectangle.NO_BORDER;
                table2.AddCell(emptycell);
                table2.AddCell(emptycell);
                table2.AddCell(emptycell);
                table2.AddCell(emptycell);
                table2.AddCell(emptycell);

                // Adding table2 as a cell puts it in the left column of the outer table; table2a
                // then fills the right column.
                table.AddCell(table2);


                PdfPTable table2a = new PdfPTable(2);
                widths = new float[] { 1f, 3f };
                table2a.SetWidths(widths);
                table2a.AddCell(new Phrase("Animal Name", timesSmallBold));
                table2a.AddCell(new Phrase("Cause of Death", timesSmallBold));
                int totalmorts = 0;

                // Single quotes are doubled so the species can sit inside the quoted SQL literal,
                // and null becomes an empty string.
                string speciesfilter = (rhinospecies ?? "").Replace("'", "''");
                // The #...# date literals follow Access/Jet SQL syntax. The query keeps non-system
                // rhinos of this species born on or before the end date, and its rows are reused
                // for mortalities, removals and introductions.
                DataTable dtdead = data.returnDataTable("tblRhino", "WHERE DateOfBirth <= #" + end.ToString("yyyy-MM-dd", culture) + "# AND SystemRhino =False AND RhinoType='" + speciesfilter + "'");
                foreach (DataRow rrow in dtdead.Rows)
                {
                    // Field<DateTime?> returns null when there is no death date, and lifted
                    // comparisons with null are false, so animals without a death date are
                    // skipped. Both ends of the period are included.
                    if (rrow.Field<DateTime?>("DateOfDeath") >= start && rrow.Field<DateTime?>("DateOfDeath") <= end)
                    {
                        table2a.AddCell(new Phrase(rrow.Field<string>("RhinoName"), timesSmallest));
                        table2a.AddCell(new Phrase(rrow.Field<string>("CauseOfDeath"), timesSmallest));
                        totalmorts++;
                    }
                }
                // The total row appears only when at least one death was listed. With none, the
                // table holds just its header and the blank row.
                if (totalmorts > 0)
                {
                    table2a.AddCell(new Phrase("Total", timesSmallBold));
                    table2a.AddCell(new Phrase(totalmorts.ToString(), timesSmallBold));
                }
                table2a.AddCell(emptycell);
                table2a.AddCell(emptycell);
                table.AddCell(table2a);

                table.AddCell(new Phrase("Removals:", timesSmallBold));
                table.AddCell(new Phrase("Introductions:", timesSmallBold));

                PdfPTable table2c = new PdfPTable(2);
                // Rows captured within the period are grouped by Destination, giving one line per
                // distinct destination with its count. For example, three captures, two to one
                // destination and one to another, give two lines showing 2 and 1. The query runs
                // when the foreach enumerates it.
                var destinations = from removal in dtdead.AsEnumerable()
                                   where removedinperiod(removal)
                                   group removal by removal.Field<string>("Destination") into g
                                   select new { Destination = g.Key, Count = g.Count() };
                table2c.AddCell(new Phrase("Destination", timesSmall));
                table2c.AddCell(new Phrase("Number", timesSmall));
                foreach (var g in destinations)
                {
                    table2c.AddCell(new Phrase(g.Destination, timesSmall));
                    table2c.AddCell(new Phrase(g.Count.ToString(), timesSmall));
                }

                table2c.AddCell(emptycell);
                table2c.AddCell(emptycell);

                table.AddCell(table2c);



                PdfPTable table2d = new PdfPTable(2);
                // The same grouping for introductions, keyed on SourcePopulation and filtered by
                // introducedinperiod.
                var sources = from intro in dtdead.AsEnumerable()
                              where introducedinperiod(intro)
                              group intro by intro.Field<string>("SourcePopulation") into g
                              select new { Source = g.Key, Count = g.Count() };
                table2d.AddCell(new Phrase("Source", timesSmall));
                table2d.AddCell(new Phrase("Number", timesSmall));
                foreach (var g in sources)
                {
                    table2d.AddCell(new Phrase(g.Source, timesSmall));
                    table2d.AddCell(new Phrase(g.Count.ToString(), timesSmall));
                }

                table2d.AddCell(emptycell);
                table2d.AddCell(emptycell);
                table.AddCell(table2d);


                // Births are rows born from start to end inclusive, leaving out those flagged
                // IgnoreInPopEstimate. Only the row count is printed.
                DataTable dtbirths = data.returnDataTable("tblRhino", "WHERE DateOfBirth >= #" + start.ToString("yyyy-MM-dd", culture) + "#  AND DateOfBirth <= #" + end.ToString("yyyy-MM-dd", culture) + "# AND  SystemRhino =False AND IgnoreInPopEstimate=False AND RhinoType='" + speciesfilter + "'");

                cell = new PdfPCell(new Phrase("Number of births during this reporting period: " + dtbirths.Rows.Count.ToString(), timesSmallBold));
                cell.Colspan = 2;
                cell.Border = Rectangle.NO_BORDER;
                table.AddCell(cell);

                document.Add(table);

                // Single-column table for the monitoring section, with table3 nested inside it.
                table = new PdfPTable(1);
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.WidthPercentage = 90f;
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.DefaultCell.Padding = 3;
                table.SpacingBefore = 5f;       // Space before table
                table.SpacingAfter = 5f;

                cell = new PdfPCell(new Phrase("Monitoring:", timesSmallBold));
                cell.Border = Rectangle.NO_BORDER;
                table.AddCell(cell);

                PdfPTable table3 = new PdfPTable(2);
                widths = new float[] { 4f, 1f };
                table3.SetWidths(widths);
                table3.AddCell(new Phrase("Criterion", timesSmallestBold));
                table3.AddCell(new Phrase("Value", timesSmallestBold));
                table3.AddCell(new Phrase("Proportion recognisable individuals resighted", timesSmallest));
                // Rows whose NoSightings is null count as not resighted. The proportion below
                // takes the red estimate minus these rows, divides by the red estimate and
                // multiplies by 100.
                int notresighted = 0;
                foreach (DataRow rrow in dtrhinos.Rows)
                {
                    if (rrow["NoSightings"] == DBNull.Value)
                    {
                        notresighted++;
                    }
                }
                double perc = ((redestimate - notresighted) / redestimate) * 100;
                table3.AddCell(new Phrase(Math.Round(perc, 0).ToString() + "%", timesSmallest));
                // Counts individuals whose NotchDate falls within the period, using the same
                // system, ignore and species filters as the births query.
                DataTable dtnatmark = data.returnDataTable("tblRhino", "WHERE NotchDate >= #" + start.ToString("yyyy-MM-dd", culture) + "#  AND NotchDate <= #" + end.ToString("yyyy-MM-dd", culture) + "# AND  SystemRhino =False AND IgnoreInPopEstimate=False AND RhinoType='" + speciesfilter + "'");
                table3.AddCell(new Phrase("Number of new recognisable individuals - natural tears or marked/notched", timesSmallest));
                table3.AddCell(new Phrase(dtnatmark.Rows.Count.ToString(), timesSmallest));
                int cleancount = 0;
                // Field<Boolean> throws on a DBNull Clean value, so every population row needs
                // Clean set.
                foreach (DataRow rrow in dtrhinos.Rows)
                {
                    if (rrow.Field<Boolean>("Clean"))
                    {
                        cleancount++;
                    }
                }
                table3.AddCell(new Phrase("Proportion of estimated population Independently recognisable", timesSmallest));
                // Same form as the resighting figure, with the rows flagged Clean taken off the
                // red estimate.
                double perc2 = ((redestimate - cleancount) / redestimate) * 100;
                table3.AddCell(new Phrase(Math.Round(perc2, 0).ToString() + "%", timesSmallest));
                table.AddCell(table3);

                // meetings and comments are not set in this method; they are read from the class
                // as they stand when it runs.
                cell = new PdfPCell(new Phrase("Monitoring coordination meetings held:" + meetings, timesSmallBold));
                cell.Border = Rectangle.NO_BORDER;
                table.AddCell(cell);
                document.Add(table);
                table = new PdfPTable(1);
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.WidthPercentage = 90f;
                table.DefaultCell.Border = Rectangle.NO_BORDER;
                table.DefaultCell.Padding = 3;
                table.SpacingBefore = 10f;       // Space before table
                table.SpacingAfter = 5f;
                cell = new PdfPCell(new Phrase("Monitoring Problems / Comments", timesSmallBold));
                cell.Border = Rectangle.NO_BORDER;
                table.AddCell(cell);
                // The comments text sits in a boxed cell, the only bordered cell in this table.
                cell = new PdfPCell(new Phrase(comments, timesSmall));
                cell.Border = Rectangle.BOX;
                table.AddCell(cell);
                document.Add(table);

                // The population summary is appended after the monitoring section and uses the
                // same population rows.
                addpopsummary(document, dtrhinos);

                // Closing the document writes the rest of the PDF. It must come before
                // Process.Start, which opens the saved file with the program registered for .pdf.
                document.Close();
                report.Close();
                System.Diagnostics.Process.Start(sfOutput.FileName);
            }
        }

        // A removal (capture) that falls in the report's period, both ends included.
        private bool removedinperiod(DataRow removal)
        {
            // A null CaptureDate makes both lifted comparisons false, so rows without a capture
            // are never counted as removals. The method reads the start and end fields that
            // createinterimreport sets.
            return removal.Field<DateTime?>("CaptureDate") >= start && removal.Field<DateTime?>("CaptureDate") <= end;
        }

        // An introduction that falls in the report's period, both ends included.
        private bool introducedinperiod(DataRow intro)
        {
            // A null IntroductionDate makes the result false. The method depends on start and end
            // having been set by createinterimreport before the query enumerates.
            return intro.Field<DateTime?>("IntroductionDate") >= start && intro.Field<DateTime?>("IntroductionDate") <= end;
        }
    }
}
