using System.Windows.Forms;

namespace ReceiverManual
{


    partial class frmMenuPrincipal
    {
        private System.Windows.Forms.Label lblArqXML;
        private System.Windows.Forms.TextBox txbXMLPath;
        private System.Windows.Forms.Button btnFileDialog;
        private System.Windows.Forms.Button btnGerarPDF;
        private System.Windows.Forms.LinkLabel linkDev;
        private System.Windows.Forms.Button btnPDFpreView;
        private System.Windows.Forms.Label lblPDFpath;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenuPrincipal));
            lblArqXML = new System.Windows.Forms.Label();
            txbXMLPath = new System.Windows.Forms.TextBox();
            btnFileDialog = new System.Windows.Forms.Button();
            btnGerarPDF = new System.Windows.Forms.Button();
            linkDev = new System.Windows.Forms.LinkLabel();
            btnPDFpreView = new System.Windows.Forms.Button();
            lblPDFpath = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // lblArqXML
            // 
            lblArqXML.AutoSize = true;
            lblArqXML.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblArqXML.Location = new System.Drawing.Point(3, 16);
            lblArqXML.Name = "lblArqXML";
            lblArqXML.Size = new System.Drawing.Size(115, 20);
            lblArqXML.TabIndex = 0;
            lblArqXML.Text = "Arquivo XML :";
            // 
            // txbXMLPath
            // 
            txbXMLPath.Location = new System.Drawing.Point(129, 11);
            txbXMLPath.Multiline = true;
            txbXMLPath.Name = "txbXMLPath";
            txbXMLPath.Size = new System.Drawing.Size(358, 101);
            txbXMLPath.TabIndex = 1;
            // 
            // btnFileDialog
            // 
            btnFileDialog.BackColor = System.Drawing.Color.Gainsboro;
            btnFileDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnFileDialog.Location = new System.Drawing.Point(493, 10);
            btnFileDialog.Name = "btnFileDialog";
            btnFileDialog.Size = new System.Drawing.Size(203, 30);
            btnFileDialog.TabIndex = 2;
            btnFileDialog.Text = "Selecionar XML";
            btnFileDialog.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            btnFileDialog.UseVisualStyleBackColor = false;
            btnFileDialog.Click += btnFileDialog_Click;
            // 
            // btnGerarPDF
            // 
            btnGerarPDF.BackColor = System.Drawing.Color.Gainsboro;
            btnGerarPDF.Location = new System.Drawing.Point(493, 46);
            btnGerarPDF.Name = "btnGerarPDF";
            btnGerarPDF.Size = new System.Drawing.Size(203, 30);
            btnGerarPDF.TabIndex = 4;
            btnGerarPDF.Text = "Gerar Rel. Conf.";
            btnGerarPDF.UseVisualStyleBackColor = false;
            btnGerarPDF.Click += btnGerarPDF_Click;
            // 
            // linkDev
            // 
            linkDev.AutoSize = true;
            linkDev.Location = new System.Drawing.Point(13, 145);
            linkDev.Name = "linkDev";
            linkDev.Size = new System.Drawing.Size(94, 17);
            linkDev.TabIndex = 5;
            linkDev.TabStop = true;
            linkDev.Text = "Dev. 1.1 Beta";
            linkDev.LinkClicked += linkDev_LinkClicked;
            // 
            // btnPDFpreView
            // 
            btnPDFpreView.Location = new System.Drawing.Point(493, 82);
            btnPDFpreView.Name = "btnPDFpreView";
            btnPDFpreView.Size = new System.Drawing.Size(203, 30);
            btnPDFpreView.TabIndex = 6;
            btnPDFpreView.Text = "Visualizar PDF";
            btnPDFpreView.UseVisualStyleBackColor = true;
            btnPDFpreView.Click += btnPDFpreView_Click;
            // 
            // lblPDFpath
            // 
            lblPDFpath.AutoSize = true;
            lblPDFpath.BackColor = System.Drawing.SystemColors.Info;
            lblPDFpath.Location = new System.Drawing.Point(13, 119);
            lblPDFpath.Name = "lblPDFpath";
            lblPDFpath.Size = new System.Drawing.Size(0, 17);
            lblPDFpath.TabIndex = 8;
            // 
            // frmMenuPrincipal
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.WhiteSmoke;
            ClientSize = new System.Drawing.Size(702, 173);
            Controls.Add(lblPDFpath);
            Controls.Add(linkDev);
            Controls.Add(btnPDFpreView);
            Controls.Add(btnGerarPDF);
            Controls.Add(btnFileDialog);
            Controls.Add(txbXMLPath);
            Controls.Add(lblArqXML);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Location = new System.Drawing.Point(600, 350);
            Name = "frmMenuPrincipal";
            Text = "Recebimento Manual";
            Load += frmMenuPrincipal_Load;
            ResumeLayout(false);
            PerformLayout();
        }       
    }
}
