namespace EvolutionaryComputing.GUI
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxBenchmark = new System.Windows.Forms.GroupBox();
            this.labelBenchSet = new System.Windows.Forms.Label();
            this.comboBoxBenchSet = new System.Windows.Forms.ComboBox();
            this.labelDimmensions = new System.Windows.Forms.Label();
            this.textBoxDimmensions = new System.Windows.Forms.TextBox();
            this.labelIterations = new System.Windows.Forms.Label();
            this.numericUpDownIterations = new System.Windows.Forms.NumericUpDown();
            this.labelFesRatio = new System.Windows.Forms.Label();
            this.numericUpDownFesRatio = new System.Windows.Forms.NumericUpDown();
            this.labelThreads = new System.Windows.Forms.Label();
            this.numericUpDownThreads = new System.Windows.Forms.NumericUpDown();
            this.buttonRunBenchmark = new System.Windows.Forms.Button();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.labelFilePath = new System.Windows.Forms.Label();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.buttonBrowseFile = new System.Windows.Forms.Button();
            this.labelDirPath = new System.Windows.Forms.Label();
            this.textBoxDirPath = new System.Windows.Forms.TextBox();
            this.buttonBrowseDir = new System.Windows.Forms.Button();
            this.labelGraphType = new System.Windows.Forms.Label();
            this.comboBoxGraphType = new System.Windows.Forms.ComboBox();
            this.checkBoxAverage = new System.Windows.Forms.CheckBox();
            this.labelAlgorithmNames = new System.Windows.Forms.Label();
            this.textBoxAlgorithmNames = new System.Windows.Forms.TextBox();
            this.checkBoxIncludeSolverData = new System.Windows.Forms.CheckBox();
            this.groupBoxExports = new System.Windows.Forms.GroupBox();
            this.buttonLatexFromJson = new System.Windows.Forms.Button();
            this.buttonChartsFromJson = new System.Windows.Forms.Button();
            this.buttonGraphsFromJson = new System.Windows.Forms.Button();
            this.buttonCppGraphs = new System.Windows.Forms.Button();
            this.buttonTxtToLatex = new System.Windows.Forms.Button();
            this.buttonMergeDir = new System.Windows.Forms.Button();
            this.buttonExtract = new System.Windows.Forms.Button();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.groupBoxSamples = new System.Windows.Forms.GroupBox();
            this.buttonExample1 = new System.Windows.Forms.Button();
            this.buttonGaus = new System.Windows.Forms.Button();
            this.buttonCLPc = new System.Windows.Forms.Button();
            this.panelGraph = new System.Windows.Forms.Panel();
            this.groupBoxBenchmark.SuspendLayout();
            this.groupBoxInputs.SuspendLayout();
            this.groupBoxExports.SuspendLayout();
            this.groupBoxSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIterations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFesRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreads)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxBenchmark
            // 
            this.groupBoxBenchmark.Controls.Add(this.labelBenchSet);
            this.groupBoxBenchmark.Controls.Add(this.comboBoxBenchSet);
            this.groupBoxBenchmark.Controls.Add(this.labelDimmensions);
            this.groupBoxBenchmark.Controls.Add(this.textBoxDimmensions);
            this.groupBoxBenchmark.Controls.Add(this.labelIterations);
            this.groupBoxBenchmark.Controls.Add(this.numericUpDownIterations);
            this.groupBoxBenchmark.Controls.Add(this.labelFesRatio);
            this.groupBoxBenchmark.Controls.Add(this.numericUpDownFesRatio);
            this.groupBoxBenchmark.Controls.Add(this.labelThreads);
            this.groupBoxBenchmark.Controls.Add(this.numericUpDownThreads);
            this.groupBoxBenchmark.Controls.Add(this.buttonRunBenchmark);
            this.groupBoxBenchmark.Location = new System.Drawing.Point(12, 12);
            this.groupBoxBenchmark.Name = "groupBoxBenchmark";
            this.groupBoxBenchmark.Size = new System.Drawing.Size(420, 185);
            this.groupBoxBenchmark.TabIndex = 0;
            this.groupBoxBenchmark.Text = "Benchmark";
            this.groupBoxBenchmark.TabStop = false;
            // 
            // labelBenchSet
            // 
            this.labelBenchSet.Location = new System.Drawing.Point(10, 25);
            this.labelBenchSet.Name = "labelBenchSet";
            this.labelBenchSet.Size = new System.Drawing.Size(100, 23);
            this.labelBenchSet.TabIndex = 1;
            this.labelBenchSet.Text = "Sada funkcí";
            // 
            // comboBoxBenchSet
            // 
            this.comboBoxBenchSet.Location = new System.Drawing.Point(120, 22);
            this.comboBoxBenchSet.Name = "comboBoxBenchSet";
            this.comboBoxBenchSet.Size = new System.Drawing.Size(120, 23);
            this.comboBoxBenchSet.TabIndex = 2;
            this.comboBoxBenchSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // labelDimmensions
            // 
            this.labelDimmensions.Location = new System.Drawing.Point(10, 55);
            this.labelDimmensions.Name = "labelDimmensions";
            this.labelDimmensions.Size = new System.Drawing.Size(100, 23);
            this.labelDimmensions.TabIndex = 3;
            this.labelDimmensions.Text = "Dimenze";
            // 
            // textBoxDimmensions
            // 
            this.textBoxDimmensions.Location = new System.Drawing.Point(120, 52);
            this.textBoxDimmensions.Name = "textBoxDimmensions";
            this.textBoxDimmensions.Size = new System.Drawing.Size(120, 23);
            this.textBoxDimmensions.TabIndex = 4;
            // 
            // labelIterations
            // 
            this.labelIterations.Location = new System.Drawing.Point(10, 85);
            this.labelIterations.Name = "labelIterations";
            this.labelIterations.Size = new System.Drawing.Size(100, 23);
            this.labelIterations.TabIndex = 5;
            this.labelIterations.Text = "Opakování";
            // 
            // numericUpDownIterations
            // 
            this.numericUpDownIterations.Location = new System.Drawing.Point(120, 82);
            this.numericUpDownIterations.Name = "numericUpDownIterations";
            this.numericUpDownIterations.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownIterations.TabIndex = 6;
            this.numericUpDownIterations.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownIterations.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // labelFesRatio
            // 
            this.labelFesRatio.Location = new System.Drawing.Point(10, 115);
            this.labelFesRatio.Name = "labelFesRatio";
            this.labelFesRatio.Size = new System.Drawing.Size(100, 23);
            this.labelFesRatio.TabIndex = 7;
            this.labelFesRatio.Text = "FES na dimenzi";
            // 
            // numericUpDownFesRatio
            // 
            this.numericUpDownFesRatio.Location = new System.Drawing.Point(120, 112);
            this.numericUpDownFesRatio.Name = "numericUpDownFesRatio";
            this.numericUpDownFesRatio.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownFesRatio.TabIndex = 8;
            this.numericUpDownFesRatio.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownFesRatio.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            // 
            // labelThreads
            // 
            this.labelThreads.Location = new System.Drawing.Point(10, 145);
            this.labelThreads.Name = "labelThreads";
            this.labelThreads.Size = new System.Drawing.Size(100, 23);
            this.labelThreads.TabIndex = 9;
            this.labelThreads.Text = "Vlákna";
            // 
            // numericUpDownThreads
            // 
            this.numericUpDownThreads.Location = new System.Drawing.Point(120, 142);
            this.numericUpDownThreads.Name = "numericUpDownThreads";
            this.numericUpDownThreads.Size = new System.Drawing.Size(120, 23);
            this.numericUpDownThreads.TabIndex = 10;
            this.numericUpDownThreads.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownThreads.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            // 
            // buttonRunBenchmark
            // 
            this.buttonRunBenchmark.Location = new System.Drawing.Point(255, 140);
            this.buttonRunBenchmark.Name = "buttonRunBenchmark";
            this.buttonRunBenchmark.Size = new System.Drawing.Size(155, 28);
            this.buttonRunBenchmark.TabIndex = 11;
            this.buttonRunBenchmark.Text = "Spustit benchmark";
            this.buttonRunBenchmark.Click += new System.EventHandler(this.buttonRunBenchmark_Click);
            // 
            // groupBoxInputs
            // 
            this.groupBoxInputs.Controls.Add(this.labelFilePath);
            this.groupBoxInputs.Controls.Add(this.textBoxFilePath);
            this.groupBoxInputs.Controls.Add(this.buttonBrowseFile);
            this.groupBoxInputs.Controls.Add(this.labelDirPath);
            this.groupBoxInputs.Controls.Add(this.textBoxDirPath);
            this.groupBoxInputs.Controls.Add(this.buttonBrowseDir);
            this.groupBoxInputs.Controls.Add(this.labelGraphType);
            this.groupBoxInputs.Controls.Add(this.comboBoxGraphType);
            this.groupBoxInputs.Controls.Add(this.checkBoxAverage);
            this.groupBoxInputs.Controls.Add(this.labelAlgorithmNames);
            this.groupBoxInputs.Controls.Add(this.textBoxAlgorithmNames);
            this.groupBoxInputs.Controls.Add(this.checkBoxIncludeSolverData);
            this.groupBoxInputs.Location = new System.Drawing.Point(12, 205);
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.Size = new System.Drawing.Size(420, 180);
            this.groupBoxInputs.TabIndex = 12;
            this.groupBoxInputs.Text = "Vstupy";
            this.groupBoxInputs.TabStop = false;
            // 
            // labelFilePath
            // 
            this.labelFilePath.Location = new System.Drawing.Point(10, 25);
            this.labelFilePath.Name = "labelFilePath";
            this.labelFilePath.Size = new System.Drawing.Size(100, 23);
            this.labelFilePath.TabIndex = 13;
            this.labelFilePath.Text = "Soubor";
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(120, 22);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.Size = new System.Drawing.Size(250, 23);
            this.textBoxFilePath.TabIndex = 14;
            // 
            // buttonBrowseFile
            // 
            this.buttonBrowseFile.Location = new System.Drawing.Point(375, 21);
            this.buttonBrowseFile.Name = "buttonBrowseFile";
            this.buttonBrowseFile.Size = new System.Drawing.Size(35, 25);
            this.buttonBrowseFile.TabIndex = 15;
            this.buttonBrowseFile.Text = "...";
            this.buttonBrowseFile.Click += new System.EventHandler(this.buttonBrowseFile_Click);
            // 
            // labelDirPath
            // 
            this.labelDirPath.Location = new System.Drawing.Point(10, 55);
            this.labelDirPath.Name = "labelDirPath";
            this.labelDirPath.Size = new System.Drawing.Size(100, 23);
            this.labelDirPath.TabIndex = 16;
            this.labelDirPath.Text = "Složka";
            // 
            // textBoxDirPath
            // 
            this.textBoxDirPath.Location = new System.Drawing.Point(120, 52);
            this.textBoxDirPath.Name = "textBoxDirPath";
            this.textBoxDirPath.Size = new System.Drawing.Size(250, 23);
            this.textBoxDirPath.TabIndex = 17;
            // 
            // buttonBrowseDir
            // 
            this.buttonBrowseDir.Location = new System.Drawing.Point(375, 51);
            this.buttonBrowseDir.Name = "buttonBrowseDir";
            this.buttonBrowseDir.Size = new System.Drawing.Size(35, 25);
            this.buttonBrowseDir.TabIndex = 18;
            this.buttonBrowseDir.Text = "...";
            this.buttonBrowseDir.Click += new System.EventHandler(this.buttonBrowseDir_Click);
            // 
            // labelGraphType
            // 
            this.labelGraphType.Location = new System.Drawing.Point(10, 85);
            this.labelGraphType.Name = "labelGraphType";
            this.labelGraphType.Size = new System.Drawing.Size(100, 23);
            this.labelGraphType.TabIndex = 19;
            this.labelGraphType.Text = "Typ grafu";
            // 
            // comboBoxGraphType
            // 
            this.comboBoxGraphType.Location = new System.Drawing.Point(120, 82);
            this.comboBoxGraphType.Name = "comboBoxGraphType";
            this.comboBoxGraphType.Size = new System.Drawing.Size(150, 23);
            this.comboBoxGraphType.TabIndex = 20;
            this.comboBoxGraphType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // checkBoxAverage
            // 
            this.checkBoxAverage.Location = new System.Drawing.Point(280, 82);
            this.checkBoxAverage.Name = "checkBoxAverage";
            this.checkBoxAverage.Size = new System.Drawing.Size(130, 23);
            this.checkBoxAverage.TabIndex = 21;
            this.checkBoxAverage.Text = "Průměrovat";
            // 
            // labelAlgorithmNames
            // 
            this.labelAlgorithmNames.Location = new System.Drawing.Point(10, 115);
            this.labelAlgorithmNames.Name = "labelAlgorithmNames";
            this.labelAlgorithmNames.Size = new System.Drawing.Size(100, 23);
            this.labelAlgorithmNames.TabIndex = 22;
            this.labelAlgorithmNames.Text = "Algoritmy";
            // 
            // textBoxAlgorithmNames
            // 
            this.textBoxAlgorithmNames.Location = new System.Drawing.Point(120, 112);
            this.textBoxAlgorithmNames.Name = "textBoxAlgorithmNames";
            this.textBoxAlgorithmNames.Size = new System.Drawing.Size(290, 23);
            this.textBoxAlgorithmNames.TabIndex = 23;
            // 
            // checkBoxIncludeSolverData
            // 
            this.checkBoxIncludeSolverData.Location = new System.Drawing.Point(120, 142);
            this.checkBoxIncludeSolverData.Name = "checkBoxIncludeSolverData";
            this.checkBoxIncludeSolverData.Size = new System.Drawing.Size(250, 23);
            this.checkBoxIncludeSolverData.TabIndex = 24;
            this.checkBoxIncludeSolverData.Text = "Včetně dat řešičů";
            // 
            // groupBoxExports
            // 
            this.groupBoxExports.Controls.Add(this.buttonLatexFromJson);
            this.groupBoxExports.Controls.Add(this.buttonChartsFromJson);
            this.groupBoxExports.Controls.Add(this.buttonGraphsFromJson);
            this.groupBoxExports.Controls.Add(this.buttonCppGraphs);
            this.groupBoxExports.Controls.Add(this.buttonTxtToLatex);
            this.groupBoxExports.Controls.Add(this.buttonMergeDir);
            this.groupBoxExports.Controls.Add(this.buttonExtract);
            this.groupBoxExports.Location = new System.Drawing.Point(12, 393);
            this.groupBoxExports.Name = "groupBoxExports";
            this.groupBoxExports.Size = new System.Drawing.Size(420, 165);
            this.groupBoxExports.TabIndex = 25;
            this.groupBoxExports.Text = "Export z výsledků";
            this.groupBoxExports.TabStop = false;
            // 
            // buttonLatexFromJson
            // 
            this.buttonLatexFromJson.Location = new System.Drawing.Point(10, 22);
            this.buttonLatexFromJson.Name = "buttonLatexFromJson";
            this.buttonLatexFromJson.Size = new System.Drawing.Size(195, 28);
            this.buttonLatexFromJson.TabIndex = 26;
            this.buttonLatexFromJson.Text = "LaTeX z JSON";
            this.buttonLatexFromJson.Click += new System.EventHandler(this.buttonLatexFromJson_Click);
            // 
            // buttonChartsFromJson
            // 
            this.buttonChartsFromJson.Location = new System.Drawing.Point(215, 22);
            this.buttonChartsFromJson.Name = "buttonChartsFromJson";
            this.buttonChartsFromJson.Size = new System.Drawing.Size(195, 28);
            this.buttonChartsFromJson.TabIndex = 27;
            this.buttonChartsFromJson.Text = "Sloupcové grafy z JSON";
            this.buttonChartsFromJson.Click += new System.EventHandler(this.buttonChartsFromJson_Click);
            // 
            // buttonGraphsFromJson
            // 
            this.buttonGraphsFromJson.Location = new System.Drawing.Point(10, 56);
            this.buttonGraphsFromJson.Name = "buttonGraphsFromJson";
            this.buttonGraphsFromJson.Size = new System.Drawing.Size(195, 28);
            this.buttonGraphsFromJson.TabIndex = 28;
            this.buttonGraphsFromJson.Text = "Grafy z JSON";
            this.buttonGraphsFromJson.Click += new System.EventHandler(this.buttonGraphsFromJson_Click);
            // 
            // buttonCppGraphs
            // 
            this.buttonCppGraphs.Location = new System.Drawing.Point(215, 56);
            this.buttonCppGraphs.Name = "buttonCppGraphs";
            this.buttonCppGraphs.Size = new System.Drawing.Size(195, 28);
            this.buttonCppGraphs.TabIndex = 29;
            this.buttonCppGraphs.Text = "Grafy z C++ JSON";
            this.buttonCppGraphs.Click += new System.EventHandler(this.buttonCppGraphs_Click);
            // 
            // buttonTxtToLatex
            // 
            this.buttonTxtToLatex.Location = new System.Drawing.Point(10, 90);
            this.buttonTxtToLatex.Name = "buttonTxtToLatex";
            this.buttonTxtToLatex.Size = new System.Drawing.Size(195, 28);
            this.buttonTxtToLatex.TabIndex = 30;
            this.buttonTxtToLatex.Text = "TXT do LaTeX a JSON";
            this.buttonTxtToLatex.Click += new System.EventHandler(this.buttonTxtToLatex_Click);
            // 
            // buttonMergeDir
            // 
            this.buttonMergeDir.Location = new System.Drawing.Point(215, 90);
            this.buttonMergeDir.Name = "buttonMergeDir";
            this.buttonMergeDir.Size = new System.Drawing.Size(195, 28);
            this.buttonMergeDir.TabIndex = 31;
            this.buttonMergeDir.Text = "Sloučit složku do LaTeX";
            this.buttonMergeDir.Click += new System.EventHandler(this.buttonMergeDir_Click);
            // 
            // buttonExtract
            // 
            this.buttonExtract.Location = new System.Drawing.Point(10, 124);
            this.buttonExtract.Name = "buttonExtract";
            this.buttonExtract.Size = new System.Drawing.Size(195, 28);
            this.buttonExtract.TabIndex = 32;
            this.buttonExtract.Text = "Extrahovat algoritmy";
            this.buttonExtract.Click += new System.EventHandler(this.buttonExtract_Click);
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Location = new System.Drawing.Point(12, 566);
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(420, 114);
            this.textBoxMessage.TabIndex = 33;
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // groupBoxSamples
            // 
            this.groupBoxSamples.Controls.Add(this.buttonExample1);
            this.groupBoxSamples.Controls.Add(this.buttonGaus);
            this.groupBoxSamples.Controls.Add(this.buttonCLPc);
            this.groupBoxSamples.Controls.Add(this.panelGraph);
            this.groupBoxSamples.Location = new System.Drawing.Point(445, 12);
            this.groupBoxSamples.Name = "groupBoxSamples";
            this.groupBoxSamples.Size = new System.Drawing.Size(645, 668);
            this.groupBoxSamples.TabIndex = 34;
            this.groupBoxSamples.Text = "Ukázky grafů";
            this.groupBoxSamples.TabStop = false;
            // 
            // buttonExample1
            // 
            this.buttonExample1.Location = new System.Drawing.Point(10, 22);
            this.buttonExample1.Name = "buttonExample1";
            this.buttonExample1.Size = new System.Drawing.Size(100, 28);
            this.buttonExample1.TabIndex = 35;
            this.buttonExample1.Text = "Příklad 1";
            this.buttonExample1.Click += new System.EventHandler(this.buttonExample1_Click);
            // 
            // buttonGaus
            // 
            this.buttonGaus.Location = new System.Drawing.Point(120, 22);
            this.buttonGaus.Name = "buttonGaus";
            this.buttonGaus.Size = new System.Drawing.Size(100, 28);
            this.buttonGaus.TabIndex = 36;
            this.buttonGaus.Text = "Gauss";
            this.buttonGaus.Click += new System.EventHandler(this.buttonGaus_Click);
            // 
            // buttonCLPc
            // 
            this.buttonCLPc.Location = new System.Drawing.Point(230, 22);
            this.buttonCLPc.Name = "buttonCLPc";
            this.buttonCLPc.Size = new System.Drawing.Size(100, 28);
            this.buttonCLPc.TabIndex = 37;
            this.buttonCLPc.Text = "CLPSO Pc";
            this.buttonCLPc.Click += new System.EventHandler(this.buttonCLPc_Click);
            // 
            // panelGraph
            // 
            this.panelGraph.Location = new System.Drawing.Point(10, 60);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(625, 598);
            this.panelGraph.TabIndex = 38;
            this.panelGraph.BackColor = System.Drawing.Color.White;
            this.panelGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.panelGraph_Paint);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1102, 692);
            this.Controls.Add(this.groupBoxBenchmark);
            this.Controls.Add(this.groupBoxInputs);
            this.Controls.Add(this.groupBoxExports);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.groupBoxSamples);
            this.Name = "Form1";
            this.Text = "Evoluční výpočty";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIterations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFesRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreads)).EndInit();
            this.groupBoxBenchmark.ResumeLayout(false);
            this.groupBoxBenchmark.PerformLayout();
            this.groupBoxInputs.ResumeLayout(false);
            this.groupBoxInputs.PerformLayout();
            this.groupBoxExports.ResumeLayout(false);
            this.groupBoxExports.PerformLayout();
            this.groupBoxSamples.ResumeLayout(false);
            this.groupBoxSamples.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxBenchmark;
        private System.Windows.Forms.Label labelBenchSet;
        private System.Windows.Forms.ComboBox comboBoxBenchSet;
        private System.Windows.Forms.Label labelDimmensions;
        private System.Windows.Forms.TextBox textBoxDimmensions;
        private System.Windows.Forms.Label labelIterations;
        private System.Windows.Forms.NumericUpDown numericUpDownIterations;
        private System.Windows.Forms.Label labelFesRatio;
        private System.Windows.Forms.NumericUpDown numericUpDownFesRatio;
        private System.Windows.Forms.Label labelThreads;
        private System.Windows.Forms.NumericUpDown numericUpDownThreads;
        private System.Windows.Forms.Button buttonRunBenchmark;
        private System.Windows.Forms.GroupBox groupBoxInputs;
        private System.Windows.Forms.Label labelFilePath;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private System.Windows.Forms.Button buttonBrowseFile;
        private System.Windows.Forms.Label labelDirPath;
        private System.Windows.Forms.TextBox textBoxDirPath;
        private System.Windows.Forms.Button buttonBrowseDir;
        private System.Windows.Forms.Label labelGraphType;
        private System.Windows.Forms.ComboBox comboBoxGraphType;
        private System.Windows.Forms.CheckBox checkBoxAverage;
        private System.Windows.Forms.Label labelAlgorithmNames;
        private System.Windows.Forms.TextBox textBoxAlgorithmNames;
        private System.Windows.Forms.CheckBox checkBoxIncludeSolverData;
        private System.Windows.Forms.GroupBox groupBoxExports;
        private System.Windows.Forms.Button buttonLatexFromJson;
        private System.Windows.Forms.Button buttonChartsFromJson;
        private System.Windows.Forms.Button buttonGraphsFromJson;
        private System.Windows.Forms.Button buttonCppGraphs;
        private System.Windows.Forms.Button buttonTxtToLatex;
        private System.Windows.Forms.Button buttonMergeDir;
        private System.Windows.Forms.Button buttonExtract;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.GroupBox groupBoxSamples;
        private System.Windows.Forms.Button buttonExample1;
        private System.Windows.Forms.Button buttonGaus;
        private System.Windows.Forms.Button buttonCLPc;
        private System.Windows.Forms.Panel panelGraph;
    }
}
