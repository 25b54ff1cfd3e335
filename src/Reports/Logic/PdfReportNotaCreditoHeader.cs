/*
 * Draws the page header of a credit-note PDF at a fixed spot on the current page and returns the
 * table it drew. createHeader assembles a 13-column outer table. A full-width row holds the note
 * number, dates and key. A second row holds the logo, the issuer name and identification, and the
 * issuer contact data, each inner table wrapped in a cell by getCellWrapper.
 * NotaCreditoElectronica has to be set before createHeader runs. The text-cell helpers share the
 * standarBoldFont field and replace it with a new Helvetica font on each call.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
namespace Reports
{
    public class PdfReportNotaCreditoHeader : PdfPageEventHelper
    {
        private iTextSharp.text.Font standarBoldFont;
        private iTextSharp.text.Font standarFont;
        public NotaCreditoElectronica NotaCreditoElectronica { get; set; }
        /// <summary>
        /// The bold font given here is replaced by the first call to any getCellBold helper.
        /// </summary>
        public PdfReportNotaCreditoHeader(iTextSharp.text.Font standarBoldFont, iTextSharp.text.Font standarFont)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
            
        }
        /// <summary>
        /// Draws the table onto writer.DirectContent immediately, outside the document's flow, so
        /// every call puts another copy on the current page.
        /// </summary>
        public PdfPTable createHeader(Byte[] imagenBytes, PdfWriter writer, Document document)
        {
            // Thirteen equal columns. The first row spans 13 and the second spans 4 + 5 + 4 = 13,
            // so each row is filled exactly.
            PdfPTable tableHeaderPage = new PdfPTable(13);
            // With LockedWidth set, TotalWidth rather than a percentage decides the table's width.
            tableHeaderPage.TotalWidth = 516f;
            tableHeaderPage.LockedWidth = true;
            tableHeaderPage.SetWidths(new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });

            tableHeaderPage.AddCell(getCellWrapper(tableCsdEmisor(), 13, false, false));
            tableHeaderPage.AddCell(getCellImage(imagenBytes, 4, true, true));
            tableHeaderPage.AddCell(getCellWrapper(tableDatosTitulo(), 5, true, true));
            tableHeaderPage.AddCell(getCellWrapper(tableDatosEmisor(), 4, true, true));

            // The width is reset to the page width minus 80 points, for example 515 on a 595-point
            // page. This leaves 40-point margins that match the x offset used below.
            tableHeaderPage.TotalWidth = document.PageSize.Width - 80;
            tableHeaderPage.WidthPercentage = 70;
            // The range 0 to -1 selects all rows. The top-left corner sits 40 points from the left
            // edge and 20 points below the top of the page.
            tableHeaderPage.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 20, writer.DirectContent);



            return tableHeaderPage;
        }




        private PdfPTable tableDatosTitulo()
        {
            PdfPTable table = new PdfPTable(2);

            // Falls back to fixed demo text when there is no issuer name.
            var textEmisor = NotaCreditoElectronica?.Emisor?.Nombre ?? "EMPRESA DEMO LTDA.";

            string formatEmisor = NotaCreditoElectronica?.Emisor?.Identificacion?.Numero;
            // Splits the number as 1-3-rest; for example, 3101123456 becomes 3-101-123456 and 1234
            // becomes 1-234-. Shorter or null values stay as they are.
            if (formatEmisor?.Length >= 4)
            {
                formatEmisor = $"{formatEmisor.Substring(0, 1)}-{formatEmisor.Substring(1, 3)}-{formatEmisor.Substring(4)}";
            }

            table.SetWidths(new float[] { 5f, 5f });
            // Alignment arguments use iText codes 0 for left, 1 for center and 2 for right. The
            // name is centered across both columns, with the label right-aligned next to the
            // number.
            table.AddCell(getCellBoldSuperTitle(textEmisor, 2, 1, false));
            table.AddCell(getCellBoldTitle("Número de cédula juridica ", 1, 2, false));


            table.AddCell(getCellBoldContent(formatEmisor ?? "", 1, 0, false));




            return table;
        }
        private PdfPTable tableCsdEmisor()
        {


            PdfPTable table = new PdfPTable(4);
            table.SetWidths(new float[] { 5f, 7f, 3f, 2f });
            // Eight cells in four columns give two rows of label-value pairs, with labels
            // left-aligned and values right-aligned.
            table.AddCell(getCellBoldTitle("NOTA DE CRÉDITO ELECTRÓNICA NO. ", 1, 0, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.NumeroConsecutivo ?? "", 1, 2, true));
            table.AddCell(getCellBoldTitle("FECHA DE EMISIÓN ", 1, 2, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.ToShortDateString() ?? "", 1, 2, true));
            table.AddCell(getCellBoldTitle("CLAVE NUMÉRICA ", 1, 0, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Clave, 1, 2, true));
            table.AddCell(getCellBoldTitle("FECHA DE VENCIMIENTO ", 1, 2, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.ToShortDateString() ?? "", 1, 2, true));
            return table;
        }

        private PdfPTable tableDatosEmisor()
        {
            // Each of the three rows is a blank one-column indent, a two-column label and a
            // two-column value: 1 + 2 + 2 = 5.
            PdfPTable table = new PdfPTable(5);
            table.SetWidths(new float[] { 2f, 10f, 10f, 10f, 10f });
            table.AddCell(getCellBoldTitle("", 1, 0, false));
            table.AddCell(getCellBoldTitle("Teléfono: ", 2, 0, false));
            // `+` binds tighter than `??`, so the fallback applies to the joined country code and
            // number, not to the number alone.
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Telefono?.CodigoPais + NotaCreditoElectronica?.Emisor?.Telefono?.NumTelefono ?? "", 2, 2, false));

            table.AddCell(getCellBoldTitle("", 1, 0, false));
            table.AddCell(getCellBoldTitle("Correo electrónico: ", 2, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.CorreoElectronico ?? "", 2, 2, false));

            table.AddCell(getCellBoldTitle("", 1, 0, false));
            table.AddCell(getCellBoldTitle("Direccion: ", 2, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.OtrasSenas ?? "", 2, 2, false));



            return table;
        }

        private PdfPCell getCellBoldSuperTitle(string textCell, int colspan = 1, int horizontalAignment = PdfPCell.ALIGN_LEFT, bool includeBorder = false)
        {

            // Overwrites the shared standarBoldFont field, so the field always holds the font of
            // the last helper call.
            standarBoldFont = new iTextSharp.text.Font(Font.HELVETICA, 15f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);

            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont))
            {
                HorizontalAlignment = horizontalAignment,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER,
                PaddingBottom = 3,
                Colspan = colspan
            };

            return cell;
        }

        private PdfPCell getCellBoldTitle(string textCell, int colspan = 1, int horizontalAignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {

            standarBoldFont = new iTextSharp.text.Font(Font.HELVETICA, 7f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);

            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont))
            {
                HorizontalAlignment = horizontalAignment,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER,
                PaddingBottom = 3,
                Colspan = colspan
            };

            return cell;
        }

        private PdfPCell getCellBoldContent(string textCell, int colspan = 1, int horizontalAignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {

            standarBoldFont = new iTextSharp.text.Font(Font.HELVETICA, 7f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);

            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont))
            {
                HorizontalAlignment = horizontalAignment,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER,
                PaddingBottom = 3,
                Colspan = colspan
            };

            return cell;
        }

        /// <summary>
        /// Always sets top and bottom borders, but colours them white when a flag is false. This
        /// hides them on a white page while keeping the same border width.
        /// </summary>
        private PdfPCell getCellWrapper(PdfPTable table, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {

            PdfPCell cell = new PdfPCell(table)
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Border = PdfPCell.TOP_BORDER | PdfPCell.BOTTOM_BORDER,
                BorderColorTop = includeBorderTop ? iTextSharp.text.BaseColor.Black : iTextSharp.text.BaseColor.White,
                BorderColorBottom = includeBorderBottom ? iTextSharp.text.BaseColor.Black : iTextSharp.text.BaseColor.White,
                PaddingBottom = 3,
                Colspan = colspan
            };

            return cell;
        }

        private PdfPCell getCellImage(Byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {

            PdfPCell cell = new PdfPCell();

            try
            {

                // The image is forced to 80 by 100 points, then the fit-to-cell constructor scales
                // it to the cell. The outer cell copies that cell and adds layout.
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(bytes);
                image.ScaleAbsolute(80f, 100f);
                cell = new PdfPCell(new PdfPCell(image, true))
                {
                    HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                    VerticalAlignment = PdfPCell.ALIGN_TOP,
                    Colspan = colspan,
                    Border = PdfPCell.TOP_BORDER | PdfPCell.BOTTOM_BORDER,
                    BorderColorTop = includeBorderTop ? iTextSharp.text.BaseColor.Black : iTextSharp.text.BaseColor.White,
                    BorderColorBottom = includeBorderBottom ? iTextSharp.text.BaseColor.Black : iTextSharp.text.BaseColor.White,
                    PaddingBottom = 7,
                    PaddingTop = 7
                };


            }
            catch (Exception e)
            {
                Console.WriteLine("ex: " + e.ToString());
                // On failure, the empty cell still takes the colspan, so the header's second row
                // still totals 13 columns.
                cell.Colspan = colspan;
            }

            return cell;
        }
    }
}
