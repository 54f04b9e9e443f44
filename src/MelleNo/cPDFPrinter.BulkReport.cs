/*
 * Builds a landscape A4 PDF population report from a table of rhino rows and then opens the saved
 * file. Once the user has picked a file name, it walks the sections in SectionID order. For each
 * section it writes a table of rhinos, with calves at foot listed right after their mothers, then
 * the green, orange and red estimate lines, then bar charts of time since last sighting for males
 * and for females. After the sections come the reserve totals of the estimates, an age-class by
 * sex summary, and two reserve-wide time-since-sighting charts. The charts are drawn offscreen
 * with the WinForms chart control and embedded as images.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Font = iTextSharp.text.Font;
using Rectangle = System.Drawing.Rectangle;

namespace MelleNo
{
    internal partial class cPDFPrinter
    {
        /// <summary>
        /// rhinos must carry the columns read below: SectionID, SectionName, RhinoName, RhinoID,
        /// MothersID, Sex, DateOfBirth, AtMothersFoot, LastSighting and Clean. rhinotype selects
        /// the population table and goes into the default file name. sightingperiod is an index
        /// from 0 to 5 that picks the length of the no-sightings window. title becomes the document
        /// name given to the page event handler.
        /// </summary>
        private void createreport(DataTable rhinos, string title, DataTable rhinoIDs, string rhinotype, int sightingperiod)
        {
            TimeSpan diff;
            iTextSharp.text.pdf.PdfWriter writer;
            Document doc = new Document();
            string sightingperiodname = "";
            int sightingMonths = 1;
            // Maps the period index to a column heading and a month count. For example, index 4
            // gives "No Sightings Last 6 Months" and 6 months. Any index outside 0 to 5 falls to
            // the default, which matches index 0 (one month).
            switch (sightingperiod)
            {
                case 0:
                    {
                        sightingperiodname = "No Sightings Last Month";
                        sightingMonths = 1;
                        break;
                    }

                case 1:
                    {
                        sightingperiodname = "No Sightings Last 2 Months";
                        sightingMonths = 2;
                        break;
                    }

                case 2:
                    {
                        sightingperiodname = "No Sightings Last 3 Months";
                        sightingMonths = 3;
                        break;
                    }

                case 3:
                    {
                        sightingperiodname = "No Sightings Last 4 Months";
                        sightingMonths = 4;
                        break;
                    }

                case 4:
                    {
                        sightingperiodname = "No Sightings Last 6 Months";
                        sightingMonths = 6;
                        break;
                    }

                case 5:
                    {
                        sightingperiodname = "No Sightings Last 12 Months";
                        sightingMonths = 12;
                        break;
                    }

                default:
                    {
                        sightingperiodname = "No Sightings Last Month";
                        sightingMonths = 1;
                        break;
                    }
            }

            // data, end and start are class fields, so the values set here stay visible to other
            // members of the partial class after this method returns.
            data = new cDatabase(GlobalVars.Current.databaselocation);
            end = DateTime.Now;
            // start lies sightingMonths before now. With sightingperiod 5, it is twelve months
            // before the moment this line runs.
            start = DateTime.Now.AddMonths(-1 * sightingMonths);
            // The population table is fetched before the save dialog appears, so this query runs
            // even if the user then cancels. Further down it is read only for its RhinoID and
            // NoSightings columns, to fill the last column of each rhino row.
            DataTable tblpopulation = returnPopTable(data, end, rhinotype);
            sfOutput.Title = "Select filename for report file";
            sfOutput.Filter = "PDF Document|*.pdf";
            sfOutput.DefaultExt = "pdf";
            // The default name is the reserve name, the rhino type, a fixed phrase and today's
            // date in yyyy.MM.dd form. DefaultExt adds ".pdf" when the user types a name without
            // an extension.
            sfOutput.FileName = GlobalVars.Current.reservename + " " + rhinotype + " Rhino Population Summary " + DateTime.Now.ToString("yyyy.MM.dd");
            DialogResult result = sfOutput.ShowDialog();
            // Nothing is written when the dialog is cancelled. The method simply returns without a
            // message.
            if (result == DialogResult.OK)
            {
                FileStream file;
                try
                {
                    // The FileStream is created inside the GetInstance call so that a file that
                    // cannot be opened, for example one locked by a viewer, drops into the catch.
                    // The method then returns before the document is opened.
                    writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, file = new FileStream(sfOutput.FileName, FileMode.Create));
                }
                catch
                {
                    MessageBox.Show("Unable to access the file. Make sure the file is not already open");
                    return;
                }
                // The file is closed when the method ends, also when the report fails half-way;
                // doc.Close() flushes the stream but leaves it open.
                using FileStream closing = file;

                // The page event handler is attached before doc.Open(), so it is already in place
                // for the first page. It receives the report title as its document name.
                pdfPage pagehandler = new pdfPage();
                pagehandler.documentname = title;
                writer.PageEvent = pagehandler;
                // A4 rotated gives landscape pages. The margins are set in iTextSharp's left,
                // right, top, bottom order, which leaves a slightly larger bottom margin of 20
                // points.
                doc.SetPageSize(PageSize.A4.Rotate());
                doc.SetMargins(10, 10, 10, 20);
                doc.Open();
                // These three running totals cover the whole reserve. Each section's estimates are
                // added to them at the end of that section's output.
                double totgreenestimate = 0, totorangeestimate = 0, totredestimate = 0;
                // Rows are sorted by SectionID and then grouped by SectionName. GroupBy keeps the
                // order in which keys first appear, so sections come out in ascending SectionID
                // order. A null SectionID makes Field<int> throw.
                var sectionsInReserve = rhinos.AsEnumerable().OrderBy(rhino => rhino.Field<int>("SectionID")).GroupBy(rhino => rhino.Field<string>("SectionName")).Select(g => new { Section = g.Key });
                foreach (var SectionName in sectionsInReserve)
                {
                    doc.Add(new Paragraph(SectionName.Section, timesHeading));
                    // The section table has 11 columns with relative widths. The "ID" header spans
                    // two columns, so the header adds up to exactly one row of 11. Cells fill rows
                    // left to right, so every rhino row stays aligned only if each addrhino call
                    // adds cells spanning exactly 11 columns.
                    PdfPTable table = new PdfPTable(11);
                    table.WidthPercentage = 95f;
                    float[] widths = new[] { 1.0f, 1.0f, 0.6f, 0.8f, 0.4f, 0.6f, 1.2f, 1.0f, 0.6f, 0.6f, 0.8f };
                    table.SetWidths(widths);
                    table.SpacingBefore = 20f;
                    table.SpacingAfter = 20f;
                    // make table wider
                    table.WidthPercentage = 95; // percentage
                    var headercell = new PdfPCell(new Phrase("ID"));
                    headercell.Colspan = 2;
                    table.AddCell(headercell);
                    table.AddCell("Sex");
                    table.AddCell("Date Of Birth");
                    table.AddCell("Age");
                    table.AddCell("Age Category");
                    table.AddCell("Area Last Sighted");
                    table.AddCell("Date Of Last Sighting");
                    table.AddCell("Days Since Last Sighting");
                    table.AddCell("No of Photos");
                    table.AddCell(sightingperiodname);
                    // Every rhino in the current section, sorted by name. The calf lookup further
                    // down searches the whole rhinos table, so a calf is listed under its mother
                    // even when the calf's own SectionName differs.
                    var rhinorows = rhinos.AsEnumerable().OrderBy(rhino => rhino.Field<string>("RhinoName")).Where(rhino => rhino.Field<string>("SectionName") == SectionName.Section);
                    foreach (DataRow row in rhinorows)
                    {
                        string NoSightings = "";
                        // Finds this rhino's entry in the population table. If several rows match,
                        // the loop keeps the last one. If none match, the cell text stays an empty
                        // string.
                        var noSightingsRows = tblpopulation.AsEnumerable().Where(rhino => rhino.Field<int?>("RhinoID") == row.Field<int?>("RhinoID"));
                        foreach (var NoResult in noSightingsRows)
                            NoSightings = NoResult["NoSightings"].ToString();
                        // Only rows whose Sex is exactly "Female" trigger the calf lookup. For
                        // male and unknown-sex rows, only the rhino's own row is added.
                        if (row["Sex"].ToString() == "Female")
                        {
                            addrhino(table, row, false, NoSightings);
                            // Calves are rows whose MothersID equals this female's RhinoID and
                            // whose AtMothersFoot is true. They are sorted by date of birth,
                            // oldest first. The third argument to addrhino is true for these rows
                            // and false for the mother's own row.
                            var calves = rhinos.AsEnumerable().OrderBy(rhino => rhino.Field<DateTime>("DateOfBirth")).Where(rhino => rhino.Field<int?>("MothersID") == row.Field<int?>("RhinoID") && rhino.Field<bool>("AtMothersFoot") == true);
                            foreach (DataRow calf in calves)
                            {
                                // The cell text is reset before each calf, so a calf with no
                                // population entry shows an empty string rather than its mother's
                                // value.
                                NoSightings = "";
                                var NoCalfSightings = tblpopulation.AsEnumerable().Where(rhino => rhino.Field<int?>("RhinoID") == calf.Field<int?>("RhinoID"));
                                foreach (var NoResult in NoCalfSightings)
                                    NoSightings = NoResult["NoSightings"].ToString();
                                addrhino(table, calf, true, NoSightings);
                            }
                        }
                        else
                        {
                            addrhino(table, row, false, NoSightings);
                        }
                    }

                    // The calves at foot in this section are checked against the whole rhinos
                    // table for a row whose RhinoID equals their MothersID.
                    var calvesatfoot = rhinos.AsEnumerable().OrderBy(rhino => rhino.Field<string>("RhinoName")).Where(rhino => rhino.Field<string>("SectionName") == SectionName.Section && rhino.Field<bool>("AtMothersFoot") == true);
                    foreach (DataRow row in calvesatfoot)
                    {
                        // This counts the rows whose RhinoID equals the calf's MothersID. The
                        // projection to rhinos does not change the count. A result of zero means
                        // the mother is absent from the input, and one message box appears per
                        // such calf in each section it belongs to.
                        int lengthofresult = rhinos.AsEnumerable().OrderBy(rhino => rhino.Field<DateTime>("DateOfBirth")).Where(rhino => rhino.Field<int?>("RhinoID") == row.Field<int?>("MothersID")).Select(rhino => rhinos).Count();
                        if (lengthofresult == 0)
                        {
                            MessageBox.Show(row.Field<string>("RhinoName") + " is listed as at mothers foot but mother is not listed as in the population. Correct for accurate report");
                        }
                    }

                    // The table is added only after all rows and the mother checks are done. Any
                    // warning boxes therefore appear before this section's table reaches the
                    // document.
                    doc.Add(table);
                    string estimateGreen, estimateOrange, estimateRed;
                    estimateGreen = "";
                    estimateOrange = "";
                    estimateRed = "";
                    // When the setting is true, the labels show the configured green and orange
                    // day thresholds. Otherwise they fall back to fixed wording about one year and
                    // three years. Only the label text changes; the estimate values printed after
                    // them do not.
                    if (Convert.ToBoolean(GlobalVars.Current.overwritegreenorange))
                    {
                        estimateGreen = "Green Estimate (Seen in the last " + Convert.ToString(GlobalVars.Current.green) + " days): ";
                        estimateOrange = "Orange Estimate (Seen in the last " + Convert.ToString(GlobalVars.Current.orange) + " days): ";
                        estimateRed = "Red Estimate: ";
                    }
                    else
                    {
                        estimateGreen = "Green Estimate (Seen in the year): ";
                        estimateOrange = "Orange Estimate (Seen in the three years): ";
                        estimateRed = "Red Estimate: ";
                    }

                    // A new Font is built before each paragraph, so each estimate line gets its
                    // own colour: dark green (0,128,0), orange (255,128,0) and dark red
                    // (175,18,18). The same colours are used for the reserve totals later on.
                    timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(0, 128, 0));
                    // greenestimate, orangeestimate and redestimate are class fields. Whatever
                    // value they hold at this point is printed as this section's estimate.
                    doc.Add(new Paragraph(estimateGreen + greenestimate.ToString(), timesSmallestColor));
                    timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(255, 128, 0));
                    doc.Add(new Paragraph(estimateOrange + orangeestimate.ToString(), timesSmallestColor));
                    timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(175, 18, 18));
                    doc.Add(new Paragraph(estimateRed + redestimate.ToString(), timesSmallestColor));
                    doc.NewPage();
                    // The section values are added to the reserve totals and then set back to 0.0.
                    // The next section's estimate lines therefore start from zero, and the reserve
                    // totals are the sum over all sections.
                    totgreenestimate = totgreenestimate + greenestimate;
                    totorangeestimate = totorangeestimate + orangeestimate;
                    totredestimate = totredestimate + redestimate;
                    greenestimate = 0.0;
                    redestimate = 0.0;
                    orangeestimate = 0.0;
                    // sighting rates graph of last 5 years
                    var rhinos5Years = rhinos.AsEnumerable().OrderBy(rhino => rhino.Field<string>("RhinoName")).Where(rhino => rhino.Field<string>("SectionName") == SectionName.Section);

                    // The estimates already ended a page, so the two sex charts for this section
                    // start on a page of their own.
                    doc.NewPage();
                    // There are ten half-year buckets per sex. The arrays are created fresh for
                    // each section, so counts never carry over from one section to the next.
                    int[] malesbydays;
                    int[] femalesbydays;
                    malesbydays = new int[10];
                    femalesbydays = new int[10];
                    doc.Add(new Paragraph(SectionName.Section + ": Time since last sighting of male rhinos in last 5 years", timesBig));
                    for (int index = 0; index <= 9; index++)
                    {
                        malesbydays[index] = 0;
                        femalesbydays[index] = 0;
                    }

                    foreach (DataRow row in rhinos5Years)
                    {
                        double daysdiff;
                        int yearsactual;
                        try
                        {
                            // A missing or unparsable LastSighting (DBNull turns into an empty
                            // string) throws here. The catch treats it as 5000 days ago, which
                            // lands in the oldest bucket.
                            var date = Convert.ToDateTime(row["LastSighting"].ToString());
                            diff = DateTime.Now.Subtract(date);
                            daysdiff = Math.Round(diff.TotalDays, 0);
                        }
                        catch
                        {
                            daysdiff = 5000;
                        }

                        // years
                        yearsactual = Convert.ToInt16(Math.Truncate(daysdiff / 365.0 * 2));
                        // The bucket index is the number of whole half-years since the last
                        // sighting. For example, 200 days gives 200 / 365 * 2 = 1.096, truncated
                        // to 1, which is the 6 to 12 month bar. A future date only yields -1 once
                        // it is at least 182.5 days ahead, because truncation turns small negative
                        // values into 0. Nearer future dates are counted in bucket 0 without a
                        // warning.
                        if (yearsactual > -1)
                        {
                            // The lowercase "sex" still reaches the Sex column, because the
                            // DataRow indexer falls back to a case-insensitive name match. Rows
                            // whose Sex is neither "Male" nor "Female" go into neither chart.
                            if (row["sex"].ToString() == "Male")
                            {
                                if (yearsactual <= 9)
                                {
                                    // Index 9 is the last slot, so every rhino not seen for 4.5
                                    // years or more is counted there. That includes the 5000-day
                                    // default, which gives bucket 27.
                                    malesbydays[yearsactual]++;
                                }
                                else
                                {
                                    malesbydays[9]++;
                                }
                            }

                            if (row["sex"].ToString() == "Female")
                            {
                                if (yearsactual <= 9)
                                {
                                    femalesbydays[yearsactual]++;
                                }
                                else
                                {
                                    femalesbydays[9]++;
                                }
                            }
                        }
                        else
                        {
                            // The warning is shown once per offending row, inside the section
                            // loop. Several bad rows therefore mean several message boxes.
                            MessageBox.Show("You have sightings in the future. Please correct", "Error");
                        }
                    }

                    // BAR CHART 
                    var myChart = new Chart();
                    // The chart is never placed on a form. It exists only to be rendered to a 750
                    // by 240 bitmap. The X axis runs from 0 to 61 months with a mark every 6, and
                    // the "#VALY" label prints each bar's count above it.
                    myChart.Width = 750;
                    myChart.Height = 240;
                    var chartArea = new ChartArea("ChartArea1");
                    chartArea.Area3DStyle.Enable3D = false;
                    chartArea.Area3DStyle.WallWidth = 0;
                    myChart.ChartAreas.Add(chartArea);
                    myChart.Series.Clear();
                    myChart.Series.Add("My Data");
                    myChart.Series["My Data"].Label = "#VALY";
                    myChart.ChartAreas[0].AxisX.Minimum = 0;
                    myChart.ChartAreas[0].AxisX.Maximum = 12 * 5 + 1;
                    myChart.ChartAreas[0].AxisX.Interval = 6;
                    myChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    myChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    myChart.ChartAreas[0].AxisX.Title = "Months Since Last Sighting";
                    myChart.ChartAreas[0].AxisY.Title = "Rhino";
                    for (int index = 0; index <= 9; index++)
                    {
                        var point = new DataPoint();
                        // Bars 0 and 1 (under a year) are green, bars 2 to 5 (one to three years)
                        // are orange, and bars 6 to 9 are red. These spans match the one-year and
                        // three-year wording of the default estimate labels.
                        if (index < 2)
                        {
                            point.Color = Color.Green;
                        }
                        else if (index < 6)
                        {
                            point.Color = Color.Orange;
                        }
                        else
                        {
                            point.Color = Color.Red;
                        }

                        // Each bar sits at the middle of its six-month span: index 0 at month 3,
                        // index 1 at month 9, up to index 9 at month 57.
                        point.SetValueXY((index + 1) * 6.0 - 3.0, malesbydays[index]);
                        myChart.Series["My Data"].Points.Add(point);
                    }

                    // The bitmap is disposed once its bytes have been converted and handed to
                    // iTextSharp, so the image added to the document does not depend on the bitmap
                    // staying alive.
                    using (var m = new Bitmap(myChart.Size.Width, myChart.Size.Height))
                    {
                        myChart.DrawToBitmap(m, new Rectangle(0, 0, m.Size.Width, m.Size.Height));
                        var jpgChart = iTextSharp.text.Image.GetInstance((byte[])new ImageConverter().ConvertTo(m, typeof(byte[])));
                        doc.Add(jpgChart);
                    }

                    doc.Add(new Paragraph(SectionName.Section + ": Time since last sighting of female rhinos in last 5 years", timesBig));
                    // The same Chart object is reused for the female chart. Clearing both the
                    // series and the chart areas and rebuilding them means no male bars or axis
                    // settings carry over.
                    myChart.Series.Clear();
                    myChart.ChartAreas.Clear();
                    var chartArea1 = new ChartArea("ChartArea1");
                    chartArea1.Area3DStyle.Enable3D = false;
                    chartArea1.Area3DStyle.WallWidth = 0;
                    myChart.ChartAreas.Add(chartArea1);
                    myChart.ChartAreas[0].AxisX.Minimum = 0;
                    myChart.ChartAreas[0].AxisX.Maximum = 12 * 5 + 1;
                    myChart.ChartAreas[0].AxisX.Interval = 6;
                    myChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    myChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                    myChart.ChartAreas[0].AxisX.Title = "Months Since Last Sighting";
                    myChart.ChartAreas[0].AxisY.Title = "Rhino";
                    myChart.Series.Add("My Data");
                    myChart.Series["My Data"].Label = "#VALY";
                    for (int index = 0; index <= 9; index++)
                    {
                        var point = new DataPoint();
                        if (index < 2)
                        {
                            point.Color = Color.Green;
                        }
                        else if (index < 6)
                        {
                            point.Color = Color.Orange;
                        }
                        else
                        {
                            point.Color = Color.Red;
                        }

                        point.SetValueXY((index + 1) * 6.0 - 3.0, femalesbydays[index]);
                        myChart.Series["My Data"].Points.Add(point);
                    }

                    using (var m = new Bitmap(myChart.Size.Width, myChart.Size.Height))
                    {
                        myChart.DrawToBitmap(m, new Rectangle(0, 0, m.Size.Width, m.Size.Height));
                        var jpgChart = iTextSharp.text.Image.GetInstance((byte[])new ImageConverter().ConvertTo(m, typeof(byte[])));
                        doc.Add(jpgChart);
                    }

                    // Each section ends on its own page, so the next section's heading, or the
                    // reserve totals after the last section, begin on a fresh page.
                    doc.NewPage();
                }
                    // FINISH OF SECTION OUTPUT - NOW ADD REST OF OUTPUT

                    // Pop Estimation Totals
                    doc.Add(new Paragraph("Reserve Totals", timesHeading));
                    // These lines print the sums gathered from every section's estimates, in the
                    // same three colours as the per-section lines.
                    timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(0, 128, 0));
                    doc.Add(new Paragraph("Reserve Total Green Estimate :" + totgreenestimate.ToString(), timesSmallestColor));
                    timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(255, 128, 0));
                    doc.Add(new Paragraph("Reserve Total Orange Estimate :" + totorangeestimate.ToString(), timesSmallestColor));
                    timesSmallestColor = new Font(bfTimes, 9, Font.NORMAL, new BaseColor(175, 18, 18));
                    doc.Add(new Paragraph("Reserve Total Red Estimate :" + totredestimate.ToString(), timesSmallestColor));

                // Population Summary Age/Sex Classes
                // A
                int A_male_id = 0;
                // There are six counters for each age class, A to F, chosen by the first letter of
                // getagecat. Each class splits into male, female and unknown, and each of those
                // into known-clean and the rest. The counts cover the whole reserve, not one
                // section.
                int A_female_id = 0;
                int A_unknown_id = 0;
                int A_male_knownClean = 0;
                int A_female_knownClean = 0;
                int A_unknown_knownClean = 0;

                // B
                int B_male_id = 0;
                int B_female_id = 0;
                int B_unknown_id = 0;
                int B_male_knownClean = 0;
                int B_female_knownClean = 0;
                int B_unknown_knownClean = 0;

                // c Calf
                int C_male_id = 0;
                int C_female_id = 0;
                int C_unknown_id = 0;
                int C_male_knownClean = 0;
                int C_female_knownClean = 0;
                int C_unknown_knownClean = 0;

                // d Adol
                int D_male_id = 0;
                int D_female_id = 0;
                int D_unknown_id = 0;
                int D_male_knownClean = 0;
                int D_female_knownClean = 0;
                int D_unknown_knownClean = 0;

                // e Sub Ad
                int E_male_id = 0;
                int E_female_id = 0;
                int E_unknown_id = 0;
                int E_male_knownClean = 0;
                int E_female_knownClean = 0;
                int E_unknown_knownClean = 0;

                // f Ad
                int F_male_id = 0;
                int F_female_id = 0;
                int F_unknown_id = 0;
                int F_male_knownClean = 0;
                int F_female_knownClean = 0;
                int F_unknown_knownClean = 0;
                // The summary table has five columns. Each age class gets four rows (Male, Female,
                // Unknown, TOTAL) and is followed by a blank separator row. The last column is
                // always the identifiable count plus the known-clean count for that row.
                var tbl = new PdfPTable(5);
                tbl.SpacingBefore = 20f;
                tbl.SpacingAfter = 20f;
                tbl.WidthPercentage = 80; // percentage
                tbl.AddCell("Age Class");
                tbl.AddCell("Sex");
                tbl.AddCell("Identifiable");
                tbl.AddCell("Known Clean");
                tbl.AddCell("All Sightings");

                // This pass goes over all rows of the input table, across every section.
                foreach (DataRow row in rhinos.Rows)
                {
                    // Unlike LastSighting, DateOfBirth is parsed with no catch. An empty or
                    // unparsable value ends the method with an exception, and the using
                    // declaration above still closes the file.
                    DateTime DateOfBirth = Convert.ToDateTime(row["DateOfBirth"].ToString());
                    diff = DateTime.Now.Subtract(DateOfBirth);
                    // A row counts as known clean only when Clean is true and AtMothersFoot is
                    // false. Every other row, including clean calves at foot, goes into the
                    // identifiable counters.
                    if (row.Field<bool>("Clean") == true && row.Field<bool>("AtMothersFoot") == false)
                    {
                        // age classes for known clean, as not at mothers foot
                        if (row.Field<string>("Sex") == "Male")
                        {
                            // Age is passed as years rounded to two decimals. For example, 3652
                            // days gives 3652 / 365 = 10.005, which rounds to 10.01. Each if calls
                            // getagecat again with the same argument, so a row is compared up to
                            // six times. A category whose first letter is not A to F is counted
                            // nowhere.
                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "F")
                            {
                                F_male_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "E")
                            {
                                E_male_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "D")
                            {
                                D_male_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "C")
                            {
                                C_male_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "B")
                            {
                                B_male_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "A")
                            {
                                A_male_knownClean++;
                            }
                        }

                        if (row.Field<string>("Sex") == "Female")
                        {
                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "F")
                            {
                                F_female_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "E")
                            {
                                E_female_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "D")
                            {
                                D_female_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "C")
                            {
                                C_female_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "B")
                            {
                                B_female_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "A")
                            {
                                A_female_knownClean++;
                            }
                        }

                        // Only the exact strings "Male", "Female" and "Unknown" are counted. A row
                        // with any other Sex value appears in no class.
                        if (row.Field<string>("Sex") == "Unknown")
                        {
                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "F")
                            {
                                F_unknown_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "E")
                            {
                                E_unknown_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "D")
                            {
                                D_unknown_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "C")
                            {
                                C_unknown_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "B")
                            {
                                B_unknown_knownClean++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "A")
                            {
                                A_unknown_knownClean++;
                            }
                        }
                    }
                    else
                    {
                        // age classes for general identifiable rhinos not clean
                        if (row.Field<string>("Sex") == "Male")
                        {
                            // This mirrors the known-clean branch above, but the counts go into
                            // the _id counters for rhinos that are not known clean.
                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "F")
                            {
                                F_male_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "E")
                            {
                                E_male_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "D")
                            {
                                D_male_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "C")
                            {
                                C_male_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "B")
                            {
                                B_male_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "A")
                            {
                                A_male_id++;
                            }
                        }

                        if (row.Field<string>("Sex") == "Female")
                        {
                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "F")
                            {
                                F_female_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "E")
                            {
                                E_female_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "D")
                            {
                                D_female_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "C")
                            {
                                C_female_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "B")
                            {
                                B_female_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "A")
                            {
                                A_female_id++;
                            }
                        }

                        if (row.Field<string>("Sex") == "Unknown")
                        {
                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "F")
                            {
                                F_unknown_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "E")
                            {
                                E_unknown_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "D")
                            {
                                D_unknown_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "C")
                            {
                                C_unknown_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "B")
                            {
                                B_unknown_id++;
                            }

                            if (getagecat(Math.Round(diff.TotalDays / 365.0, 2)).Substring(0, 1) == "A")
                            {
                                A_unknown_id++;
                            }
                        }
                    }
                }

                // Cells are added strictly in row order across five columns, so each group below
                // must add exactly five cells to keep the table aligned.
                tbl.AddCell("A");
                tbl.AddCell("Male");
                tbl.AddCell(A_male_id.ToString());
                tbl.AddCell(A_male_knownClean.ToString());
                tbl.AddCell((A_male_id + A_male_knownClean).ToString());
                tbl.AddCell("A");
                tbl.AddCell("Female");
                tbl.AddCell(A_female_id.ToString());
                tbl.AddCell(A_female_knownClean.ToString());
                tbl.AddCell((A_female_id + A_female_knownClean).ToString());
                tbl.AddCell("A");
                tbl.AddCell("Unknown");
                tbl.AddCell(A_unknown_id.ToString());
                tbl.AddCell(A_unknown_knownClean.ToString());
                tbl.AddCell((A_unknown_id + A_unknown_knownClean).ToString());
                tbl.AddCell("A");
                tbl.AddCell("TOTAL");
                // The TOTAL row adds up male, female and unknown for this class. Its last cell is
                // the grand total of all six counters of the class.
                tbl.AddCell((A_male_id + A_female_id + A_unknown_id).ToString());
                tbl.AddCell((A_male_knownClean + A_female_knownClean + A_unknown_knownClean).ToString());
                tbl.AddCell((A_male_id + A_female_id + A_unknown_id + A_male_knownClean + A_female_knownClean + A_unknown_knownClean).ToString());
                // Five empty cells make one blank row between age classes. The same pattern
                // follows each class except F, the last.
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("B");
                tbl.AddCell("Male");
                tbl.AddCell(B_male_id.ToString());
                tbl.AddCell(B_male_knownClean.ToString());
                tbl.AddCell((B_male_id + B_male_knownClean).ToString());
                tbl.AddCell("B");
                tbl.AddCell("Female");
                tbl.AddCell(B_female_id.ToString());
                tbl.AddCell(B_female_knownClean.ToString());
                tbl.AddCell((B_female_id + B_female_knownClean).ToString());
                tbl.AddCell("B");
                tbl.AddCell("Unknown");
                tbl.AddCell(B_unknown_id.ToString());
                tbl.AddCell(B_unknown_knownClean.ToString());
                tbl.AddCell((B_unknown_id + B_unknown_knownClean).ToString());
                tbl.AddCell("B");
                tbl.AddCell("TOTAL");
                tbl.AddCell((B_male_id + B_female_id + B_unknown_id).ToString());
                tbl.AddCell((B_male_knownClean + B_female_knownClean + B_unknown_knownClean).ToString());
                tbl.AddCell((B_male_id + B_female_id + B_unknown_id + B_male_knownClean + B_female_knownClean + B_unknown_knownClean).ToString());
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("C");
                tbl.AddCell("Male");
                tbl.AddCell(C_male_id.ToString());
                tbl.AddCell(C_male_knownClean.ToString());
                tbl.AddCell((C_male_id + C_male_knownClean).ToString());
                tbl.AddCell("C");
                tbl.AddCell("Female");
                tbl.AddCell(C_female_id.ToString());
                tbl.AddCell(C_female_knownClean.ToString());
                tbl.AddCell((C_female_id + C_female_knownClean).ToString());
                tbl.AddCell("C");
                tbl.AddCell("Unknown");
                tbl.AddCell(C_unknown_id.ToString());
                tbl.AddCell(C_unknown_knownClean.ToString());
                tbl.AddCell((C_unknown_id + C_unknown_knownClean).ToString());
                tbl.AddCell("C");
                tbl.AddCell("TOTAL");
                tbl.AddCell((C_male_id + C_female_id + C_unknown_id).ToString());
                tbl.AddCell((C_male_knownClean + C_female_knownClean + C_unknown_knownClean).ToString());
                tbl.AddCell((C_male_id + C_female_id + C_unknown_id + C_male_knownClean + C_female_knownClean + C_unknown_knownClean).ToString());
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("D");
                tbl.AddCell("Male");
                tbl.AddCell(D_male_id.ToString());
                tbl.AddCell(D_male_knownClean.ToString());
                tbl.AddCell((D_male_id + D_male_knownClean).ToString());
                tbl.AddCell("D");
                tbl.AddCell("Female");
                tbl.AddCell(D_female_id.ToString());
                tbl.AddCell(D_female_knownClean.ToString());
                tbl.AddCell((D_female_id + D_female_knownClean).ToString());
                tbl.AddCell("D");
                tbl.AddCell("Unknown");
                tbl.AddCell(D_unknown_id.ToString());
                tbl.AddCell(D_unknown_knownClean.ToString());
                tbl.AddCell((D_unknown_id + D_unknown_knownClean).ToString());
                tbl.AddCell("D");
                tbl.AddCell("TOTAL");
                tbl.AddCell((D_male_id + D_female_id + D_unknown_id).ToString());
                tbl.AddCell((D_male_knownClean + D_female_knownClean + D_unknown_knownClean).ToString());
                tbl.AddCell((D_male_id + D_female_id + D_unknown_id + D_male_knownClean + D_female_knownClean + D_unknown_knownClean).ToString());
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("E");
                tbl.AddCell("Male");
                tbl.AddCell(E_male_id.ToString());
                tbl.AddCell(E_male_knownClean.ToString());
                tbl.AddCell((E_male_id + E_male_knownClean).ToString());
                tbl.AddCell("E");
                tbl.AddCell("Female");
                tbl.AddCell(E_female_id.ToString());
                tbl.AddCell(E_female_knownClean.ToString());
                tbl.AddCell((E_female_id + E_female_knownClean).ToString());
                tbl.AddCell("E");
                tbl.AddCell("Unknown");
                tbl.AddCell(E_unknown_id.ToString());
                tbl.AddCell(E_unknown_knownClean.ToString());
                tbl.AddCell((E_unknown_id + E_unknown_knownClean).ToString());
                tbl.AddCell("E");
                tbl.AddCell("TOTAL");
                tbl.AddCell((E_male_id + E_female_id + E_unknown_id).ToString());
                tbl.AddCell((E_male_knownClean + E_female_knownClean + E_unknown_knownClean).ToString());
                tbl.AddCell((E_male_id + E_female_id + E_unknown_id + E_male_knownClean + E_female_knownClean + E_unknown_knownClean).ToString());
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("");
                tbl.AddCell("F");
                tbl.AddCell("Male");
                tbl.AddCell(F_male_id.ToString());
                tbl.AddCell(F_male_knownClean.ToString());
                tbl.AddCell((F_male_id + F_male_knownClean).ToString());
                tbl.AddCell("F");
                tbl.AddCell("Female");
                tbl.AddCell(F_female_id.ToString());
                tbl.AddCell(F_female_knownClean.ToString());
                tbl.AddCell((F_female_id + F_female_knownClean).ToString());
                tbl.AddCell("F");
                tbl.AddCell("Unknown");
                tbl.AddCell(F_unknown_id.ToString());
                tbl.AddCell(F_unknown_knownClean.ToString());
                tbl.AddCell((F_unknown_id + F_unknown_knownClean).ToString());
                tbl.AddCell("F");
                tbl.AddCell("TOTAL");
                tbl.AddCell((F_male_id + F_female_id + F_unknown_id).ToString());
                tbl.AddCell((F_male_knownClean + F_female_knownClean + F_unknown_knownClean).ToString());
                tbl.AddCell((F_male_id + F_female_id + F_unknown_id + F_male_knownClean + F_female_knownClean + F_unknown_knownClean).ToString());
                // The summary table is followed by a page break, so the reserve-wide charts start
                // on a new page.
                doc.Add(tbl);
                doc.NewPage();
                doc.Add(new Paragraph("Reserve: Time Since Last Sighting Graph over last 5 years", timesBig));
                // Two sets of buckets over the whole reserve: ten half-year bars for the five-year
                // chart, and twelve 60-day bars for the two-year chart.
                var tlsbyhalfyear = new int[10];
                var tlsbytwomonths = new int[12];
                for (int index1 = 0; index1 <= 9; index1++)
                    tlsbyhalfyear[index1] = 0;

                for (int index1 = 0; index1 <= 11; index1++)
                    tlsbytwomonths[index1] = 0;

                // This is the same time-since-sighting pass as in the section loop, but over every
                // row of the input. A missing or unparsable date again becomes 5000 days.
                foreach (DataRow row in rhinos.Rows)
                {
                    double daysdiff;
                    int yearsactual;
                    int monthsactual;
                    try
                    {
                        var date = Convert.ToDateTime(row["LastSighting"].ToString());
                        diff = DateTime.Now.Subtract(date);
                        daysdiff = Math.Round(diff.TotalDays, 0);
                    }
                    catch
                    {
                        daysdiff = 5000;
                    }

                    // Dividing by 182.5 gives the same half-year index as the section charts. For
                    // 200 days, 200 / 182.5 = 1.096, which truncates to 1.
                    yearsactual = Convert.ToInt16(Math.Truncate(daysdiff / 182.5));
                    // These buckets are 60 days wide. For 200 days, 200 / 60 = 3.33, which
                    // truncates to 3, the bar for months 6 to 8. The 5000-day default gives 83.
                    monthsactual = Convert.ToInt16(Math.Truncate(daysdiff / 60.0));
                    // The warning appears when either index is -1. Because the 60-day index turns
                    // negative first, any sighting at least 60 days in the future triggers it
                    // here, although the section charts only flagged dates 182.5 days ahead.
                    if (yearsactual > -1 & monthsactual > -1)
                    {
                        if (yearsactual <= 9)
                        {
                            tlsbyhalfyear[yearsactual]++;
                        }
                        else
                        {
                            tlsbyhalfyear[9]++;
                        }

                        // Rhinos last seen 720 or more days ago, including those with no usable
                        // date, get no bar in the two-year chart. Only the five-year chart's last
                        // bucket collects them.
                        if (monthsactual <= 11)
                        {
                            tlsbytwomonths[monthsactual]++;
                        }
                    }
                    else
                    {
                        MessageBox.Show("You have sightings in the future. Please fix", "Error");
                    }
                }

                // This chart is built the same way as the section charts: 750 by 240 pixels, X
                // axis from 0 to 61 months with ticks every 6, and count labels on the bars.
                var tlsChart = new Chart();
                tlsChart.Width = 750;
                tlsChart.Height = 240;
                var tlsca = new ChartArea("ChartArea1");
                tlsca.Area3DStyle.Enable3D = false;
                tlsca.Area3DStyle.WallWidth = 0;
                tlsChart.ChartAreas.Add(tlsca);
                tlsChart.Series.Clear();
                tlsChart.Series.Add("My Data");
                tlsChart.Series["My Data"].Label = "#VALY";
                tlsChart.ChartAreas[0].AxisX.Minimum = 0;
                tlsChart.ChartAreas[0].AxisX.Maximum = 12 * 5 + 1;
                tlsChart.ChartAreas[0].AxisX.Interval = 6;
                tlsChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                tlsChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                tlsChart.ChartAreas[0].AxisX.Title = "Months Since Last Sighting";
                tlsChart.ChartAreas[0].AxisY.Title = "Rhino";
                for (int index = 0; index <= 9; index++)
                {
                    var point = new DataPoint();
                    if (index < 2)
                    {
                        point.Color = Color.Green;
                    }
                    else if (index < 6)
                    {
                        point.Color = Color.Orange;
                    }
                    else
                    {
                        point.Color = Color.Red;
                    }

                    // The bars use the same half-year midpoints, 3 to 57 months, and the same
                    // green, orange and red split as the section charts.
                    point.SetValueXY((index + 1) * 6.0 - 3.0, tlsbyhalfyear[index]);
                    tlsChart.Series["My Data"].Points.Add(point);
                }

                using (var tlsBM = new Bitmap(tlsChart.Size.Width, tlsChart.Size.Height))
                {
                    tlsChart.DrawToBitmap(tlsBM, new Rectangle(0, 0, tlsBM.Size.Width, tlsBM.Size.Height));
                    var jpgChart = iTextSharp.text.Image.GetInstance((byte[])new ImageConverter().ConvertTo(tlsBM, typeof(byte[])));
                    doc.Add(jpgChart);
                }

                // The two-year chart reuses tlsChart. It clears only the series and then resets
                // the axis range, so the chart area and its other settings stay as they were.
                doc.Add(new Paragraph("Reserve: Time Since Last Sighting Graph over last 2 years", timesBig));
                tlsChart.Series.Clear();
                tlsChart.Series.Add("My Data");
                tlsChart.Series["My Data"].Label = "#VALY";
                tlsChart.ChartAreas[0].AxisX.Minimum = 0;
                // The X axis runs from 0 to 25 months with a tick every 2, which fits twelve bars
                // two months wide.
                tlsChart.ChartAreas[0].AxisX.Maximum = 12 * 2 + 1;
                tlsChart.ChartAreas[0].AxisX.Interval = 2;
                tlsChart.ChartAreas[0].AxisX.Title = "Months Since Last Sighting";
                tlsChart.ChartAreas[0].AxisY.Title = "Rhino";
                tlsChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                tlsChart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                for (int index = 0; index <= 11; index++)
                {
                    var point = new DataPoint();
                    // The first six bars (under 12 months) are green and the rest are orange. This
                    // chart has no red bars because it stops at 24 months.
                    if (index < 6)
                    {
                        point.Color = Color.Green;
                    }
                    else
                    {
                        point.Color = Color.Orange;
                    }

                    // Each bar sits at the middle of its two-month span: index 0 at month 1, index
                    // 3 at month 7, index 11 at month 23.
                    point.SetValueXY((index + 1) * 2.0 - 1.0, tlsbytwomonths[index]);
                    tlsChart.Series["My Data"].Points.Add(point);
                }

                using (var tlsBM = new Bitmap(tlsChart.Size.Width, tlsChart.Size.Height))
                {
                    tlsChart.DrawToBitmap(tlsBM, new Rectangle(0, 0, tlsBM.Size.Width, tlsBM.Size.Height));
                    var jpgChart = iTextSharp.text.Image.GetInstance((byte[])new ImageConverter().ConvertTo(tlsBM, typeof(byte[])));
                    doc.Add(jpgChart);
                }

                // Closing the document writes the end of the PDF to the stream. The file must be
                // complete before it is opened on the next line.
                doc.Close();
                // The saved path is passed to Process.Start so the finished report opens for
                // viewing straight away.
                Process.Start(sfOutput.FileName);
            }
        }
    }
}
