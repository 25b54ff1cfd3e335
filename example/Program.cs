/*
 * Builds one sample issuer, receiver, two detail lines, totals and regulation reference, then
 * writes two PDFs into the folder given as the second argument. The credit note goes through
 * PdfReportNotaCredito.create, whose result is printed. The invoice is assembled by hand: a Letter
 * page is opened on a file stream, the header and footer builders draw once, and the tables from
 * PdfReportElements are added in order before the document closes.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using Reports;

namespace Example
{
    // Writes nota-credito.pdf and factura.pdf: dotnet run --project example -- <logo.png> <folder>
    public class Program
    {
        public static void Main(string[] args)
        {
            // args[0] is the logo path and args[1] the output folder; with fewer than two
            // arguments the indexing throws before anything is written.
            byte[] logo = File.ReadAllBytes(args[0]);
            Directory.CreateDirectory(args[1]);

            // The same emisor, receptor, lineas, resumen and normativa objects are reused by both
            // the credit note and the invoice.
            var emisor = new NotaCreditoElectronicaEmisor
            {
                Nombre = "EMPRESA DEMO S.A.",
                Identificacion = new Identificacion { Numero = "3101123456" },
                Telefono = new Telefono { CodigoPais = "506", NumTelefono = "22223333" },
                CorreoElectronico = "ventas@empresa.example",
                Ubicacion = new Ubicacion { OtrasSenas = "San José, Avenida Central" }
            };
            var receptor = new Receptor
            {
                Nombre = "CLIENTE EJEMPLO LTDA.",
                Identificacion = new Identificacion { Numero = "3102654321" },
                CorreoElectronico = "compras@cliente.example",
                OtrasSenas = "Heredia, Centro"
            };
            // Each MontoTotalLinea equals Cantidad times PrecioUnitario: 2 × 15000 = 30000 and 1 ×
            // 45000 = 45000, which sum to the 75000 used in resumen.
            var lineas = new[]
            {
                new LineaDetalle { NumeroLinea = 1, Cantidad = 2, UnidadMedida = "Unid", Detalle = "Servicio de soporte", PrecioUnitario = 15000m, MontoTotalLinea = 30000m },
                new LineaDetalle { NumeroLinea = 2, Cantidad = 1, UnidadMedida = "Sp", Detalle = "Licencia anual", PrecioUnitario = 45000m, MontoTotalLinea = 45000m }
            };
            // Totals are set by hand, not computed: TotalComprobante 84750 = TotalVentaNeta 75000
            // + TotalImpuesto 9750, which is 13% of 75000.
            var resumen = new ResumenFactura
            {
                CodigoMoneda = "CRC", TipoCambio = 1m, TotalServGravados = 75000m, TotalGravado = 75000m,
                TotalVenta = 75000m, TotalVentaNeta = 75000m, TotalImpuesto = 9750m, TotalComprobante = 84750m
            };
            var normativa = new Normativa { NumeroResolucion = "DGT-R-033-2019", FechaResolucion = "20-06-2019" };

            // The constructor takes only the output path; the content is assigned through
            // NotaCredito before create is called.
            var notaCredito = new PdfReportNotaCredito(Path.Combine(args[1], "nota-credito.pdf"));
            notaCredito.NotaCredito = new NotaCreditoElectronica
            {
                Clave = "50601012600310112345600100001030000000001100000001",
                NumeroConsecutivo = "00100001030000000001",
                FechaEmision = DateTime.Today,
                Emisor = emisor, Receptor = receptor, DetalleServicio = lineas,
                ResumenFactura = resumen, Normativa = normativa,
                Memo = "Devolución parcial de la factura 00100001010000000001"
            };
            // The same logo bytes are passed as both images.
            Console.WriteLine("nota-credito.pdf: " + notaCredito.create(new Imagen { Source = logo }, new Imagen { Source = logo }));

            var factura = new FacturaElectronica
            {
                Clave = "50601012600310112345600100001010000000001100000001",
                NumeroConsecutivo = "00100001010000000001",
                FechaEmision = DateTime.Today,
                Emisor = emisor, Receptor = receptor, PlazoCredito = "30 días", MedioPago = "Transferencia",
                DetalleServicio = lineas, ResumenFactura = resumen, Normativa = normativa,
                Memo = "Gracias por su compra"
            };
            // All four fonts are 8 pt Helvetica; the white bold one is handed to
            // PdfReportElements.
            var bold = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black);
            var normal = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Black);
            var white = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.White);
            var gray = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Gray);

            using (var fs = new FileStream(Path.Combine(args[1], "factura.pdf"), FileMode.Create))
            {
                // Letter page with 40-point side margins and larger top (130) and bottom (100)
                // margins.
                var document = new Document(PageSize.Letter, 40, 40, 130, 100);
                // The writer must be bound to the document before Open, and the document must be
                // open before anything is drawn or added.
                PdfWriter writer = PdfWriter.GetInstance(document, fs);
                document.Open();
                // Header and footer are called directly once here rather than from a page event as
                // in PdfEventReportNotaCredito.
                new PdfReportHeader(bold, normal) { Factura = factura }.createHeader(logo, writer, document);
                new PdfReportFooter(bold, normal, gray, gray).createFooter(logo, writer, document);
                foreach (PdfPTable table in new PdfReportElements(normal, bold, white) { Factura = factura }.createElements())
                {
                    document.Add(table);
                }
                // Close finishes the PDF while the stream is still open; the using block then
                // disposes the FileStream.
                document.Close();
            }
            Console.WriteLine("factura.pdf: written");
        }
    }
}
