using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using JalvaVio;
using JalvaVio.DIO;
using WeifenLuo.WinFormsUI.Docking;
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

        static DataGridView Config(DIOMainView view) => Field<DataGridView>(view, "dgvDIO_Config");
        static void ConfigClick(DIOMainView view, int column, int row) =>
            Call(view, "dgvDIO_Config_CellContentClick", Config(view), new DataGridViewCellEventArgs(column, row));
        static void IOClick(DIOMainView view, int column, int row) =>
            Call(view, "dgvDIO_Output_CellClick", Field<DataGridView>(view, "dgvDIO_IO"), new DataGridViewCellEventArgs(column, row));
        static void Start(DIOMainView view) => Call(view, "btnDigitalIOStart_Click", view, EventArgs.Empty);
        static void Stop(DIOMainView view) => Call(view, "btnDigitalIOStop_Click", view, EventArgs.Empty);
        static void Tick(DIOMainView view) => Call(view, "tmrDigitalIn_Tick", view, EventArgs.Empty);
        static object IOTag(DIOMainView view, int row, int line) => Field<DataGridView>(view, "dgvDIO_IO").Rows[row].Cells[IOL0 + line].Tag;

        static DIOMainView OpenDIO(string deviceName)
        {
            var view = new DIOMainView(deviceName);
            Call(view, "DIView_Load", view, EventArgs.Empty);
            return view;
        }

        // One configurable card per driver: port 0 is set to output and driven high, then low; set
        // back to input it reads what was written. The Simulation board's DI gives nothing back.
        [Theory]
        [InlineData("OBNORIA:0", "1")]
        [InlineData("JYPCIe5315:0", "1")]
        [InlineData("JYPCIe5321:0", "1")]
        [InlineData("JYPCIe5510:0", "1")]
        [InlineData("AlsaDex:0", "1")]
        [InlineData("JYPXI62022:0", "1")]
        [InlineData("JYPCIe5711:0", "1")]
        [InlineData("Simulation:0", "0")]
        public void PortWrittenAsOutputReadsBackAsInput(string deviceName, string high)
        {
            var view = OpenDIO(deviceName);
            Config(view).Rows[0].Cells[1].Value = true;
            foreach (var level in new[] { All1, All0 })
            {
                ConfigClick(view, AllO, 0);
                Start(view);
                IOClick(view, level, 0);
                Stop(view);
                ConfigClick(view, AllI, 0);
                Start(view);
                Tick(view);
                Stop(view);
                Assert.Equal(level == All1 ? high : "0", IOTag(view, 0, 0));
            }
            view.Dispose();
        }

        // Cards with fixed input and output rows: while running, the first input row reads what
        // All1/All0 drove on the outputs.
        [Theory]
        [InlineData("JYPCIe5113:0")]
        [InlineData("JYUSB61210:0")]
        [InlineData("ELDETO:0")]
        [InlineData("JYUSB67230:0")]
        [InlineData("JYUSB61902:0")]
        [InlineData("JYUSB61903:0")]
        [InlineData("JYPXI62206:0")]
        public void OutputRowsReadBackOnInputRows(string deviceName)
        {
            var view = OpenDIO(deviceName);
            foreach (DataGridViewRow row in Config(view).Rows)
                row.Cells[1].Value = true;
            Start(view);
            foreach (var level in new[] { All1, All0 })
            {
                for (int r = 0; r < Config(view).Rows.Count; r++)
                    IOClick(view, level, r);
                Tick(view);
                Assert.Equal(level == All1 ? "1" : "0", IOTag(view, 0, 0));
            }
            Stop(view);
            view.Dispose();
        }

        [Fact]
        public void SixteenLinePortReadsItsUpperLines()
        {
            var view = OpenDIO("JYUSB67230:0");
            // Rows: InputPort0/L0:L7, InputPort0/L8:L15, OutputPort0/L0:L7, OutputPort0/L8:L15.
            Config(view).Rows[1].Cells[1].Value = true;
            Start(view);
            IOClick(view, All0, 2);
            IOClick(view, IOL0 + 5, 3);
            Tick(view);
            Stop(view);
            Assert.Equal("1", IOTag(view, 1, 5));
            Assert.Equal("0", IOTag(view, 1, 4));
            view.Dispose();
        }

        // Stop ends polling and writing and releases the lines (the ELDETO driver reserves them
        // while its tasks run); the next Start writes the grid's new levels on the same lines and
        // reads them (the driver skips lines it holds, so a restart must not keep the old ones).
        [Fact]
        public void StopEndsPollingAndTheNextStartRunsAgain()
        {
            var view = OpenDIO("ELDETO:0");
            foreach (DataGridViewRow row in Config(view).Rows)
                row.Cells[1].Value = true;
            Start(view);
            IOClick(view, IOL0, 1);
            Tick(view);
            Stop(view);
            Assert.False(Field<System.Windows.Forms.Timer>(view, "tmrDigitalIn").Enabled);
            // L0 of OutputPort0 turns low and L1 high on the grid only: nothing is written or read.
            IOClick(view, IOL0, 1);
            IOClick(view, IOL0 + 1, 1);
            Tick(view);
            Assert.Equal((int)DIODStatus.HighLevel, IOTag(view, 1, 1));
            Assert.Equal("0", IOTag(view, 0, 1));
            Start(view);
            Tick(view);
            Stop(view);
            Assert.Equal(new object[] { "0", "1", "0", "0" }, new[] { 0, 1, 2, 3 }.Select(l => IOTag(view, 0, l)));
            view.Dispose();
        }

        // Ports 0 to 2 driven by one view (L0 high, L1 high, L0 high), then ports 1 and 2 read
        // together by another: each row shows its own port's lines. Ports of 8 lines (5500), two
        // (5310, 5320) and one (PXIe-5113).
        [Theory]
        [InlineData("JYPXIe5510:0", 2)]
        [InlineData("JYPCIe5315:0", 2)]
        [InlineData("JYPCIe5321:0", 2)]
        [InlineData("JYPXIe5113:0", 1)]
        public void TwoInputPortsReadTheirOwnLines(string deviceName, int lines)
        {
            var view = OpenDIO(deviceName);
            for (int r = 0; r < 3; r++)
            {
                Config(view).Rows[r].Cells[1].Value = true;
                ConfigClick(view, AllO, r);
            }
            Start(view);
            IOClick(view, IOL0, 0);
            IOClick(view, IOL0 + 1, 1);
            IOClick(view, IOL0, 2);
            Stop(view);
            view.Dispose();
            view = OpenDIO(deviceName);
            Config(view).Rows[1].Cells[1].Value = true;
            Config(view).Rows[2].Cells[1].Value = true;
            Start(view);
            Tick(view);
            Stop(view);
            var cells = new[] { 1, 2 }.SelectMany(r => Enumerable.Range(0, lines).Select(l => new { r, l }));
            Assert.Equal(cells.Select(c => (c.r + c.l) % 2 == 0 ? "1" : "0"), cells.Select(c => IOTag(view, c.r, c.l)));
            view.Dispose();
        }

        // Port 0 driven L0 high and port 1 L1 high, then one view reads Port 1 alone, Ports 0 and 1,
        // and Port 0 alone, with Stop between: each run reads its own ports (5500 family).
        [Fact]
        public void RestartWithOtherPortsReadsTheViewsPorts()
        {
            var view = OpenDIO("JYPXIe5510:0");
            for (int r = 0; r < 2; r++)
            {
                Config(view).Rows[r].Cells[1].Value = true;
                ConfigClick(view, AllO, r);
            }
            Start(view);
            IOClick(view, IOL0, 0);
            IOClick(view, IOL0 + 1, 1);
            Stop(view);
            ConfigClick(view, AllI, 0);
            ConfigClick(view, AllI, 1);
            foreach (var rows in new[] { new[] { 1 }, new[] { 0, 1 }, new[] { 0 } })
            {
                for (int r = 0; r < 2; r++)
                    Config(view).Rows[r].Cells[1].Value = rows.Contains(r);
                Start(view);
                Tick(view);
                Stop(view);
                var cells = rows.SelectMany(r => new[] { 0, 1 }.Select(l => new { r, l }));
                Assert.Equal(cells.Select(c => (c.r + c.l) % 2 == 0 ? "1" : "0"), cells.Select(c => IOTag(view, c.r, c.l)));
            }
            view.Dispose();
        }

        // Stop, then Start with other lines on a card set by line (PCIe-5711): L1 driven high and L2
        // low, then both read back as inputs while L0 turns to an output.
        [Fact]
        public void RestartWithOtherLinesRunsOnTheViewsLines()
        {
            var view = OpenDIO("JYPCIe5711:0");
            Config(view).Rows[0].Cells[1].Value = true;
            foreach (var line in new[] { 0, 1, 2 })
                ConfigClick(view, ConfigL0 + line, 0);
            Start(view);
            IOClick(view, IOL0 + 1, 0);
            Stop(view);
            foreach (var line in new[] { 0, 1, 2 })
                ConfigClick(view, ConfigL0 + line, 0);
            Start(view);
            Tick(view);
            Stop(view);
            Assert.Equal(new object[] { "1", "0" }, new[] { IOTag(view, 0, 1), IOTag(view, 0, 2) });
            view.Dispose();
        }

        [Fact]
        public void DirectionFollowsTheCardsConfigType()
        {
            // By port: one L click turns the whole port to output.
            var view = OpenDIO("JYPCIe5510:0");
            ConfigClick(view, ConfigL0 + 3, 1);
            Assert.Equal((int)DIODirection.Output, Config(view).Rows[1].Cells[ConfigL0].Tag);
            view.Dispose();
            // By line: only the clicked line turns (line 0 starts as output).
            view = OpenDIO("JYPXI62022:0");
            ConfigClick(view, ConfigL0 + 2, 0);
            Assert.Equal((int)DIODirection.Output, Config(view).Rows[0].Cells[ConfigL0 + 2].Tag);
            Assert.Equal((int)DIODirection.Input, Config(view).Rows[0].Cells[ConfigL0 + 3].Tag);
            view.Dispose();
            // Fixed inputs and outputs refuse the click.
            view = OpenDIO("JYUSB61902:0");
            ConfigClick(view, AllO, 0);
            Assert.Equal((int)DIODirection.Input, Config(view).Rows[0].Cells[ConfigL0].Tag);
            view.Dispose();
        }

        // The workspace's GPIO buttons: DI and DO open the one DIO view, CI the counting and measure
        // forms, CO the pulse form, all docked beside the device.
        [Fact]
        public void GpioButtonsOpenTheDIOViewAndTheCounterForms()
        {
            MainFrameForm.GetInstance().ShowMainFrameForm("JYUSB61903:0");
            MainDAQForm df = MainDAQForm.OpenedDeviceList["JYUSB61903:0"];
            df.ShowDI();
            df.ShowCI();
            df.ShowCO();
            var view = Field<DIOMainView>(df, "_dioView");
            var forms = Field<Dictionary<string, DockContent>>(df, "_cioForms");
            Assert.Equal(DockState.Document, view.DockState);
            Assert.IsType<JalvaVio.CIO.JYUSB61903.JYUSB61903CICounting>(forms["Counting"]);
            Assert.IsType<JalvaVio.CIO.JYUSB61903.JYUSB61903CIMeasure>(forms["Measure"]);
            Assert.IsType<JalvaVio.CIO.JYUSB61903.JYUSB61903CO>(forms["CO"]);
            Assert.All(forms.Values, f => Assert.Equal(DockState.Document, f.DockState));
            foreach (var form in forms.Values)
                form.Close();
            view.Dispose();
            df.Close();
        }

        // The counter forms open on board 0, counter 0 unless given; closing one stops its task (its own FormClosing).
        static Form OpenCounterForm(Type formType, int counter = 0)
        {
            var form = (Form)Activator.CreateInstance(formType, (object)"0", counter);
            form.Show();
            return form;
        }

        static void Click(Form form, string handler) => Call(form, handler, form, EventArgs.Empty);
        static string Text(Form form, string control) => Field<Control>(form, control).Text;

        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CICounting))]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CICounting))]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CICounting))]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CICounting))]
        public void EdgeCountingCountsUp(Type formType)
        {
            var form = OpenCounterForm(formType);
            Click(form, "button_start_Click");
            Thread.Sleep(20);
            Click(form, "timer1_Tick");
            Assert.True(uint.Parse(Text(form, "textBox_countValue")) >= 1);
            Click(form, "button_stop_Click");
            Assert.False(Field<System.Windows.Forms.Timer>(form, "timer1").Enabled);
            form.Close();
        }

        // The stand-ins measure a 1 kHz input: the 5211 one high 0.6 ms and low 0.4 ms, the
        // USB-61902/61903 ones at 50 % duty. Type 0 is frequency, 1 period, 2 pulse.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CIMeasure), 0.0006)]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CIMeasure), 0.0006)]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CIMeasure), 0.0005)]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CIMeasure), 0.0005)]
        public void FrequencyPeriodAndPulseMeasured(Type formType, double pulse)
        {
            var form = OpenCounterForm(formType);
            // The 5211 forms start a task polled by a timer; the USB ones read once per click.
            bool polled = formType.GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic) != null;
            double[] expected = { 1000, 0.001, pulse };
            for (int k = 0; k < expected.Length; k++)
            {
                Field<ComboBox>(form, "cbMeasType").SelectedIndex = k;
                Click(form, "Start_Click");
                if (polled)
                {
                    Click(form, "timer1_Tick");
                    Click(form, "Stop_Click");
                }
                Assert.Equal(expected[k], double.Parse(Text(form, "textBox_measureValue")), 9);
            }
            if (polled)
                Assert.Equal(0.0004, double.Parse(Text(form, "textBox_LowDuration")), 9);
            form.Close();
        }

        // The clock source, edge and rate chosen on a USB-61902/61903 measure form reach its task on Start.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CIMeasure), "Other")]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CIMeasure), "ExtClk")]
        public void MeasureClockChosenReachesTheTask(Type formType, string external)
        {
            var form = OpenCounterForm(formType);
            Field<ComboBox>(form, "cbClkSrc").Text = external;
            Field<ComboBox>(form, "cbClkEdge").Text = "Falling";
            Field<NumericUpDown>(form, "numExtClkRate").Value = 50;
            Click(form, "Start_Click");
            var task = Field<object>(form, "citask");
            var measure = task.GetType().GetProperty("Measure").GetValue(task);
            object Get(string name) => measure.GetType().GetProperty(name).GetValue(measure);
            Assert.Equal(external, Get("ClockSource").ToString());
            Assert.Equal("Falling", Get("ClockEdge").ToString());
            Assert.Equal(50.0, Get("ExternalClockRate"));
            form.Close();
        }

        // Start pressed again while measuring, then closing the form while measuring, leaves the
        // counter free for the next task.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CIMeasure))]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CIMeasure))]
        public void MeasureStartedAgainOrClosedFreesTheCounter(Type formType)
        {
            var form = OpenCounterForm(formType);
            Click(form, "Start_Click");
            Click(form, "Start_Click");
            Click(form, "timer1_Tick");
            form.Close();
            var task = new MELDALIA.JY5211CITask(0, 0);
            task.Start();
            task.Stop();
        }

        // A 5211 measure form reports a Start on a counter another task holds and keeps Start
        // usable; a read that times out (the stand-in's counter 7 has no input) is reported once and
        // ends the polling.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CIMeasure))]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CIMeasure))]
        public void MeasureFailureReportedAndStartStaysUsable(Type formType)
        {
            var form = OpenCounterForm(formType, 7);
            var busy = new MELDALIA.JY5211CITask(0, 7);
            busy.Start();
            Assert.Contains("reserved", JalvaVioAIConfigTests.ClickOK(form, "Start_Click"));
            Assert.True(Field<Button>(form, "Start").Enabled);
            busy.Stop();
            Click(form, "Start_Click");
            Assert.Contains("-10806", JalvaVioAIConfigTests.ClickOK(form, "timer1_Tick"));
            Assert.False(Field<System.Windows.Forms.Timer>(form, "timer1").Enabled);
            form.Close();
        }

        // The 5211 forms write the pulse before Start and stop by themselves once the stand-in
        // reports the train (one pulse) sent.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYPCIe5211.JYPCIe5211CO))]
        [InlineData(typeof(JalvaVio.CIO.JYPXIe5211.JYPXIe5211CO))]
        public void PulseTrainStopsOnceSent(Type formType)
        {
            var form = OpenCounterForm(formType);
            Click(form, "button_start_Click");
            Assert.False(Field<Button>(form, "btStart").Enabled);
            Thread.Sleep(20);
            Click(form, "timer1_Tick");
            Assert.True(Field<Button>(form, "btStart").Enabled);
            form.Close();
        }

        [Fact]
        public void PulseFrequencyAndDutyReachTheTask()
        {
            var form = OpenCounterForm(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CO));
            Field<NumericUpDown>(form, "numHigh_Freq").Value = 2000;
            Field<NumericUpDown>(form, "numLow_DC").Value = 0.25M;
            Field<NumericUpDown>(form, "numericUpDown_pulseTimes").Value = 10;
            Click(form, "button_start_Click");
            var pulse = Field<JYUSB61902.JYUSB61902COTask>(form, "cotask").Pulse;
            Assert.Equal(2000, pulse.DutyCycleFrequency.Frequency);
            Assert.Equal(0.25, pulse.DutyCycleFrequency.DutyCycle);
            Assert.Equal(10U, pulse.Count);
            Click(form, "button_stop_Click");
            form.Close();
        }

        // A frequency/duty pulse is refused in the modes that take one value: the form turns it to
        // ticks, and choosing frequency again gives time.
        [Theory]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61902.JYUSB61902CO), "FrequencyDivision", "Tick", "Time")]
        [InlineData(typeof(JalvaVio.CIO.JYUSB61903.JYUSB61903CO), "PulseFreq", "PulseTick", "PulseTime")]
        public void FrequencyPulseRefusedInSingleValueModes(Type formType, string mode, string tick, string time)
        {
            var form = OpenCounterForm(formType);
            var unit = Field<ComboBox>(form, "cbPulseUnitType");
            Field<ComboBox>(form, "cbAppType").Text = mode;
            Assert.Equal(tick, unit.Text);
            unit.SelectedIndex = 0;
            Assert.Equal(time, unit.Text);
            form.Close();
        }
    }
}
