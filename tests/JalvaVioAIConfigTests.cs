using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaVio.AI;
using JalvaVio.AITask;
using JalvaVio.Device;
using Xunit;

namespace Tests
{
    public class JalvaVioAIConfigTests
    {
        /// <summary>
        /// Creates board 0's AI task as the workspace does and opens the card's config form from the device table.
        /// </summary>
        static Form OpenConfigForm(SupportDeviceType type, out AITaskGlobalInfo info)
        {
            string name = type + ":0";
            info = AITaskGlobalInfo.GetInstance(name);
            info.IsDaqReady = false;
            info.AITask = (SPAITaskBase)Activator.CreateInstance(DeviceConfig.Devices[type].AITaskType, 0);
            return ShowConfigForm(type);
        }

        /// <summary>
        /// Opens the card's config form again on board 0's existing task, as the workspace does.
        /// </summary>
        static Form ShowConfigForm(SupportDeviceType type)
        {
            var form = (Form)Activator.CreateInstance(DeviceConfig.Devices[type].AITaskConfigFormType, type + ":0");
            form.Show();
            return form;
        }

        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Clicks OK through the form's own handler; a message box it raises is closed and its text returned.
        /// </summary>
        internal static string ClickOK(Form form, string handlerName = "btn_Check_Click")
        {
            string shown = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    shown = string.Join(" ", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)));
                    box.Close();
                }
            };
            timer.Start();
            MethodInfo handler = null;
            for (Type t = form.GetType(); handler == null; t = t.BaseType)
                handler = t.GetMethod(handlerName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            handler.Invoke(form, new object[] { form, EventArgs.Empty });
            timer.Stop();
            return shown;
        }

        static object RawTrigger(AITaskGlobalInfo info)
        {
            object raw = info.AITask.GetType().GetProperty("AIRawTask").GetValue(info.AITask);
            object trigger = raw.GetType().GetProperty("Trigger").GetValue(raw);
            return trigger.GetType().GetProperty("Type").GetValue(trigger);
        }

        /// <summary>
        /// One card per config form body (forms that differ only in the task they name, as the
        /// 5321-5324 do, share one): the form opens on the card's own AI task for board 0; channels 0:1,
        /// Continuous, the form's rate and sample count, a = 2, OK: the settings reach the driver task
        /// and the shared info is ready for Start.
        /// </summary>
        [Theory]
        [InlineData(SupportDeviceType.Simulation)]
        [InlineData(SupportDeviceType.JYPCIe5113)]
        [InlineData(SupportDeviceType.JYPXIe5312)]
        [InlineData(SupportDeviceType.JYPXIe5321)]
        [InlineData(SupportDeviceType.JYPXIe5510)]
        [InlineData(SupportDeviceType.IxviTra)]
        [InlineData(SupportDeviceType.BrareRel)]
        [InlineData(SupportDeviceType.JYPXI62022)]
        [InlineData(SupportDeviceType.JYUSB61210)]
        [InlineData(SupportDeviceType.JYUSB61902)]
        [InlineData(SupportDeviceType.JYUSB61903)]
        [InlineData(SupportDeviceType.JYPCIe6301)]
        [InlineData(SupportDeviceType.JYPCIe6302)]
        [InlineData(SupportDeviceType.JYPXIe9817)]
        [InlineData(SupportDeviceType.JYPCIe9516)]
        [InlineData(SupportDeviceType.JYPCIe9813)]
        [InlineData(SupportDeviceType.JYPCIe9818)]
        [InlineData(SupportDeviceType.OBNORIA)]
        [InlineData(SupportDeviceType.ObroTix)]
        [InlineData(SupportDeviceType.AlsaDex)]
        [InlineData(SupportDeviceType.ELDETO)]
        [InlineData(SupportDeviceType.JYPCIe69814)]
        [InlineData(SupportDeviceType.JYPXIe9815)]
        [InlineData(SupportDeviceType.JYPCIe9815)]
        [InlineData(SupportDeviceType.JYPXIe9516)]
        [InlineData(SupportDeviceType.JYPXIe9817H)]
        [InlineData(SupportDeviceType.JYPCIe9817H)]
        [InlineData(SupportDeviceType.JYPXIe9818)]
        [InlineData(SupportDeviceType.JYPXIe9813)]
        [InlineData(SupportDeviceType.DradeNor)]
        [InlineData(SupportDeviceType.JYPXIe69852)]
        public void ConfigFormWritesSettingsIntoTheCardsTask(SupportDeviceType type)
        {
            using (Form form = OpenConfigForm(type, out AITaskGlobalInfo info))
            {
                Control<TextBox>(form, "tbx_ChannelsConfig").Text = "0:1";
                Control<ComboBox>(form, "cbMode").SelectedIndex = 1;
                Control<NumericUpDown>(form, "numericUpDown_a").Value = 2;
                decimal rate = Control<NumericUpDown>(form, "numSampleRate").Value, samples = Control<NumericUpDown>(form, "numSampleToAcq").Value;
                Assert.Null(ClickOK(form));
                Assert.True(info.IsDaqReady);
                Assert.Equal(new[] { 0, 1 }, info.Channels);
                Assert.Equal(2, info.A);
                Assert.False(info.IsFrame);
                Assert.Equal("Continuous", info.AITask.GetMode());
                Assert.Equal((double)rate, info.AITask.GetSampleRate());
                Assert.Equal((int)samples, info.AITask.GetSamplesToAcquire());
            }
        }

        /// <summary>
        /// A channel beyond the card is refused with the parser's message: the dialog stays open and the
        /// task keeps its settings.
        /// </summary>
        [Fact]
        public void ChannelStringTheParserRejectsIsRefused()
        {
            using (Form form = OpenConfigForm(SupportDeviceType.JYPXIe5321, out AITaskGlobalInfo info))
            {
                var task = ((JalvaVio.AI.Implement.SPJYPXIe5321AITask)info.AITask).AIRawTask;
                Control<TextBox>(form, "tbx_ChannelsConfig").Text = "0:32";
                Assert.Contains("无效字符串", ClickOK(form));
                Assert.False(info.IsDaqReady);
                Assert.Empty(task.Channels);
                Assert.True(form.Visible);
            }
        }

        /// <summary>
        /// Confirmed once with the trigger on, then opened again (trigger shown off) and confirmed: the
        /// task gets the driver's no-trigger type and no longer waits for the old trigger.
        /// </summary>
        [Theory]
        [InlineData(SupportDeviceType.JYPCIe9516, "Immediately")]
        [InlineData(SupportDeviceType.OBNORIA, "None")]
        [InlineData(SupportDeviceType.JYPXIe9813, "Immediate")]
        [InlineData(SupportDeviceType.JYPXIe6301, "Immediately")]
        [InlineData(SupportDeviceType.AlsaDex, "Immediate")]
        [InlineData(SupportDeviceType.JYPXIe9818, "Immediate")]
        [InlineData(SupportDeviceType.DradeNor, "Immediate")]
        [InlineData(SupportDeviceType.JYPXIe6302, "Immediately")]
        public void TriggerShownOffIsClearedOnOK(SupportDeviceType type, string noTrigger)
        {
            using (Form form = OpenConfigForm(type, out AITaskGlobalInfo info))
            {
                Control<ComboBox>(form, "comboBox1_enabletrigger").SelectedIndex = 0;
                Assert.Null(ClickOK(form));
                Assert.NotEqual(noTrigger, RawTrigger(info).ToString());
                using (Form again = ShowConfigForm(type))
                {
                    Assert.Null(ClickOK(again));
                    Assert.Equal(noTrigger, RawTrigger(info).ToString());
                }
            }
        }

        /// <summary>
        /// Confirmed Continuous, then opened again (the form preselects another mode on opening) and
        /// cancelled: the task stays Continuous.
        /// </summary>
        [Theory]
        [InlineData(SupportDeviceType.AlsaDex)]
        [InlineData(SupportDeviceType.DradeNor)]
        [InlineData(SupportDeviceType.JYPCIe9516)]
        [InlineData(SupportDeviceType.JYPCIe9815)]
        [InlineData(SupportDeviceType.JYPXIe9516)]
        [InlineData(SupportDeviceType.ObroTix)]
        [InlineData(SupportDeviceType.OBNORIA)]
        [InlineData(SupportDeviceType.JYUSB61903)]
        [InlineData(SupportDeviceType.JYPXIe9815)]
        [InlineData(SupportDeviceType.JYPXIe9818)]
        public void CancelKeepsTheConfirmedMode(SupportDeviceType type)
        {
            using (Form form = OpenConfigForm(type, out AITaskGlobalInfo info))
            {
                Control<ComboBox>(form, "cbMode").SelectedIndex = 1;
                Assert.Null(ClickOK(form));
                using (Form again = ShowConfigForm(type))
                {
                    Control<Button>(again, "btn_cancel").PerformClick();
                    Assert.Equal("Continuous", info.AITask.GetMode());
                    Assert.False(info.IsFrame);
                }
            }
        }

        /// <summary>
        /// A "(not supported)" range entry is refused with a message before the task's channels are
        /// removed, and the dialog stays open.
        /// </summary>
        [Theory]
        [InlineData(SupportDeviceType.JYPXIe9817H, 2)]
        [InlineData(SupportDeviceType.JYPXIe9818, 4)]
        [InlineData(SupportDeviceType.JYPCIe9817H, 2)]
        [InlineData(SupportDeviceType.JYPCIe9818, 4)]
        public void UnsupportedRangeIsRefused(SupportDeviceType type, int range)
        {
            using (Form form = OpenConfigForm(type, out AITaskGlobalInfo info))
            {
                Control<ComboBox>(form, "cbRange").SelectedIndex = range;
                Assert.Contains("not supported", ClickOK(form));
                Assert.False(info.IsDaqReady);
                Assert.True(form.Visible);
            }
        }
    }
}
