/*
 * Exercises the PDF report builders: each test draws a credit note, header, element tables or
 * footer with iTextSharp, reads page one back as text with PdfPig and checks for expected strings.
 * Render drives the header, elements and footer classes on an in-memory document, while CreateNota
 * goes through PdfReportNotaCredito and a temporary file. Static fixtures supply the issuer, two
 * detail lines, two fonts and the logo bytes that all tests share.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using Reports;
using Xunit;

namespace Reports.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Valid image bytes decoded once from Base64, used both as the company logo and as the
        /// second image of every credit note.
        /// </summary>
        static readonly byte[] logo = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
        /// <summary>
        /// Both fonts are 8-point black Helvetica; each builder takes them positionally, and the
        /// order differs per constructor.
        /// </summary>
        static readonly Font bold = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black);
        static readonly Font normal = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Black);

        /// <summary>
        /// Identification number without dashes; the tests expect the report to print it as
        /// 3-101-123456, split into groups of 1, 3 and 6 digits.
        /// </summary>
        static NotaCreditoElectronicaEmisor emisor = new NotaCreditoElectronicaEmisor
        {
            Nombre = "EMPRESA DEMO S.A.",
            Identificacion = new Identificacion { Numero = "3101123456" }
        };
        /// <summary>
        /// Detail lines shared by Nota and Factura: 2 × 1500 = 3000 and 1 × 4500 = 4500, which add
        /// up to the 7500 total the credit note declares.
        /// </summary>
        static LineaDetalle[] lineas =
        {
            new LineaDetalle { NumeroLinea = 1, Cantidad = 2, UnidadMedida = "Unid", Detalle = "Soporte", PrecioUnitario = 1500m, MontoTotalLinea = 3000m },
            new LineaDetalle { NumeroLinea = 2, Cantidad = 1, UnidadMedida = "Sp", Detalle = "Licencia", PrecioUnitario = 4500m, MontoTotalLinea = 4500m }
        };

        /// <summary>
        /// Builds a fresh credit note per call, so replacing its Emisor affects only that test; the
        /// summary sets only TotalComprobante.
        /// </summary>
        static NotaCreditoElectronica Nota() => new NotaCreditoElectronica
        {
            Clave = "50601012600310112345600100001030000000001",
            NumeroConsecutivo = "00100001030000000001",
            Emisor = emisor,
            Receptor = new Receptor { Nombre = "CLIENTE EJEMPLO LTDA." },
            DetalleServicio = lineas,
            ResumenFactura = new ResumenFactura { TotalComprobante = 7500m },
            Memo = "Devolución"
        };

        /// <summary>
        /// Invoice fixture whose receptor and plazo can be overridden; FechaEmision is fixed so the
        /// header's derived date is predictable.
        /// </summary>
        static FacturaElectronica Factura(string receptor = "CLIENTE EJEMPLO LTDA.", string plazo = "30 días") => new FacturaElectronica
        {
            NumeroConsecutivo = "00100001010000000001",
            FechaEmision = new DateTime(2026, 1, 5),
            Emisor = emisor,
            Receptor = new Receptor { Nombre = receptor },
            PlazoCredito = plazo,
            DetalleServicio = lineas,
            Memo = "Gracias por su compra"
        };

        static string PdfText(byte[] pdf)
        {
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                // Only the first page is read, so every assertion assumes the drawn content fits
                // on one page.
                return document.GetPage(1).Text;
            }
        }

        static string Render(Action<Document, PdfWriter> draw)
        {
            var ms = new MemoryStream();
            // Letter page with margins of 40 points left and right, 130 on top and 100 at the
            // bottom.
            var document = new Document(PageSize.Letter, 40, 40, 130, 100);
            PdfWriter writer = PdfWriter.GetInstance(document, ms);
            document.Open();
            draw(document, writer);
            // Closing finishes the PDF; ToArray still returns the bytes even on a closed
            // MemoryStream.
            document.Close();
            return PdfText(ms.ToArray());
        }

        /// <summary>
        /// The company logo varies per test, while the second image is always the shared logo;
        /// create reports success as a bool.
        /// </summary>
        static bool Create(string file, NotaCreditoElectronica nota, byte[] logoEmpresa, bool isPreview = false, string waterMarkText = "")
        {
            var report = new PdfReportNotaCredito(file, isPreview) { NotaCredito = nota };
            return report.create(new Imagen { Source = logoEmpresa }, new Imagen { Source = logo }, waterMarkText);
        }

        /// <summary>
        /// Round-trips a credit note through a temporary file: asserts create succeeded, extracts
        /// the page-one text, then deletes the file.
        /// </summary>
        static string CreateNota(NotaCreditoElectronica nota, byte[] logoEmpresa, bool isPreview = false, string waterMarkText = "")
        {
            string file = Path.GetTempFileName();
            Assert.True(Create(file, nota, logoEmpresa, isPreview, waterMarkText));
            string text = PdfText(File.ReadAllBytes(file));
            File.Delete(file);
            return text;
        }

        [Fact]
        public void NotaCreditoHasHeaderBodyAndFooter()
        {
            string text = CreateNota(Nota(), logo);

            Assert.Contains("NOTA DE CRÉDITO ELECTRÓNICA NO.", text);
            Assert.Contains("00100001030000000001", text);
            Assert.Contains("50601012600310112345600100001030000000001", text);
            Assert.Contains("EMPRESA DEMO S.A.", text);
            Assert.Contains("3-101-123456", text);
            Assert.Contains("CLIENTE EJEMPLO LTDA.", text);
            foreach (var linea in lineas)
            {
                Assert.Contains(linea.Detalle, text);
                // Amounts are formatted with N2 under the test's current culture; for example,
                // 3000 becomes 3,000.00 under en-US.
                Assert.Contains(linea.MontoTotalLinea.ToString("N2"), text);
            }
            Assert.Contains("Total Comprobante: " + 7500m.ToString("N2"), text);
            Assert.Contains("Facturación Electrónica Costa Rica con QuickBooks Desktop", text);
        }

        [Fact]
        public void NotaCreditoWithoutNotaReturnsFalse()
        {
            string file = Path.GetTempFileName();

            // A null credit note must make create return false instead of throwing.
            Assert.False(Create(file, null, logo));
        }

        [Fact]
        public void NotaCreditoWithBadLogoOrNoCedulaStillHasHeader()
        {
            // Four arbitrary bytes are not a decodable image, yet the header text must still
            // render.
            string text = CreateNota(Nota(), new byte[] { 1, 2, 3, 4 });

            Assert.Contains("00100001030000000001", text);
            Assert.Contains("50601012600310112345600100001030000000001", text);
            Assert.Contains("3-101-123456", text);

            var nota = Nota();
            // An issuer with no Identificacion must not stop its name from being printed.
            nota.Emisor = new NotaCreditoElectronicaEmisor { Nombre = "SIN CEDULA S.A." };
            Assert.Contains("SIN CEDULA S.A.", CreateNota(nota, logo));
        }

        [Fact]
        public void PreviewDrawsWaterMark()
        {
            // The watermark text appears only when isPreview is true; the same text with isPreview
            // false must be absent.
            Assert.Contains("BORRADOR", CreateNota(Nota(), logo, true, "BORRADOR"));
            Assert.DoesNotContain("BORRADOR", CreateNota(Nota(), logo, false, "BORRADOR"));
        }

        /// <summary>
        /// Runs twice: false expects the invoice title, true the debit note title.
        /// </summary>
        [Theory]
        [InlineData(false, "FACTURA ELECTRÓNICA NO.")]
        [InlineData(true, "NOTA DE DÉBITO ELECTRÓNICA NO.")]
        public void HeaderShowsTitleAndCedula(bool isNotaDeDebito, string titulo)
        {
            string text = Render((document, writer) =>
                new PdfReportHeader(bold, normal, isNotaDeDebito) { Factura = Factura() }.createHeader(logo, writer, document));

            Assert.Contains(titulo, text);
            Assert.Contains("3-101-123456", text);
            Assert.Contains("00100001010000000001", text);
            // The expected date is FechaEmision moved forward by the 30 days of the default plazo,
            // printed in the current culture's short date format.
            Assert.Contains(new DateTime(2026, 2, 4).ToShortDateString(), text);

            // Repeats the header with unreadable logo bytes; the cedula must still appear.
            text = Render((document, writer) =>
                new PdfReportHeader(bold, normal, isNotaDeDebito) { Factura = Factura() }.createHeader(new byte[] { 1, 2, 3, 4 }, writer, document));
            Assert.Contains("3-101-123456", text);
        }

        [Fact]
        public void FacturaElementsFollowReceptorAndPlazo()
        {
            var elements = new PdfReportElements(normal, bold, bold) { Factura = Factura("Auto Mercado S.A") };
            var tables = elements.createElements();
            // With this receptor name the builder yields five tables, and the first mentions
            // Otros; the zero and null plazo cases below yield four.
            Assert.Equal(5, tables.Count);
            Assert.Contains("Otros", Render((document, writer) => document.Add(tables[0])));

            // With a 0 días plazo and the default receptor there are four tables, and the first
            // has no Plazo crédito text.
            elements.Factura = Factura(plazo: "0 días");
            tables = elements.createElements();
            Assert.Equal(4, tables.Count);
            Assert.DoesNotContain("Plazo crédito", Render((document, writer) => document.Add(tables[0])));

            elements.Factura = Factura(plazo: null);
            Assert.Equal(4, elements.createElements().Count);

            elements.Factura = Factura();
            tables = elements.createElements();
            Assert.Contains("Plazo crédito: 30 días", Render((document, writer) => document.Add(tables[0])));
            string text = Render((document, writer) => document.Add(tables[1]));
            foreach (var linea in lineas)
            {
                Assert.Contains(linea.Detalle, text);
            }
            // PdfPig's Page.Text joins letters without inserting spaces, so the label and the memo
            // run together.
            Assert.Contains("ObservacionesGracias por su compra", Render((document, writer) => document.Add(tables[3])));
        }

        /// <summary>
        /// A null logo must not stop the footer from writing its fixed text.
        /// </summary>
        [Fact]
        public void FooterWithoutLogoWritesText()
        {
            string text = Render((document, writer) =>
                new PdfReportFooter(bold, normal, normal, bold).createFooter(null, writer, document));

            Assert.Contains("Facturación Electrónica Costa Rica con QuickBooks Desktop", text);
        }
    }
}
