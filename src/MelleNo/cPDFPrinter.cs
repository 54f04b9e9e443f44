/*
 * Writes rhino sighting lists and other rhino reports to PDF files with iTextSharp. Each public
 * constructor first runs the parameterless one, which builds the shared fonts, and then writes its
 * document at once, so creating an instance does all the work. The three sighting lists here share
 * one layout: an A4 landscape page, a heading, and a borderless one-column table. Each sighting in
 * date order is one cell of that table, holding its own six-column table, a nested rhino table and
 * a comment cell. Rhino names and sections come from a caller-supplied DataTable, matched by
 * RhinoID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Map;
using Image = System.Drawing.Image;
using Font = iTextSharp.text.Font;
using iTextSharp.text.pdf;
using iTextSharp.text;
using NetTopologySuite.Geometries;
using PdfPageEventHelper = iTextSharp.text.pdf.PdfPageEventHelper;
using System.Globalization;
using NetTopologySuite.Operation.Distance;

namespace MelleNo
{
    internal partial class cPDFPrinter
    {
        //variable declaration
        DateTime start;
        DateTime end;

        cDatabase data;
        /// <summary>
        /// Every font below is built on this base: Helvetica with Windows-1252 encoding and no
        /// embedding, so printable text is limited to that character set and the PDF viewer
        /// supplies the glyphs.
        /// </summary>
        BaseFont bfTimes = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
        SaveFileDialog sfOutput;

        string meetings;
        string comments;
        /// <summary>
        /// The true flag lets a user's own overrides of en-GB formats apply when en-GB is the
        /// current Windows culture.
        /// </summary>
        IFormatProvider culture = new CultureInfo("en-GB", true);

        /// <summary>
        /// Sizes run 16 points for the heading, 13 for big, 11 for small and 9 for smallest; the
        /// green, orange and red variants differ only in colour.
        /// </summary>
        Font timesBig;
        Font timesSmallBold;
        Font timesSmall;
        Font timesHeading;
        Font timesBigBold;
        Font timesSmallest;
        Font timesSmallGreen;
        Font timesSmallOrange;
        Font timesSmallRed;
        Font timesSmallestBold;
        Font timesSmallestGreen;
        Font timesSmallestOrange;
        Font timesSmallestRed;
        Font timesSmallestColor;
        double greenestimate = 0;
        double redestimate = 0;
        double orangeestimate = 0;

        //report form supplying data for the report pdfs
        frmReport report;

        //constructor for new cPDFPrinter, runs many initialising matters for pdf printing
        public cPDFPrinter()
        {
            // Every other constructor chains here through : this(), so these fonts are set before
            // its create routine runs.
            sfOutput = new SaveFileDialog();
           

            timesBig = new Font(bfTimes, 13, Font.NORMAL);
            timesBigBold = new Font(bfTimes, 13, Font.BOLD);
            timesSmall = new Font(bfTimes, 11, Font.NORMAL);
            timesSmallBold = new Font(bfTimes, 11, Font.BOLD);
            timesHeading = new Font(bfTimes, 16, Font.BOLD);
            timesSmallest = new Font(bfTimes, 9, Font.NORMAL);
            timesSmallestBold = new Font(bfTimes, 9, Font.BOLD);
            timesSmallestGreen = new Font(bfTimes, 9, Font.NORMAL, BaseColor.Green);
            timesSmallestOrange = new Font(bfTimes, 9, Font.NORMAL, BaseColor.Orange);
            timesSmallestRed = new Font(bfTimes, 9, Font.NORMAL, BaseColor.Red);
            // The 11-point colours use explicit RGB values, which are darker than the pure green
            // and red BaseColor constants used at 9 points.
            timesSmallGreen = new Font(bfTimes, 11, Font.NORMAL, new BaseColor(0, 128, 0));
            timesSmallOrange = new Font(bfTimes, 11, Font.NORMAL, new BaseColor(255, 128, 0));
            timesSmallRed = new Font(bfTimes, 11, Font.NORMAL, new BaseColor(175, 18, 18));
        }

        //constructor for writing a pdf of the sightings when an import has been made
        public cPDFPrinter(string rhinotype, List<cSighting> listofsightings, string title,DataTable rhinoIDs) : this()
        {
            // Building the object writes the file, so any I/O or data error surfaces from the new
            // cPDFPrinter(...) expression itself.
            createimportpdf(listofsightings, title,rhinoIDs, rhinotype);
        }

        //constructor to create single animal report
        public cPDFPrinter(cRhino rhino, DataTable sightings, DataTable calves, string rhinotype, string output) : this()
        {
            createHardCopy(rhino,sightings,calves,rhinotype,output);
        }

        //constructor to create bulk report using a datatable to determine the data in the sightings
        public cPDFPrinter(DataTable rhinos, string title, DataTable rhinoIDs, string rhinotype,
            int sightingperiod) : this()
        {
            createreport(rhinos,title,rhinoIDs,rhinotype, sightingperiod);
        }

        /// <summary>
        /// This overload differs from the out-of-section one only by having no rhinotype, so with
        /// four arguments the last string is the output path.
        /// </summary>
        public cPDFPrinter(List<cSighting> listofsightings, string title, DataTable rhinoIDs, string path) : this()
        {
            createrhinosightings(listofsightings, title, rhinoIDs, path);
        }

        //constructor for making the full key pdfs, using a datatable to populate data
        public cPDFPrinter(DataTable rhinosinkey, string title, string rhinotype) : this()
        {
            createkey(rhinosinkey,title,rhinotype);
        }

        //constructor for the interim and yearly reports
        public cPDFPrinter(string year, string type, string meet, string comm, frmReport reportform, string rhinospecies) : this()
        {
            // These fields are stored before dispatch, so they are already in place when the
            // chosen report routine runs.
            meetings = meet;
            comments = comm;
            report = reportform;
            // The type strings must match exactly, including case; any other value creates no
            // document, though the three fields above are still set.
            if (type == "1st Interim Report" || type == "2nd Interim Report")
            {
                createinterimreport(year,type, rhinospecies);
            }

            if (type == "Yearly Status Report")
            {
                createyearlyreport(year, rhinospecies);
            }
        }

        //constructor for the out of section sightings pdf
        public cPDFPrinter(List<cSighting> listofsightings, string title, DataTable rhinoIDs, string rhinotype, string path) : this()
        {
            // Five arguments select this overload, which writes a list with a Source line for each
            // sighting and rounded coordinates.
            createOutOfSection(listofsightings, title, rhinoIDs, rhinotype, path);
        }


        /// <summary>
        /// Writes every sighting to path, replacing any existing file, as one block per sighting: a
        /// six-column header and value row, a full-width row holding the rhino table, and a source
        /// and comment cell.
        /// </summary>
        private void createOutOfSection(List<cSighting> listofsightings, string title, DataTable rhinoIDs, string rhinotype, string path)
        {
            // open up the document for editing
            PdfWriter writer;
            Document document = new Document();
            // The file is closed when the method ends, also when the list fails half-way;
            // document.Close() flushes the stream but leaves it open.
            using FileStream file = new FileStream(path, FileMode.Create);
            writer = PdfWriter.GetInstance(document, file);

            //instantiate the page with the document name
            pdfPage page = new pdfPage();
            page.documentname = title;
            // The page event is attached before document.Open(), so it already receives the events
            // for the first page.
            writer.PageEvent = page;

            //set its size and margins
            document.SetPageSize(PageSize.A4.Rotate());
            // Size and margins are set before Open(), so the first page uses them too. The margins
            // are left, right, top and bottom in points, and the larger 20-point bottom leaves
            // extra room at the foot of each landscape page.
            document.SetMargins(10f, 10f, 10f, 20f);

            //open document for adding elements
            document.Open();

            //add title for document
            document.Add(new Paragraph(title, timesHeading));

            //instantiate a large single column table as the main table, add the sighting and rhino tables to it 
            PdfPTable maintable = new PdfPTable(1);
            // Border 0 on the default cell hides the outer grid, so each nested sightings table,
            // added through the default cell, shows only its own borders.
            maintable.DefaultCell.Border = 0;
            maintable.HorizontalAlignment = Element.ALIGN_CENTER;
            maintable.WidthPercentage = 100;
            maintable.SpacingBefore = 10f;

            // OrderBy sorts on the nullable date with nulls first, without reordering the caller's
            // list.
            foreach (cSighting sighting in listofsightings.OrderBy(cSighting => cSighting.date))
            {

                PdfPTable sightingsTable = new PdfPTable(6);

                // The relative widths total 6.6, so LOCATION gets 2/6.6, about 30%, of the row and
                // DATABASE ID gets 0.6/6.6, about 9%.
                float[] widths = new float[] { 0.6f, 1f, 1f, 1f, 2f, 1f };
                sightingsTable.SetWidths(widths);

                sightingsTable.WidthPercentage = 100;
                sightingsTable.SpacingBefore = 10f;
                sightingsTable.SpacingAfter = 5f;

                //headers for the sightings table
                sightingsTable.AddCell(darkcell("DATABASE ID"));
                sightingsTable.AddCell(darkcell("DATE"));
                sightingsTable.AddCell(darkcell("DDS"));
                sightingsTable.AddCell(darkcell("DDE"));
                sightingsTable.AddCell(darkcell("LOCATION"));
                sightingsTable.AddCell(darkcell("GROUPSIZE"));

                sightingsTable.AddCell(new Phrase(sighting.id.ToString(), timesSmall));
                // Every sighting needs a date, because .Value throws InvalidOperationException for
                // null and ends the method before the document is closed.
                sightingsTable.AddCell(new Phrase(sighting.date.Value.ToString("dd/MM/yyyy"), timesSmall));
                // Coordinates are rounded to five decimals, so 31.1234567 prints as 31.12346.
                // ToString uses the current culture, so the decimal separator may be a comma.
                sightingsTable.AddCell(new Phrase(Math.Round(sighting.dds, 5).ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(Math.Round(sighting.dde, 5).ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.location.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.groupsize.ToString(), timesSmall));

                PdfPCell rhinocell = new PdfPCell();
                // Colspan 6 makes the rhino cell a full row, and the 50% right-aligned table
                // inside it fills the right half.
                rhinocell.Colspan = 6;

                PdfPTable rhinoTable = new PdfPTable(4);

                rhinoTable.DefaultCell.Border = 0;
                rhinoTable.WidthPercentage = 50;
                rhinoTable.HorizontalAlignment = Element.ALIGN_RIGHT;

                rhinoTable.AddCell(darkcell("RHINO'S SECTION"));
                rhinoTable.AddCell(darkcell("ID"));
                rhinoTable.AddCell(darkcell("SEX"));
                rhinoTable.AddCell(darkcell("AGE"));

                foreach (cRhinoSighting rhino in sighting.rhinosatsighting)
                {
                    // The query is lazy: it runs in the foreach below and scans every row of
                    // rhinoIDs for each rhino. Field<int> throws if a RhinoID value is null.
                    var names = rhinoIDs.AsEnumerable()
                        .Where(row => row.Field<int>("RhinoID") == rhino.rhinoid).Select(row =>
                            new
                            {
                                name = row.Field<string>("RhinoName"),
                                sectionname = row.Field<string>("SectionName"),
                            });

                    // Each matching row adds two cells and sex and age add two more, so a rhino
                    // forms one four-cell row only when exactly one row matches. No match, or
                    // several, shifts the later cells out of their columns.
                    foreach (var n in names)
                    {
                        // Rows named "Incomplete" or "Clean" get a blank section cell instead of
                        // their SectionName; the comparison is exact and case-sensitive.
                        if (n.name == "Incomplete" || n.name == "Clean")
                        {
                            rhinoTable.AddCell(new Phrase("", timesSmall));
                            rhinoTable.AddCell(new Phrase(n.name, timesSmall));
                        }
                        else
                        {
                            rhinoTable.AddCell(new Phrase(n.sectionname, timesSmall));
                            rhinoTable.AddCell(new Phrase(n.name, timesSmall));
                        }

                    }

                    // Sex and age use the 9-point font, while section and ID use 11 points.
                    rhinoTable.AddCell(new Phrase(rhino.sex.ToString(), timesSmallest));
                    rhinoTable.AddCell(new Phrase(rhino.age.ToString(), timesSmallest));
                }

                rhinocell.AddElement(rhinoTable);
                sightingsTable.AddCell(rhinocell);

                PdfPCell commentcell = new PdfPCell();
                commentcell.Colspan = 6;
                // A null comment is replaced on the sighting object itself, so it stays an empty
                // string after this report.
                if (sighting.comment == null)
                {
                    sighting.comment = "";
                }
                // Only this report prints the source; the import and plain sighting reports show
                // just the comment.
                commentcell.AddElement(new Phrase("Source : " + sighting.source.ToString(), timesSmall));
                commentcell.AddElement(new Phrase("Comment : " + sighting.comment.ToString(), timesSmall));
                sightingsTable.AddCell(commentcell);

                //add sightings data as table, with the rhino data table inside it
                maintable.AddCell(sightingsTable);
            }

            // maintable is added only after the loop, so every sighting block is built before any
            // of it reaches the document.
            document.Add(maintable);

            //close
            document.Close();



        }
        /// <summary>
        /// Writes the imported sightings into the importedsightings folder beside the executable,
        /// named after title, without overwriting an earlier file. The folder must already exist,
        /// or the FileStream throws DirectoryNotFoundException.
        /// </summary>
        private void createimportpdf(List<cSighting> listofsightings, string title, DataTable rhinoIDs,string rhinotype)
        {
            // open up the document for editing
            PdfWriter writer;
            Document document = new Document();
            FileStream file;
            // Probes title.pdf first, then title (1).pdf, title (2).pdf and so on. With title.pdf
            // and title (1).pdf present, i stops at 2 and the file becomes title (2).pdf. Because
            // title is part of the file name, it must hold no characters that are invalid in a
            // path.
            if (File.Exists(Directory.GetParent(Application.ExecutablePath)?.ToString() + @"\importedsightings\" + title + ".pdf"))
            {
                int i = 1;
                while (File.Exists(Directory.GetParent(Application.ExecutablePath)?.ToString() + @"\importedsightings\" + title + " (" + i.ToString() + ")" + ".pdf"))
                { 
                    i++;
                }
                // file is assigned inline in both branches, so the single using below closes
                // whichever stream was opened.
                writer = PdfWriter.GetInstance(document, file = new FileStream(Directory.GetParent(Application.ExecutablePath)?.ToString() +  @"\importedsightings\" + title + " (" + i.ToString() + ")" + ".pdf",
                    FileMode.Create));
            }
            else
            {
                writer = PdfWriter.GetInstance(document, file = new FileStream(Directory.GetParent(Application.ExecutablePath)?.ToString() + @"\importedsightings\" + title + ".pdf",
                    FileMode.Create));
            }
            // The file is closed when the method ends, also when the list fails half-way;
            // document.Close() flushes the stream but leaves it open.
            using FileStream closing = file;

            //instantiate the page with the document name
            pdfPage page = new pdfPage();
            // The page name carries the rhino type: rhinotype "Black" and title "May" give
            // "Imported Black Rhino Sightings from : May", while the heading on the page is just
            // title.
            page.documentname = $"Imported {rhinotype} Rhino Sightings from : " + title;
            writer.PageEvent = page;

            //set its size and margins
            document.SetPageSize(PageSize.A4.Rotate());
            document.SetMargins(10f, 10f, 10f, 20f);

            //open document for adding elements
            document.Open();

            //add title for document
            document.Add(new Paragraph(title, timesHeading));

            //instantiate a large single column table as the main table, add the sighting and rhino tables to it 
            PdfPTable maintable = new PdfPTable(1);
            maintable.DefaultCell.Border = 0;
            maintable.HorizontalAlignment = Element.ALIGN_CENTER;
            maintable.WidthPercentage = 100;
            maintable.SpacingBefore = 10f;

            // Uses the same block layout as the out-of-section report, but without the Source line
            // and with DDS and DDE unrounded.
            foreach (cSighting sighting in listofsightings.OrderBy(cSighting=> cSighting.date))
            {

                PdfPTable sightingsTable = new PdfPTable(6);

                float[] widths = new float[] { 0.6f, 1f, 1f, 1f, 2f, 1f };
                sightingsTable.SetWidths(widths);

                sightingsTable.WidthPercentage = 100;
                sightingsTable.SpacingBefore = 10f;
                sightingsTable.SpacingAfter = 5f;

                //headers for the sightings table
                sightingsTable.AddCell(darkcell("DATABASE ID"));
                sightingsTable.AddCell(darkcell("DATE"));
                sightingsTable.AddCell(darkcell("DDS"));
                sightingsTable.AddCell(darkcell("DDE"));
                sightingsTable.AddCell(darkcell("LOCATION"));
                sightingsTable.AddCell(darkcell("GROUPSIZE"));

                sightingsTable.AddCell(new Phrase(sighting.id.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.date.Value.ToString("dd/MM/yyyy"), timesSmall));
                // Prints at full ToString precision, unlike the five-decimal rounding in
                // createOutOfSection.
                sightingsTable.AddCell(new Phrase(sighting.dds.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.dde.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.location.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.groupsize.ToString(), timesSmall));

                PdfPCell rhinocell = new PdfPCell();
                rhinocell.Colspan = 6;

                PdfPTable rhinoTable = new PdfPTable(4);

                rhinoTable.DefaultCell.Border = 0;
                rhinoTable.WidthPercentage = 50;
                rhinoTable.HorizontalAlignment = Element.ALIGN_RIGHT;

                rhinoTable.AddCell(darkcell("RHINO'S SECTION"));
                rhinoTable.AddCell(darkcell("ID"));
                rhinoTable.AddCell(darkcell("SEX"));
                rhinoTable.AddCell(darkcell("AGE"));

                foreach (cRhinoSighting rhino in sighting.rhinosatsighting)
                {
                    var names = rhinoIDs.AsEnumerable()
                        .Where(row => row.Field<int>("RhinoID") == rhino.rhinoid).Select(row =>
                            new
                            {
                                name = row.Field<string>("RhinoName"),
                                sectionname = row.Field<string>("SectionName"),
                            });

                    // The cells added for each rhino follow the same rule: the layout holds only
                    // when exactly one row matches.
                    foreach (var n in names)
                    {
                        if (n.name == "Incomplete" || n.name=="Clean")
                        {
                            rhinoTable.AddCell(new Phrase("", timesSmall));
                            rhinoTable.AddCell(new Phrase(n.name, timesSmall));
                        }
                        else
                        {
                            rhinoTable.AddCell(new Phrase(n.sectionname, timesSmall));
                            rhinoTable.AddCell(new Phrase(n.name, timesSmall));
                        }

                    }

                    rhinoTable.AddCell(new Phrase(rhino.sex.ToString(), timesSmallest));
                    rhinoTable.AddCell(new Phrase(rhino.age.ToString(), timesSmallest));
                }

                rhinocell.AddElement(rhinoTable);
                sightingsTable.AddCell(rhinocell);

                PdfPCell commentcell = new PdfPCell();
                commentcell.Colspan = 6;
                // The .ToString() call below throws on a null comment, which is why an empty
                // string is stored first.
                if (sighting.comment == null)
                {
                    sighting.comment = "";
                }
                commentcell.AddElement(new Phrase("Comment : " + sighting.comment.ToString(), timesSmall));
                sightingsTable.AddCell(commentcell);

                //add sightings data as table, with the rhino data table inside it
                maintable.AddCell(sightingsTable);
            }

            document.Add(maintable);

            //close
            document.Close();



        }

        /// <summary>
        /// Writes the sightings to path with the import report's layout, but headed LATITUDE and
        /// LONGITUDE instead of DDS and DDE, and with title as the page name.
        /// </summary>
        private void createrhinosightings(List<cSighting> listofsightings, string title, DataTable rhinoIDs,string path)
        {

            PdfWriter writer;
            Document document = new Document();
            // The file is closed when the method ends, also when the list fails half-way;
            // document.Close() flushes the stream but leaves it open.
            using FileStream file = new FileStream(path, FileMode.Create);
            writer = PdfWriter.GetInstance(document, file);

            //instantiate the page with the document name
            pdfPage page = new pdfPage();
            page.documentname = title;
            writer.PageEvent = page;

            //set its size and margins
            document.SetPageSize(PageSize.A4.Rotate());
            document.SetMargins(10f, 10f, 10f, 20f);

            //open document for adding elements
            document.Open();

            //add title for document
            document.Add(new Paragraph(title, timesHeading));

            //instantiate a large single column table as the main table, add the sighting and rhino tables to it 
            PdfPTable maintable = new PdfPTable(1);
            maintable.DefaultCell.Border = 0;
            maintable.HorizontalAlignment = Element.ALIGN_CENTER;
            maintable.WidthPercentage = 100;
            maintable.SpacingBefore = 10f;

            // Sorting is by date only, and OrderBy is stable, so sightings on the same date keep
            // their list order.
            foreach (cSighting sighting in listofsightings.OrderBy(cSighting => cSighting.date))
            {

                PdfPTable sightingsTable = new PdfPTable(6);

                float[] widths = new float[] { 0.6f, 1f, 1f, 1f, 2f, 1f };
                sightingsTable.SetWidths(widths);

                sightingsTable.WidthPercentage = 100;
                sightingsTable.SpacingBefore = 10f;
                sightingsTable.SpacingAfter = 5f;

                //headers for the sightings table
                sightingsTable.AddCell(darkcell("DATABASE ID"));
                sightingsTable.AddCell(darkcell("DATE"));
                // The LATITUDE column shows dds and LONGITUDE shows dde, both unrounded, as in the
                // import report.
                sightingsTable.AddCell(darkcell("LATITUDE"));
                sightingsTable.AddCell(darkcell("LONGITUDE"));
                sightingsTable.AddCell(darkcell("LOCATION"));
                sightingsTable.AddCell(darkcell("GROUPSIZE"));

                sightingsTable.AddCell(new Phrase(sighting.id.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.date.Value.ToString("dd/MM/yyyy"), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.dds.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.dde.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.location.ToString(), timesSmall));
                sightingsTable.AddCell(new Phrase(sighting.groupsize.ToString(), timesSmall));

                PdfPCell rhinocell = new PdfPCell();
                rhinocell.Colspan = 6;

                PdfPTable rhinoTable = new PdfPTable(4);

                rhinoTable.DefaultCell.Border = 0;
                rhinoTable.WidthPercentage = 50;
                rhinoTable.HorizontalAlignment = Element.ALIGN_RIGHT;

                rhinoTable.AddCell(darkcell("RHINO'S SECTION"));
                rhinoTable.AddCell(darkcell("ID"));
                rhinoTable.AddCell(darkcell("SEX"));
                rhinoTable.AddCell(darkcell("AGE"));

                foreach (cRhinoSighting rhino in sighting.rhinosatsighting)
                {
                    var names = rhinoIDs.AsEnumerable()
                        .Where(row => row.Field<int>("RhinoID") == rhino.rhinoid).Select(row =>
                            new
                            {
                                name = row.Field<string>("RhinoName"),
                                sectionname = row.Field<string>("SectionName"),
                            });

                    foreach (var n in names)
                    {
                        if (n.name == "Incomplete" || n.name == "Clean")
                        {
                            rhinoTable.AddCell(new Phrase("", timesSmall));
                            rhinoTable.AddCell(new Phrase(n.name, timesSmall));
                        }
                        else
                        {
                            rhinoTable.AddCell(new Phrase(n.sectionname, timesSmall));
                            rhinoTable.AddCell(new Phrase(n.name, timesSmall));
                        }

                    }

                    rhinoTable.AddCell(new Phrase(rhino.sex.ToString(), timesSmallest));
                    rhinoTable.AddCell(new Phrase(rhino.age.ToString(), timesSmallest));
                }

                rhinocell.AddElement(rhinoTable);
                sightingsTable.AddCell(rhinocell);

                PdfPCell commentcell = new PdfPCell();
                commentcell.Colspan = 6;
                if (sighting.comment == null)
                {
                    sighting.comment = "";
                }
                commentcell.AddElement(new Phrase("Comment : " + sighting.comment.ToString(), timesSmall));
                sightingsTable.AddCell(commentcell);

                //add sightings data as table, with the rhino data table inside it
                maintable.AddCell(sightingsTable);
            }

            // An empty list adds an empty main table, so the document holds only the title.
            document.Add(maintable);

            //close
            document.Close();


        }

        
    }
}
