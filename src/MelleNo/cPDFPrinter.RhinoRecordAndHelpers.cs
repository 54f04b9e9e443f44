/*
 * Builds PDF reports with iTextSharp: one rhino's full record, and a population report split by
 * section. For the population report, returnPopTable loads the rhinos born by the report date for
 * the current reserve and species. It drops those dead or captured by that date and adds age
 * categories and sighting figures. addpopsummary then prints one table per section from that
 * result. The methods share the class's font fields, the data connection, the culture and start
 * fields, and the green, orange and red estimate fields, which addpopsummary zeroes before and
 * after each section.
 */
namespace MelleNo
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    internal partial class cPDFPrinter
    {
        /// <summary>
        /// Writes one rhino's record to the given path, replacing any file there: its fields grouped
        /// as on the rhino form's tabs, then its calves and its sightings.
        /// </summary>
        private void createHardCopy(cRhino rhino, DataTable sightings, DataTable calves, string rhinotype, string output)
        {
            // Each call replaces the shared data field with a fresh connection to the configured
            // database location.
            data = new cDatabase(GlobalVars.Current.databaselocation);
            Document document = new Document();
            // The file is closed when the method ends, also when the record fails half-way;
            // document.Close() flushes the stream but leaves it open.
            using FileStream file = new FileStream(output, FileMode.Create);
            PdfWriter writer = PdfWriter.GetInstance(document, file);
            // The page event handler gets the same title that heads the first page, so the writer
            // can use it as each page is produced.
            pdfPage page = new pdfPage();
            page.documentname = rhinotype + " Rhino: " + rhino.name;
            writer.PageEvent = page;
            // Rotating A4 gives a landscape page, which makes room for the seven sighting columns.
            document.SetPageSize(PageSize.A4.Rotate());
            // Margins are left, right, top and bottom, with the bottom wider than the rest.
            document.SetMargins(10f, 10f, 10f, 20f);
            document.Open();
            document.Add(new Paragraph(rhinotype + " Rhino: " + rhino.name, timesHeading));

            // Dates print as day/month/year, so a birth on the fifth of March shows as 05/03/…;
            // null becomes an empty string, and database nulls print as their empty ToString().
            string text(object value) => value is DateTime date ? date.ToString("dd/MM/yyyy") : value?.ToString() ?? "";
            // Four columns hold two label and value pairs a row, which the group helper relies on.
            PdfPTable fields = new PdfPTable(4);
            fields.WidthPercentage = 100;
            fields.SpacingBefore = 10f;
            // Each group is a heading row and then two label and value pairs a row.
            void group(string heading, params object[] pairs)
            {
                PdfPCell cell = headercell(heading);
                cell.Colspan = 4;
                fields.AddCell(cell);
                // The pairs must alternate a string label and a value with an even count; an odd
                // count reads past the end and a non-string label fails the cast.
                for (int i = 0; i < pairs.Length; i += 2)
                {
                    fields.AddCell(darkcellnew((string)pairs[i]));
                    fields.AddCell(lightcell(text(pairs[i + 1])));
                }
                // An odd number of pairs leaves half a row, so two empty columns close it: GENERAL
                // has 11 pairs (22 entries, 22 % 4 = 2) and gets padding, while IDENTIFICATION has
                // 8 pairs (16 % 4 = 0) and does not.
                if (pairs.Length % 4 != 0) fields.AddCell(lightcell("", 2));
            }
            // The section name comes from loading all of tblSection and matching SectionID; no
            // match gives null and so an empty cell. A mothersid of -1 or lower means no mother,
            // so returnRhino is only called for a real ID.
            group("GENERAL", "ID", rhino.ID, "Name", rhino.name, "Sex", rhino.sex, "Section",
                data.returnDataTable("tblSection", "").AsEnumerable().Where(s => s.Field<int>("SectionID") == rhino.section).Select(s => s.Field<string>("SectionName")).FirstOrDefault(),
                "Area", rhino.area, "Date Of Birth", rhino.dateofbirth,
                "Mother", rhino.mothersid > -1 ? data.returnRhino(rhino.mothersid).name : "",
                "At Mother's Foot", rhino.atmothersfoot, "In Population", rhino.inpopulation, "Ownership", rhino.ownership,
                "Notes", rhino.notes);
            group("IDENTIFICATION", "Clean", rhino.clean, "Notch Number", rhino.notchno, "Notch Date", rhino.notchdate,
                "Notch Area", rhino.notcharea, "Transmitter Frequency", rhino.transmitterfreq,
                "Anterior Transponder", rhino.anttransponder, "Posterior Transponder", rhino.postransponder,
                "Neck Transponder", rhino.necktransponder);
            group("INTRODUCTION", "Introduction Date", rhino.introductiondate, "Source Population", rhino.sourcepopulation,
                "Body Condition", rhino.bodycondition, "Introduction Area", rhino.introductionarea);
            group("REMOVAL", "Capture Date", rhino.capturedate, "Capture Area", rhino.capturearea,
                "Destination", rhino.destination, "Successful Translocation", rhino.successfulltranslocation,
                "Comments", rhino.capturecomments);
            group("MORTALITY", "Date Of Death", rhino.dateofdeath, "Cause Of Death", rhino.causeofdeath,
                "Mortality Area", rhino.mortalityarea, "Date Carcass Found", rhino.datecarcassfound,
                "Notes", rhino.mortalitynotes);
            document.Add(fields);

            // The calves are tblRhino rows and the sightings come from getsightings, as the rhino form
            // shows them.
            var lists = new[]
            {
                ("Calves", calves, new[] { "RhinoName", "Sex", "DateOfBirth" }, new[] { "NAME", "SEX", "DATE OF BIRTH" }),
                ("Sightings", sightings, new[] { "SightingDate", "Latitude", "Longitude", "SightingLocation", "SightingGroupSize", "Seen With", "SightingComment" },
                    new[] { "DATE", "LATITUDE", "LONGITUDE", "LOCATION", "GROUPSIZE", "SEEN WITH", "COMMENT" }),
            };
            // Each entry is a heading, a source table, the column names read from each row, and
            // the header labels. Columns and headers must have the same count, and every column
            // must exist in the table, or row[column] throws.
            foreach (var (heading, table, columns, headers) in lists)
            {
                document.Add(new Paragraph(heading, timesBigBold));
                PdfPTable rows = new PdfPTable(columns.Length);
                rows.WidthPercentage = 100;
                rows.SpacingBefore = 5f;
                rows.SpacingAfter = 10f;
                // One header row is repeated at the top of each page that a long list spills onto.
                rows.HeaderRows = 1;
                foreach (string header in headers) rows.AddCell(darkcell(header));
                // An empty table still prints its header row, so a rhino with no calves shows an
                // empty Calves grid.
                foreach (DataRow row in table.Rows)
                    foreach (string column in columns) rows.AddCell(lightcell(text(row[column])));
                document.Add(rows);
            }
            // Closing the document writes out the PDF; the using declaration closes the file
            // afterwards.
            document.Close();
        }
        /// <summary>
        /// The colour comes from the shared timesSmallestColor field, which addpopsummary reassigns
        /// three times per section. Cells built after that get the last colour set, the dark red
        /// one.
        /// </summary>
        private PdfPCell colorcell(string text)
        {
            PdfPCell cell = new PdfPCell(new Phrase(text, timesSmallestColor));
            return cell;

        }
        /// <summary>
        /// Maps an age in years to a category, with each band's upper bound included and its lower
        /// bound excluded: 0.25 gives A, 1.5 gives C, 7 gives E and 10 gives F1. A negative age
        /// matches no band and falls through to F3, as does anything over 21.
        /// </summary>
        private string getagecat(double age)
        {
            if (age >= 0.0 && age <= 0.25)
            {
                return "A";

            }
            else if (age > 0.25 && age <= 1.0)
            {
                return "B";

            }
            else if (age > 1.0 && age <= 2.0)
            {
                return "C";

            }
            else if (age > 2.0 && age <= 3.5)
            {
                return "D";

            }
            else if (age > 3.5 && age <= 7)
            {
                return "E";

            }
            else if (age > 7 && age <= 14)
            {
                return "F1";

            }
            else if (age > 14 && age <= 21)
            {
                return "F2";

            }
            else
            {
                return "F3";
            }
        }
        /// <summary>
        /// Both bounds of every band are inclusive, so on a shared boundary the first band wins:
        /// exactly 1.0 gives juv, 2.0 gives yearling and 14 gives ad1. Ages over 21, and negative
        /// ages, give ad3.
        /// </summary>
        private string getagecatforreport(double age)
        {
            if (age >= 0.0 && age <= 1.0)
            {
                return "juv";

            }
            else if (age >= 1 && age <= 2.0)
            {
                return "yearling";

            }
            else if (age >= 2 && age <= 3)
            {
                return "imm1";

            }
            else if (age >= 3 && age <= 4)
            {
                return "imm2";

            }
            else if (age >= 4 && age <= 5)
            {
                return "imm3";

            }
            else if (age >= 5 && age <= 6)
            {
                return "subad1";
            }
            else if (age >= 6 && age <= 7)
            {
                return "subad2";

            }
            else if (age >= 7 && age <= 14)
            {
                return "ad1";

            }
            else if (age >= 14 && age <= 21)
            {
                return "ad2";

            }
            else
            {
                return "ad3";
            }
        }
        /// <summary>
        /// Builds a borderless one-column table: the name, with the notch number in smaller type,
        /// above a photo looked up by name.
        /// </summary>
        private PdfPCell rhinocell(string name, string notchnumber)
        {
            PdfPTable nested = new PdfPTable(1);

            Chunk rhinoname = new Chunk(name, timesBig);
            Chunk rhinonotch = new Chunk("  (#" + notchnumber + ")", timesSmall);
            Phrase nestedPhrase = new Phrase();
            nestedPhrase.Add(rhinoname);
            // An empty notch number drops the "(#…)" suffix so no empty brackets are shown.
            if (notchnumber != "")
            {
                nestedPhrase.Add(rhinonotch);
            }

            PdfPCell nestedRhinoCell = new PdfPCell(nestedPhrase);
            nestedRhinoCell.Border = 0;
            nestedRhinoCell.HorizontalAlignment = Element.ALIGN_CENTER;
            nested.AddCell(nestedRhinoCell);


            Image rhinoimage;

            // Photos are expected in a rhinoimages folder beside the executable, named exactly as
            // the rhino with a .jpg extension.
            String imagePath = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\rhinoimages\\" + name + ".jpg";
           
            if (File.Exists(imagePath))
            {

                rhinoimage = Image.GetInstance(imagePath);
                // Every photo is stretched to 280 by 80 points whatever its aspect ratio, so cells
                // line up in the grid.
                rhinoimage.ScaleAbsolute(280f, 80f);
                PdfPCell image = new PdfPCell(rhinoimage);
                image.Border = 0;
                nested.AddCell(image);
            }
            else
            {
                // An empty cell stands in for a missing photo, so every rhino cell keeps two rows.
                nested.AddCell("");
            }

            PdfPCell rhinocell = new PdfPCell(nested);
            rhinocell.Border = 0;
            rhinocell.PaddingBottom = 30f;

            return rhinocell;
        }
        private PdfPCell darkcell(string text)
        {
            PdfPCell cell = new PdfPCell(new Phrase(text, timesSmallest));
            cell.BackgroundColor = BaseColor.LightGray;
            return cell;
        }
        private DataTable returnPopTable(cDatabase data, DateTime reportDate, string rhinospecies)
        {
            // The species is quoted with single quotes doubled before being placed in the filter.
            // The report date is written as yyyy-MM-dd with the class culture inside # delimiters.
            DataTable poptable = data.returnDataTable("qryRhinoBREPReport", "WHERE DateOfBirth <= #" + reportDate.ToString("yyyy-MM-dd", culture) + "# AND ReserveID =" + GlobalVars.Current.reserve.ToString() + " AND RhinoType='" + (rhinospecies ?? "").Replace("'", "''") + "'");
            poptable.Columns.Add("InPop", System.Type.GetType("System.Boolean"));
            poptable.Columns.Add("AgeCat", System.Type.GetType("System.String"));
            poptable.Columns.Add("AgeCatReport", System.Type.GetType("System.String"));
            poptable.Columns.Add("Age", System.Type.GetType("System.Double"));




            // The columns added here start as database null for every row and are filled only
            // where data exists.
            poptable.Columns.Add("LastSighting", System.Type.GetType("System.DateTime"));
            poptable.Columns.Add("LastSightingArea", System.Type.GetType("System.String"));
            poptable.Columns.Add("TimeSinceLastSighting", System.Type.GetType("System.Double"));
            poptable.Columns.Add("NoSightings", System.Type.GetType("System.Int16"));
            poptable.Columns.Add("Cat", System.Type.GetType("System.String"));
            foreach (DataRow row in poptable.Rows)
            {
                //dates
                row["Age"] = reportDate.Subtract(row.Field<DateTime>("DateOfBirth")).Days / 365.0;
                row["AgeCat"] = getagecat(Convert.ToDouble(row["Age"]));
                row["AgeCatReport"] = getagecatforreport(Convert.ToDouble(row["Age"]));
                // A null death or capture date compares as false, so InPop stays null. InPop is
                // only ever set to false, and null means the rhino is still in the population.
                if (row.Field<DateTime?>("DateOfDeath") <= reportDate)
                {
                    row["InPop"] = false;
                }
                if (row.Field<DateTime?>("CaptureDate") <= reportDate)
                {
                    row["InPop"] = false;
                }
            }
            // Rows with InPop set are the dead or captured ones. Walking backwards keeps indices
            // valid if Delete removes a row at once, and AcceptChanges then drops the rows marked
            // deleted.
            for (int i = poptable.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = poptable.Rows[i];
                if (row["InPop"] != System.DBNull.Value)
                {
                    row.Delete();
                }
            }
            poptable.AcceptChanges();

            // Sightings for all rhinos up to the report date are loaded once, then filtered per
            // rhino below.
            DataTable sightings = data.returnDataTable("qryRhinoSighting", "WHERE SightingDate <= #" + reportDate.ToString("yyyy-MM-dd", culture) + "#");

            foreach (DataRow row in poptable.Rows)
            {
                var sortedrows = sightings.AsEnumerable()
                        .OrderByDescending(sighting => sighting.Field<DateTime>("SightingDate"))
                        .Where(sighting => sighting.Field<int>("RhinoID") == row.Field<int>("RhinoID"));

                // The start field opens the reporting period. Sightings between start and the
                // report date are counted for the "Sightings During Reporting Period" column.
                var lastyearsightings = sightings.AsEnumerable()
                        .Where(sighting => sighting.Field<int>("RhinoID") == row.Field<int>("RhinoID") && sighting.Field<DateTime>("SightingDate") >= start);

                // A rhino never sighted keeps null in all three last-sighting columns rather than
                // zero.
                if (sortedrows.Count() > 0)
                {
                    row["LastSighting"] = sortedrows.First()["SightingDate"];
                    row["LastSightingArea"] = sortedrows.First()["SightingLocation"];
                    // Days since last sighting is a whole number of days stored as a double, for
                    // example 45.0.
                    row["TimeSinceLastSighting"] = Convert.ToDouble(reportDate.Subtract(Convert.ToDateTime(sortedrows.First()["SightingDate"])).Days);
                }
                // With no sightings in the period, NoSightings stays null instead of 0.
                if (lastyearsightings.Count() > 0)
                {
                    row["NoSightings"] = lastyearsightings.Count();
                }
            }
            return poptable;
        }
        private void addpopsummary(iTextSharp.text.Document document, DataTable poptable)
        {


            document.NewPage();
            double green = 0;
            double orange = 0;
            double red = 0;
            greenestimate = 0;
            redestimate = 0;
            orangeestimate = 0;
            // Ordering by SectionID before grouping by name makes sections appear in ascending ID
            // order, since GroupBy keeps the order in which keys first appear.
            var sectionlist = poptable.AsEnumerable().OrderBy(rhinos => rhinos.Field<int>("SectionID")).GroupBy(rhinos => rhinos.Field<string>("SectionName")).Select(g => new { Section = g.Key });

            foreach (var SectionName in sectionlist)
            {
                document.Add(new Paragraph(SectionName.Section, timesHeading));
                PdfPTable table;
                // On a BREP site an Ownership column is added, giving eight columns. Each widths
                // array must have exactly as many entries as the table has columns.
                if (GlobalVars.Current.brepsite)
                {
                    table = new PdfPTable(8);
                    float[] widths = new float[] { 1.2f, 1.2f, .6f, .6f, 1f, 1f, 1.2f, 1.4f};
                    table.WidthPercentage = 95;
                    table.SetWidths(widths);
                }
                else
                {
                    table = new PdfPTable(7);
                    float[] widths = new float[] { 1.2f, 1.2f, .6f, .6f, 1f, 1.2f, 1.4f };
                    table.WidthPercentage = 85;
                    table.SetWidths(widths);
                }

                
                table.SpacingBefore = 20;
                table.SpacingAfter = 20;
                
                // The header row fills 7 columns, or 8 with Ownership, because ID spans two.
                PdfPCell header = new PdfPCell(new Phrase("ID"));
                header.Colspan = 2;
                table.AddCell(header);
                
                table.AddCell("Sex");
                table.AddCell("Age");
                table.AddCell("Age Category");
                if (GlobalVars.Current.brepsite)
                {
                    table.AddCell("Ownership");
                }
                
                table.AddCell("Days Since Last Sighting");
                table.AddCell("Sightings During Reporting Period");


                // Rhinos not at foot are listed by name. Each female is followed by her calves at
                // foot in birth order, looked up across the whole population table and not only
                // this section.
                var sectionrhinos = poptable.AsEnumerable().OrderBy(rhinos => rhinos.Field<string>("RhinoName"))
                .Where(rhinos => rhinos.Field<string>("SectionName") == SectionName.Section && rhinos.Field<bool>("AtMothersFoot") == false);
                foreach (DataRow row in sectionrhinos)
                {
                    if (row["Sex"].ToString() == "Female")
                    {
                        addrhinoreport(table, row, false);

                        var calves = poptable.AsEnumerable()
                        .OrderBy(rhinos => rhinos.Field<DateTime>("DateOfBirth"))
                        .Where(rhinos => rhinos.Field<int?>("MothersID") == row.Field<int?>("RhinoID") && rhinos.Field<bool>("AtMothersFoot") == true);
                        foreach (DataRow calf in calves)
                        {
                            addrhinoreport(table, calf, true);
                        }
                    }
                    else
                    {
                        addrhinoreport(table, row, false);
                    }
                }

            


                // This selects calves at foot, only to check that each one's mother is in the
                // population table.
                var sectioncalves = poptable.AsEnumerable().OrderBy(rhinos => rhinos.Field<string>("RhinoName"))
                .Where(rhinos => rhinos.Field<string>("SectionName") == SectionName.Section && rhinos.Field<bool>("AtMothersFoot") == true);

                foreach (DataRow row in sectioncalves)
                {
                    int mothercheck = poptable.AsEnumerable()
                        .OrderBy(rhinos => rhinos.Field<DateTime>("DateOfBirth"))
                        .Where(rhinos => rhinos.Field<int?>("RhinoID") == row.Field<int?>("MothersID")).Count();
                    // A calf at foot whose mother is not in the table is printed nowhere, because
                    // calves appear only beneath their mother. A blocking message box is shown for
                    // each such calf in each section.
                    if (mothercheck == 0)
                    {
                        MessageBox.Show(row.Field<string>("RhinoName") + " is listed as at mothers foot but mother is not listed as in the population. Correct for accruate report");
                    }

                }



                document.Add(table);

                //estimates and new page
                timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(0, 128, 0));
                // The three estimate lines show the values gathered while this section's rows were
                // added. Each line reassigns the shared coloured font first.
                document.Add(new Paragraph("Green Estimate :" + greenestimate.ToString(),timesSmallestColor));
                timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(255, 128, 0));
                document.Add(new Paragraph("Orange Estimate :" + orangeestimate.ToString(), timesSmallestColor));
                timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(175, 18, 18));
                document.Add(new Paragraph("Red Estimate :" + redestimate.ToString(), timesSmallestColor));
                document.NewPage();
                green = green + greenestimate;
                orange = orange + orangeestimate;
                red = red + redestimate;
                // Zeroing the estimates here keeps each section's figures separate from the next
                // one's.
                greenestimate = 0;
                redestimate = 0;
                orangeestimate = 0;
            }




        }
        /// <summary>
        /// Builds a nine-column header: the logo spans two rows in the first column, the title
        /// follows it, and the second row holds four label and value pairs.
        /// </summary>
        private void addheader(string title, iTextSharp.text.Document document, string section, string year, string month)
        {
            //logo
            PdfPTable pdftableheader = new PdfPTable(9);

            Image logo = Image.GetInstance(Directory.GetParent(Application.ExecutablePath)?.ToString()+"\\logo_small.jpg");
            logo.ScaleAbsolute(40f, 50f);
            logo.CompressionLevel = 10;

            PdfPCell imagecell = new PdfPCell(logo);
            imagecell.HorizontalAlignment = Element.ALIGN_JUSTIFIED;
            imagecell.Rowspan = 2;
            imagecell.Border = 0;
            pdftableheader.AddCell(imagecell);

            pdftableheader.WidthPercentage = 100;
            pdftableheader.SpacingAfter = 15;
            // The nine widths match the nine columns; the wider second-row slots hold the reserve
            // name and the section.
            float[] widths = new float[] { 1f, 1f, 2f, 1f, 2f, 1f, 1f, 1f, 1f};
            pdftableheader.SetWidths(widths);

            PdfPCell headercell = new PdfPCell(new Phrase(title, timesBigBold));
            headercell.HorizontalAlignment = Element.ALIGN_CENTER;
            headercell.Colspan = 10;
            pdftableheader.AddCell(headercell);

            pdftableheader.AddCell(lightcell("Protected Area",1));
            pdftableheader.AddCell(darkcellnew(GlobalVars.Current.reservename, 1, 1));
            pdftableheader.AddCell(lightcell("Section", 1));
            pdftableheader.AddCell(darkcellnew(section,1,1));
            pdftableheader.AddCell(lightcell("Year",1));
            pdftableheader.AddCell(darkcellnew(year,1,1));
            pdftableheader.AddCell(lightcell("Month",1));
            pdftableheader.AddCell(darkcellnew(month,1,1));


            document.Add(pdftableheader);


        }

        /// <summary>
        /// Plain cell in the smallest font; colspan defaults to one column.
        /// </summary>
        private PdfPCell lightcell(string text, int colspan = 1)
        {
            PdfPCell cell = new PdfPCell(new Phrase(text, timesSmallest));
            cell.Colspan = colspan;
            return cell;
        }
        /// <summary>
        /// Same as lightcell but on a light grey background, and it can also span rows.
        /// </summary>
        private PdfPCell darkcellnew(string text, int colspan = 1, int rowspan = 1)
        {
            PdfPCell cell = new PdfPCell(new Phrase(text, timesSmallest));
            cell.Colspan = colspan;
            cell.Rowspan = rowspan;
            cell.BackgroundColor = BaseColor.LightGray;
            return cell;
        }

        /// <summary>
        /// Grey heading cell in the larger small font, used for the group headings of the rhino
        /// record.
        /// </summary>
        private PdfPCell headercell(string text)
        {
            PdfPCell cell = new PdfPCell(new Phrase(text, timesSmall));
            cell.BackgroundColor = BaseColor.LightGray;
            return cell;
        }
    }
}
