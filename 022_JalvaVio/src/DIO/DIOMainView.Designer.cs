namespace JalvaVio.DIO
{
    partial class DIOMainView
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DIOMainView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tmrDigitalIn = new System.Windows.Forms.Timer(this.components);
            this.tlpDigitalIO = new System.Windows.Forms.TableLayoutPanel();
            this.dgvDIO_Config = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvDIO_IO = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewDisableButtonColumn1 = new JalvaVio.CustomControl.DataGridViewDisableButtonColumn();
            this.dataGridViewDisableButtonColumn2 = new JalvaVio.CustomControl.DataGridViewDisableButtonColumn();
            this.dataGridViewDisableButtonColumn3 = new JalvaVio.CustomControl.DataGridViewDisableButtonColumn();
            this.btnDigitalIOStart = new SeeSharpTools.JY.GUI.EasyButton();
            this.btnDigitalIOStop = new SeeSharpTools.JY.GUI.EasyButton();
            this.dgvcDIO_Config_Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcDIO_Config_Enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvcDIO_Config_AllI = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgvcDIO_Config_AllO = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgvcDIO_IO_Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcDIO_IO_All1 = new JalvaVio.CustomControl.DataGridViewDisableButtonColumn();
            this.dgvcDIO_IO_All0 = new JalvaVio.CustomControl.DataGridViewDisableButtonColumn();
            this.dgvcDIO_IO_ReadIn = new JalvaVio.CustomControl.DataGridViewDisableButtonColumn();
            this.tlpDigitalIO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDIO_Config)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDIO_IO)).BeginInit();
            this.SuspendLayout();
            // 
            // tmrDigitalIn
            // 
            this.tmrDigitalIn.Tick += new System.EventHandler(this.tmrDigitalIn_Tick);
            // 
            // tlpDigitalIO
            // 
            resources.ApplyResources(this.tlpDigitalIO, "tlpDigitalIO");
            this.tlpDigitalIO.Controls.Add(this.dgvDIO_Config, 0, 0);
            this.tlpDigitalIO.Controls.Add(this.panel1, 0, 1);
            this.tlpDigitalIO.Controls.Add(this.dgvDIO_IO, 0, 2);
            this.tlpDigitalIO.Name = "tlpDigitalIO";
            // 
            // dgvDIO_Config
            // 
            resources.ApplyResources(this.dgvDIO_Config, "dgvDIO_Config");
            this.dgvDIO_Config.AllowUserToAddRows = false;
            this.dgvDIO_Config.AllowUserToDeleteRows = false;
            this.dgvDIO_Config.AllowUserToResizeRows = false;
            this.dgvDIO_Config.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDIO_Config.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDIO_Config.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDIO_Config.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcDIO_Config_Port,
            this.dgvcDIO_Config_Enabled,
            this.dgvcDIO_Config_AllI,
            this.dgvcDIO_Config_AllO});
            this.dgvDIO_Config.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvDIO_Config.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvDIO_Config.Name = "dgvDIO_Config";
            this.dgvDIO_Config.RowHeadersVisible = false;
            this.dgvDIO_Config.RowTemplate.Height = 23;
            this.dgvDIO_Config.ShowCellErrors = false;
            this.dgvDIO_Config.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDIO_Config_CellContentClick);
            this.dgvDIO_Config.SizeChanged += new System.EventHandler(this.dgvDIO_Config_SizeChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnDigitalIOStart);
            this.panel1.Controls.Add(this.btnDigitalIOStop);
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // dgvDIO_IO
            // 
            resources.ApplyResources(this.dgvDIO_IO, "dgvDIO_IO");
            this.dgvDIO_IO.AllowUserToAddRows = false;
            this.dgvDIO_IO.AllowUserToDeleteRows = false;
            this.dgvDIO_IO.AllowUserToResizeRows = false;
            this.dgvDIO_IO.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDIO_IO.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDIO_IO.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDIO_IO.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcDIO_IO_Port,
            this.dgvcDIO_IO_All1,
            this.dgvcDIO_IO_All0,
            this.dgvcDIO_IO_ReadIn});
            this.dgvDIO_IO.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvDIO_IO.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvDIO_IO.Name = "dgvDIO_IO";
            this.dgvDIO_IO.RowHeadersVisible = false;
            this.dgvDIO_IO.RowTemplate.Height = 23;
            this.dgvDIO_IO.ShowCellErrors = false;
            this.dgvDIO_IO.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDIO_Output_CellClick);
            this.dgvDIO_IO.SizeChanged += new System.EventHandler(this.dgvDIO_IO_SizeChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Port";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "Enabled";
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.DataPropertyName = "AllI";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewButtonColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewButtonColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Text = "全部为输入";
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.DataPropertyName = "All0";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewButtonColumn2.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewButtonColumn2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dataGridViewButtonColumn2, "dataGridViewButtonColumn2");
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            this.dataGridViewButtonColumn2.Text = "全部为输出";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Port";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewDisableButtonColumn1
            // 
            this.dataGridViewDisableButtonColumn1.DataPropertyName = "All1";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewDisableButtonColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewDisableButtonColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dataGridViewDisableButtonColumn1, "dataGridViewDisableButtonColumn1");
            this.dataGridViewDisableButtonColumn1.Name = "dataGridViewDisableButtonColumn1";
            this.dataGridViewDisableButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewDisableButtonColumn2
            // 
            this.dataGridViewDisableButtonColumn2.DataPropertyName = "All0";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewDisableButtonColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewDisableButtonColumn2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dataGridViewDisableButtonColumn2, "dataGridViewDisableButtonColumn2");
            this.dataGridViewDisableButtonColumn2.Name = "dataGridViewDisableButtonColumn2";
            this.dataGridViewDisableButtonColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewDisableButtonColumn3
            // 
            this.dataGridViewDisableButtonColumn3.DataPropertyName = "ReadIn";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewDisableButtonColumn3.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewDisableButtonColumn3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dataGridViewDisableButtonColumn3, "dataGridViewDisableButtonColumn3");
            this.dataGridViewDisableButtonColumn3.Name = "dataGridViewDisableButtonColumn3";
            this.dataGridViewDisableButtonColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // btnDigitalIOStart
            // 
            resources.ApplyResources(this.btnDigitalIOStart, "btnDigitalIOStart");
            this.btnDigitalIOStart.BackgroundStyle = default(SeeSharpTools.JY.GUI.BackgroundStyle);
            this.btnDigitalIOStart.BorderColor = System.Drawing.Color.Silver;
            this.btnDigitalIOStart.BorderRadius = 20;
            this.btnDigitalIOStart.BorderThickness = 1;
            this.btnDigitalIOStart.ButtonColor = System.Drawing.Color.FromArgb(154, 180, 205);
            this.btnDigitalIOStart.ButtonColor2 = System.Drawing.Color.Silver;
            this.btnDigitalIOStart.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnDigitalIOStart.ButtonImage")));
            this.btnDigitalIOStart.ImageSize = new System.Drawing.Size(24, 24);
            this.btnDigitalIOStart.ImageStretch = false;
            this.btnDigitalIOStart.Name = "btnDigitalIOStart";
            this.btnDigitalIOStart.PreSetImage = default(SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage);
            this.btnDigitalIOStart.Shadow = true;
            this.btnDigitalIOStart.ThreeDimensional = false;
            this.btnDigitalIOStart.Click += new System.EventHandler(this.btnDigitalIOStart_Click);
            // 
            // btnDigitalIOStop
            // 
            resources.ApplyResources(this.btnDigitalIOStop, "btnDigitalIOStop");
            this.btnDigitalIOStop.BackgroundStyle = default(SeeSharpTools.JY.GUI.BackgroundStyle);
            this.btnDigitalIOStop.BorderColor = System.Drawing.Color.Silver;
            this.btnDigitalIOStop.BorderRadius = 20;
            this.btnDigitalIOStop.BorderThickness = 1;
            this.btnDigitalIOStop.ButtonColor = System.Drawing.Color.FromArgb(154, 180, 205);
            this.btnDigitalIOStop.ButtonColor2 = System.Drawing.Color.Silver;
            this.btnDigitalIOStop.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnDigitalIOStop.ButtonImage")));
            this.btnDigitalIOStop.ImageSize = new System.Drawing.Size(24, 24);
            this.btnDigitalIOStop.ImageStretch = false;
            this.btnDigitalIOStop.Name = "btnDigitalIOStop";
            this.btnDigitalIOStop.PreSetImage = default(SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage);
            this.btnDigitalIOStop.Shadow = true;
            this.btnDigitalIOStop.ThreeDimensional = false;
            this.btnDigitalIOStop.Click += new System.EventHandler(this.btnDigitalIOStop_Click);
            // 
            // dgvcDIO_Config_Port
            // 
            this.dgvcDIO_Config_Port.DataPropertyName = "Port";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvcDIO_Config_Port.DefaultCellStyle = dataGridViewCellStyle10;
            this.dgvcDIO_Config_Port.Frozen = true;
            resources.ApplyResources(this.dgvcDIO_Config_Port, "dgvcDIO_Config_Port");
            this.dgvcDIO_Config_Port.Name = "dgvcDIO_Config_Port";
            this.dgvcDIO_Config_Port.ReadOnly = true;
            // 
            // dgvcDIO_Config_Enabled
            // 
            this.dgvcDIO_Config_Enabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgvcDIO_Config_Enabled.DataPropertyName = "Enabled";
            resources.ApplyResources(this.dgvcDIO_Config_Enabled, "dgvcDIO_Config_Enabled");
            this.dgvcDIO_Config_Enabled.Name = "dgvcDIO_Config_Enabled";
            this.dgvcDIO_Config_Enabled.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dgvcDIO_Config_AllI
            // 
            this.dgvcDIO_Config_AllI.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcDIO_Config_AllI.DataPropertyName = "AllI";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
            this.dgvcDIO_Config_AllI.DefaultCellStyle = dataGridViewCellStyle11;
            this.dgvcDIO_Config_AllI.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dgvcDIO_Config_AllI, "dgvcDIO_Config_AllI");
            this.dgvcDIO_Config_AllI.Name = "dgvcDIO_Config_AllI";
            this.dgvcDIO_Config_AllI.Text = "SetAllInput";
            // 
            // dgvcDIO_Config_AllO
            // 
            this.dgvcDIO_Config_AllO.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcDIO_Config_AllO.DataPropertyName = "AllO";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.Black;
            this.dgvcDIO_Config_AllO.DefaultCellStyle = dataGridViewCellStyle12;
            this.dgvcDIO_Config_AllO.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dgvcDIO_Config_AllO, "dgvcDIO_Config_AllO");
            this.dgvcDIO_Config_AllO.Name = "dgvcDIO_Config_AllO";
            this.dgvcDIO_Config_AllO.Text = "SetAllOutput";
            // 
            // dgvcDIO_IO_Port
            // 
            this.dgvcDIO_IO_Port.DataPropertyName = "Port";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvcDIO_IO_Port.DefaultCellStyle = dataGridViewCellStyle13;
            this.dgvcDIO_IO_Port.Frozen = true;
            resources.ApplyResources(this.dgvcDIO_IO_Port, "dgvcDIO_IO_Port");
            this.dgvcDIO_IO_Port.Name = "dgvcDIO_IO_Port";
            this.dgvcDIO_IO_Port.ReadOnly = true;
            // 
            // dgvcDIO_IO_All1
            // 
            this.dgvcDIO_IO_All1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcDIO_IO_All1.DataPropertyName = "All1";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.Black;
            this.dgvcDIO_IO_All1.DefaultCellStyle = dataGridViewCellStyle14;
            this.dgvcDIO_IO_All1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dgvcDIO_IO_All1, "dgvcDIO_IO_All1");
            this.dgvcDIO_IO_All1.Name = "dgvcDIO_IO_All1";
            this.dgvcDIO_IO_All1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dgvcDIO_IO_All0
            // 
            this.dgvcDIO_IO_All0.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcDIO_IO_All0.DataPropertyName = "All0";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.ForeColor = System.Drawing.Color.Black;
            this.dgvcDIO_IO_All0.DefaultCellStyle = dataGridViewCellStyle15;
            this.dgvcDIO_IO_All0.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dgvcDIO_IO_All0, "dgvcDIO_IO_All0");
            this.dgvcDIO_IO_All0.Name = "dgvcDIO_IO_All0";
            this.dgvcDIO_IO_All0.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dgvcDIO_IO_ReadIn
            // 
            this.dgvcDIO_IO_ReadIn.DataPropertyName = "ReadIn";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.ForeColor = System.Drawing.Color.Black;
            this.dgvcDIO_IO_ReadIn.DefaultCellStyle = dataGridViewCellStyle16;
            this.dgvcDIO_IO_ReadIn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.dgvcDIO_IO_ReadIn, "dgvcDIO_IO_ReadIn");
            this.dgvcDIO_IO_ReadIn.Name = "dgvcDIO_IO_ReadIn";
            this.dgvcDIO_IO_ReadIn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // DIOMainView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpDigitalIO);
            this.Name = "DIOMainView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DIOMainView_FormClosing);
            this.Load += new System.EventHandler(this.DIView_Load);
            this.tlpDigitalIO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDIO_Config)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDIO_IO)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Timer tmrDigitalIn;
        private SeeSharpTools.JY.GUI.EasyButton btnDigitalIOStart;
        private SeeSharpTools.JY.GUI.EasyButton btnDigitalIOStop;
        private System.Windows.Forms.TableLayoutPanel tlpDigitalIO;
        private System.Windows.Forms.DataGridView dgvDIO_Config;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvDIO_IO;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private JalvaVio.CustomControl.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn1;
        private JalvaVio.CustomControl.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn2;
        private JalvaVio.CustomControl.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcDIO_Config_Port;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvcDIO_Config_Enabled;
        private System.Windows.Forms.DataGridViewButtonColumn dgvcDIO_Config_AllI;
        private System.Windows.Forms.DataGridViewButtonColumn dgvcDIO_Config_AllO;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcDIO_IO_Port;
        private JalvaVio.CustomControl.DataGridViewDisableButtonColumn dgvcDIO_IO_All1;
        private JalvaVio.CustomControl.DataGridViewDisableButtonColumn dgvcDIO_IO_All0;
        private JalvaVio.CustomControl.DataGridViewDisableButtonColumn dgvcDIO_IO_ReadIn;
    }
}
