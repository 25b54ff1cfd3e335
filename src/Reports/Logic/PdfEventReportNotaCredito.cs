/*
 * When registered as a writer's page event, OnEndPage draws the credit note's header and footer as
 * each page finishes. The first logo goes to the header builder and the second to the footer
 * builder. The builders and both logos are stored at construction, so every page reuses the same
 * instances and bytes.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
    public class PdfEventReportNotaCredito : PdfPageEventHelper
    {
        private PdfReportNotaCreditoHeader pdfReportNotaCreditoHeader;
        private PdfReportFooter pdfReportFooter;
        private byte[] logoEmpresa;
        private byte[] logoGalteto;

        public PdfEventReportNotaCredito(PdfReportNotaCreditoHeader pdfReportNotaCreditoHeader,
            PdfReportFooter pdfReportFooter, byte[] logoEmpresa, byte[] logoGalteto)
        {
            this.pdfReportNotaCreditoHeader = pdfReportNotaCreditoHeader;
            this.pdfReportFooter = pdfReportFooter;
            this.logoEmpresa = logoEmpresa;
            this.logoGalteto = logoGalteto;
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            pdfReportNotaCreditoHeader.createHeader(logoEmpresa, writer, document);
            pdfReportFooter.createFooter(logoGalteto, writer, document);
        }
    }
}
