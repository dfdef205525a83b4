/*
 * Tests drive the main menu form only through its controls and answer each modal dialog from a
 * timer that watches Application.OpenForms. Each test gets a shown form and a fresh temporary
 * folder as the working folder. Dispose closes the form and removes that folder and the report PDF
 * beside the program. Generate writes an NF-e XML with a chosen number of products, puts its path
 * in the path box and presses the generate button. Pages then reads back the raw content of each
 * page so that text and order can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace ReceiverManual.Tests
{
    public class FrmMenuPrincipalTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// The tests expect the form to write its report to this path, so it is deleted after each
        /// test so that no PDF leaks into the next one.
        /// </summary>
        readonly string pdf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "relatorio_conferencia.pdf");
        readonly List<string> captions = new List<string>();
        readonly frmMenuPrincipal form;

        public FrmMenuPrincipalTests()
        {
            Directory.CreateDirectory(folder);
            // The XML's folder is the working folder, as the file dialog may leave it.
            Environment.CurrentDirectory = folder;
            form = new frmMenuPrincipal();
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            // The working folder is moved off the temporary folder before deleting it, since
            // Windows will not remove a folder that is a process's current directory.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(folder, true);
            File.Delete(pdf);
        }

        // Runs the action; every dialog it opens is noted by its caption and handed to answer.
        void Answering(Action<Form> answer, Action action)
        {
            Form answered = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The newest open form is last in the list. Skipping the menu form and the one
                // already answered means each dialog is handled once, even if it stays open across
                // several ticks.
                Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                if (top == form || top == answered) return;
                answered = top;
                captions.Add(top.Text);
                // BeginInvoke defers the answer to the dialog's own message loop, after the tick
                // returns, rather than running it inside the timer callback.
                top.BeginInvoke(new Action(() => answer(top)));
            };
            timer.Start();
            // The action blocks while a modal dialog is open, but the WinForms timer still ticks
            // because the modal loop pumps the same UI thread.
            action();
            timer.Dispose();
        }

        void Press(string button, DialogResult answer) =>
            Answering(dialog => dialog.DialogResult = answer, ((Button)form.Controls[button]).PerformClick);

        void Generate(int products)
        {
            var names = new[] { "Sabao Neutro", "Arroz Tipo 1", "Feijao Preto" };
            // Names and units repeat every three items: for i = 4 this gives nItem 5, cProd C5,
            // xProd "Arroz Tipo 1 1" and uCom KG, and every i divisible by 3 gets CX.
            string dets = string.Concat(Enumerable.Range(0, products).Select(i =>
                $"<det nItem='{i + 1}'><prod><cProd>C{i + 1}</cProd><xProd>{names[i % 3]} {i / 3}</xProd><uCom>{(i % 3 == 0 ? "CX" : "KG")}</uCom></prod></det>"));
            string xml = Path.Combine(folder, "nfe.xml");
            File.WriteAllText(xml, "<nfeProc xmlns='http://www.portalfiscal.inf.br/nfe'><NFe><infNFe>"
                + "<ide><natOp>Compra para comercializacao</natOp><serie>2</serie><nNF>4521</nNF></ide>"
                + "<emit><xNome>Distribuidora Alfa Ltda</xNome></emit>" + dets + "</infNFe></NFe></nfeProc>");
            form.Controls["txbXMLPath"].Text = xml;
            // Every dialog raised after generation is answered with No.
            Press("btnGerarPDF", DialogResult.No);
        }

        string[] Pages()
        {
            var reader = new PdfReader(pdf);
            string[] pages = Enumerable.Range(1, reader.NumberOfPages)
                .Select(n => Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(n))).ToArray();
            reader.Close();
            return pages;
        }

        [Fact]
        public void StartShowsTheLastPdfOfTheProgramsFolder()
        {
            Assert.Equal("Nenhum PDF disponivel.", form.Controls["lblPDFpath"].Text);

            // An empty file is enough, because only its path is expected in the label.
            File.WriteAllText(pdf, "");
            var again = new frmMenuPrincipal();
            again.Show();
            Assert.Equal(pdf, again.Controls["lblPDFpath"].Text);
            again.Close();
        }

        [Fact]
        public void SelecionarXmlPutsTheChosenFileInThePathBox()
        {
            string xml = Path.Combine(folder, "nota.xml");
            File.WriteAllText(xml, "<NFe/>");

            Answering(dialog =>
            {
                // The folder first, as the dialog may still be in one that is gone, then the file.
                var name = dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown);
                var open = dialog.Controls.OfType<Button>().First(button => button.Text == "Open");
                name.Text = folder;
                open.PerformClick();
                name.Text = xml;
                open.PerformClick();
            }, ((Button)form.Controls["btnFileDialog"]).PerformClick);

            Assert.Equal(new[] { "Selecione um arquivo XML" }, captions);
            Assert.Equal(xml, form.Controls["txbXMLPath"].Text);
        }

        [Fact]
        public void GerarWritesTheReportWithTheProductsByNameInTheProgramsFolder()
        {
            Generate(3);

            Assert.Equal(new[] { "Sucesso !" }, captions);
            Assert.Equal(pdf, form.Controls["lblPDFpath"].Text);
            string page = Pages().Single();
            foreach (string text in new[] { "Distribuidora Alfa Ltda", "NF: 4521", "Série: 2", "Operação: Compra para comercializacao" })
                Assert.Contains(text, page);
            // Products are expected sorted by name (Arroz, Feijao, Sabao), so codes appear as C2,
            // C3, C1 rather than in item order.
            string[] rows = { "(C2)", "(Arroz Tipo 1 0)", "(KG)", "(C3)", "(Feijao Preto 0)", "(KG)", "(C1)", "(Sabao Neutro 0)", "(CX)" };
            int at = 0;
            foreach (string cell in rows)
            {
                // Each search starts from the previous match, so a cell found only before it fails
                // as out of order.
                at = page.IndexOf(cell, at, StringComparison.Ordinal);
                Assert.True(at >= 0, cell + " out of order");
            }
        }

        [Fact]
        public void GerarWithNoXmlShowsTheErrorAndWritesNoPdf()
        {
            // The path box is still empty here, so the only dialog should be the error, and it is
            // answered with OK.
            Press("btnGerarPDF", DialogResult.OK);

            Assert.Single(captions);
            Assert.False(File.Exists(pdf));
        }

        [Fact]
        public void GerarNumbersEveryPage()
        {
            // Ninety products are enough to overflow one page, so at least two page numbers get
            // checked.
            Generate(90);
            string[] pages = Pages();

            Assert.True(pages.Length > 1);
            for (int n = 1; n <= pages.Length; n++)
                Assert.Contains("Página " + n, pages[n - 1]);
        }

        [Fact]
        public void VisualizarWithoutPdfShowsTheError()
        {
            Press("btnPDFpreView", DialogResult.OK);

            Assert.Equal(new[] { "Erro" }, captions);
        }

        [Fact]
        public void DevLinkShowsTheTwoNotes()
        {
            var link = (LinkLabel)form.Controls["linkDev"];
            // OnLinkClicked is protected, so reflection is used to raise the link's click without
            // a mouse.
            MethodInfo click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);

            Answering(dialog => dialog.DialogResult = DialogResult.OK,
                () => click.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }));

            Assert.Equal(new[] { "Relatorio para conferencia manual", "Notas da atualização :" }, captions);
        }
    }
}
