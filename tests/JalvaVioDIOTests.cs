using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using JalvaVio.DIO;
using Xunit;

namespace Tests
{
    // Digital I/O (DIOMainView and the SP DI/DO tasks) and the counter forms of 022, driven through
    // their own handlers against the stand-ins.
    public class JalvaVioDIOTests
    {
        // Grid columns: config 2..9 L0..L7, 10 AllI, 11 AllO; IO 1..8 L0..L7, 9 All1, 10 All0.
        const int ConfigL0 = 2, AllI = 10, AllO = 11, IOL0 = 1, All1 = 9, All0 = 10;

        static object Call(object o, string method, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        static void ConfigClick(DIOMainView view, int column, int row) =>
            Call(view, "dgvDIO_Config_CellContentClick", Field<DataGridView>(view, "dgvDIO_Config"), new DataGridViewCellEventArgs(column, row));

        static void IOClick(DIOMainView view, int column, int row) =>
            Call(view, "dgvDIO_Output_CellClick", Field<DataGridView>(view, "dgvDIO_IO"), new DataGridViewCellEventArgs(column, row));

        static void Start(DIOMainView view) => Call(view, "btnDigitalIOStart_Click", view, EventArgs.Empty);
        static void Stop(DIOMainView view) => Call(view, "btnDigitalIOStop_Click", view, EventArgs.Empty);
        static void Tick(DIOMainView view) => Call(view, "tmrDigitalIn_Tick", view, EventArgs.Empty);

        static DIOMainView OpenDIO(string deviceName)
        {
            var view = new DIOMainView(deviceName);
            Call(view, "DIView_Load", view, EventArgs.Empty);
            return view;
        }

        static object IOTag(DIOMainView view, int row, int line) => Field<DataGridView>(view, "dgvDIO_IO").Rows[row].Cells[IOL0 + line].Tag;

        /// <summary>
        /// Port 0 starts as an output on by-port and by-line cards: one view writes it, and a
        /// second view of the card (as when the device is opened again) switches it to input and
        /// reads line 0.
        /// </summary>
        static object WriteThenRead(string deviceName, int level)
        {
            using (var writer = OpenDIO(deviceName))
            {
                Field<DataGridView>(writer, "dgvDIO_Config").Rows[0].Cells[1].Value = true;
                Start(writer);
                IOClick(writer, level, 0);
                Stop(writer);
            }
            using (var reader = OpenDIO(deviceName))
            {
                Field<DataGridView>(reader, "dgvDIO_Config").Rows[0].Cells[1].Value = true;
                ConfigClick(reader, AllI, 0);
                Start(reader);
                Tick(reader);
                Stop(reader);
                return IOTag(reader, 0, 0);
            }
        }

        // One configurable card per driver (002, 005, 006, 007, 012, 017 and the 5711 stand-in):
        // what DO wrote comes back on DI. The Simulation board's DI gives nothing back.
        [Theory]
        [InlineData("OBNORIA:0", "1")]
        [InlineData("JYPCIe5315:0", "1")]
        [InlineData("JYPCIe5321:0", "1")]
        [InlineData("JYPCIe5510:0", "1")]
        [InlineData("AlsaDex:0", "1")]
        [InlineData("JYPXI62022:0", "1")]
        [InlineData("JYPXIe5711:0", "1")]
        [InlineData("Simulation:0", "0")]
        public void OutputLevelsReadBackAfterSwitchToInput(string deviceName, string high)
        {
            Assert.Equal(high, WriteThenRead(deviceName, All1));
            Assert.Equal("0", WriteThenRead(deviceName, All0));
        }

        // Cards with fixed input and output rows (023, 024, 025 and the USB-61902/61903, PXI-62206
        // stand-ins): while running, the first input row reads what All1/All0 drove on the outputs.
        [Theory]
        [InlineData("JYUSB61210:0")]
        [InlineData("ELDETO:0")]
        [InlineData("JYUSB67230:0")]
        [InlineData("JYUSB61902:0")]
        [InlineData("JYUSB61903:0")]
        [InlineData("JYPXI62206:0")]
        public void OutputLevelsReadBackOnInputRows(string deviceName)
        {
            using (var view = OpenDIO(deviceName))
            {
                var io = Field<DataGridView>(view, "dgvDIO_IO");
                foreach (DataGridViewRow row in Field<DataGridView>(view, "dgvDIO_Config").Rows)
                    row.Cells[1].Value = true;
                Start(view);
                foreach (var level in new[] { All1, All0 })
                {
                    for (int r = 0; r < io.Rows.Count; r++)
                        IOClick(view, level, r);
                    Tick(view);
                    Assert.Equal(level == All1 ? "1" : "0", IOTag(view, 0, 0));
                }
                Stop(view);
            }
        }

        [Fact]
        public void SixteenLinePortReadsItsUpperLines()
        {
            using (var view = OpenDIO("JYUSB67230:0"))
            {
                // Rows: InputPort0/L0:L7, InputPort0/L8:L15, OutputPort0/L0:L7, OutputPort0/L8:L15.
                Field<DataGridView>(view, "dgvDIO_Config").Rows[1].Cells[1].Value = true;
                Start(view);
                IOClick(view, All0, 2);
                IOClick(view, IOL0 + 5, 3);
                Tick(view);
                Stop(view);
                Assert.Equal("1", IOTag(view, 1, 5));
                Assert.Equal("0", IOTag(view, 1, 4));
            }
        }

        [Fact]
        public void StopEndsPollingAndWriting()
        {
            using (var view = OpenDIO("JYUSB61902:0"))
            {
                Field<DataGridView>(view, "dgvDIO_Config").Rows[0].Cells[1].Value = true;
                Start(view);
                Assert.True(Field<System.Windows.Forms.Timer>(view, "tmrDigitalIn").Enabled);
                IOClick(view, All0, 1);
                Tick(view);
                Assert.Equal("0", IOTag(view, 0, 2));
                Stop(view);
                Assert.False(Field<System.Windows.Forms.Timer>(view, "tmrDigitalIn").Enabled);
                // Line 2 of OutputPort0 turns high on the grid only: nothing is written or read.
                IOClick(view, IOL0 + 2, 1);
                Assert.Equal((int)DIODStatus.HighLevel, IOTag(view, 1, 2));
                Tick(view);
                Assert.Equal("0", IOTag(view, 0, 2));
            }
        }

        [Fact]
        public void DirectionFollowsTheCardsConfigType()
        {
            // By port: one L click turns the whole port to output.
            using (var view = OpenDIO("JYPCIe5510:0"))
            {
                ConfigClick(view, ConfigL0 + 3, 1);
                Assert.Equal((int)DIODirection.Output, Field<DataGridView>(view, "dgvDIO_Config").Rows[1].Cells[ConfigL0].Tag);
                Assert.Equal((int)DIODStatus.LowLevel, IOTag(view, 1, 7));
            }
            // By line: only the clicked line turns (lines 0 and 1 start as outputs).
            using (var view = OpenDIO("JYPXI62022:0"))
            {
                var config = Field<DataGridView>(view, "dgvDIO_Config");
                ConfigClick(view, ConfigL0 + 2, 0);
                Assert.Equal((int)DIODirection.Output, config.Rows[0].Cells[ConfigL0 + 2].Tag);
                Assert.Equal((int)DIODirection.Input, config.Rows[0].Cells[ConfigL0 + 3].Tag);
                ConfigClick(view, ConfigL0, 0);
                Assert.Equal((int)DIODirection.Input, config.Rows[0].Cells[ConfigL0].Tag);
            }
            // Fixed inputs and outputs refuse the click.
            using (var view = OpenDIO("JYUSB61902:0"))
            {
                ConfigClick(view, AllO, 0);
                Assert.Equal((int)DIODirection.Input, Field<DataGridView>(view, "dgvDIO_Config").Rows[0].Cells[ConfigL0].Tag);
            }
        }

        static Form OpenCounterForm(Type formType)
        {
            var form = (Form)Activator.CreateInstance(formType, (object)"0", 0);
            form.Show();
            return form;
        }

        static string Text(Form form, string control) => Field<Control>(form, control).Text;

        // Counter 0 of the 5211 stand-in counts 1 a sample; the USB-61902/61903 stand-ins count a
        // 1 kHz clock.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CICounting))]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CICounting))]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CICounting))]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CICounting))]
        public void EdgeCountingCountsUp(Type formType)
        {
            using (var form = OpenCounterForm(formType))
            {
                Call(form, "button_start_Click", form, EventArgs.Empty);
                Assert.True(Field<System.Windows.Forms.Timer>(form, "timer1").Enabled);
                Thread.Sleep(20);
                Call(form, "timer1_Tick", form, EventArgs.Empty);
                Assert.True(uint.Parse(Text(form, "textBox_countValue")) >= 1);
                Call(form, "button_stop_Click", form, EventArgs.Empty);
                Assert.False(Field<System.Windows.Forms.Timer>(form, "timer1").Enabled);
            }
        }

        // The stand-ins measure a 1 kHz input: the 5211 one high 0.6 ms and low 0.4 ms, the
        // USB-61902/61903 ones at 50 % duty. Type 0 is frequency, 1 period, 2 pulse.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CIMeasure), "0.0006")]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CIMeasure), "0.0006")]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CIMeasure), "0.0005")]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CIMeasure), "0.0005")]
        public void FrequencyPeriodAndPulseMeasured(Type formType, string pulse)
        {
            using (var form = OpenCounterForm(formType))
            {
                // The 5211 forms start a task polled by a timer; the USB ones read once per click.
                bool polled = formType.GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic) != null;
                string[] expected = { "1000", "0.001", pulse };
                for (int k = 0; k < expected.Length; k++)
                {
                    Field<ComboBox>(form, "cbMeasType").SelectedIndex = k;
                    Call(form, "Start_Click", form, EventArgs.Empty);
                    if (polled)
                    {
                        Call(form, "timer1_Tick", form, EventArgs.Empty);
                        Call(form, "Stop_Click", form, EventArgs.Empty);
                    }
                    Assert.Equal(double.Parse(expected[k]), double.Parse(Text(form, "textBox_measureValue")), 9);
                }
                if (polled)
                    Assert.Equal(0.0004, double.Parse(Text(form, "textBox_LowDuration")), 9);
            }
        }

        // The 5211 forms write the pulse before Start and stop by themselves once the stand-in
        // reports the train (one pulse) sent.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CO))]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CO))]
        public void PulseTrainStopsOnceSent(Type formType)
        {
            using (var form = OpenCounterForm(formType))
            {
                Call(form, "button_start_Click", form, EventArgs.Empty);
                Assert.False(Field<Button>(form, "btStart").Enabled);
                Call(form, "timer1_Tick", form, EventArgs.Empty);
                Assert.True(Field<Button>(form, "btStart").Enabled);
                Assert.False(Field<System.Windows.Forms.Timer>(form, "timer1").Enabled);
            }
        }

        [Fact]
        public void PulseFrequencyAndDutyReachTheTask()
        {
            using (var form = OpenCounterForm(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CO)))
            {
                Field<NumericUpDown>(form, "numHigh_Freq").Value = 2000;
                Field<NumericUpDown>(form, "numLow_DC").Value = 0.25M;
                Field<NumericUpDown>(form, "numericUpDown_pulseTimes").Value = 10;
                Call(form, "button_start_Click", form, EventArgs.Empty);
                var task = Field<JYUSB61902.JYUSB61902COTask>(form, "cotask");
                Assert.Equal(JYUSB61902.COMode.TP, task.Mode);
                Assert.Equal(2000, task.Pulse.DutyCycleFrequency.Frequency);
                Assert.Equal(0.25, task.Pulse.DutyCycleFrequency.DutyCycle);
                Assert.Equal(10U, task.Pulse.Count);
                Assert.False(Field<GroupBox>(form, "groupBox_genPara").Enabled);
                Call(form, "button_stop_Click", form, EventArgs.Empty);
                Assert.True(Field<GroupBox>(form, "groupBox_genPara").Enabled);
            }
        }

        // A frequency/duty pulse is refused in the modes that take one value: the form turns it to
        // ticks, and choosing frequency again gives time.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CO), "FrequencyDivision", "Tick", "Time")]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CO), "PulseFreq", "PulseTick", "PulseTime")]
        public void FrequencyPulseRefusedInSingleValueModes(Type formType, string mode, string tick, string time)
        {
            using (var form = OpenCounterForm(formType))
            {
                var unit = Field<ComboBox>(form, "cbPulseUnitType");
                Field<ComboBox>(form, "cbAppType").Text = mode;
                Assert.Equal(tick, unit.Text);
                Assert.False(Field<NumericUpDown>(form, "numLow_DC").Enabled);
                unit.SelectedIndex = 0;
                Assert.Equal(time, unit.Text);
            }
        }
    }
}
