/*
 * Writes a credit note PDF to a file: the constructor opens the file and binds an iTextSharp
 * writer to it, and create fills and closes the document. create sets fonts and Letter page size,
 * then registers a page event with a header, a footer and two logos. It adds a blank spacer table
 * and the body tables from PdfReportNotaCreditoElements, and in preview mode it stamps a
 * watermark. Any failure is logged, and create returns false.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Reports
{
    public class PdfReportNotaCredito
    {
        Document doc;
        PdfWriter writer;
        FileStream fs;

        Font standarBoldFont;
        Font standarRedBoldFont;
        Font standarWhiteBoldFont;
        Font standarFont;
        Font smallFont;
        Font standarGrayFont;
        Font titleFontGray;
        public NotaCreditoElectronica NotaCredito { get; set; }
        public NotaCreditoElectronicaEmisor EmpresaEmisor { get; set; }
        private bool isPreview = false;
        /// <summary>
        /// The file is created or truncated right away and held open with no sharing until create
        /// closes it. create should be called once per instance.
        /// </summary>
        public PdfReportNotaCredito(string fileName, bool isPreview = false)
        {
            this.isPreview = isPreview;
            fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);


            doc = new Document();
            writer = PdfWriter.GetInstance(doc, fs);

        }

        public bool create(Imagen logoEmpresa, Imagen logoGalteto, string waterMarkText = "")
        {
            bool created = true;

            try
            {
                setFonts();
                // Page size and margins are set before doc.Open so that they apply to the first
                // page.
                setSize();

                PdfReportNotaCreditoHeader pdfReportNotaCreditoHeader =
                    new PdfReportNotaCreditoHeader(standarBoldFont, standarFont);

                PdfReportFooter pdfReportFooter = 
                    new PdfReportFooter(standarBoldFont, standarFont, standarGrayFont, titleFontGray);

                pdfReportNotaCreditoHeader.NotaCreditoElectronica = NotaCredito;

                PdfReportNotaCreditoElements pdfReportNotaCreditoElements = 
                    new PdfReportNotaCreditoElements(standarFont, standarBoldFont, standarWhiteBoldFont);

                pdfReportNotaCreditoElements.NotaCredito = NotaCredito;

                // The page event is attached before doc.Open so that it is in place for every page
                // written.
                writer.PageEvent = new PdfEventReportNotaCredito(pdfReportNotaCreditoHeader, 
                    pdfReportFooter,logoEmpresa.Source, logoGalteto.Source);

                doc.Open();

                // A one-cell table with empty text, added ahead of the body tables.
                PdfPTable tableEspacio = new PdfPTable(3);
                tableEspacio.AddCell(new PdfPCell(new Phrase("", 
                    new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black))));
                doc.Add(tableEspacio);
                
                List<PdfPTable> elements = pdfReportNotaCreditoElements.createElements();

                foreach (PdfPTable table in elements)
                {
                    doc.Add(table);
                }

                // Called once after all body tables are added, so the watermark lands on the page
                // that is current at that moment.
                if (isPreview)
                {
                    setWaterMark(waterMarkText);

                }

                doc.Close();
            }
            catch (Exception ex)
            {
                created = false;
                Console.WriteLine("Error: " + ex);
            }
            // Runs on both success and failure, because the catch handles every exception and the
            // stream is released either way.
            fs.Close();

            return created;
        }

        private void setWaterMark(string waterMarkText)
        {
            // The text is centred at (300, 400), close to the middle of a 612 by 792 Letter page,
            // and rotated 45 degrees.
            float fontSize = 80;
            float xPosition = 300;
            float yPosition = 400;
            float angle = 45;

            try
            {
                // get the direct content under the page context
                PdfContentByte cb = writer.DirectContentUnder;

                // create a font with un default size
                BaseFont baseFont = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, true);

                // The text goes under the page content, in light gray, so the body tables stay
                // readable on top of it. An error here is only written to stderr and does not make
                // create return false.
                cb.BeginText(); // start writing text
                cb.SetColorFill(BaseColor.LightGray);
                cb.SetFontAndSize(baseFont, fontSize);
                cb.ShowTextAligned(Element.ALIGN_CENTER, waterMarkText, xPosition, yPosition, angle);
                cb.EndText(); // stop writing text

            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }

        private void setSize()
        {
            doc.SetPageSize(PageSize.Letter);
            // Left 40, right 40, top 130, bottom 100 points; the larger top and bottom margins
            // keep body tables clear of those bands.
            doc.SetMargins(40, 40, 130, 100);
        }

        private void setFonts()
        {
            // All fonts are 8-point Helvetica except the 7-point small font and the 12-point gray
            // title font.
            standarBoldFont = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Black);
            standarRedBoldFont = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.Red);
            standarWhiteBoldFont = new Font(Font.HELVETICA, 8f, Font.BOLD, BaseColor.White);
            standarFont = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Black);
            smallFont = new Font(Font.HELVETICA, 7f, Font.BOLD, BaseColor.Black);
            standarGrayFont = new Font(Font.HELVETICA, 8f, Font.NORMAL, BaseColor.Gray);
            titleFontGray = new Font(Font.HELVETICA, 12f, Font.BOLD, BaseColor.Gray);
        }
    }
}
