/*
 * Builds the body tables of a credit-note PDF from the NotaCredito property, which has to be set
 * before createElements runs. createElements lays out a receptor block, a six-column line-item
 * table and a two-cell totals block. Through CrearTablaSellos it adds a footer with observations,
 * resolution text and bank text, and returns all four tables in that order for the caller to place
 * in the document. The fonts given to the constructor are shared by most cells, and the footer
 * makes its own 8-point fonts. Many missing values render as empty text through null-conditional
 * access.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
namespace Reports
{
    public class PdfReportNotaCreditoElements
    {
        /// <summary>
        /// Keeps the caller's fonts: the white bold font goes on the navy (0, 0, 128) title cells
        /// and the regular font on content cells.
        /// </summary>
        public PdfReportNotaCreditoElements(iTextSharp.text.Font standarFont, iTextSharp.text.Font standarBoldFont, iTextSharp.text.Font standarWhiteBoldFont)
        {
            this.standarFont = standarFont;
            this.standarBoldFont = standarBoldFont;
            this.standarWhiteBoldFont = standarWhiteBoldFont;
        }

        /// <summary>
        /// Source of every value printed. It is read on each createElements call, so it can be
        /// reassigned between calls to reuse the same fonts.
        /// </summary>
        public NotaCreditoElectronica NotaCredito { get; set; }
        private iTextSharp.text.Font standarFont;
        private iTextSharp.text.Font standarBoldFont;
        private iTextSharp.text.Font standarWhiteBoldFont;

        /// <summary>
        /// Every table and cell is created anew on each call. The list always holds four tables in
        /// fixed order: receptor, line items, totals, footer.
        /// </summary>
        public List<PdfPTable> createElements()
        {
            List<PdfPTable> listPdfPTables = new List<PdfPTable>();
            PdfPTable tableServicioAgregado = new PdfPTable(2);
            tableServicioAgregado.WidthPercentage = 100;
            tableServicioAgregado.SpacingAfter = 10;
            PdfPCell cellServicioAgregado = new PdfPCell(new Phrase("Otros", standarWhiteBoldFont))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Colspan = 2,
                Border = PdfPCell.BOX,
                PaddingBottom = 3,
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128)
            };


            PdfPCell cellTextOtros = new PdfPCell(new Phrase("", standarFont))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Colspan = 2,
                PaddingBottom = 3
            };

            tableServicioAgregado.AddCell(cellServicioAgregado);
            tableServicioAgregado.AddCell(cellTextOtros);


            PdfPTable tableReceptor = new PdfPTable(2);
            tableReceptor.WidthPercentage = 100;
            tableReceptor.SpacingAfter = 10;
            PdfPCell cellReceptor = new PdfPCell(new Phrase("Receptor", standarWhiteBoldFont))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Colspan = 2,
                Border = PdfPCell.BOX,
                PaddingBottom = 3,
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128)
            };
            // Nombre and the identification number fall back to empty text explicitly. The email
            // and other-address values print as empty when null, because a null interpolated value
            // renders as nothing. The line breaks keep the whole block inside one cell that spans
            // both columns.
            string textContentReceptor = $"Nombre: {this.NotaCredito?.Receptor?.Nombre ?? ""}\n" +
                                         $"Numero de cédula jurídica: {this.NotaCredito?.Receptor?.Identificacion?.Numero ?? ""}\n" +
                                         $"Correo electrónico: {this.NotaCredito.Receptor?.CorreoElectronico}\n" +
                                         $"Otras señas: {this.NotaCredito.Receptor?.OtrasSenas}";
            PdfPCell cellContent = new PdfPCell(new Phrase(textContentReceptor, standarFont))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Colspan = 2,
                PaddingBottom = 3
            };
            tableReceptor.AddCell(cellReceptor);
            tableReceptor.AddCell(cellContent);

            // Six columns, one per field of a line item, matching the six header cells and the six
            // cells added per line below.
            PdfPTable tableDetalleServicio = new PdfPTable(6);
            tableDetalleServicio.WidthPercentage = 100;
            tableDetalleServicio.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            // Relative widths total 19 parts, so the description gets 9/19 (about 47%) of the row
            // and each other column 2/19 (about 10.5%). The array needs exactly one entry per
            // column.
            float[] withs = new float[] { 2, 2, 2, 9, 2, 2 };
            tableDetalleServicio.SetWidths(withs);
            tableDetalleServicio.WidthPercentage = 100;
            tableDetalleServicio.SpacingAfter = 5;


            // The header row is exactly six cells, so it fills one row and the first line item
            // starts on a fresh row.
            tableDetalleServicio.AddCell(new PdfPCell(new Phrase("No. Línea", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                VerticalAlignment = PdfPCell.ALIGN_CENTER
            });
            tableDetalleServicio.AddCell(new PdfPCell(new Phrase("Cantidad", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                VerticalAlignment = PdfPCell.ALIGN_CENTER
            });
            tableDetalleServicio.AddCell(new PdfPCell(new Phrase("UM", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                VerticalAlignment = PdfPCell.ALIGN_CENTER
            });
            tableDetalleServicio.AddCell(new PdfPCell(new Phrase("Descripción", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                VerticalAlignment = PdfPCell.ALIGN_CENTER
            });
            tableDetalleServicio.AddCell(new PdfPCell(new Phrase("Precio Unitario", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                VerticalAlignment = PdfPCell.ALIGN_CENTER
            });
            tableDetalleServicio.AddCell(new PdfPCell(new Phrase("Importe", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                VerticalAlignment = PdfPCell.ALIGN_CENTER
            });

            // When DetalleServicio is null or an empty array, the table keeps only its header row.
            if (NotaCredito?.DetalleServicio != null && NotaCredito?.DetalleServicio.Length != 0)
            {
                // Each line adds exactly six cells, matching the column count, so each item fills
                // one row. Adding or dropping a cell here would shift every later value into the
                // wrong column.
                foreach (var linea in NotaCredito.DetalleServicio)
                {
                    tableDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.NumeroLinea.ToString(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tableDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.Cantidad.ToString(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tableDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.UnidadMedida.ToUpper(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tableDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.Detalle, standarFont)));
                    // N2 formats with two decimals and the current culture's group separator; for
                    // example, 1234.5 prints as 1,234.50 under en-US.
                    tableDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.PrecioUnitario.ToString("N2"), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                    tableDetalleServicio.AddCell(new PdfPCell(new Phrase(linea.MontoTotalLinea.ToString("N2"), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                }
            }


            // Two equal halves side by side: the taxed and exempt breakdown on the left, the
            // totals on the right.
            PdfPTable tableDetalleResumenFactura = new PdfPTable(2);
            tableDetalleResumenFactura.SetWidths(new float[] { 1, 1 });
            tableDetalleResumenFactura.WidthPercentage = 100;
            tableDetalleResumenFactura.SpacingAfter = 10;


            string detalleInfo = "";
            // When NotaCredito or ResumenFactura is null, `?.` short-circuits the whole chain
            // including ToString, so the value prints as empty text rather than 0.00.
            detalleInfo += $"Código Moneda: {NotaCredito?.ResumenFactura?.CodigoMoneda}";
            detalleInfo += $"\nTipo Cambio:{NotaCredito?.ResumenFactura?.TipoCambio}";
            detalleInfo += $"\nTotal Mercancias Gravadas: {NotaCredito?.ResumenFactura?.TotalMercanciasGravadas.ToString("N2")}";
            detalleInfo += $"\nTotal Mercancias Exentas: {NotaCredito?.ResumenFactura?.TotalMercanciasExentas.ToString("N2")}";
            detalleInfo += $"\nTotal Gravado: {NotaCredito?.ResumenFactura?.TotalGravado.ToString("N2")}";
            detalleInfo += $"\nTotal Exento:{NotaCredito?.ResumenFactura?.TotalExento.ToString("N2")}";

            // Both strings build multi-line text with leading newlines, so each ends up as one
            // cell rather than one cell per figure.
            string totalInfo = "";

            totalInfo += $"Total Venta: {NotaCredito?.ResumenFactura?.TotalVenta.ToString("N2")}";
            totalInfo += $"\nTotal Descuentos:{NotaCredito?.ResumenFactura?.TotalDescuentos.ToString("N2")}";
            totalInfo += $"\nTotal Venta Neta: {NotaCredito?.ResumenFactura?.TotalVentaNeta.ToString("N2")}";
            totalInfo += $"\nTotal Impuesto: {NotaCredito?.ResumenFactura?.TotalImpuesto.ToString("N2")}";
            totalInfo += $"\nTotal Comprobante: {NotaCredito?.ResumenFactura?.TotalComprobante.ToString("N2")}";

            PdfPCell cellInfoDetalleFactura = new PdfPCell(new Phrase(detalleInfo, standarFont))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Colspan = 1,
                Border = PdfPCell.BOX,
                PaddingBottom = 3
            };
            PdfPCell cellInfoResumenFactura = new PdfPCell(new Phrase(totalInfo, standarFont))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_TOP,
                Colspan = 1,
                Border = PdfPCell.BOX,
                PaddingBottom = 3
            };
            tableDetalleResumenFactura.AddCell(cellInfoDetalleFactura);
            tableDetalleResumenFactura.AddCell(cellInfoResumenFactura);

            // The order of these Add calls is the order in which the tables appear in the returned
            // list.
            listPdfPTables.Add(tableReceptor);
            listPdfPTables.Add(tableDetalleServicio);
            listPdfPTables.Add(tableDetalleResumenFactura);



            /* TABLA LEYENDAS */
            listPdfPTables.Add(CrearTablaSellos());

            return listPdfPTables;
        }

        /// <summary>
        /// Builds the footer in six columns. Every title and content cell spans all six columns,
        /// except the two bank cells, which span three each and share the last row.
        /// </summary>
        private PdfPTable CrearTablaSellos()
        {

            // This 8-point regular font is made here for footer content and does not depend on the
            // fonts passed to the constructor.
            Font standarFontTableLeyendaText = new iTextSharp.text.Font(Font.HELVETICA, 8f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);

            PdfPTable tableFoot = new PdfPTable(6);
            // The first three columns total 2 + 2 + 3 = 7 parts and the last three 6 + 3 + 3 = 12.
            // The colspan-3 bank cells therefore get 7/19 and 12/19 of the width.
            float[] withs = new float[] { 2, 2, 3, 6, 3, 3 };
            tableFoot.SetWidths(withs);
            tableFoot.WidthPercentage = 100;
            tableFoot.SpacingAfter = 5;

            PdfPCell cellTitleObservaciones = new PdfPCell(new Phrase("Observaciones", new iTextSharp.text.Font(Font.HELVETICA, 8f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black)))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3,
                Border = PdfPCell.BOX
            };
            PdfPCell cellContentObservaciones = new PdfPCell(new Phrase(this.NotaCredito.Memo, standarFontTableLeyendaText))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3,
                Border = PdfPCell.BOX,
            };

            PdfPCell cellTitleResolucion = new PdfPCell(new Phrase("Resolución", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3,
                Border = PdfPCell.BOX
            };

            // A missing Normativa or missing fields leave blanks inside the sentence. The trailing
            // newline adds an empty line at the bottom of the cell.
            string resolucionValue = $"AUTORIZADA MEDIANTE RESOLUCIÓN {this.NotaCredito?.Normativa?.NumeroResolucion} DE FECHA {this.NotaCredito?.Normativa?.FechaResolucion} DE LA DIRECCION GENERAL DE TRIBUTACION.\n";
            PdfPCell cellContentResolucion = new PdfPCell(new Phrase(resolucionValue, standarFontTableLeyendaText))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3,
                Border = PdfPCell.BOX
            };

            /* Informacion Bancaria*/
            PdfPCell cellTitleInformacionBancaria = new PdfPCell(new Phrase("Información Bancaria", standarWhiteBoldFont))
            {
                BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3,
                Border = PdfPCell.BOX
            };

            // Fixed text that does not come from NotaCredito. Each string's line breaks become
            // separate lines in its cell.
            string bancoValue = "COLONES\nCTA 000000001\nCC 00000000000000001\nIBAN CR00000000000000000001";
            string bancoValue2 = "DÓLARES\nCTA 000000002\nCC 00000000000000002\nIBAN CR00000000000000000002";

            PdfPCell cellContentBanco = new PdfPCell(new Phrase(bancoValue, standarFontTableLeyendaText))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_CENTER,
                Colspan = 3,
                PaddingBottom = 3,
                Border = PdfPCell.BOX
            };

            PdfPCell cellContentBanco2 = new PdfPCell(new Phrase(bancoValue2, standarFontTableLeyendaText))
            {
                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                VerticalAlignment = PdfPCell.ALIGN_CENTER,
                Colspan = 3,
                PaddingBottom = 3,
                Border = PdfPCell.BOX
            };

            // The Add order sets the row order: observations title and text, resolution title and
            // text, bank title, then both bank cells on one row.
            tableFoot.AddCell(cellTitleObservaciones);
            tableFoot.AddCell(cellContentObservaciones);
            tableFoot.AddCell(cellTitleResolucion);
            tableFoot.AddCell(cellContentResolucion);
            tableFoot.AddCell(cellTitleInformacionBancaria);
            tableFoot.AddCell(cellContentBanco);
            tableFoot.AddCell(cellContentBanco2);

            return tableFoot;
        }
    }
}
