/*
 * Builds PDF table rows for rhino records and writes a separate key document that lists rhinos by
 * section and sex. The two row builders colour each record by how many days have passed since its
 * last sighting. They update the shared counters greenestimate, orangeestimate and redestimate,
 * and they set the shared font timesSmallestColor before they add any cell of the row. createkey
 * asks for a file name, writes one page of females and one of males for each section, and closes
 * the document.
 */
using iTextSharp.text.pdf;
using iTextSharp.text;
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace MelleNo
{
    partial class cPDFPrinter
    {
        /// <summary>
        /// Adds one rhino row to temptable: name, sex, birth date, age, age category, location,
        /// last sighting, days since it, photo count and nosightings. The colour limits default to
        /// 365 and 1095 days but can be overridden from GlobalVars.
        /// </summary>
        private void addrhino(PdfPTable temptable, DataRow row, bool atfoot, string nosightings)
        {
            int green = 365, orange = 1095;
            if (Convert.ToBoolean(GlobalVars.Current.overwritegreenorange))
            {
                green = GlobalVars.Current.green;
                orange = GlobalVars.Current.orange;
            }

            // Days are rounded to whole numbers, so the bands have no gaps. With green=365, 365.4
            // days gives 365 (green) and 365.6 gives 366 (orange). A missing or unparsable
            // LastSighting is given 5000 days, which falls in the red band.
            double days;
            try
            {
                System.DateTime dt = Convert.ToDateTime(row["LastSighting"].ToString());
                TimeSpan TS = DateTime.Now.Subtract(dt);
                days = Math.Round(TS.TotalDays, 0);
            }
            catch
            {
                days = 5000;
            }

            // The counters add up across bands. A green row also counts toward orange and red, and
            // an orange row also counts toward red. So redestimate counts every row, and
            // orangeestimate counts rows within the orange limit.
            if (days >= (green + 1) & days <= orange)
            {
                orangeestimate += 1;
                redestimate += 1;
                timesSmallestColor = new iTextSharp.text.Font(bfTimes, 9, iTextSharp.text.Font.BOLD, new BaseColor(255, 128, 0));
            }

            if (days >= orange + 1)
            {
                redestimate += 1;
                timesSmallestColor = new iTextSharp.text.Font(bfTimes, 9, iTextSharp.text.Font.BOLD, new BaseColor(175, 18, 18));
            }

            // A last sighting in the future gives negative days and lands here, in green.
            if (days <= green)
            {


                orangeestimate += 1;
                redestimate += 1;
                greenestimate += 1;
                timesSmallestColor = new iTextSharp.text.Font(bfTimes, 9, iTextSharp.text.Font.BOLD, new BaseColor(0, 128, 0));
            }

            // In both branches the name fills two columns, either as a blank cell plus the name or
            // as one cell spanning two. This keeps the later columns lined up with rows built
            // either way.
            if (atfoot)
            {
                temptable.AddCell("");
                temptable.AddCell(colorcell(row["RhinoName"].ToString()));
            }
            else
            {
                PdfPCell c1 = new PdfPCell(colorcell(row["RhinoName"].ToString()));
                c1.Colspan = 2;
                temptable.AddCell(c1);
            }
            temptable.AddCell(colorcell(row["Sex"].ToString()));


            try
            {
                DateTime dob = Convert.ToDateTime(row["DateOfBirth"].ToString());
                temptable.AddCell(colorcell(dob.ToShortDateString()));
            }
            catch
            {
                temptable.AddCell(colorcell(""));
            }
            //age
            try
            {
                // Age is taken as days divided by 365. It is rounded to whole years for display
                // and to two decimals for getagecat. For example, 3650 days gives 10 and 10.00.
                DateTime dob = Convert.ToDateTime(row["DateOfBirth"].ToString());
                TimeSpan TS = DateTime.Now.Subtract(dob);
                temptable.AddCell(colorcell((Math.Round(TS.TotalDays / 365, 0)).ToString()));
                temptable.AddCell(colorcell(getagecat(Math.Round(TS.TotalDays / 365, 2))));
            }
            catch
            {
                temptable.AddCell(colorcell(""));
                temptable.AddCell(colorcell(""));
            }
            temptable.AddCell(colorcell(row["SightingLocation"].ToString()));
            try
            {
                DateTime dob = Convert.ToDateTime(row["LastSighting"].ToString());
                temptable.AddCell(colorcell(dob.ToShortDateString()));
            }
            catch
            {
                temptable.AddCell(colorcell(""));
            }
            // 5000 is the value set when LastSighting failed to parse, so that case prints a blank
            // cell rather than the number.
            if (days != 5000) temptable.AddCell(colorcell(Math.Round(days, 0).ToString()));
            else temptable.AddCell(colorcell(""));
            {
                // Counts the .jpg files in rhinophotos\<RhinoID>\ under the folder of the running
                // executable. If the folder is missing or holds no .jpg files, the cell is blank.
                if (Directory.Exists(Directory.GetParent(Application.ExecutablePath) + "\\rhinophotos\\" + row["RhinoID"].ToString() + "\\"))
                {
                    string[] allfiles = Directory.GetFiles(Directory.GetParent(Application.ExecutablePath) + "\\rhinophotos\\" + row["RhinoID"].ToString() + "\\", "*.jpg");
                    if (allfiles.Count() > 0)
                    {

                        temptable.AddCell(colorcell(allfiles.Count().ToString()));
                    }
                    else
                    {
                        temptable.AddCell(colorcell(""));
                    }
                }
                else
                {
                    temptable.AddCell(colorcell(""));
                }
            }
            temptable.AddCell(colorcell(nosightings));

        }



        /// <summary>
        /// Report variant of addrhino. It reads precomputed TimeSinceLastSighting, Age and AgeCat
        /// from the row instead of working them out from dates. It always uses the fixed limits of
        /// 365 and 1095 days, not the overridable GlobalVars values.
        /// </summary>
        private void addrhinoreport(PdfPTable temptable, DataRow row, bool atfoot)
        {




            double days;
            try
            {

                // If the field is null or not a double, the read throws and days becomes 5000,
                // which is red.
                days = row.Field<double>("TimeSinceLastSighting");
            }
            catch
            {
                days = 5000;
            }
            if (days >= 366 & days <= 1095)
            {
                orangeestimate += 1;
                redestimate += 1;
                timesSmallestColor = new iTextSharp.text.Font(bfTimes, 9, iTextSharp.text.Font.BOLD, new BaseColor(255, 128, 0));
            }

            if (days >= 1096)
            {
                redestimate += 1;
                timesSmallestColor = new iTextSharp.text.Font(bfTimes, 9, iTextSharp.text.Font.BOLD, new BaseColor(175, 18, 18));
            }

            if (days <= 365)
            {


                orangeestimate += 1;
                redestimate += 1;
                greenestimate += 1;
                timesSmallestColor = new iTextSharp.text.Font(bfTimes, 9, iTextSharp.text.Font.BOLD, new BaseColor(0, 128, 0));
            }

            if (atfoot)
            {
                temptable.AddCell("");
                temptable.AddCell(colorcell(row["RhinoName"].ToString()));
            }
            else
            {
                PdfPCell c1 = new PdfPCell(colorcell(row["RhinoName"].ToString()));
                c1.Colspan = 2;
                temptable.AddCell(c1);
            }
            temptable.AddCell(colorcell(row["Sex"].ToString()));



            temptable.AddCell(colorcell((Math.Round(row.Field<double>("Age"), 0)).ToString()));
            temptable.AddCell(colorcell(row["AgeCat"].ToString()));
            // The Ownership column is only added when brepsite is set. The table that receives
            // these rows must have its column count set to match.
            if (GlobalVars.Current.brepsite)
            {
                temptable.AddCell(colorcell(row["Ownership"].ToString()));
            }
            temptable.AddCell(colorcell(row["TimeSinceLastSighting"].ToString()));
            temptable.AddCell(colorcell(row["NoSightings"].ToString()));
        }
        /// <summary>
        /// Writes a key PDF. For each section there is a two-column grid of females on one page and
        /// males on the next, each cell built by rhinocell from the name and notch number.
        /// </summary>
        private void createkey(DataTable rhinosinkey, string title, string rhinotype)
        {
            PdfWriter writer;
            //Creates our PDF Doument to work on
            Document document = new Document();
            //just anoter file open thing from SAVE File Dialogue
            sfOutput.Title = "Select filename for key file";
            sfOutput.Filter = "PDF Document|*.pdf";
            sfOutput.DefaultExt = "pdf";
            //the filename to save as
            sfOutput.FileName = title + " " + rhinotype + " Rhino Key File " + (DateTime.Now.ToString("yyyy.MM.dd"));
            DialogResult res = sfOutput.ShowDialog();
            if (res == DialogResult.OK)
            {
                FileStream file;
                try
                {
                    //overwrite the file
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
                pdfPage pagenumbers = new pdfPage();
                pagenumbers.documentname = title + " " + rhinotype + " Rhino Key File " + (DateTime.Now.ToString("yyyy/MM/dd"));
                // pdfPage is attached before document.Open so that its page events fire for every
                // page.
                writer.PageEvent = pagenumbers;
                document.SetMargins(10, 10, 10, 20);
                document.Open();//open it for writing
                // Rows are sorted by SectionID before grouping. LINQ to Objects keeps groups in
                // the order their keys first appear, so sections are listed in SectionID order.
                var query = from rhino in rhinosinkey.AsEnumerable()
                            orderby rhino.Field<int>("SectionID")
                            group rhino by rhino.Field<string>("SectionName") into g
                            select new { Section = g.Key };
                
                foreach (var x in query)
                {
                    document.Add(new Paragraph(x.Section + " Females", timesHeading));
                    PdfPTable temptable = new PdfPTable(2);
                    temptable.WidthPercentage = 100f;
                    temptable.SpacingBefore = 20f;
                    temptable.SpacingAfter = 10f;
                    // Field<object> returns null for DBNull, so rows without a notch number are
                    // left out. Rows are sorted by RhinoName within the section, and Sex must
                    // match "Female" exactly.
                    var females = from female in rhinosinkey.AsEnumerable().OrderBy(sectionrhinos => sectionrhinos.Field<string>("RhinoName")) where female.Field<string>("SectionName") == x.Section && female.Field<string>("Sex") == "Female" && female.Field<object>("NotchNumber") != null select female;
                    foreach (var smallquery in females)
                    {
                        String notchnumber;
                        if (smallquery["NotchNumber"] == System.DBNull.Value) notchnumber = ""; else notchnumber = smallquery["NotchNumber"].ToString();
                        temptable.AddCell(rhinocell(smallquery["RhinoName"].ToString(), notchnumber));

                    }
                    // A PdfPTable does not render a row that is not complete. With an odd count,
                    // an invisible blank cell fills the last row so the final rhino is not
                    // dropped. For example, 5 females need 1 blank cell to make 3 full rows. Count
                    // runs the query again.
                    if (females.Count<DataRow>() % 2 == 1)
                    {
                        PdfPCell blankcell = new PdfPCell();
                        blankcell.Border = 0;
                        temptable.AddCell(blankcell);
                    }
                    



                        document.Add(temptable);
                   
                    // Each sex starts on its own page. The NewPage after the males table makes the
                    // next section start on a fresh page too.
                    document.NewPage();

                    // A new table is needed because the females table has already been added to
                    // the document.
                    temptable = new PdfPTable(2);
                    temptable.WidthPercentage = 100f;
                    temptable.SpacingBefore = 20f;
                    temptable.SpacingAfter = 10f;
                    document.Add(new Paragraph(x.Section + " Males", timesHeading));
                    var males = from male in rhinosinkey.AsEnumerable().OrderBy(sectionrhinos2 => sectionrhinos2.Field<string>("RhinoName")) where male.Field<string>("SectionName") == x.Section && male.Field<string>("Sex") == "Male" && male.Field<object>("NotchNumber") != null select male;
                    foreach (var smallquery in males)
                    {
                        String notchnumber;
                        if (smallquery["NotchNumber"] == System.DBNull.Value) notchnumber = ""; else notchnumber = smallquery["NotchNumber"].ToString();
                        temptable.AddCell(rhinocell(smallquery["RhinoName"].ToString(), notchnumber));

                    }
                    if (males.Count<DataRow>() % 2 == 1)
                    {
                        PdfPCell blankcell = new PdfPCell();
                        blankcell.Border = 0;
                        temptable.AddCell(blankcell);
                    }
                    document.Add(temptable);
                    document.NewPage();
                }

                // Close completes and flushes the PDF. The file stream itself is disposed when the
                // method returns.
                document.Close();
            }
        }
    }
}
