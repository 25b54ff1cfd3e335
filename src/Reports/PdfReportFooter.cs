/*
 * Builds the page footer as a five-column borderless table and draws it straight onto the current
 * page through the writer's direct content, at a fixed position outside the document flow. The
 * same table is also returned. It holds a gray heading, an empty spacer row, and a row with an
 * optional logo and an issuer line.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
    public class PdfReportFooter
    {
        private Font standarBoldFont;
        private Font standarFont;
        private Font standarGrayFont;
        private Font titleFontGray;

        public PdfReportFooter(Font standarBoldFont, Font standarFont, Font standarGrayFont, Font titleFontGray)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
            this.standarGrayFont = standarGrayFont;
            this.titleFontGray = titleFontGray;
        }



        /// <summary>
        /// imagenBytes may be null, in which case the logo cell is an empty phrase. Every call
        /// draws the footer again onto the page the writer is currently on.
        /// </summary>
        public PdfPTable createFooter(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            PdfPTable footerTbl = new PdfPTable(5);
            Image pic = null;
            if (imagenBytes != null)
            {
                pic = Image.GetInstance(imagenBytes);
                // Scales the image to 30% of its natural size; for example, 300 units wide becomes
                // 90.
                pic.ScalePercent(30f);
            }

            PdfPCell c00 = new PdfPCell(new Phrase("Facturación Electrónica Costa Rica con QuickBooks Desktop", standarGrayFont));
            c00.HorizontalAlignment = Element.ALIGN_CENTER;
            c00.VerticalAlignment = Element.ALIGN_TOP;
            c00.Colspan = 5;
            c00.Border = Rectangle.NO_BORDER;
            c00.PaddingBottom = 3;

            PdfPCell c01 = new PdfPCell(new Phrase("", standarGrayFont));
            c01.HorizontalAlignment = Element.ALIGN_CENTER;
            c01.VerticalAlignment = Element.ALIGN_TOP;
            c01.Colspan = 5;
            c01.Border = Rectangle.NO_BORDER;
            c01.PaddingBottom = 3;

            PdfPCell c02 = new PdfPCell(new Phrase(""));
            // c02 starts as an empty cell, so the third row still gets five cells when there is no
            // image. Alignment and padding below apply to whichever cell ends up in c02.
            if (pic != null)
                c02 = new PdfPCell(new PdfPCell(pic));
            c02.HorizontalAlignment = Element.ALIGN_LEFT;
            c02.VerticalAlignment = Element.ALIGN_TOP;
            c02.Colspan = 1;
            c02.Border = Rectangle.NO_BORDER;
            c02.PaddingTop = 3;
            c02.PaddingBottom = 3;

            PdfPCell c03 = new PdfPCell(new Phrase("", standarBoldFont));
            c03.HorizontalAlignment = Element.ALIGN_LEFT;
            c03.VerticalAlignment = Element.ALIGN_TOP;
            c03.Colspan = 1;
            c03.Border = Rectangle.NO_BORDER;
            c03.PaddingBottom = 3;


            PdfPCell c04 = new PdfPCell(new Phrase("Factura emitida por www.galteto.example", standarFont));
            c04.HorizontalAlignment = Element.ALIGN_CENTER;
            c04.VerticalAlignment = Element.ALIGN_TOP;
            c04.Colspan = 1;
            c04.Border = Rectangle.NO_BORDER;
            c04.PaddingBottom = 3;

            PdfPCell c10 = new PdfPCell(new Phrase("", standarGrayFont));
            c10.HorizontalAlignment = Element.ALIGN_LEFT;
            c10.VerticalAlignment = Element.ALIGN_TOP;
            c10.Colspan = 1;
            c10.Border = Rectangle.NO_BORDER;
            c10.PaddingBottom = 3;

            PdfPCell c11 = new PdfPCell(new Phrase("", standarFont));
            c11.HorizontalAlignment = Element.ALIGN_RIGHT;
            c11.VerticalAlignment = Element.ALIGN_TOP;
            c11.Colspan = 1;
            c11.Border = Rectangle.NO_BORDER;
            c11.PaddingBottom = 3;

            // c00 and c01 each span all five columns and form one row each. c02, c03, c04, c10 and
            // c11 fill the third row with one column apiece.
            footerTbl.AddCell(c00);
            footerTbl.AddCell(c01);
            footerTbl.AddCell(c02);
            footerTbl.AddCell(c03);
            footerTbl.AddCell(c04);
            footerTbl.AddCell(c10);
            footerTbl.AddCell(c11);

            // Leaves 40 units on each side, matching the x offset of 40 below; a 612-wide page
            // gives 532.
            footerTbl.TotalWidth = document.PageSize.Width - 80f;
            footerTbl.WidthPercentage = 70;
            // Rows 0 to -1 means all rows. The y value is the table's top edge, 100 units above
            // the page bottom, and the footer extends downward from there.
            footerTbl.WriteSelectedRows(0, -1, 40, document.PageSize.Bottom + 100, writer.DirectContent);
            return footerTbl;
        }
    }
}
