/*
 * Reads an NF-e invoice XML file chosen by the user and writes a conference report PDF to the
 * application's base directory. The PDF lists the issuer, number, series and operation, then a
 * table of every item's code, description and commercial unit sorted by description, with a blank
 * quantity column and two signature lines. The select button fills the path text box and the
 * generate button reads it. The report path is shared through lblPDFpath's text, which form load
 * sets when an earlier report exists and the preview button later opens. The nested PageEvents
 * stamps a page number as iTextSharp finishes each page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace ReceiverManual
{
    public partial class frmMenuPrincipal : Form
    {
        public frmMenuPrincipal()
        {
            // InitializeComponent wires the Click, LinkClicked and Load handlers, so it has to run
            // before the form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// All generation runs inside one try block, so any exception is reported only as a message
        /// box. This includes an unreadable file, a missing XML element or a PDF that cannot be
        /// written.
        /// </summary>
        private void btnGerarPDF_Click(object sender, EventArgs e)
        {
            // The text box is editable, so the path may be typed by hand as well as set by
            // btnFileDialog_Click.
            string arquivoXML = txbXMLPath.Text;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(arquivoXML);

                XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDoc.NameTable);
                // NF-e elements live in this namespace, and XPath names without a prefix bound to
                // it would match nothing.
                nsMgr.AddNamespace("nfe", "http://www.portalfiscal.inf.br/nfe");

                // The descendant search takes the first match anywhere in the document. If the
                // element is absent, SelectSingleNode returns null, InnerText throws, and the
                // catch block shows the error.
                string NomeEmit = xmlDoc.SelectSingleNode("//nfe:emit/nfe:xNome", nsMgr).InnerText;

                string NumeroNFe = xmlDoc.SelectSingleNode("//nfe:ide/nfe:nNF", nsMgr).InnerText;
                string Serie = xmlDoc.SelectSingleNode("//nfe:ide/nfe:serie", nsMgr).InnerText;

                string Natureza = xmlDoc.SelectSingleNode("//nfe:ide/nfe:natOp", nsMgr).InnerText;

                var listaProd = new List<Tuple<string, string, string>>();

                // Each det element is one invoice item, and the paths inside the loop are relative
                // to it.
                XmlNodeList nodesDet = xmlDoc.SelectNodes("//nfe:det", nsMgr);

                foreach (XmlNode detNode in nodesDet)
                {
                    string cod = detNode.SelectSingleNode("nfe:prod/nfe:cProd", nsMgr).InnerText;
                    string xProd = detNode.SelectSingleNode("nfe:prod/nfe:xProd", nsMgr).InnerText;
                    string uCom = detNode.SelectSingleNode("nfe:prod/nfe:uCom", nsMgr).InnerText;

                    listaProd.Add(new Tuple<string, string, string>(cod, xProd, uCom));
                }

                // OrderBy is stable and compares descriptions with the default string comparer, so
                // two items with the same description keep their XML order.
                List<Tuple<string, string, string>> OrdemAlf = listaProd.OrderBy(p => p.Item2).ToList();

                // The fixed file name means each run replaces the previous report, because
                // FileMode.Create truncates an existing file.
                string pdfPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "relatorio_conferencia.pdf");
                Document doc = new Document();
                // GetInstance attaches the writer to the document, so it must come before
                // doc.Open.
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(pdfPath, FileMode.Create));

                PageEvents pageEvents = new PageEvents();
                // The event handler is attached before Open so that OnOpenDocument runs and
                // creates the template.
                writer.PageEvent = pageEvents;
                doc.Open();


                Font fontTitle = FontFactory.GetFont("Helvetica-Bold", 14);
                Font fontHeader = FontFactory.GetFont("Helvetica-Bold", 10);
                Font fontSmall = FontFactory.GetFont("Courier", 10);

                // This timestamp is the time the report was generated, not a date read from the
                // invoice.
                string dataAtual = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                doc.Add(new Paragraph("Relatório de Conferência", fontTitle) { Alignment = Element.ALIGN_CENTER });

                doc.Add(new Paragraph($"Emitente: {NomeEmit}         NF: {NumeroNFe}  |  Série: {Serie}" , fontHeader));
                doc.Add(new Paragraph($"Operação: {Natureza}         Data: {dataAtual}", fontHeader));
                doc.Add(new Paragraph(" "));

                // Tabela no PDF com códigos e nomes
                PdfPTable table = new PdfPTable(4);
                
                // The widths are relative. Out of 7 units, the description takes 3/7, about 43%,
                // and the quantity column takes 2/7.
                float[] colWidths = new float[] { 1f, 3f, 1f, 2f }; // [Cod, Nome, Tipo UN, Quant.Conferida]
                table.SetWidths(colWidths);

                // Cabeçalhos
                PdfPCell cellCodeHeader = new PdfPCell(new Phrase("Código Interno", fontHeader));
                cellCodeHeader.HorizontalAlignment = Element.ALIGN_CENTER;
                cellCodeHeader.VerticalAlignment = Element.ALIGN_MIDDLE;
                // The four header cells fill the first row of the four-column table.
                table.AddCell(cellCodeHeader);

                PdfPCell cellNameHeader = new PdfPCell(new Phrase("Nome do Produto", fontHeader));
                cellNameHeader.HorizontalAlignment = Element.ALIGN_CENTER;
                cellNameHeader.VerticalAlignment = Element.ALIGN_MIDDLE;
                table.AddCell(cellNameHeader);

                PdfPCell cellQuantUn = new PdfPCell(new Phrase("Tipo UN", fontHeader));
                cellQuantUn.HorizontalAlignment = Element.ALIGN_CENTER;
                cellQuantUn.VerticalAlignment = Element.ALIGN_MIDDLE;
                table.AddCell(cellQuantUn);

                PdfPCell cellQuant = new PdfPCell(new Phrase("Quantidade Conferida", fontHeader));
                cellQuant.HorizontalAlignment = Element.ALIGN_CENTER;
                cellQuant.VerticalAlignment = Element.ALIGN_MIDDLE;
                table.AddCell(cellQuant);

                // Linhas
                foreach (var prod in OrdemAlf)
                {
                    // Each product adds exactly four cells so rows stay aligned, and the fourth
                    // cell is left empty for a handwritten count.
                    table.AddCell(new Phrase(prod.Item1, fontSmall)); // Item1: código
                    table.AddCell(new Phrase(prod.Item2, fontSmall)); // Item2: nome do produto
                    table.AddCell(new Phrase(prod.Item3, fontSmall)); // Item3: Tipo de UN
                    table.AddCell("");                                // Item4: Quantidade Conferida
                }

                doc.Add(table);
                doc.Add(new Paragraph(" "));

                doc.Add(new Paragraph(" "));
                doc.Add(new Paragraph(" "));

                doc.Add(new Paragraph(" "));

                // Espaço para assinatura
                string assinatura = "Ass. Conferente: _________________________ ";                
                Paragraph assinaturaParagraph = new Paragraph(assinatura, fontSmall);
                assinaturaParagraph.Alignment = Element.ALIGN_RIGHT;
                doc.Add(assinaturaParagraph);

                doc.Add(new Paragraph("\n \n"));

                // Espaço para assinatura
                string assinaturaCustos = "Ass. Custos: _________________________ ";
                Paragraph assinaturaCustosParagraph = new Paragraph(assinaturaCustos, fontSmall);
                assinaturaCustosParagraph.Alignment = Element.ALIGN_RIGHT;
                doc.Add(assinaturaCustosParagraph);

                

                // Close finishes writing the file and triggers OnCloseDocument, so the label is
                // updated only after the PDF is complete.
                doc.Close();
                lblPDFpath.Text = Path.GetFullPath(pdfPath);

                // Visualizar resultado
                string mensagem = "Arquivo PDF foi gerado, deseja visualizar ?";
                DialogResult result = MessageBox.Show(mensagem, "Sucesso !", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                if (result == DialogResult.Yes)
                {          
                    // The path is read back from the label, the same source that
                    // btnPDFpreView_Click uses.
                    string caminhoArquivoPDF = lblPDFpath.Text;
                    
                    if (File.Exists(caminhoArquivoPDF))
                    {
                        // Process.Start is handed the file path so the PDF opens in an external
                        // viewer.
                        System.Diagnostics.Process.Start(caminhoArquivoPDF);
                    }
                    else
                    {
                        MessageBox.Show("Arquivo PDF não encontrado.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (result == DialogResult.No)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and the form stays open for another
                // attempt.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnFileDialog_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Each filter is a pair of display text and pattern, and the first pair, XML files, is
            // selected by default.
            openFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            openFileDialog.Title = "Selecione um arquivo XML";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the dialog leaves the previous path untouched.
                txbXMLPath.Text = openFileDialog.FileName;
            }
        }

        private void linkDev_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Two dialogs are shown in sequence, usage steps and then release notes, and the
            // second appears only after the first is dismissed.
            MessageBox.Show(
                "1º Passo - Deve selecionar o XML da NFe \n 2º Passo - Clicar em 'Gerar Rel. Conf.' \n 3º Passo - abrir a pasta do programa e abrir o arquivo 'relatorio_conferencia.pdf' e imprimir. \n desenvolvido por Fulano de Tal [suporte@app.example] \n Use o E-mail para reportar erros ou sugerir melhorias.", "Relatorio para conferencia manual");

            MessageBox.Show(
                "1. Produtos ordenados por ordem alfabética \n 2. Campo para coletar a assinatura do conferente e do custos \n 3. Mais informações sobre a NFe conferida. \n 4. Atalho para visualizar o PDF no navegador nativo. \n 5. Coluna com formato da quantidade comercializada ex : CX20 (Caixa com 20,00 KG)", "Notas da atualização :");
        }

        /// <summary>
        /// PageEvents keeps a template and content reference per document, so each PdfWriter needs
        /// its own instance.
        /// </summary>
        public class PageEvents : PdfPageEventHelper
        {
            private PdfTemplate template;
            private PdfContentByte content;
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                // A 50 by 50 template is created from the direct content when the document opens,
                // and OnCloseDocument writes into it later.
                template = writer.DirectContent.CreateTemplate(50, 50);
            }
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                // PageNumber is the number of the page being finished, starting at 1.
                int pageN = writer.PageNumber;

                content = writer.DirectContent;

                // The page number is drawn right-aligned at the right margin, 10 points above the
                // top margin, in the default font.
                ColumnText.ShowTextAligned(content, Element.ALIGN_RIGHT, new Phrase("Página " + pageN), document.Right, document.Top + 10, 0);
            }

            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                // At close, the template is filled with text in Courier 12 using the CP1252
                // encoding.
                template.BeginText();
                template.SetFontAndSize(BaseFont.CreateFont("Courier", BaseFont.CP1252, false), 12);
                template.ShowText("1");
                template.EndText();
            }
        }

        private void btnPDFpreView_Click(object sender, EventArgs e)
        {          
            // The button works on whatever the label holds. When the label shows the no-PDF
            // message, File.Exists is false and the error box appears.
            string caminhoArquivoPDF = lblPDFpath.Text;

            if (File.Exists(caminhoArquivoPDF))
            {
                System.Diagnostics.Process.Start(caminhoArquivoPDF);
            }
            else
            {
                MessageBox.Show("Arquivo PDF não encontrado.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frmMenuPrincipal_Load(object sender, EventArgs e)
        {
            // Load uses the same base directory and file name as btnGerarPDF_Click, so a report
            // from an earlier run is offered for preview at startup.
            string appDir = AppDomain.CurrentDomain.BaseDirectory;
            string pdfPath = Path.Combine(appDir, "relatorio_conferencia.pdf");

            if (File.Exists(pdfPath))
            {
                lblPDFpath.Text = pdfPath;
            }else
            {
                lblPDFpath.Text = "Nenhum PDF disponivel.";
            }
        }
    }
}
