/*
 * Builds the simulation AO dialog: an update-rate box limited to 3 to 2,860,000 with a default of
 * 100,000, a trigger-type list whose three items come from resources, and OK and cancel buttons.
 * The class's Check and cancel handlers only close the form, so these values are never read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeeSharpTools.JY.ArrayUtility;
using SeeSharpTools.JY.DSP.SoundVibration;
using SeeSharpTools.JY.DSP.Utility;
using SeeSharpTools.JY.GUI;

namespace JalvaVio.AO.Config
{
    partial class SimulationAOAdvancedConfigForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here, and only when called with disposing
            // true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationAOAdvancedConfigForm));
            this.label_SampleRate = new System.Windows.Forms.Label();
            this.numUpdateRate = new System.Windows.Forms.NumericUpDown();
            this.cbTrgType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btn_cancel = new SeeSharpTools.JY.GUI.EasyButton();
            this.btn_Check = new SeeSharpTools.JY.GUI.EasyButton();
            ((System.ComponentModel.ISupportInitialize)(this.numUpdateRate)).BeginInit();
            this.SuspendLayout();
            // 
            // label_SampleRate
            // 
            resources.ApplyResources(this.label_SampleRate, "label_SampleRate");
            this.label_SampleRate.Name = "label_SampleRate";
            // 
            // numUpdateRate
            // 
            resources.ApplyResources(this.numUpdateRate, "numUpdateRate");
            this.numUpdateRate.Maximum = new decimal(new int[] {
            2860000,
            0,
            0,
            0});
            this.numUpdateRate.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numUpdateRate.Name = "numUpdateRate";
            this.numUpdateRate.Tag = "ParaConfig";
            this.numUpdateRate.Value = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // cbTrgType
            // 
            resources.ApplyResources(this.cbTrgType, "cbTrgType");
            this.cbTrgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrgType.FormattingEnabled = true;
            this.cbTrgType.Items.AddRange(new object[] {
            resources.GetString("cbTrgType.Items"),
            resources.GetString("cbTrgType.Items1"),
            resources.GetString("cbTrgType.Items2")});
            this.cbTrgType.Name = "cbTrgType";
            this.cbTrgType.Tag = "ParaConfig";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_cancel.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_cancel.BorderColor = System.Drawing.Color.Silver;
            this.btn_cancel.BorderRadius = 20;
            this.btn_cancel.BorderThickness = 1;
            this.btn_cancel.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_cancel.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_cancel.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_cancel.ButtonImage")));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_cancel.ImageStretch = false;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_cancel.Shadow = true;
            this.btn_cancel.ThreeDimensional = false;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_Check
            // 
            resources.ApplyResources(this.btn_Check, "btn_Check");
            this.btn_Check.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Check.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_Check.BorderColor = System.Drawing.Color.Silver;
            this.btn_Check.BorderRadius = 20;
            this.btn_Check.BorderThickness = 1;
            this.btn_Check.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_Check.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_Check.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_Check.ButtonImage")));
            this.btn_Check.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_Check.ImageStretch = false;
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_Check.Shadow = true;
            this.btn_Check.ThreeDimensional = false;
            this.btn_Check.UseVisualStyleBackColor = false;
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_SampleRate);
            this.Controls.Add(this.numUpdateRate);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.cbTrgType);
            this.Controls.Add(this.label8);
            this.Name = "SimulationAOAdvancedConfigForm";
            this.Load += new System.EventHandler(this.SimulationAOAdvancedConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUpdateRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label_SampleRate;
        private System.Windows.Forms.NumericUpDown numUpdateRate;
        private EasyButton btn_cancel;
        private EasyButton btn_Check;
        private System.Windows.Forms.ComboBox cbTrgType;
        private System.Windows.Forms.Label label8;
    }
}
