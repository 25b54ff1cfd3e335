/*
 * Builds the top-of-page block of an electronic invoice or debit note PDF as an iTextSharp table
 * and draws it at a fixed position on the current page. createHeader lays out a 13-column grid: a
 * full-width row from tableCsdEmisor with number, dates and key, then a row holding the logo (4
 * columns), the issuer name and ID (5) and the issuer contacts (4). Each sub-table reads Factura,
 * which must be set before createHeader is called. The cell helpers set font, alignment, colspan
 * and borders for each piece.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;

namespace Reports
{
    public class PdfReportHeader
    {
        private Font standarBoldFont;
        private Font standarFont;
        /// <summary>
        /// Selects the debit-note title instead of the invoice title in tableCsdEmisor.
        /// </summary>
        private bool isNotaDeDebito;

        public PdfReportHeader(Font standarBoldFont, Font standarFont, bool isNotaDeDebito = false)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
            this.isNotaDeDebito = isNotaDeDebito;
        }

        public FacturaElectronica Factura { get; set; }

        /// <summary>
        /// The table is drawn here at absolute coordinates, so the caller does not need to add the
        /// returned table for it to appear.
        /// </summary>
        public PdfPTable createHeader(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            PdfPTable headerTable = new PdfPTable(13);
            headerTable.TotalWidth = 516;
            // With LockedWidth set, iText sizes the table from TotalWidth, so this percentage does
            // not affect the layout.
            headerTable.WidthPercentage = 70;

            headerTable.LockedWidth = true;
            // The colspans in each row must add up to 13: 13 for the first row, and 4 + 5 + 4 for
            // the second.
            headerTable.SetWidths(new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });

            headerTable.AddCell(getCellWrapper(tableCsdEmisor(), 13, false, false));
            headerTable.AddCell(getCellImage(imagenBytes, 4, true, true));
            headerTable.AddCell(getCellWrapper(tableDatosTitulo(), 5, true, true));
            headerTable.AddCell(getCellWrapper(tableDatosEmisor(), 4, true, true));

            // Recomputed from the page size: a 612-point Letter page gives 532, which leaves 40
            // points on each side to match the x offset below.
            headerTable.TotalWidth = document.PageSize.Width - 80;

            // Rows 0 to -1 means all rows. The top edge sits 20 points below the top of the page,
            // and DirectContent places it outside the document margins and flow.
            headerTable.WriteSelectedRows(0, -1,
                40, document.PageSize.Height - 20, writer.DirectContent);

            return headerTable;
        }
        private PdfPTable tableDatosTitulo()
        {
            PdfPTable tableDatosTitulo = new PdfPTable(2);

            // Falls back to a fixed literal name when there is no invoice or issuer name.
            string nombreComercial = Factura?.Emisor?.Nombre ?? "LA PELRARA S.A.";

            string cedula = Factura?.Emisor?.Identificacion?.Numero?? "";

            // Splits the ID into 1-3-rest groups, so "3101123456" becomes "3-101-123456". The
            // length check keeps Substring(1, 3) in range, and "1234" gives "1-234-". Shorter IDs
            // print unformatted.
            if (cedula.Length >= 4)
            {
                cedula = string.Format("{0}-{1}-{2}", cedula.Substring(0, 1), cedula.Substring(1, 3), cedula.Substring(4));
            }

            tableDatosTitulo.SetWidths(new float[] { 5f, 5f });
            tableDatosTitulo.AddCell(getCellBoldSuperTitle(nombreComercial, 2, 1, false));
            // Empty full-width cell used as a spacer row between the name and the ID line.
            tableDatosTitulo.AddCell(getCellBoldTitle("", 2, 1, false));
            tableDatosTitulo.AddCell(getCellBoldTitle("Número de cédula juridica ", 1, 2, false));
            tableDatosTitulo.AddCell(getCellBoldContent( cedula, 1, 0, false));
            return tableDatosTitulo;
        }

        private PdfPTable tableCsdEmisor()
        {
            PdfPTable tableCsdEmisor = new PdfPTable(4);

            string titulo = isNotaDeDebito ? "NOTA DE DÉBITO ELECTRÓNICA NO. " : "FACTURA ELECTRÓNICA NO. ";
            // Takes the number before the first space, so "30 días" gives 30. A null, empty or
            // non-numeric value leaves diasPlazo at 0, and the due date then equals the issue
            // date.
            int.TryParse(Factura?.PlazoCredito?.Split(' ')[0], out int diasPlazo);

            tableCsdEmisor.SetWidths(new float[] { 5f, 7f, 3f, 2f });
            tableCsdEmisor.AddCell(getCellBoldTitle(titulo, 1, 0, true));
            tableCsdEmisor.AddCell(getCellBoldContent(Factura?.NumeroConsecutivo??"", 1, 2, true));
            tableCsdEmisor.AddCell(getCellBoldTitle("FECHA DE EMISIÓN ", 1, 2, true));
            // FechaEmision is read without a null check, so Factura must be set at this point. The
            // date uses the current culture's short format.
            tableCsdEmisor.AddCell(getCellBoldContent(Factura.FechaEmision.ToShortDateString() ?? "", 1, 2, true));
            tableCsdEmisor.AddCell(getCellBoldTitle("CLAVE NUMÉRICA ", 1, 0, true));
            tableCsdEmisor.AddCell(getCellBoldContent(Factura?.Clave, 1, 2, true));
            tableCsdEmisor.AddCell(getCellBoldTitle("FECHA DE VENCIMIENTO ", 1, 2, true));
            // Due date is the issue date plus the parsed credit days.
            tableCsdEmisor.AddCell(getCellBoldContent(Factura.FechaEmision.AddDays(diasPlazo).ToShortDateString() ?? "", 1, 2, true));

            return tableCsdEmisor;
        }

        PdfPTable tableDatosEmisor()
        {
            PdfPTable tableDatosEmisor = new PdfPTable(5);
            tableDatosEmisor.SetWidths(new float[] { 2f, 10f, 10f, 10f, 10f });

            tableDatosEmisor.AddCell(getCellBoldTitle("", 1, 0, false));

            tableDatosEmisor.AddCell(getCellBoldTitle("Teléfono: ", 2, 0, false));
            // String concatenation turns a missing country code or number into empty text, so the
            // result is the available parts joined together.
            tableDatosEmisor.AddCell(getCellBoldContent(Factura?.Emisor?.Telefono?.CodigoPais + 
                Factura?.Emisor?.Telefono?.NumTelefono ?? "", 2, 2, false));

            tableDatosEmisor.AddCell(getCellBoldTitle("", 1, 0, false));
            tableDatosEmisor.AddCell(getCellBoldTitle("Correo electrónico: ", 2, 0, false));
            tableDatosEmisor.AddCell(getCellBoldContent(Factura?.Emisor?.CorreoElectronico ?? "", 2, 2, false));

            tableDatosEmisor.AddCell(getCellBoldTitle("", 1, 0, false));
            tableDatosEmisor.AddCell(getCellBoldTitle("Direccion: ", 2, 0, false));
            tableDatosEmisor.AddCell(getCellBoldContent(Factura?.Emisor?.Ubicacion?.OtrasSenas?? "", 2, 2, false));

            return tableDatosEmisor;
        }


        private PdfPCell getCellBoldSuperTitle(string textCell, int colspan = 1, int horizontalAignment = 0, bool includeBorder = false)
        {
            // Replaces the font field with this helper's own size and style, so the font given to
            // the constructor does not decide how these cells render.
            standarBoldFont = new Font(Font.HELVETICA, 15f, Font.BOLD, BaseColor.Black);

            PdfPCell pdfPCell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            // iText alignment codes: 0 is left, 1 is centre, 2 is right.
            pdfPCell.HorizontalAlignment = horizontalAignment;
            pdfPCell.VerticalAlignment = Element.ALIGN_TOP;
            // When a border is requested, only a top rule is drawn.
            pdfPCell.Border = (includeBorder) ? Rectangle.TOP_BORDER : Rectangle.NO_BORDER;
            pdfPCell.PaddingBottom = 3;
            pdfPCell.Colspan = colspan;
            return pdfPCell;

        }

        private PdfPCell getCellBoldTitle(string textCell, int colspan = 1, int horizontalAignment = 0, bool includeBorder = true)
        {
            standarBoldFont = new Font(Font.HELVETICA, 7f, Font.BOLD, BaseColor.Black);

            PdfPCell pdfPCell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            pdfPCell.HorizontalAlignment = horizontalAignment;
            pdfPCell.VerticalAlignment = Element.ALIGN_TOP;
            pdfPCell.Border = (includeBorder) ? Rectangle.TOP_BORDER : Rectangle.NO_BORDER;
            pdfPCell.PaddingBottom = 3;
            pdfPCell.Colspan = colspan;
            return pdfPCell;

        }

        private PdfPCell getCellBoldContent(string textCell, int colspan = 1, int horizontalAignment = 0, bool includeBorder = true)
        {
            standarBoldFont = new Font(Font.HELVETICA, 7f, Font.NORMAL, BaseColor.Black);

            PdfPCell pdfPCell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            pdfPCell.HorizontalAlignment = horizontalAignment;
            pdfPCell.VerticalAlignment = Element.ALIGN_TOP;
            pdfPCell.Border = (includeBorder) ? Rectangle.TOP_BORDER : Rectangle.NO_BORDER;
            pdfPCell.PaddingBottom = 3;
            pdfPCell.Colspan = colspan;
            return pdfPCell;
        }

        private PdfPCell getCellWrapper(PdfPTable table, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell pdfPCell = new PdfPCell(table);
            pdfPCell.HorizontalAlignment = Element.ALIGN_LEFT;
            pdfPCell.VerticalAlignment = Element.ALIGN_TOP;
            pdfPCell.Border = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;
            // Both rules are always set, and an unwanted rule is coloured white so it does not
            // show on a white page.
            pdfPCell.BorderColorTop = (includeBorderTop) ? BaseColor.Black : BaseColor.White;
            pdfPCell.BorderColorBottom = (includeBorderBottom) ? BaseColor.Black : BaseColor.White;
            pdfPCell.PaddingBottom = 3;
            pdfPCell.Colspan = colspan;
            return pdfPCell;

        }

        private PdfPCell getCellImage(byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell pdfPCell = new PdfPCell();

            try
            {
                Image image = Image.GetInstance(bytes);
                // The fit flag in the inner cell constructor scales the image to the cell width,
                // so the final size follows the column width and not only these 80 by 100 points.
                image.ScaleAbsolute(80, 100);
                pdfPCell = new PdfPCell(new PdfPCell(image, true));
                pdfPCell.HorizontalAlignment = Element.ALIGN_CENTER;
                pdfPCell.VerticalAlignment = Element.ALIGN_TOP;
                pdfPCell.Colspan = colspan;
                pdfPCell.Border = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;
                pdfPCell.BorderColorTop = (includeBorderTop) ? BaseColor.Black : BaseColor.White;
                pdfPCell.BorderColorBottom = (includeBorderBottom) ? BaseColor.Black : BaseColor.White;
                pdfPCell.PaddingBottom = 7;
                pdfPCell.PaddingTop = 7;

            }
            catch (Exception ex)
            {
                // If the bytes are null or cannot be read as an image, the error is logged and an
                // empty cell with the same colspan is returned. The second row then still fills
                // its 13 columns.
                Console.WriteLine("ex: " + ex);
                pdfPCell.Colspan = colspan;
            }
            return pdfPCell;
        }
    }
}
