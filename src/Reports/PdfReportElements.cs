/*
 * Builds the body tables of an electronic invoice PDF from the Factura property, which has to be
 * assigned before createElements is called. The constructor's fonts serve both body text and the
 * white-on-dark-blue title bars. createElements builds, in order, an optional purchase-order
 * block, a receptor block, a six-column line-item grid and a two-column totals summary. It then
 * appends the stamps table from CrearTablaSellos and returns everything in print order for the
 * caller to add to a document. Most field reads use null-conditional access, so a missing section
 * prints its label with an empty value instead of failing.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reports
{
    /// <summary>
    /// Keeps no state besides the fonts and Factura. createElements can therefore be called again
    /// after Factura changes, and each call produces a fresh set of tables.
    /// </summary>
    public class PdfReportElements
    {
        /// <summary>
        /// Regular body font, used for every detail cell, line-item value and totals cell in
        /// createElements.
        /// </summary>
        private Font standarFont;
        private Font standarBoldFont;
        /// <summary>
        /// Font for section headers, which are drawn over the dark blue background (0, 0, 128) set
        /// on each title cell.
        /// </summary>
        private Font standarWhiteBoldFont;

        /// <summary>
        /// Invoice being rendered. createElements reads it through null-conditional chains, but
        /// CrearTablaSellos reads Factura.Memo directly, so this must be set before createElements
        /// runs.
        /// </summary>
        public FacturaElectronica Factura { get; set; }

        public PdfReportElements(Font standarFont, Font standarBoldFont, Font standarWhiteBoldFont)
        {
            this.standarFont = standarFont;
            this.standarBoldFont = standarBoldFont;
            this.standarWhiteBoldFont = standarWhiteBoldFont;
        }

        /// <summary>
        /// Returns four or five tables in print order: the purchase-order block (only for one
        /// specific receptor), receptor, line items, totals and stamps. Every call builds new table
        /// instances.
        /// </summary>
        public List<PdfPTable> createElements()
        {
            var tables = new List<PdfPTable>();


            // Purchase-order block: the table has two columns, but both cells span both columns,
            // so it renders as two full-width rows, header then details.
            var table = new PdfPTable(2);
            table.WidthPercentage = 100; // Full width
            table.SpacingAfter = 10f;    // Space after the table

            // Add Title Row
            PdfPCell titleCell = new PdfPCell(new Phrase("Otros", standarWhiteBoldFont));
            titleCell.HorizontalAlignment = Element.ALIGN_LEFT;
            titleCell.VerticalAlignment = Element.ALIGN_TOP;
            titleCell.Colspan = 2;
            titleCell.Border = Rectangle.BOX;
            titleCell.PaddingBottom = 3;
            titleCell.BackgroundColor = new BaseColor(0, 0, 128); // Dark blue background

            // Add Details Row
            PdfPCell detailsCell = new PdfPCell(new Phrase($"O.C: {Factura?.Otros?.OrdenCompra ?? ""}\nFecha O.C.: {Factura?.Otros?.FechaOrdenCompra.ToShortDateString() ?? ""}\nNúmero recepción: {Factura?.Otros?.NoRecibo ?? ""}\nCódigo GLN: {Factura?.Otros?.ShipMethod ?? ""}", standarFont));
            // The phrase just built puts four labelled lines in one cell, separated by newlines.
            // When Factura or Otros is null, each ?. chain yields null and ?? "" leaves the label
            // with nothing after it. The order date uses ToShortDateString, so its format follows
            // the current culture.
            detailsCell.HorizontalAlignment = Element.ALIGN_LEFT;
            detailsCell.VerticalAlignment = Element.ALIGN_TOP;
            detailsCell.Colspan = 2;
            detailsCell.PaddingBottom = 3;
            // Add cells to the table
            table.AddCell(titleCell);
            table.AddCell(detailsCell);



            // Receptor block, laid out the same way as the purchase-order block: a header row and
            // a details row, each spanning both columns.
            var tableReceptor = new PdfPTable(2);
            tableReceptor.WidthPercentage = 100; // Full width
            tableReceptor.SpacingAfter = 10f;    // Space after the table

            // Add Title Row
            PdfPCell titleCellReceptor = new PdfPCell(new Phrase("Receptor", standarWhiteBoldFont));
            titleCellReceptor.HorizontalAlignment = Element.ALIGN_LEFT;
            titleCellReceptor.VerticalAlignment = Element.ALIGN_TOP;
            titleCellReceptor.Colspan = 2;
            titleCellReceptor.Border = Rectangle.BOX;
            titleCellReceptor.PaddingBottom = 3;
            titleCellReceptor.BackgroundColor = new BaseColor(0, 0, 128); // Dark blue background

            // ?? binds tighter than ?:, so this reads (StartsWith ?? false) ? "" : text. A term
            // such as "0 días" drops the line entirely. "30 días" yields "Plazo crédito: 30 días"
            // plus a newline. A null PlazoCredito gives false, so the label is printed with no
            // value.
            var plazoCredito = Factura?.PlazoCredito?.StartsWith("0 d") ?? false ? "" : $"Plazo crédito: {Factura?.PlazoCredito}\n";

            // Add Details Row
            PdfPCell detailsCellReceptor = new PdfPCell(new Phrase($"Nombre: {Factura?.Receptor?.Nombre ?? ""}\nNumero de cédula jurídica: {Factura?.Receptor?.Identificacion?.Numero ?? ""}\nCorreo electrónico: {Factura?.Receptor?.CorreoElectronico ?? ""}\n{plazoCredito}Otras señas: {Factura?.Receptor?.OtrasSenas ?? ""}\nTérminos de pago: {Factura?.Otros?.Terminos ?? ""}\nMetodo de pago: {Factura?.MedioPago ?? ""}", standarFont));
            // The details hold six or seven lines. plazoCredito carries its own trailing newline,
            // so no blank line is left between email and address when it is empty. Payment terms
            // come from Otros, not Receptor.
            detailsCellReceptor.HorizontalAlignment = Element.ALIGN_LEFT;
            detailsCellReceptor.VerticalAlignment = Element.ALIGN_TOP;
            detailsCellReceptor.Colspan = 2;
            detailsCellReceptor.PaddingBottom = 3;
            // Add cells to the table
            tableReceptor.AddCell(titleCellReceptor);
            tableReceptor.AddCell(detailsCellReceptor);


            // Create a table with 6 columns
            PdfPTable tableDetalleLinea = new PdfPTable(6);
            // Set the table to expand to the full width of the page
            tableDetalleLinea.WidthPercentage = 100;
            tableDetalleLinea.HorizontalAlignment = Element.ALIGN_CENTER;

            // Define column widths
            float[] columnWidths = { 2f, 2f, 2f, 9f, 2f, 2f }; // Adjust as necessary
            // Widths are relative and sum to 19. The description column gets 9/19, about 47% of
            // the table, and each of the other five gets 2/19, about 11%.
            tableDetalleLinea.SetWidths(columnWidths);
            tableDetalleLinea.WidthPercentage = 100;
            tableDetalleLinea.SpacingAfter = 5f;
            // Add headers
            tableDetalleLinea.AddCell(new PdfPCell(new Phrase("No. Línea", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_CENTER });
            // The six header cells together with the one added just above fill exactly the first
            // row, in the same column order the line loop below must follow.
            tableDetalleLinea.AddCell(new PdfPCell(new Phrase("Cantidad", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_CENTER });
            tableDetalleLinea.AddCell(new PdfPCell(new Phrase("UM", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_CENTER });
            tableDetalleLinea.AddCell(new PdfPCell(new Phrase("Descripción", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_CENTER });
            tableDetalleLinea.AddCell(new PdfPCell(new Phrase("PU", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_CENTER });
            tableDetalleLinea.AddCell(new PdfPCell(new Phrase("Importe", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_CENTER });


            // No line rows are added when DetalleServicio is null or empty, which leaves a grid
            // with only its header row. The lifted comparison on a null length evaluates to false.
            if (Factura?.DetalleServicio != null && Factura?.DetalleServicio.Length > 0)
            {
                // Each invoice line adds exactly six cells, one per column, so it occupies one
                // row. Adding or removing a cell here would shift every following value into the
                // wrong column.
                foreach (var linea in Factura.DetalleServicio)
                {
                    tableDetalleLinea.AddCell(new PdfPCell(new Phrase($"{linea.NumeroLinea.ToString()}", standarFont)) { HorizontalAlignment = Element.ALIGN_CENTER });
                    tableDetalleLinea.AddCell(new PdfPCell(new Phrase($"{linea.Cantidad.ToString()}", standarFont)) { HorizontalAlignment = Element.ALIGN_CENTER });
                    tableDetalleLinea.AddCell(new PdfPCell(new Phrase($"{linea.UnidadMedida.ToUpper()}", standarFont)) { HorizontalAlignment = Element.ALIGN_CENTER });
                    tableDetalleLinea.AddCell(new PdfPCell(new Phrase($"{linea.Detalle}", standarFont)));
                    // N2 gives two decimals with the current culture's group separator; under
                    // en-US, 1234.5 becomes 1,234.50. Price and amount are right-aligned so their
                    // decimals line up.
                    tableDetalleLinea.AddCell(new PdfPCell(new Phrase($"{linea.PrecioUnitario.ToString("N2")}", standarFont)) { HorizontalAlignment = Element.ALIGN_RIGHT });
                    tableDetalleLinea.AddCell(new PdfPCell(new Phrase($"{linea.MontoTotalLinea.ToString("N2")}", standarFont)) { HorizontalAlignment = Element.ALIGN_RIGHT });


                }
            }


            // Create the table
            PdfPTable table2x2 = new PdfPTable(2);
            // Totals summary: one row of two equal-width cells.
            table2x2.SetWidths(new float[] { 1f, 1f }); // Make sure both columns have the same width
            table2x2.WidthPercentage = 100;
            table2x2.SpacingAfter = 10f;
            // Add Title Row

            var textoCol1 = "";
            // Left column: currency, exchange rate and the taxed and exempt subtotals, one per
            // line. If ResumenFactura is missing, each ?. chain yields null and only the label
            // prints. The exchange rate uses its default string conversion rather than N2.
            textoCol1 += $"Código Moneda: {Factura?.ResumenFactura?.CodigoMoneda}";
            textoCol1 += $"\nTipo Cambio:{Factura?.ResumenFactura?.TipoCambio}";
            textoCol1 += $"\nTotal Serv. Gravados: {Factura?.ResumenFactura?.TotalServGravados.ToString("N2")}";
            textoCol1 += $"\nTotal Serv. Exentos: {Factura?.ResumenFactura?.TotalServExentos.ToString("N2")}";
            textoCol1 += $"\nTotal Mercancias Gravadas: {Factura?.ResumenFactura?.TotalMercanciasGravadas.ToString("N2")}";
            textoCol1 += $"\nTotal Mercancias Exentas: {Factura?.ResumenFactura?.TotalMercanciasExentas.ToString("N2")}";
            textoCol1 += $"\nTotal Gravado: {Factura?.ResumenFactura?.TotalGravado.ToString("N2")}";
            textoCol1 += $"\nTotal Exento:{Factura?.ResumenFactura?.TotalExento.ToString("N2")}";

            var textoCol2 = "";
            // Right column: sale totals, from gross sale through discounts, net sale and tax down
            // to the invoice total.
            textoCol2 += $"Total Venta: {Factura?.ResumenFactura?.TotalVenta.ToString("N2")}";
            textoCol2 += $"\nTotal Descuentos:{Factura?.ResumenFactura?.TotalDescuentos.ToString("N2")}";
            textoCol2 += $"\nTotal Venta Neta: {Factura?.ResumenFactura?.TotalVentaNeta.ToString("N2")}";
            textoCol2 += $"\nTotal Impuesto: {Factura?.ResumenFactura?.TotalImpuesto.ToString("N2")}";
            textoCol2 += $"\nTotal Comprobante: {Factura?.ResumenFactura?.TotalComprobante.ToString("N2")}";



            // Add content rows
            PdfPCell c1 = new PdfPCell(new Phrase($"{textoCol1}", standarFont));
            // c1 and c2 each span one column, so they sit side by side and fill the table's single
            // row.
            c1.HorizontalAlignment = Element.ALIGN_LEFT;
            c1.VerticalAlignment = Element.ALIGN_TOP;
            c1.Colspan = 1;
            c1.Border = Rectangle.BOX;
            c1.PaddingBottom = 3;

            PdfPCell c2 = new PdfPCell(new Phrase($"{textoCol2}", standarFont));
            c2.HorizontalAlignment = Element.ALIGN_LEFT;
            c2.VerticalAlignment = Element.ALIGN_TOP;
            c2.Colspan = 1;
            c2.Border = Rectangle.BOX;
            c2.PaddingBottom = 3;

            table2x2.AddCell(c1);

            table2x2.AddCell(c2);

            // ToUpper makes the match case-insensitive against a fixed upper-case company name.
            // The ?. chain yields a nullable bool, so == true treats a null name or receptor as no
            // match and omits the purchase-order block.
            if(Factura?.Receptor?.Nombre?.ToUpper().Contains("AUTO MERCADO S.A") == true)
            {
                tables.Add(table);
            }
            tables.Add(tableReceptor);
            tables.Add(tableDetalleLinea);
            tables.Add(table2x2);
            // The stamps table is always appended last and reads Factura directly.
            tables.Add(CrearTablaSellos());

            return tables;
        }


        // Method to create a 6-column table with the sello content
        private PdfPTable CrearTablaSellos()
        {
            // Fonts
            Font fontNormal = new Font(Font.HELVETICA, 8, Font.NORMAL, BaseColor.Black);

            // Create a 6-column table
            PdfPTable table = new PdfPTable(6);

            // Set column widths
            float[] columnWidths = new float[] { 2, 2, 3, 6, 3, 3 };
            // Widths sum to 19 units. Every row except the last spans all six columns, so the
            // widths matter only for the banking row. There the colones block gets the first three
            // columns (2+2+3 = 7 units) and the dollar block the last three (6+3+3 = 12 units).
            table.SetWidths(columnWidths);
            table.WidthPercentage = 100;
            table.SpacingAfter = 5f;

            // Add Title Row (Observaciones)
            PdfPCell titleCell = new PdfPCell(new Phrase("Observaciones", new Font(Font.HELVETICA, 8, Font.BOLD, BaseColor.Black)));
            // This header uses its own black bold Helvetica on light gray, unlike the dark blue
            // title bars, which use standarWhiteBoldFont.
            titleCell.BackgroundColor = BaseColor.LightGray; // Light gray background
            titleCell.HorizontalAlignment = Element.ALIGN_LEFT;
            titleCell.VerticalAlignment = Element.ALIGN_CENTER;
            titleCell.Colspan = 6;  // Span across 6 columns
            titleCell.PaddingBottom = 3;
            titleCell.Border = Rectangle.BOX;


            // Add Details Row (Memo)
            PdfPCell memoCell = new PdfPCell(new Phrase(Factura.Memo, fontNormal));
            memoCell.HorizontalAlignment = Element.ALIGN_LEFT;
            memoCell.VerticalAlignment = Element.ALIGN_CENTER;
            memoCell.Colspan = 6; // Span across 6 columns
            memoCell.PaddingBottom = 3;
            memoCell.Border = Rectangle.BOX;

            // Add Resolution Title
            PdfPCell resolutionTitleCell = new PdfPCell(new Phrase("Resolución", standarWhiteBoldFont));
            resolutionTitleCell.BackgroundColor = new BaseColor(0, 0, 128);
            resolutionTitleCell.HorizontalAlignment = Element.ALIGN_LEFT;
            resolutionTitleCell.VerticalAlignment = Element.ALIGN_CENTER;
            resolutionTitleCell.Colspan = 6;  // Span across 6 columns
            resolutionTitleCell.PaddingBottom = 3;
            resolutionTitleCell.Border = Rectangle.BOX;

            // Add Resolution Details
            string resolucion = $"AUTORIZADA MEDIANTE RESOLUCIÓN {Factura?.Normativa?.NumeroResolucion} DE FECHA {Factura?.Normativa?.FechaResolucion} DE LA DIRECCION GENERAL DE TRIBUTACION.\n";

            // The resolution number and date use their default string conversion, so a missing
            // Normativa leaves gaps in the sentence instead of failing. The trailing newline adds
            // space below the text inside the cell.
            PdfPCell resolutionDetailCell = new PdfPCell(new Phrase(resolucion, fontNormal));
            resolutionDetailCell.HorizontalAlignment = Element.ALIGN_LEFT;
            resolutionDetailCell.VerticalAlignment = Element.ALIGN_CENTER;
            resolutionDetailCell.Colspan = 6;  // Span across 6 columns
            resolutionDetailCell.PaddingBottom = 3;
            resolutionDetailCell.Border = Rectangle.BOX;

            // Add Banking Information Title
            PdfPCell bankingInfoTitleCell = new PdfPCell(new Phrase("Información Bancaria", standarWhiteBoldFont));
            bankingInfoTitleCell.BackgroundColor = new BaseColor(0, 0, 128);
            bankingInfoTitleCell.HorizontalAlignment = Element.ALIGN_LEFT;
            bankingInfoTitleCell.VerticalAlignment = Element.ALIGN_CENTER;
            bankingInfoTitleCell.Colspan = 6;  // Span across 6 columns
            bankingInfoTitleCell.PaddingBottom = 3;
            bankingInfoTitleCell.Border = Rectangle.BOX;

            // Add Banking Info Details (COLONES)
            string colonesInfo = "COLONES\nCTA 000000001\nCC 10200000000000001\nIBAN CR00010200000000000001";
            // Banking details are fixed text, not taken from Factura. Each block has four
            // newline-separated lines: currency, account, CC and IBAN.
            string dollarInfo = "DÓLARES\nCTA 000000002\nCC 10200000000000002\nIBAN CR00010200000000000002";

            // Add the two parts in a single row (split into two columns)
            PdfPCell colonesCell = new PdfPCell(new Phrase(colonesInfo, fontNormal));
            // Spans three columns so that this cell and dollarCell together complete the last
            // six-column row.
            colonesCell.HorizontalAlignment = Element.ALIGN_LEFT;
            colonesCell.VerticalAlignment = Element.ALIGN_CENTER;
            colonesCell.Colspan = 3;  // Span across 3 columns for "COLONES" section
            colonesCell.PaddingBottom = 3;
            colonesCell.Border = Rectangle.BOX;

            PdfPCell dollarCell = new PdfPCell(new Phrase(dollarInfo, fontNormal));
            dollarCell.HorizontalAlignment = Element.ALIGN_LEFT;
            dollarCell.VerticalAlignment = Element.ALIGN_CENTER;
            dollarCell.Colspan = 3;  // Span across 3 columns for "DÓLARES" section
            dollarCell.PaddingBottom = 3;
            dollarCell.Border = Rectangle.BOX;

            // Add content to the table
            table.AddCell(titleCell);
            // Cells are added in display order. The five full-width cells make five rows, and the
            // two three-column cells together fill the sixth. PdfPTable does not render an
            // incomplete final row, so these two cells must stay paired.
            table.AddCell(memoCell);
            table.AddCell(resolutionTitleCell);
            table.AddCell(resolutionDetailCell);
            table.AddCell(bankingInfoTitleCell);

            table.AddCell(colonesCell);
            table.AddCell(dollarCell);

            return table;
        }


    }


}
