/*
 * An iTextSharp page event handler that draws a footer on every page: the document name on the
 * left and "Page N" on the right, in 9-point gray Arial.
 */
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace MelleNo
{
   internal class pdfPage : PdfPageEventHelper
   {
      public string documentname { get; set; }

      /// <summary>
      /// Builds a new Font object on every read; none is cached.
      /// </summary>
      protected Font footer
      {
         get
         {
            BaseColor clrFooter = new BaseColor(128, 128, 128);
            Font fontFooter = FontFactory.GetFont("Arial", 9, Font.NORMAL, clrFooter);
            return fontFooter;
         }
      }

      public override void OnStartPage(PdfWriter writer, Document doc)
      {
         base.OnStartPage(writer, doc);
      }

      public override void OnEndPage(PdfWriter writer, Document doc)
      {
         PdfPTable tblFooter = new PdfPTable(2);
         tblFooter.TotalWidth = doc.PageSize.Width;

         tblFooter.HorizontalAlignment = Element.ALIGN_CENTER;
         // Relative widths of 8 to 1 give the name column eight ninths of the page width and the
         // page-number column one ninth.
         float[] widths = new float[2] { 8f, 1f };
         tblFooter.SetWidths(widths);
         Paragraph para;

         if (documentname != "")
            para = new Paragraph(documentname, footer);
         else
            para = new Paragraph("", footer);


         PdfPCell cFooter = new PdfPCell(para);
         cFooter.Border = 0;
         cFooter.PaddingLeft = 10;
         tblFooter.AddCell(cFooter);

         para = new Paragraph("Page " + doc.PageNumber.ToString(), footer);
         
         cFooter = new PdfPCell(para);
         cFooter.HorizontalAlignment = Element.ALIGN_RIGHT;
         cFooter.Border = 0;
         cFooter.PaddingRight = 10;
         tblFooter.AddCell(cFooter);

         // Rows 0 to -1 means all rows; the table is drawn from the page's left edge with its top
         // 5 points below the bottom margin line, inside the margin area.
         tblFooter.WriteSelectedRows(0, -1, 0, (doc.BottomMargin - 5), writer.DirectContent);
      }
   }
}
