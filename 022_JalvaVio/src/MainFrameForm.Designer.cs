namespace JalvaVio
{
    partial class MainFrameForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrameForm));
            this.ribbonTab2 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel5 = new System.Windows.Forms.RibbonPanel();
            this.ribBtn_daqConfig = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel6 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton_start = new System.Windows.Forms.RibbonButton();
            this.ribbonButton_stop = new System.Windows.Forms.RibbonButton();
            this.波形设置 = new System.Windows.Forms.RibbonPanel();
            this.ribBtn_channelsShow = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator1 = new System.Windows.Forms.RibbonSeparator();
            this.ribBtn_showChart = new System.Windows.Forms.RibbonButton();
            this.ribBtn_StripChartShow = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel10 = new System.Windows.Forms.RibbonPanel();
            this.ribBtn_Spectrum = new System.Windows.Forms.RibbonButton();
            this.ribbonButton6 = new System.Windows.Forms.RibbonButton();
            this.ribBtn_MeasurementView = new System.Windows.Forms.RibbonButton();
            this.ribbonButton8 = new System.Windows.Forms.RibbonButton();
            this.ribBtn_JTFAshow = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel13 = new System.Windows.Forms.RibbonPanel();
            this.ribCbx_dataSave = new System.Windows.Forms.RibbonCheckBox();
            this.ribCbx_defaultPath = new System.Windows.Forms.RibbonCheckBox();
            this.ribCbx_specifyPath = new System.Windows.Forms.RibbonCheckBox();
            this.ribbonTab3 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel7 = new System.Windows.Forms.RibbonPanel();
            this.ribBtn_OpenWaveFile = new System.Windows.Forms.RibbonButton();
            this.ribBtn_ColseWaveFile = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel9 = new System.Windows.Forms.RibbonPanel();
            this.ribBtn_PlayBackChannelsShow = new System.Windows.Forms.RibbonButton();
            this.ribbonSeparator3 = new System.Windows.Forms.RibbonSeparator();
            this.ribBtn_PlayBackChart = new System.Windows.Forms.RibbonButton();
            this.ribbonTab5 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel11 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton_startAO = new System.Windows.Forms.RibbonButton();
            this.ribbonTab_GPIO = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel12 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton_DI = new System.Windows.Forms.RibbonButton();
            this.ribbonButton_do = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel14 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton_CI = new System.Windows.Forms.RibbonButton();
            this.ribbonButton_CO = new System.Windows.Forms.RibbonButton();
            this.ribbonTab1 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel1 = new System.Windows.Forms.RibbonPanel();
            this.ribbonPanel2 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton2 = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel3 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton3 = new System.Windows.Forms.RibbonButton();
            this.ribbonPanel4 = new System.Windows.Forms.RibbonPanel();
            this.ribbonButton4 = new System.Windows.Forms.RibbonButton();
            this.ribbonTab4 = new System.Windows.Forms.RibbonTab();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folerBrower_savePath = new System.Windows.Forms.FolderBrowserDialog();
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.DeviceList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAbout = new System.Windows.Forms.ToolStripButton();
            this.ribbonButton1 = new System.Windows.Forms.RibbonButton();
            this.ribbonOrbMenuItem1 = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonOrbMenuItem2 = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonOrbMenuItem4 = new System.Windows.Forms.RibbonOrbMenuItem();
            this.ribbonOrbMenuItem3 = new System.Windows.Forms.RibbonOrbMenuItem();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonTab2
            // 
            this.ribbonTab2.Name = "ribbonTab2";
            // 
            // 
            // 
            this.ribbonTab2.Panels.Add(this.ribbonPanel5);
            this.ribbonTab2.Panels.Add(this.ribbonPanel6);
            this.ribbonTab2.Panels.Add(this.波形设置);
            this.ribbonTab2.Panels.Add(this.ribbonPanel10);
            this.ribbonTab2.Panels.Add(this.ribbonPanel13);
            resources.ApplyResources(this.ribbonTab2, "ribbonTab2");
            // 
            // ribbonPanel5
            // 
            // 
            // 
            // 
            this.ribbonPanel5.Items.Add(this.ribBtn_daqConfig);
            this.ribbonPanel5.Name = "ribbonPanel5";
            resources.ApplyResources(this.ribbonPanel5, "ribbonPanel5");
            // 
            // ribBtn_daqConfig
            // 
            this.ribBtn_daqConfig.Image = global::JalvaVio.Properties.Resources.features_16;
            this.ribBtn_daqConfig.LargeImage = global::JalvaVio.Properties.Resources.features_16;
            this.ribBtn_daqConfig.Name = "ribBtn_daqConfig";
            this.ribBtn_daqConfig.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_daqConfig.SmallImage")));
            resources.ApplyResources(this.ribBtn_daqConfig, "ribBtn_daqConfig");
            this.ribBtn_daqConfig.Visible = false;
            // 
            // ribbonPanel6
            // 
            // 
            // 
            // 
            this.ribbonPanel6.Items.Add(this.ribbonButton_start);
            this.ribbonPanel6.Items.Add(this.ribbonButton_stop);
            this.ribbonPanel6.Name = "ribbonPanel6";
            resources.ApplyResources(this.ribbonPanel6, "ribbonPanel6");
            // 
            // ribbonButton_start
            // 
            this.ribbonButton_start.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_start.Image")));
            this.ribbonButton_start.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_start.LargeImage")));
            this.ribbonButton_start.Name = "ribbonButton_start";
            this.ribbonButton_start.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_start.SmallImage")));
            resources.ApplyResources(this.ribbonButton_start, "ribbonButton_start");
            // 
            // ribbonButton_stop
            // 
            this.ribbonButton_stop.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_stop.Image")));
            this.ribbonButton_stop.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_stop.LargeImage")));
            this.ribbonButton_stop.Name = "ribbonButton_stop";
            this.ribbonButton_stop.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_stop.SmallImage")));
            resources.ApplyResources(this.ribbonButton_stop, "ribbonButton_stop");
            // 
            // 波形设置
            // 
            // 
            // 
            // 
            this.波形设置.Items.Add(this.ribBtn_channelsShow);
            this.波形设置.Items.Add(this.ribbonSeparator1);
            this.波形设置.Items.Add(this.ribBtn_showChart);
            this.波形设置.Items.Add(this.ribBtn_StripChartShow);
            this.波形设置.Name = "波形设置";
            resources.ApplyResources(this.波形设置, "波形设置");
            // 
            // ribBtn_channelsShow
            // 
            this.ribBtn_channelsShow.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_channelsShow.Image")));
            this.ribBtn_channelsShow.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_channelsShow.LargeImage")));
            this.ribBtn_channelsShow.Name = "ribBtn_channelsShow";
            this.ribBtn_channelsShow.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_channelsShow.SmallImage")));
            resources.ApplyResources(this.ribBtn_channelsShow, "ribBtn_channelsShow");
            // 
            // ribbonSeparator1
            // 
            this.ribbonSeparator1.Name = "ribbonSeparator1";
            resources.ApplyResources(this.ribbonSeparator1, "ribbonSeparator1");
            // 
            // ribBtn_showChart
            // 
            this.ribBtn_showChart.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_showChart.Image")));
            this.ribBtn_showChart.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_showChart.LargeImage")));
            this.ribBtn_showChart.Name = "ribBtn_showChart";
            this.ribBtn_showChart.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_showChart.SmallImage")));
            resources.ApplyResources(this.ribBtn_showChart, "ribBtn_showChart");
            // 
            // ribBtn_StripChartShow
            // 
            this.ribBtn_StripChartShow.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_StripChartShow.Image")));
            this.ribBtn_StripChartShow.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_StripChartShow.LargeImage")));
            this.ribBtn_StripChartShow.Name = "ribBtn_StripChartShow";
            this.ribBtn_StripChartShow.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_StripChartShow.SmallImage")));
            resources.ApplyResources(this.ribBtn_StripChartShow, "ribBtn_StripChartShow");
            // 
            // ribbonPanel10
            // 
            // 
            // 
            // 
            this.ribbonPanel10.Items.Add(this.ribBtn_Spectrum);
            this.ribbonPanel10.Items.Add(this.ribBtn_MeasurementView);
            this.ribbonPanel10.Items.Add(this.ribBtn_JTFAshow);
            this.ribbonPanel10.Name = "ribbonPanel10";
            resources.ApplyResources(this.ribbonPanel10, "ribbonPanel10");
            // 
            // ribBtn_Spectrum
            // 
            // 
            // 
            // 
            this.ribBtn_Spectrum.DropDownItems.Add(this.ribbonButton6);
            this.ribBtn_Spectrum.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_Spectrum.Image")));
            this.ribBtn_Spectrum.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_Spectrum.LargeImage")));
            this.ribBtn_Spectrum.Name = "ribBtn_Spectrum";
            this.ribBtn_Spectrum.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_Spectrum.SmallImage")));
            resources.ApplyResources(this.ribBtn_Spectrum, "ribBtn_Spectrum");
            // 
            // ribbonButton6
            // 
            this.ribbonButton6.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton6.Image")));
            this.ribbonButton6.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton6.LargeImage")));
            this.ribbonButton6.Name = "ribbonButton6";
            this.ribbonButton6.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton6.SmallImage")));
            resources.ApplyResources(this.ribbonButton6, "ribbonButton6");
            // 
            // ribBtn_MeasurementView
            // 
            // 
            // 
            // 
            this.ribBtn_MeasurementView.DropDownItems.Add(this.ribbonButton8);
            this.ribBtn_MeasurementView.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_MeasurementView.Image")));
            this.ribBtn_MeasurementView.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_MeasurementView.LargeImage")));
            this.ribBtn_MeasurementView.Name = "ribBtn_MeasurementView";
            this.ribBtn_MeasurementView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_MeasurementView.SmallImage")));
            resources.ApplyResources(this.ribBtn_MeasurementView, "ribBtn_MeasurementView");
            // 
            // ribbonButton8
            // 
            this.ribbonButton8.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton8.Image")));
            this.ribbonButton8.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton8.LargeImage")));
            this.ribbonButton8.Name = "ribbonButton8";
            this.ribbonButton8.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton8.SmallImage")));
            resources.ApplyResources(this.ribbonButton8, "ribbonButton8");
            // 
            // ribBtn_JTFAshow
            // 
            this.ribBtn_JTFAshow.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_JTFAshow.Image")));
            this.ribBtn_JTFAshow.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_JTFAshow.LargeImage")));
            this.ribBtn_JTFAshow.Name = "ribBtn_JTFAshow";
            this.ribBtn_JTFAshow.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_JTFAshow.SmallImage")));
            resources.ApplyResources(this.ribBtn_JTFAshow, "ribBtn_JTFAshow");
            // 
            // ribbonPanel13
            // 
            // 
            // 
            // 
            this.ribbonPanel13.Items.Add(this.ribCbx_dataSave);
            this.ribbonPanel13.Items.Add(this.ribCbx_defaultPath);
            this.ribbonPanel13.Items.Add(this.ribCbx_specifyPath);
            this.ribbonPanel13.Name = "ribbonPanel13";
            resources.ApplyResources(this.ribbonPanel13, "ribbonPanel13");
            // 
            // ribCbx_dataSave
            // 
            this.ribCbx_dataSave.Name = "ribCbx_dataSave";
            resources.ApplyResources(this.ribCbx_dataSave, "ribCbx_dataSave");
            // 
            // ribCbx_defaultPath
            // 
            this.ribCbx_defaultPath.Name = "ribCbx_defaultPath";
            resources.ApplyResources(this.ribCbx_defaultPath, "ribCbx_defaultPath");
            // 
            // ribCbx_specifyPath
            // 
            this.ribCbx_specifyPath.Name = "ribCbx_specifyPath";
            resources.ApplyResources(this.ribCbx_specifyPath, "ribCbx_specifyPath");
            // 
            // ribbonTab3
            // 
            this.ribbonTab3.Name = "ribbonTab3";
            // 
            // 
            // 
            this.ribbonTab3.Panels.Add(this.ribbonPanel7);
            this.ribbonTab3.Panels.Add(this.ribbonPanel9);
            resources.ApplyResources(this.ribbonTab3, "ribbonTab3");
            // 
            // ribbonPanel7
            // 
            // 
            // 
            // 
            this.ribbonPanel7.Items.Add(this.ribBtn_OpenWaveFile);
            this.ribbonPanel7.Items.Add(this.ribBtn_ColseWaveFile);
            this.ribbonPanel7.Name = "ribbonPanel7";
            resources.ApplyResources(this.ribbonPanel7, "ribbonPanel7");
            // 
            // ribBtn_OpenWaveFile
            // 
            this.ribBtn_OpenWaveFile.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_OpenWaveFile.Image")));
            this.ribBtn_OpenWaveFile.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_OpenWaveFile.LargeImage")));
            this.ribBtn_OpenWaveFile.Name = "ribBtn_OpenWaveFile";
            this.ribBtn_OpenWaveFile.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_OpenWaveFile.SmallImage")));
            resources.ApplyResources(this.ribBtn_OpenWaveFile, "ribBtn_OpenWaveFile");
            // 
            // ribBtn_ColseWaveFile
            // 
            this.ribBtn_ColseWaveFile.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_ColseWaveFile.Image")));
            this.ribBtn_ColseWaveFile.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_ColseWaveFile.LargeImage")));
            this.ribBtn_ColseWaveFile.Name = "ribBtn_ColseWaveFile";
            this.ribBtn_ColseWaveFile.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_ColseWaveFile.SmallImage")));
            resources.ApplyResources(this.ribBtn_ColseWaveFile, "ribBtn_ColseWaveFile");
            // 
            // ribbonPanel9
            // 
            // 
            // 
            // 
            this.ribbonPanel9.Items.Add(this.ribBtn_PlayBackChannelsShow);
            this.ribbonPanel9.Items.Add(this.ribbonSeparator3);
            this.ribbonPanel9.Items.Add(this.ribBtn_PlayBackChart);
            this.ribbonPanel9.Name = "ribbonPanel9";
            resources.ApplyResources(this.ribbonPanel9, "ribbonPanel9");
            // 
            // ribBtn_PlayBackChannelsShow
            // 
            this.ribBtn_PlayBackChannelsShow.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_PlayBackChannelsShow.Image")));
            this.ribBtn_PlayBackChannelsShow.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_PlayBackChannelsShow.LargeImage")));
            this.ribBtn_PlayBackChannelsShow.Name = "ribBtn_PlayBackChannelsShow";
            this.ribBtn_PlayBackChannelsShow.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_PlayBackChannelsShow.SmallImage")));
            resources.ApplyResources(this.ribBtn_PlayBackChannelsShow, "ribBtn_PlayBackChannelsShow");
            // 
            // ribbonSeparator3
            // 
            this.ribbonSeparator3.Name = "ribbonSeparator3";
            resources.ApplyResources(this.ribbonSeparator3, "ribbonSeparator3");
            // 
            // ribBtn_PlayBackChart
            // 
            this.ribBtn_PlayBackChart.Image = ((System.Drawing.Image)(resources.GetObject("ribBtn_PlayBackChart.Image")));
            this.ribBtn_PlayBackChart.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_PlayBackChart.LargeImage")));
            this.ribBtn_PlayBackChart.Name = "ribBtn_PlayBackChart";
            this.ribBtn_PlayBackChart.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribBtn_PlayBackChart.SmallImage")));
            resources.ApplyResources(this.ribBtn_PlayBackChart, "ribBtn_PlayBackChart");
            // 
            // ribbonTab5
            // 
            this.ribbonTab5.Name = "ribbonTab5";
            // 
            // 
            // 
            this.ribbonTab5.Panels.Add(this.ribbonPanel11);
            resources.ApplyResources(this.ribbonTab5, "ribbonTab5");
            // 
            // ribbonPanel11
            // 
            // 
            // 
            // 
            this.ribbonPanel11.Items.Add(this.ribbonButton_startAO);
            this.ribbonPanel11.Name = "ribbonPanel11";
            resources.ApplyResources(this.ribbonPanel11, "ribbonPanel11");
            // 
            // ribbonButton_startAO
            // 
            this.ribbonButton_startAO.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_startAO.Image")));
            this.ribbonButton_startAO.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_startAO.LargeImage")));
            this.ribbonButton_startAO.Name = "ribbonButton_startAO";
            this.ribbonButton_startAO.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_startAO.SmallImage")));
            resources.ApplyResources(this.ribbonButton_startAO, "ribbonButton_startAO");
            // 
            // ribbonTab_GPIO
            // 
            this.ribbonTab_GPIO.Name = "ribbonTab_GPIO";
            // 
            // 
            // 
            this.ribbonTab_GPIO.Panels.Add(this.ribbonPanel12);
            this.ribbonTab_GPIO.Panels.Add(this.ribbonPanel14);
            resources.ApplyResources(this.ribbonTab_GPIO, "ribbonTab_GPIO");
            // 
            // ribbonPanel12
            // 
            // 
            // 
            // 
            this.ribbonPanel12.Items.Add(this.ribbonButton_DI);
            this.ribbonPanel12.Items.Add(this.ribbonButton_do);
            this.ribbonPanel12.Name = "ribbonPanel12";
            resources.ApplyResources(this.ribbonPanel12, "ribbonPanel12");
            // 
            // ribbonButton_DI
            // 
            this.ribbonButton_DI.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_DI.Image")));
            this.ribbonButton_DI.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_DI.LargeImage")));
            this.ribbonButton_DI.Name = "ribbonButton_DI";
            this.ribbonButton_DI.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_DI.SmallImage")));
            resources.ApplyResources(this.ribbonButton_DI, "ribbonButton_DI");
            // 
            // ribbonButton_do
            // 
            this.ribbonButton_do.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_do.Image")));
            this.ribbonButton_do.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_do.LargeImage")));
            this.ribbonButton_do.Name = "ribbonButton_do";
            this.ribbonButton_do.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_do.SmallImage")));
            resources.ApplyResources(this.ribbonButton_do, "ribbonButton_do");
            // 
            // ribbonPanel14
            // 
            // 
            // 
            // 
            this.ribbonPanel14.Items.Add(this.ribbonButton_CI);
            this.ribbonPanel14.Items.Add(this.ribbonButton_CO);
            this.ribbonPanel14.Name = "ribbonPanel14";
            resources.ApplyResources(this.ribbonPanel14, "ribbonPanel14");
            // 
            // ribbonButton_CI
            // 
            this.ribbonButton_CI.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_CI.Image")));
            this.ribbonButton_CI.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_CI.LargeImage")));
            this.ribbonButton_CI.Name = "ribbonButton_CI";
            this.ribbonButton_CI.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_CI.SmallImage")));
            resources.ApplyResources(this.ribbonButton_CI, "ribbonButton_CI");
            // 
            // ribbonButton_CO
            // 
            this.ribbonButton_CO.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton_CO.Image")));
            this.ribbonButton_CO.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_CO.LargeImage")));
            this.ribbonButton_CO.Name = "ribbonButton_CO";
            this.ribbonButton_CO.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_CO.SmallImage")));
            resources.ApplyResources(this.ribbonButton_CO, "ribbonButton_CO");
            // 
            // ribbonTab1
            // 
            this.ribbonTab1.Name = "ribbonTab1";
            // 
            // 
            // 
            this.ribbonTab1.Panels.Add(this.ribbonPanel1);
            this.ribbonTab1.Panels.Add(this.ribbonPanel2);
            this.ribbonTab1.Panels.Add(this.ribbonPanel3);
            this.ribbonTab1.Panels.Add(this.ribbonPanel4);
            resources.ApplyResources(this.ribbonTab1, "ribbonTab1");
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.Name = "ribbonPanel1";
            resources.ApplyResources(this.ribbonPanel1, "ribbonPanel1");
            // 
            // ribbonPanel2
            // 
            // 
            // 
            // 
            this.ribbonPanel2.Items.Add(this.ribbonButton2);
            this.ribbonPanel2.Name = "ribbonPanel2";
            resources.ApplyResources(this.ribbonPanel2, "ribbonPanel2");
            // 
            // ribbonButton2
            // 
            this.ribbonButton2.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.Image")));
            this.ribbonButton2.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.LargeImage")));
            this.ribbonButton2.Name = "ribbonButton2";
            this.ribbonButton2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.SmallImage")));
            resources.ApplyResources(this.ribbonButton2, "ribbonButton2");
            // 
            // ribbonPanel3
            // 
            // 
            // 
            // 
            this.ribbonPanel3.Items.Add(this.ribbonButton3);
            this.ribbonPanel3.Name = "ribbonPanel3";
            resources.ApplyResources(this.ribbonPanel3, "ribbonPanel3");
            // 
            // ribbonButton3
            // 
            this.ribbonButton3.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.Image")));
            this.ribbonButton3.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.LargeImage")));
            this.ribbonButton3.Name = "ribbonButton3";
            this.ribbonButton3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.SmallImage")));
            resources.ApplyResources(this.ribbonButton3, "ribbonButton3");
            // 
            // ribbonPanel4
            // 
            // 
            // 
            // 
            this.ribbonPanel4.Items.Add(this.ribbonButton4);
            this.ribbonPanel4.Name = "ribbonPanel4";
            resources.ApplyResources(this.ribbonPanel4, "ribbonPanel4");
            // 
            // ribbonButton4
            // 
            this.ribbonButton4.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton4.Image")));
            this.ribbonButton4.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton4.LargeImage")));
            this.ribbonButton4.Name = "ribbonButton4";
            this.ribbonButton4.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton4.SmallImage")));
            resources.ApplyResources(this.ribbonButton4, "ribbonButton4");
            // 
            // ribbonTab4
            // 
            this.ribbonTab4.Name = "ribbonTab4";
            resources.ApplyResources(this.ribbonTab4, "ribbonTab4");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // folerBrower_savePath
            // 
            resources.ApplyResources(this.folerBrower_savePath, "folerBrower_savePath");
            // 
            // dockPanel1
            // 
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.BackColor = System.Drawing.Color.White;
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel1.Name = "dockPanel1";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeviceList,
            this.toolStripSeparator1,
            this.tsbAbout});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // DeviceList
            // 
            resources.ApplyResources(this.DeviceList, "DeviceList");
            this.DeviceList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeviceList.Name = "DeviceList";
            this.DeviceList.Click += new System.EventHandler(this.DeviceList_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tsbAbout
            // 
            resources.ApplyResources(this.tsbAbout, "tsbAbout");
            this.tsbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAbout.Image = global::JalvaVio.Properties.Resources.about;
            this.tsbAbout.Name = "tsbAbout";
            this.tsbAbout.Click += new System.EventHandler(this.tsbAbout_Click);
            // 
            // ribbonButton1
            // 
            this.ribbonButton1.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.Image")));
            this.ribbonButton1.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.LargeImage")));
            this.ribbonButton1.Name = "ribbonButton1";
            this.ribbonButton1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.SmallImage")));
            resources.ApplyResources(this.ribbonButton1, "ribbonButton1");
            // 
            // ribbonOrbMenuItem1
            // 
            this.ribbonOrbMenuItem1.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem1.Image")));
            this.ribbonOrbMenuItem1.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem1.LargeImage")));
            this.ribbonOrbMenuItem1.Name = "ribbonOrbMenuItem1";
            this.ribbonOrbMenuItem1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem1.SmallImage")));
            resources.ApplyResources(this.ribbonOrbMenuItem1, "ribbonOrbMenuItem1");
            // 
            // ribbonOrbMenuItem2
            // 
            this.ribbonOrbMenuItem2.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem2.Image")));
            this.ribbonOrbMenuItem2.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem2.LargeImage")));
            this.ribbonOrbMenuItem2.Name = "ribbonOrbMenuItem2";
            this.ribbonOrbMenuItem2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem2.SmallImage")));
            resources.ApplyResources(this.ribbonOrbMenuItem2, "ribbonOrbMenuItem2");
            // 
            // ribbonOrbMenuItem4
            // 
            this.ribbonOrbMenuItem4.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuItem4.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem4.Image")));
            this.ribbonOrbMenuItem4.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem4.LargeImage")));
            this.ribbonOrbMenuItem4.Name = "ribbonOrbMenuItem4";
            this.ribbonOrbMenuItem4.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem4.SmallImage")));
            resources.ApplyResources(this.ribbonOrbMenuItem4, "ribbonOrbMenuItem4");
            // 
            // ribbonOrbMenuItem3
            // 
            this.ribbonOrbMenuItem3.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Left;
            this.ribbonOrbMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem3.Image")));
            this.ribbonOrbMenuItem3.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem3.LargeImage")));
            this.ribbonOrbMenuItem3.Name = "ribbonOrbMenuItem3";
            this.ribbonOrbMenuItem3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonOrbMenuItem3.SmallImage")));
            resources.ApplyResources(this.ribbonOrbMenuItem3, "ribbonOrbMenuItem3");
            // 
            // MainFrameForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dockPanel1);
            this.KeyPreview = true;
            this.Name = "MainFrameForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrameForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFrameForm_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.MainFrameForm_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.RibbonTab ribbonTab1;
        private System.Windows.Forms.RibbonPanel ribbonPanel1;
        private System.Windows.Forms.RibbonButton ribbonButton1;
        private System.Windows.Forms.RibbonPanel ribbonPanel2;
        private System.Windows.Forms.RibbonButton ribbonButton2;
        private System.Windows.Forms.RibbonPanel ribbonPanel3;
        private System.Windows.Forms.RibbonButton ribbonButton3;
        private System.Windows.Forms.RibbonPanel ribbonPanel4;
        private System.Windows.Forms.RibbonButton ribbonButton4;
        private System.Windows.Forms.RibbonOrbMenuItem ribbonOrbMenuItem1;
        private System.Windows.Forms.RibbonOrbMenuItem ribbonOrbMenuItem2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.RibbonTab ribbonTab2;
        private System.Windows.Forms.RibbonPanel ribbonPanel5;
        private System.Windows.Forms.RibbonPanel ribbonPanel6;
        private System.Windows.Forms.RibbonPanel 波形设置;
        private System.Windows.Forms.RibbonButton ribBtn_channelsShow;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator1;
        private System.Windows.Forms.RibbonButton ribBtn_showChart;
        private System.Windows.Forms.RibbonButton ribBtn_StripChartShow;
        private System.Windows.Forms.FolderBrowserDialog folerBrower_savePath;
        private System.Windows.Forms.RibbonTab ribbonTab3;
        private System.Windows.Forms.RibbonPanel ribbonPanel7;
        private System.Windows.Forms.RibbonButton ribBtn_OpenWaveFile;
        private System.Windows.Forms.RibbonButton ribBtn_ColseWaveFile;
        private System.Windows.Forms.RibbonTab ribbonTab4;
        private System.Windows.Forms.RibbonPanel ribbonPanel9;
        private System.Windows.Forms.RibbonButton ribBtn_PlayBackChannelsShow;
        private System.Windows.Forms.RibbonSeparator ribbonSeparator3;
        private System.Windows.Forms.RibbonButton ribBtn_PlayBackChart;
        private System.Windows.Forms.RibbonPanel ribbonPanel10;
        private System.Windows.Forms.RibbonButton ribBtn_Spectrum;
        private System.Windows.Forms.RibbonButton ribbonButton6;
        private System.Windows.Forms.RibbonButton ribBtn_MeasurementView;
        private System.Windows.Forms.RibbonButton ribbonButton8;
        private System.Windows.Forms.RibbonButton ribBtn_JTFAshow;
        private System.Windows.Forms.RibbonTab ribbonTab5;
        private System.Windows.Forms.RibbonPanel ribbonPanel11;
        private System.Windows.Forms.RibbonButton ribbonButton_startAO;
        private System.Windows.Forms.RibbonPanel ribbonPanel_configAO;
        private System.Windows.Forms.RibbonTab ribbonTab_GPIO;
        private System.Windows.Forms.RibbonPanel ribbonPanel12;
        private System.Windows.Forms.RibbonButton ribbonButton_DI;
        private System.Windows.Forms.RibbonButton ribbonButton_do;
        private System.Windows.Forms.RibbonPanel ribbonPanel14;
        private System.Windows.Forms.RibbonButton ribbonButton_CI;
        private System.Windows.Forms.RibbonButton ribbonButton_CO;
        private System.Windows.Forms.RibbonOrbMenuItem ribbonOrbMenuItem4;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        private System.Windows.Forms.RibbonOrbMenuItem ribbonOrbMenuItem3;
        private System.Windows.Forms.RibbonButton ribBtn_daqConfig;
        private System.Windows.Forms.RibbonButton ribbonButton_start;
        private System.Windows.Forms.RibbonButton ribbonButton_stop;
        private System.Windows.Forms.RibbonPanel ribbonPanel13;
        private System.Windows.Forms.RibbonCheckBox ribCbx_dataSave;
        private System.Windows.Forms.RibbonCheckBox ribCbx_defaultPath;
        private System.Windows.Forms.RibbonCheckBox ribCbx_specifyPath;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton DeviceList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbAbout;
    }
}
