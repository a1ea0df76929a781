namespace JalvaVio
{
    partial class MainDAQForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        private void InitializeComponent()
        {
            this.easyChartX1 = new SeeSharpTools.JY.GUI.EasyChartX();
            this.stripChart1 = new SeeSharpTools.JY.GUI.StripChart();
            this.dgvChannels = new System.Windows.Forms.DataGridView();
            this.colChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMean = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRMS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.easyChartSpectrum = new SeeSharpTools.JY.GUI.EasyChartX();
            this.pictureBoxJTFA = new System.Windows.Forms.PictureBox();
            this.dgvMeasurement = new System.Windows.Forms.DataGridView();
            this.colMeasChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFrequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAmplitude = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxJTFA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasurement)).BeginInit();
            this.SuspendLayout();
            // 
            // easyChartX1
            // 
            this.easyChartX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.easyChartX1.Location = new System.Drawing.Point(0, 0);
            this.easyChartX1.Name = "easyChartX1";
            this.easyChartX1.Size = new System.Drawing.Size(800, 450);
            this.easyChartX1.TabIndex = 0;
            // 
            // stripChart1
            // 
            this.stripChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stripChart1.Location = new System.Drawing.Point(0, 0);
            this.stripChart1.Name = "stripChart1";
            this.stripChart1.Size = new System.Drawing.Size(800, 450);
            this.stripChart1.TabIndex = 1;
            this.stripChart1.Visible = false;
            // 
            // dgvChannels
            // 
            this.dgvChannels.AllowUserToAddRows = false;
            this.dgvChannels.AllowUserToDeleteRows = false;
            this.dgvChannels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChannel,
            this.colMax,
            this.colMin,
            this.colMean,
            this.colRMS});
            this.dgvChannels.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvChannels.Location = new System.Drawing.Point(0, 450);
            this.dgvChannels.Name = "dgvChannels";
            this.dgvChannels.ReadOnly = true;
            this.dgvChannels.RowHeadersVisible = false;
            this.dgvChannels.Size = new System.Drawing.Size(800, 150);
            this.dgvChannels.TabIndex = 2;
            this.dgvChannels.Visible = false;
            // 
            // colChannel
            // 
            this.colChannel.HeaderText = "Channel";
            this.colChannel.Name = "colChannel";
            // 
            // colMax
            // 
            this.colMax.HeaderText = "Max";
            this.colMax.Name = "colMax";
            // 
            // colMin
            // 
            this.colMin.HeaderText = "Min";
            this.colMin.Name = "colMin";
            // 
            // colMean
            // 
            this.colMean.HeaderText = "Mean";
            this.colMean.Name = "colMean";
            // 
            // colRMS
            // 
            this.colRMS.HeaderText = "RMS";
            this.colRMS.Name = "colRMS";
            // 
            // easyChartSpectrum
            // 
            this.easyChartSpectrum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.easyChartSpectrum.Location = new System.Drawing.Point(0, 0);
            this.easyChartSpectrum.Name = "easyChartSpectrum";
            this.easyChartSpectrum.Size = new System.Drawing.Size(800, 450);
            this.easyChartSpectrum.TabIndex = 3;
            this.easyChartSpectrum.Visible = false;
            // 
            // pictureBoxJTFA
            // 
            this.pictureBoxJTFA.BackColor = System.Drawing.Color.Black;
            this.pictureBoxJTFA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxJTFA.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxJTFA.Name = "pictureBoxJTFA";
            this.pictureBoxJTFA.Size = new System.Drawing.Size(800, 450);
            this.pictureBoxJTFA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxJTFA.TabIndex = 4;
            this.pictureBoxJTFA.TabStop = false;
            this.pictureBoxJTFA.Visible = false;
            // 
            // dgvMeasurement
            // 
            this.dgvMeasurement.AllowUserToAddRows = false;
            this.dgvMeasurement.AllowUserToDeleteRows = false;
            this.dgvMeasurement.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMeasurement.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMeasChannel,
            this.colFrequency,
            this.colAmplitude});
            this.dgvMeasurement.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvMeasurement.Location = new System.Drawing.Point(0, 450);
            this.dgvMeasurement.Name = "dgvMeasurement";
            this.dgvMeasurement.ReadOnly = true;
            this.dgvMeasurement.RowHeadersVisible = false;
            this.dgvMeasurement.Size = new System.Drawing.Size(800, 150);
            this.dgvMeasurement.TabIndex = 5;
            this.dgvMeasurement.Visible = false;
            // 
            // colMeasChannel
            // 
            this.colMeasChannel.HeaderText = "Channel";
            this.colMeasChannel.Name = "colMeasChannel";
            // 
            // colFrequency
            // 
            this.colFrequency.HeaderText = "Frequency (Hz)";
            this.colFrequency.Name = "colFrequency";
            // 
            // colAmplitude
            // 
            this.colAmplitude.HeaderText = "Amplitude";
            this.colAmplitude.Name = "colAmplitude";
            // 
            // MainDAQForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.easyChartX1);
            this.Controls.Add(this.stripChart1);
            this.Controls.Add(this.easyChartSpectrum);
            this.Controls.Add(this.pictureBoxJTFA);
            this.Controls.Add(this.dgvChannels);
            this.Controls.Add(this.dgvMeasurement);
            this.Name = "MainDAQForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainDAQForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChannels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxJTFA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasurement)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SeeSharpTools.JY.GUI.EasyChartX easyChartX1;
        private SeeSharpTools.JY.GUI.StripChart stripChart1;
        private System.Windows.Forms.DataGridView dgvChannels;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMax;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMean;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRMS;
        private SeeSharpTools.JY.GUI.EasyChartX easyChartSpectrum;
        private System.Windows.Forms.PictureBox pictureBoxJTFA;
        private System.Windows.Forms.DataGridView dgvMeasurement;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMeasChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFrequency;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAmplitude;
    }
}
