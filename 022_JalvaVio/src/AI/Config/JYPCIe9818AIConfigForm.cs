/*
 * Edits the analog-input setup of a task shared per device. The constructor looks up the device's
 * AITaskGlobalInfo instance, takes its task as an SPJYPCIe9818AITask, saves the current
 * acquisition mode and frame flag, and fills the combo boxes from enum names. A mode change is
 * written to the task as soon as it is picked, and the trigger handlers write the pre-trigger
 * count early. The other settings are read from the controls and applied only when the check
 * button is clicked, after which the dialog closes. Cancel restores the saved mode and frame flag
 * before closing.
 */
using MELMETO;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
	public class JYPCIe9818AIConfigForm : Form
	{
		private SPJYPCIe9818AITask _task;

		private AITaskGlobalInfo _aITaskGlobalInfo;
		/// <summary>
		/// Mode and frame flag as they were when the dialog opened, kept so Cancel can restore
		/// them.
		/// </summary>
		private AIMode _savedMode;
		private bool _savedIsFrame;

		private const int MaxChannelCount = 8;

		private IContainer components;

		private GroupBox groupBox1_triggerparam;

		private ComboBox comboBox_analogTriggerEdge;

		private Label label_triggerEdge;

		private ComboBox comboBox_triggercomparator;

		private Label label13;

		private ComboBox comboBox_triggersource;

		private Label label12;

		private ComboBox comboBox_triggermode;

		private NumericUpDown numericUpDown_highthreshold;

		private Label label_HighThreshold;

		private NumericUpDown numericUpDown_PreSamples;

		private ComboBox comboBox_windowTriggerCondition;

		private Label label_PreSamples;

		private Label label_windowTriggerCondition;

		private Label label_LowThreshold;

		private Label label10;

		private NumericUpDown numericUpDown_LowThreshold;

		private ComboBox comboBox1_enabletrigger;

		private Label label11;

		private EasyButton btn_cancel;

		private Label label8;

		private ComboBox cbRange;

		private EasyButton btn_Check;

		private ComboBox cbMode;

		private Label label6;

		private Label label2;

		private Label label5;

		private Label label1;

		private TextBox tbx_ChannelsConfig;

		private NumericUpDown numSampleToAcq;

		private NumericUpDown numSampleRate;

		private ComboBox comboBox_coupling;

		private Label label3;

		private ComboBox comboBox_impendance;

		private Label label4;

		private Label label7;

		private Label label9;

		private NumericUpDown numericUpDown_b;

		private NumericUpDown numericUpDown_a;

		public JYPCIe9818AIConfigForm(string deviceName)
		{
			this.InitializeComponent();
			this._aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
			// The as-cast yields null when the shared task is not an SPJYPCIe9818AITask, and the
			// next line then throws.
			this._task = (this._aITaskGlobalInfo.AITask as SPJYPCIe9818AITask);
			// Read before cbMode.SelectedIndex is set below, because that assignment fires
			// cbMode_SelectedIndexChanged, which overwrites the task mode and IsFrame.
			this._savedMode = this._task.AIRawTask.Mode;
			this._savedIsFrame = this._aITaskGlobalInfo.IsFrame;
			// The change event fires here because InitializeComponent, which runs first, has
			// already wired the handlers.
			this.cbMode.SelectedIndex = 2;
			this.comboBox_coupling.Items.Clear();
			// Items are enum names, so btn_Check_Click can turn the selected text back into the
			// enum value with Enum.Parse.
			this.comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(AICoupling)));
			this.comboBox_coupling.SelectedIndex = 0;
			this.comboBox_impendance.Items.Clear();
			this.comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(AIImpedance)));
			this.comboBox_impendance.SelectedIndex = 0;
			this.cbRange.SelectedIndex = 0;
			this.comboBox_windowTriggerCondition.Items.Clear();
			this.comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(AIAnalogWindowCondition)));
			this.comboBox_windowTriggerCondition.SelectedIndex = 0;
			this.comboBox_triggersource.Items.Clear();
			this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerSource)));
			this.comboBox_triggersource.SelectedIndex = 0;
			this.comboBox_analogTriggerEdge.Items.Clear();
			this.comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerEdge)));
			this.comboBox_analogTriggerEdge.SelectedIndex = 0;
			this.comboBox_triggercomparator.Items.Clear();
			this.comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerComparator)));
			this.comboBox_triggercomparator.SelectedIndex = 0;
			this.comboBox_triggermode.Items.Clear();
			this.comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(AITriggerMode)));
			// Index 0 fires comboBox_triggermode_SelectedIndexChanged, which disables the
			// pre-trigger spinner.
			this.comboBox_triggermode.SelectedIndex = 0;
			// Index 1 fires comboBox1_enabletrigger_SelectedIndexChanged, which disables the
			// trigger group, so the dialog opens on the Immediate trigger path of btn_Check_Click.
			this.comboBox1_enabletrigger.SelectedIndex = 1;
		}

		private void JYPCIe9818AIConfigForm_Load(object sender, EventArgs e)
		{
			// Any other language value keeps the resource text loaded by InitializeComponent.
			if (frmDeviceList.formlanguage == "Chinese")
			{
				Localization.SetLang("zh-Hans", this, typeof(JYPCIe9818AIConfigForm));
			}
			else if (frmDeviceList.formlanguage == "English")
			{
				Localization.SetLang("en", this, typeof(JYPCIe9818AIConfigForm));
			}
		}

		private void btn_Check_Click(object sender, EventArgs e)
		{
			try
			{
				int[] channels = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, 8);
				// Only the first four of the six range entries map to limits; picking index 4 or 5
				// ends here with a message box, and the dialog stays open.
				if (this.cbRange.SelectedIndex < 0 || this.cbRange.SelectedIndex > 3)
				{
					throw new InvalidOperationException("The selected range is not supported.");
				}
				// Runs only after channel parsing and the range check succeed, so bad input at
				// either step leaves the task's channels as they were.
				this._task.AIRawTask.RemoveChannel(-1);
				switch (this.cbRange.SelectedIndex)
				{
				// Each case adds symmetric limits: index 1, for example, adds the channels with
				// -5.0 to 5.0, and index 3 with -0.5 to 0.5.
				case 0:
					this._task.AIRawTask.AddChannel(channels, -10.0, 10.0, (AICoupling)Enum.Parse(typeof(AICoupling), this.comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_impendance.Text, true));
					break;
				case 1:
					this._task.AIRawTask.AddChannel(channels, -5.0, 5.0, (AICoupling)Enum.Parse(typeof(AICoupling), this.comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_impendance.Text, true));
					break;
				case 2:
					this._task.AIRawTask.AddChannel(channels, -1.0, 1.0, (AICoupling)Enum.Parse(typeof(AICoupling), this.comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_impendance.Text, true));
					break;
				case 3:
					this._task.AIRawTask.AddChannel(channels, -0.5, 0.5, (AICoupling)Enum.Parse(typeof(AICoupling), this.comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_impendance.Text, true));
					break;
				default:
					return;
				}
				// Copied from spinners that default to 1 and 0.
				this._aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
				this._aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
				this._aITaskGlobalInfo.IsFrame = false;
				// Same mapping as cbMode_SelectedIndexChanged. Frame becomes Finite with IsFrame
				// set; any other text must be an AIMode name, or Enum.Parse throws into the catch
				// below.
				if (this.cbMode.Text == "Frame")
				{
					this._task.AIRawTask.Mode = AIMode.Finite;
					this._aITaskGlobalInfo.IsFrame = true;
				}
				else
				{
					this._task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), this.cbMode.Text);
					this._aITaskGlobalInfo.IsFrame = false;
				}
				this._task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
				// The decimal spinner value is cast to ulong; the spinner's range of 0 to
				// 1,000,000 keeps the cast within bounds.
				this._task.AIRawTask.SamplesToAcquire = (ulong)this.numSampleToAcq.Value;
				// Set before the trigger block, so a failure while reading the trigger settings
				// still leaves IsDaqReady and Channels set.
				this._aITaskGlobalInfo.IsDaqReady = true;
				this._aITaskGlobalInfo.Channels = channels;
				// Index 0 selects an analog trigger. Any other index selects Immediate and writes
				// no analog settings.
				if (this.comboBox1_enabletrigger.SelectedIndex == 0)
				{
					this._task.AIRawTask.Trigger.Type = AITriggerType.Analog;
					this._task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), this.comboBox_triggermode.Text);
					// Pre-trigger samples are written only for trigger mode index 1, the same
					// index that enables their spinner.
					if (this.comboBox_triggermode.SelectedIndex == 1)
					{
						this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
					}
					this._task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), this.comboBox_triggersource.Text, true);
					this._task.AIRawTask.Trigger.Analog.Comparator = (AIAnalogTriggerComparator)Enum.Parse(typeof(AIAnalogTriggerComparator), this.comboBox_triggercomparator.Text, true);
					// Edge uses the slope and the high threshold only. Hysteresis adds the low
					// threshold. Any other comparator is set up as a window with a condition and
					// both thresholds.
					if (this._task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
					{
						this._task.AIRawTask.Trigger.Analog.Edge.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), this.comboBox_analogTriggerEdge.Text, true);
						this._task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)this.numericUpDown_highthreshold.Value;
					}
					else if (this._task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
					{
						this._task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), this.comboBox_analogTriggerEdge.Text, true);
						this._task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
						this._task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
					}
					else
					{
						this._task.AIRawTask.Trigger.Analog.Window.Condition = (AIAnalogWindowCondition)Enum.Parse(typeof(AIAnalogWindowCondition), this.comboBox_windowTriggerCondition.Text, true);
						this._task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
						this._task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
					}
				}
				else
				{
					this._task.AIRawTask.Trigger.Type = AITriggerType.Immediate;
				}
			}
			catch (Exception ex)
			{
				// Any exception is shown here and the dialog stays open, including one from
				// Enum.Parse; writes made to the task before the throw are kept.
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			base.Close();
		}

		private void btn_cancel_Click(object sender, EventArgs e)
		{
			// Restores the two values that cbMode_SelectedIndexChanged writes while the dialog is
			// open.
			this._task.AIRawTask.Mode = this._savedMode;
			this._aITaskGlobalInfo.IsFrame = this._savedIsFrame;
			base.Close();
		}

		private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 enables the trigger controls. The pre-trigger spinner then follows the
			// trigger mode and stays disabled for mode index 0, as in
			// comboBox_triggermode_SelectedIndexChanged.
			if (this.comboBox1_enabletrigger.SelectedIndex == 0)
			{
				this.groupBox1_triggerparam.Enabled = true;
				this.groupBox1_triggerparam.Enabled = true;
				this.comboBox_triggermode.Enabled = true;
				this.comboBox_windowTriggerCondition.Enabled = true;
				this.numericUpDown_highthreshold.Enabled = true;
				this.numericUpDown_LowThreshold.Enabled = true;
				this.numericUpDown_PreSamples.Enabled = true;
				if (this.comboBox_triggermode.SelectedIndex == 0)
				{
					this.numericUpDown_PreSamples.Enabled = false;
					return;
				}
				this.numericUpDown_PreSamples.Enabled = true;
				// The pre-trigger sample count is written here and in the trigger mode handler,
				// using the spinner value at the moment of selection. btn_Check_Click writes the
				// final value.
				this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
				return;
			}
			else
			{
				// Any other index disables the group and each trigger control separately.
				this.groupBox1_triggerparam.Enabled = false;
				this.comboBox_triggermode.Enabled = false;
				this.comboBox_windowTriggerCondition.Enabled = false;
				this.numericUpDown_highthreshold.Enabled = false;
				this.numericUpDown_LowThreshold.Enabled = false;
				this.numericUpDown_PreSamples.Enabled = false;
			}
		}

		private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 is the only trigger mode that takes pre-trigger samples, matching the check
			// in btn_Check_Click.
			if (this.comboBox_triggermode.SelectedIndex == 1)
			{
				this.numericUpDown_PreSamples.Enabled = true;
				this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
				return;
			}
			this.numericUpDown_PreSamples.Enabled = false;
		}

		private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Writes the mode to the shared task on every selection; Cancel restores the mode saved
		/// when the dialog opened.
		/// </summary>
		private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cbMode.Text == "Frame")
			{
				this._task.AIRawTask.Mode = AIMode.Finite;
				this._aITaskGlobalInfo.IsFrame = true;
				return;
			}
			this._task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), this.cbMode.Text);
			this._aITaskGlobalInfo.IsFrame = false;
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only when disposing is true; the base Form
			// dispose runs in both cases.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, applies text and layout from the form's resources, and wires the
		/// event handlers. The constructor calls it first so that its SelectedIndex assignments
		/// reach these handlers.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(JYPCIe9818AIConfigForm));
			this.groupBox1_triggerparam = new GroupBox();
			this.comboBox_analogTriggerEdge = new ComboBox();
			this.label_triggerEdge = new Label();
			this.comboBox_triggercomparator = new ComboBox();
			this.label13 = new Label();
			this.comboBox_triggersource = new ComboBox();
			this.label12 = new Label();
			this.comboBox_triggermode = new ComboBox();
			this.numericUpDown_highthreshold = new NumericUpDown();
			this.label_HighThreshold = new Label();
			this.numericUpDown_PreSamples = new NumericUpDown();
			this.comboBox_windowTriggerCondition = new ComboBox();
			this.label_PreSamples = new Label();
			this.label_windowTriggerCondition = new Label();
			this.label_LowThreshold = new Label();
			this.label10 = new Label();
			this.numericUpDown_LowThreshold = new NumericUpDown();
			this.comboBox1_enabletrigger = new ComboBox();
			this.label11 = new Label();
			this.label8 = new Label();
			this.cbRange = new ComboBox();
			this.cbMode = new ComboBox();
			this.label6 = new Label();
			this.label2 = new Label();
			this.label5 = new Label();
			this.label1 = new Label();
			this.tbx_ChannelsConfig = new TextBox();
			this.numSampleToAcq = new NumericUpDown();
			this.numSampleRate = new NumericUpDown();
			this.comboBox_coupling = new ComboBox();
			this.label3 = new Label();
			this.comboBox_impendance = new ComboBox();
			this.label4 = new Label();
			this.label7 = new Label();
			this.label9 = new Label();
			this.numericUpDown_b = new NumericUpDown();
			this.numericUpDown_a = new NumericUpDown();
			this.btn_cancel = new EasyButton();
			this.btn_Check = new EasyButton();
			this.groupBox1_triggerparam.SuspendLayout();
			((ISupportInitialize)this.numericUpDown_highthreshold).BeginInit();
			((ISupportInitialize)this.numericUpDown_PreSamples).BeginInit();
			((ISupportInitialize)this.numericUpDown_LowThreshold).BeginInit();
			((ISupportInitialize)this.numSampleToAcq).BeginInit();
			((ISupportInitialize)this.numSampleRate).BeginInit();
			((ISupportInitialize)this.numericUpDown_b).BeginInit();
			((ISupportInitialize)this.numericUpDown_a).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.groupBox1_triggerparam, "groupBox1_triggerparam");
			this.groupBox1_triggerparam.Controls.Add(this.comboBox_analogTriggerEdge);
			this.groupBox1_triggerparam.Controls.Add(this.label_triggerEdge);
			this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggercomparator);
			this.groupBox1_triggerparam.Controls.Add(this.label13);
			this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggersource);
			this.groupBox1_triggerparam.Controls.Add(this.label12);
			this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggermode);
			this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_highthreshold);
			this.groupBox1_triggerparam.Controls.Add(this.label_HighThreshold);
			this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_PreSamples);
			this.groupBox1_triggerparam.Controls.Add(this.comboBox_windowTriggerCondition);
			this.groupBox1_triggerparam.Controls.Add(this.label_PreSamples);
			this.groupBox1_triggerparam.Controls.Add(this.label_windowTriggerCondition);
			this.groupBox1_triggerparam.Controls.Add(this.label_LowThreshold);
			this.groupBox1_triggerparam.Controls.Add(this.label10);
			this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_LowThreshold);
			this.groupBox1_triggerparam.Name = "groupBox1_triggerparam";
			this.groupBox1_triggerparam.TabStop = false;
			resources.ApplyResources(this.comboBox_analogTriggerEdge, "comboBox_analogTriggerEdge");
			this.comboBox_analogTriggerEdge.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_analogTriggerEdge.FormattingEnabled = true;
			this.comboBox_analogTriggerEdge.Name = "comboBox_analogTriggerEdge";
			this.comboBox_analogTriggerEdge.Tag = "ParaConfig";
			resources.ApplyResources(this.label_triggerEdge, "label_triggerEdge");
			this.label_triggerEdge.Name = "label_triggerEdge";
			resources.ApplyResources(this.comboBox_triggercomparator, "comboBox_triggercomparator");
			this.comboBox_triggercomparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_triggercomparator.FormattingEnabled = true;
			this.comboBox_triggercomparator.Name = "comboBox_triggercomparator";
			this.comboBox_triggercomparator.Tag = "ParaConfig";
			this.comboBox_triggercomparator.SelectedIndexChanged += new EventHandler(this.comboBox_triggercomparator_SelectedIndexChanged);
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			resources.ApplyResources(this.comboBox_triggersource, "comboBox_triggersource");
			this.comboBox_triggersource.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_triggersource.FormattingEnabled = true;
			this.comboBox_triggersource.Name = "comboBox_triggersource";
			this.comboBox_triggersource.Tag = "ParaConfig";
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			resources.ApplyResources(this.comboBox_triggermode, "comboBox_triggermode");
			this.comboBox_triggermode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_triggermode.FormattingEnabled = true;
			this.comboBox_triggermode.Name = "comboBox_triggermode";
			this.comboBox_triggermode.Tag = "ParaConfig";
			this.comboBox_triggermode.SelectedIndexChanged += new EventHandler(this.comboBox_triggermode_SelectedIndexChanged);
			resources.ApplyResources(this.numericUpDown_highthreshold, "numericUpDown_highthreshold");
			this.numericUpDown_highthreshold.DecimalPlaces = 2;
			this.numericUpDown_highthreshold.Increment = 0.01m;
			this.numericUpDown_highthreshold.Maximum = 10m;
			this.numericUpDown_highthreshold.Minimum = -10m;
			this.numericUpDown_highthreshold.Name = "numericUpDown_highthreshold";
			this.numericUpDown_highthreshold.Tag = "ParaConfig";
			this.numericUpDown_highthreshold.Value = 3.0m;
			resources.ApplyResources(this.label_HighThreshold, "label_HighThreshold");
			this.label_HighThreshold.Name = "label_HighThreshold";
			resources.ApplyResources(this.numericUpDown_PreSamples, "numericUpDown_PreSamples");
			this.numericUpDown_PreSamples.Maximum = 10000000m;
			this.numericUpDown_PreSamples.Name = "numericUpDown_PreSamples";
			this.numericUpDown_PreSamples.Tag = "ParaConfig";
			resources.ApplyResources(this.comboBox_windowTriggerCondition, "comboBox_windowTriggerCondition");
			this.comboBox_windowTriggerCondition.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_windowTriggerCondition.FormattingEnabled = true;
			this.comboBox_windowTriggerCondition.Name = "comboBox_windowTriggerCondition";
			this.comboBox_windowTriggerCondition.Tag = "ParaConfig";
			resources.ApplyResources(this.label_PreSamples, "label_PreSamples");
			this.label_PreSamples.Name = "label_PreSamples";
			resources.ApplyResources(this.label_windowTriggerCondition, "label_windowTriggerCondition");
			this.label_windowTriggerCondition.Name = "label_windowTriggerCondition";
			resources.ApplyResources(this.label_LowThreshold, "label_LowThreshold");
			this.label_LowThreshold.Name = "label_LowThreshold";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			resources.ApplyResources(this.numericUpDown_LowThreshold, "numericUpDown_LowThreshold");
			this.numericUpDown_LowThreshold.DecimalPlaces = 2;
			this.numericUpDown_LowThreshold.Increment = 0.01m;
			this.numericUpDown_LowThreshold.Maximum = 10m;
			this.numericUpDown_LowThreshold.Minimum = -10m;
			this.numericUpDown_LowThreshold.Name = "numericUpDown_LowThreshold";
			this.numericUpDown_LowThreshold.Tag = "ParaConfig";
			resources.ApplyResources(this.comboBox1_enabletrigger, "comboBox1_enabletrigger");
			this.comboBox1_enabletrigger.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1_enabletrigger.FormattingEnabled = true;
			this.comboBox1_enabletrigger.Items.AddRange(new object[]
			{
				resources.GetString("comboBox1_enabletrigger.Items"),
				resources.GetString("comboBox1_enabletrigger.Items1")
			});
			this.comboBox1_enabletrigger.Name = "comboBox1_enabletrigger";
			this.comboBox1_enabletrigger.Tag = "ParaConfig";
			this.comboBox1_enabletrigger.SelectedIndexChanged += new EventHandler(this.comboBox1_enabletrigger_SelectedIndexChanged);
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			resources.ApplyResources(this.cbRange, "cbRange");
			this.cbRange.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbRange.FormattingEnabled = true;
			this.cbRange.Items.AddRange(new object[]
			{
				resources.GetString("cbRange.Items"),
				resources.GetString("cbRange.Items1"),
				resources.GetString("cbRange.Items2"),
				resources.GetString("cbRange.Items3"),
				resources.GetString("cbRange.Items4"),
				resources.GetString("cbRange.Items5")
			});
			this.cbRange.Name = "cbRange";
			resources.ApplyResources(this.cbMode, "cbMode");
			this.cbMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbMode.FormattingEnabled = true;
			this.cbMode.Items.AddRange(new object[]
			{
				resources.GetString("cbMode.Items"),
				resources.GetString("cbMode.Items1"),
				resources.GetString("cbMode.Items2")
			});
			this.cbMode.Name = "cbMode";
			this.cbMode.SelectedIndexChanged += new EventHandler(this.cbMode_SelectedIndexChanged);
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this.tbx_ChannelsConfig, "tbx_ChannelsConfig");
			this.tbx_ChannelsConfig.Name = "tbx_ChannelsConfig";
			resources.ApplyResources(this.numSampleToAcq, "numSampleToAcq");
			this.numSampleToAcq.Maximum = 1000000m;
			this.numSampleToAcq.Name = "numSampleToAcq";
			this.numSampleToAcq.Value = 1000000m;
			resources.ApplyResources(this.numSampleRate, "numSampleRate");
			this.numSampleRate.Maximum = 125000000m;
			this.numSampleRate.Minimum = 2000m;
			this.numSampleRate.Name = "numSampleRate";
			this.numSampleRate.Value = 20000000m;
			resources.ApplyResources(this.comboBox_coupling, "comboBox_coupling");
			this.comboBox_coupling.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_coupling.FormattingEnabled = true;
			this.comboBox_coupling.Name = "comboBox_coupling";
			this.comboBox_coupling.Tag = "ParaConfig";
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			resources.ApplyResources(this.comboBox_impendance, "comboBox_impendance");
			this.comboBox_impendance.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_impendance.FormattingEnabled = true;
			this.comboBox_impendance.Name = "comboBox_impendance";
			this.comboBox_impendance.Tag = "ParaConfig";
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			resources.ApplyResources(this.numericUpDown_b, "numericUpDown_b");
			this.numericUpDown_b.Maximum = 100000000m;
			this.numericUpDown_b.Minimum = -100000000m;
			this.numericUpDown_b.Name = "numericUpDown_b";
			resources.ApplyResources(this.numericUpDown_a, "numericUpDown_a");
			this.numericUpDown_a.Maximum = 100000000m;
			this.numericUpDown_a.Minimum = -100000000m;
			this.numericUpDown_a.Name = "numericUpDown_a";
			this.numericUpDown_a.Value = 1m;
			resources.ApplyResources(this.btn_cancel, "btn_cancel");
			this.btn_cancel.BackColor = SystemColors.Control;
			this.btn_cancel.BackgroundStyle = BackgroundStyle.Vertical;
			this.btn_cancel.BorderColor = Color.Silver;
			this.btn_cancel.BorderRadius = 20;
			this.btn_cancel.BorderThickness = 1;
			this.btn_cancel.ButtonColor = Color.FromArgb(154, 180, 205);
			this.btn_cancel.ButtonColor2 = Color.Silver;
			this.btn_cancel.ButtonImage = (Image)resources.GetObject("btn_cancel.ButtonImage");
			this.btn_cancel.DialogResult = DialogResult.Cancel;
			this.btn_cancel.ImageSize = new Size(24, 24);
			this.btn_cancel.ImageStretch = false;
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.PreSetImage = EasyButton.ButtonPresetImage.None;
			this.btn_cancel.Shadow = true;
			this.btn_cancel.ThreeDimensional = false;
			this.btn_cancel.UseVisualStyleBackColor = false;
			this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
			resources.ApplyResources(this.btn_Check, "btn_Check");
			this.btn_Check.BackColor = SystemColors.Control;
			this.btn_Check.BackgroundStyle = BackgroundStyle.Vertical;
			this.btn_Check.BorderColor = Color.Silver;
			this.btn_Check.BorderRadius = 20;
			this.btn_Check.BorderThickness = 1;
			this.btn_Check.ButtonColor = Color.FromArgb(154, 180, 205);
			this.btn_Check.ButtonColor2 = Color.Silver;
			this.btn_Check.ButtonImage = (Image)resources.GetObject("btn_Check.ButtonImage");
			this.btn_Check.ImageSize = new Size(24, 24);
			this.btn_Check.ImageStretch = false;
			this.btn_Check.Name = "btn_Check";
			this.btn_Check.PreSetImage = EasyButton.ButtonPresetImage.None;
			this.btn_Check.Shadow = true;
			this.btn_Check.ThreeDimensional = false;
			this.btn_Check.UseVisualStyleBackColor = false;
			this.btn_Check.Click += new EventHandler(this.btn_Check_Click);
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.numericUpDown_b);
			this.Controls.Add(this.numericUpDown_a);
			this.Controls.Add(this.comboBox_coupling);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBox_impendance);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.groupBox1_triggerparam);
			this.Controls.Add(this.comboBox1_enabletrigger);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cbRange);
			this.Controls.Add(this.btn_Check);
			this.Controls.Add(this.cbMode);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbx_ChannelsConfig);
			this.Controls.Add(this.numSampleToAcq);
			this.Controls.Add(this.numSampleRate);
			this.Name = "JYPCIe9818AIConfigForm";
			this.Load += new EventHandler(this.JYPCIe9818AIConfigForm_Load);
			this.groupBox1_triggerparam.ResumeLayout(false);
			this.groupBox1_triggerparam.PerformLayout();
			((ISupportInitialize)this.numericUpDown_highthreshold).EndInit();
			((ISupportInitialize)this.numericUpDown_PreSamples).EndInit();
			((ISupportInitialize)this.numericUpDown_LowThreshold).EndInit();
			((ISupportInitialize)this.numSampleToAcq).EndInit();
			((ISupportInitialize)this.numSampleRate).EndInit();
			((ISupportInitialize)this.numericUpDown_b).EndInit();
			((ISupportInitialize)this.numericUpDown_a).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
