/*
 * Runs a single counter measurement on the chosen board and counter and shows the value it reads.
 * The constructor creates one measurement task, and every Start click reuses it. Load fills the
 * three drop-downs with enum names. Start_Click copies the chosen measure type, clock source,
 * clock edge and external clock rate into the task, then reads. Choosing a clock source turns the
 * external-rate box on or off.
 */
using JYUSB61903;
using SeeSharpTools.JY.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaVio.CIO.JYUSB61903
{
    public  class JYUSB61903CIMeasure : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Built once in the constructor for the given board and counter. Each Start click rewrites
        /// its settings instead of creating a new task.
        /// </summary>
        private JYUSB61903CITask citask;
        private int _boardNum;
        private int _counterNum;
        private IContainer components;
        private ComboBox cbMeasType;
        private Label label3;
        private Button Start;
        private TextBox textBox_measureValue;
        private Label label6;
        private GroupBox groupBox_CntResult;
        private GroupBox groupBox_GenPara;
        private Label label2;
        private ComboBox cbClkSrc;
        private Label label4;
        private ComboBox cbClkEdge;
        private double measureValue;
        private NumericUpDown numExtClkRate;
        private Label label5;
        public JYUSB61903CIMeasure(object boardNum, int counterNum)
        {
            this.InitializeComponent();
            // The board number arrives as an object and is converted with Convert.ToInt32, which
            // throws if the value is not numeric.
            this._boardNum = Convert.ToInt32(boardNum);
            this._counterNum = counterNum;
            this.citask = new JYUSB61903CITask(this._boardNum, this._counterNum);
            // Only these two language values switch the culture. Any other value keeps the
            // resources loaded by InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB61903CIMeasure));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB61903CIMeasure));
            }
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            this.cbMeasType.Items.AddRange(Enum.GetNames(typeof(MeasureType)));
            this.cbMeasType.SelectedIndex = 0;
            this.cbClkSrc.Items.AddRange(Enum.GetNames(typeof(CIClockSource)));
            // Setting SelectedIndex here also raises cbClkSrc_SelectedIndexChanged, so the
            // external-rate box gets its correct enabled state as soon as the form loads.
            this.cbClkSrc.SelectedIndex = 0;
            this.cbClkEdge.Items.AddRange(Enum.GetNames(typeof(CIClockEdge)));
            this.cbClkEdge.SelectedIndex = 0;
        }

        private void Start_Click(object sender, System.EventArgs e)
        {
            // The button stays disabled while the synchronous read runs. The finally block
            // re-enables it whether the read succeeds or throws.
            this.Start.Enabled = false;
            try
            {
                // Reset before reading. The text box is written only after ReadMeasure returns, so
                // a read that throws leaves the previous result on screen.
                this.measureValue = 0;
                this.citask.Mode = CIMode.OneShot;
                // The combo text is an enum name from Load and is parsed ignoring case. If the
                // combo has no selection, Enum.Parse throws and the catch shows the message.
                this.citask.Measure.Type = (MeasureType)Enum.Parse(typeof(MeasureType), cbMeasType.Text, true);
                this.citask.Measure.ClockSource = (CIClockSource)Enum.Parse(typeof(CIClockSource), cbClkSrc.Text, true);
                this.citask.Measure.ClockEdge = (CIClockEdge)Enum.Parse(typeof(CIClockEdge), cbClkEdge.Text, true);
                // The rate is passed to the task even when the box is disabled because an internal
                // clock is selected.
                this.citask.Measure.ExternalClockRate = (double)this.numExtClkRate.Value;
                this.citask.ReadMeasure(ref measureValue);
                this.textBox_measureValue.Text = this.measureValue.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Start.Enabled = true;
            }
        }

        private void cbClkSrc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The box is enabled only when the selected name equals the ExtClk enum name.
            this.numExtClkRate.Enabled = cbClkSrc.Text.Equals(CIClockSource.ExtClk.ToString());
        }

        /// <summary>
        /// When disposing managed resources, releases the designer component container, then lets
        /// the base dock content clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYUSB61903CIMeasure));
            this.cbMeasType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Start = new System.Windows.Forms.Button();
            this.textBox_measureValue = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox_CntResult = new System.Windows.Forms.GroupBox();
            this.groupBox_GenPara = new System.Windows.Forms.GroupBox();
            this.numExtClkRate = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbClkSrc = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbClkEdge = new System.Windows.Forms.ComboBox();
            this.groupBox_CntResult.SuspendLayout();
            this.groupBox_GenPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExtClkRate)).BeginInit();
            this.SuspendLayout();
            // 
            // cbMeasType
            // 
            resources.ApplyResources(this.cbMeasType, "cbMeasType");
            this.cbMeasType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeasType.FormattingEnabled = true;
            this.cbMeasType.Name = "cbMeasType";
            this.cbMeasType.Tag = "ParaConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // Start
            // 
            resources.ApplyResources(this.Start, "Start");
            this.Start.Name = "Start";
            this.Start.Tag = "ParaConfig";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // textBox_measureValue
            // 
            resources.ApplyResources(this.textBox_measureValue, "textBox_measureValue");
            this.textBox_measureValue.Name = "textBox_measureValue";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox_CntResult
            // 
            resources.ApplyResources(this.groupBox_CntResult, "groupBox_CntResult");
            this.groupBox_CntResult.Controls.Add(this.label6);
            this.groupBox_CntResult.Controls.Add(this.textBox_measureValue);
            this.groupBox_CntResult.Name = "groupBox_CntResult";
            this.groupBox_CntResult.TabStop = false;
            // 
            // groupBox_GenPara
            // 
            resources.ApplyResources(this.groupBox_GenPara, "groupBox_GenPara");
            this.groupBox_GenPara.Controls.Add(this.numExtClkRate);
            this.groupBox_GenPara.Controls.Add(this.label5);
            this.groupBox_GenPara.Controls.Add(this.label2);
            this.groupBox_GenPara.Controls.Add(this.cbClkSrc);
            this.groupBox_GenPara.Controls.Add(this.label4);
            this.groupBox_GenPara.Controls.Add(this.label3);
            this.groupBox_GenPara.Controls.Add(this.cbClkEdge);
            this.groupBox_GenPara.Controls.Add(this.cbMeasType);
            this.groupBox_GenPara.Name = "groupBox_GenPara";
            this.groupBox_GenPara.TabStop = false;
            // 
            // numExtClkRate
            // 
            resources.ApplyResources(this.numExtClkRate, "numExtClkRate");
            this.numExtClkRate.Name = "numExtClkRate";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbClkSrc
            // 
            resources.ApplyResources(this.cbClkSrc, "cbClkSrc");
            this.cbClkSrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClkSrc.FormattingEnabled = true;
            this.cbClkSrc.Name = "cbClkSrc";
            this.cbClkSrc.Tag = "ParaConfig";
            this.cbClkSrc.SelectedIndexChanged += new System.EventHandler(this.cbClkSrc_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbClkEdge
            // 
            resources.ApplyResources(this.cbClkEdge, "cbClkEdge");
            this.cbClkEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClkEdge.FormattingEnabled = true;
            this.cbClkEdge.Name = "cbClkEdge";
            this.cbClkEdge.Tag = "ParaConfig";
            // 
            // JYUSB61903CIMeasure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_CntResult);
            this.Controls.Add(this.Start);
            this.Controls.Add(this.groupBox_GenPara);
            this.Name = "JYUSB61903CIMeasure";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_CntResult.ResumeLayout(false);
            this.groupBox_CntResult.PerformLayout();
            this.groupBox_GenPara.ResumeLayout(false);
            this.groupBox_GenPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numExtClkRate)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
