/*
 * Helper routines for a data-acquisition front end. They pull an ID out of a device name, probe
 * whether the native math library can be called, and rebuild grids and chart series from a channel
 * list. They also parse channel expressions into index arrays, compare lists, and generate and
 * interleave periodic waveforms. The UI helpers marshal themselves onto the control's thread
 * before touching it. The waveform helpers are lazy, endless sequences that callers cut to length
 * with the array-returning overloads.
 */
using MathNet.Numerics.Statistics;
using SeeSharpTools.JY.ArrayUtility;
using SeeSharpTools.JY.GUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JalvaVio.Device
{
    static class DeviceUltility
    {
        //Win7测试mkl_rt.dll是否运行失败或dll不存在时会出现可以捕获的DllNotFountException, 但Win10会出现不可捕获的System.AccessViolation异常
        [DllImport(@"mkl_rt.dll", EntryPoint = "cblas_dscal", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        static extern int cblas_dscal(int n, double alpha, double[] X, int incX);

        public static void GetDeviceIDFromName(string deviceName, out object devID)
        {
            string[] Strs = deviceName.Split(':');
            // Returns the text after the first colon, typed as object, so "Dev:3" gives the string
            // "3". Anything after a second colon is dropped, and a name without a colon throws
            // IndexOutOfRangeException.
            devID = Strs[1];
        }
        public static bool CheckMKLExist()
        {
            var testVector = new double[] { 1 };
            try
            {
                // Scales a one-element vector only to see whether the native entry point can be
                // reached. The result is discarded.
                cblas_dscal(1, 2, testVector, 1);
            }
            catch (DllNotFoundException)
            {
                // Could not find the dll
                return false;
            }
            catch (BadImageFormatException)
            {
                // Found the dll, but bitness, such as x86 vs x86-64 was mismatched
                return false;
            }
            // We found some other exception, probably in the function
            catch (Exception)
            {
            }
            // Reached when the call succeeds or fails with any exception other than the two load
            // errors.
            return true;
        }
        public static void UpdateChartData(EasyChartX chart, double[,] data, double t0 = 0, double dt = 1)
        {
            if(chart.InvokeRequired)
                chart.BeginInvoke(new Action<EasyChartX, double[,], double, double>(UpdateChartData), chart, data, t0, dt);
            else
            {
                try
                {
                    // The 2-D data is read with row-major order, one row per series. Any plotting
                    // error is discarded.
                    chart.Plot(data, t0, dt, MajorOrder.Row);
                }
                catch { }
            }
        }

        public static void ModifyDataGridView(DataGridView dgv, List<DaqChannelInfo> chnsInfo)
        {
            if(dgv.InvokeRequired)
                dgv.Invoke(new Action<DataGridView, List<DaqChannelInfo>>(ModifyDataGridView), dgv, chnsInfo);
            else
            {
                dgv.Rows.Clear();
                foreach(var chn in chnsInfo)
                {
                    // Adds one row per channel with the name in the first column and four blank
                    // cells.
                    dgv.Rows.Add(chn.ChannelName, "", "", "", "");
                }
            }
        }
        public static void ModifyEasyChartX(EasyChartX chart, List<DaqChannelInfo> chnsInfo)
        {
            if(chart.InvokeRequired)
                chart.Invoke(new Action<EasyChartX, List<DaqChannelInfo>>(ModifyEasyChartX), chart, chnsInfo);
            else
            {
                // All old series are first hidden and given default names, so series beyond the
                // new count keep no stale channel names.
                for(int i = 0; i < chart.SeriesCount; i++)
                    chart.Series[i].Visible = false;
                for(int i = 0; i < chart.SeriesCount; i++)
                    chart.Series[i].Name = string.Format("Series{0}", i);

                // With 4 existing series and 2 channels, the count drops to 2, and the loop below
                // names and shows series 0 and 1.
                chart.SeriesCount = chnsInfo.Count();
                for(int i = 0; i < chnsInfo.Count; i++)
                {
                    chart.Series[i].Name = chnsInfo[i].ChannelName;
                    chart.Series[i].Visible = true;
                }
                chart.Refresh();
            }
        }
        public static void ModifyStripChart(StripChart chart, List<DaqChannelInfo> chnsInfo)
        {
            if(chart.InvokeRequired)
                chart.Invoke(new Action<StripChart, List<DaqChannelInfo>>(ModifyStripChart), chart, chnsInfo);
            else
            {
                // The current names are reset to defaults before the chart is cleared and the line
                // count changed.
                var seriesNames = chart.SeriesNames;
                for(int i = 0; i < seriesNames.Length; i++)
                    seriesNames[i] = string.Format("Series{0}", i);
                chart.Clear();

                chart.SeriesNames = seriesNames;
                chart.LineNum = chnsInfo.Count();
                // The array is grown when there are more channels than names. For example, 3 names
                // and 5 channels give 5 slots before they are filled.
                if(seriesNames.Length < chnsInfo.Count)
                    Array.Resize(ref seriesNames, chnsInfo.Count);
                for(int i = 0; i < chnsInfo.Count; i++)
                    seriesNames[i] = chnsInfo[i].ChannelName;
                chart.SeriesNames = seriesNames;
                chart.LineNum = chnsInfo.Count;
                chart.Refresh();
            }
        }

        /// <summary>
        /// Parses a comma-separated list of single channels and inclusive ranges "a:b" into indices
        /// below maxChannelCount. Order and duplicates are kept, so "0:2,1" gives [0,1,2,1].
        /// </summary>
        public static int[] ChannelParsing(string expression, int maxChannelCount)
        {
            try
            {
                var chns = new List<int>();
                var segs = expression.Split(',');
                foreach(var seg in segs)
                {
                    var ranges = seg.Split(':');
                    // More than one colon in a segment, such as "1:2:3", is rejected.
                    if(ranges.Length > 2)
                        throw new Exception("无效字符串");
                    if(ranges.Length == 2)  // a:b
                    {
                        try
                        {
                            var chn1 = int.Parse(ranges[0]);
                            var chn2 = int.Parse(ranges[1]);
                            if(chn1 >= 0 & chn1 < maxChannelCount & chn2 >= 0 & chn2 < maxChannelCount)
                            {
                                // If a > b, for example "3:1", the loop adds nothing and no error
                                // is raised.
                                for(int i = int.Parse(ranges[0]); i <= int.Parse(ranges[1]); i++)
                                    chns.Add(i);
                            }
                            else
                                throw new Exception("无效字符串");
                        }
                        catch(Exception)
                        {
                            throw new Exception("无效字符串");
                        }
                    }
                    else
                    {
                        try
                        {
                            // An empty segment, such as from "" or "1,,2", fails int.Parse and
                            // ends in the same exception.
                            var chn = int.Parse(ranges[0]);
                            if(chn >= 0 & chn < maxChannelCount)
                                chns.Add(chn);
                            else
                                throw new Exception("无效字符串");
                        }
                        catch(Exception)
                        {
                            throw new Exception("无效字符串");
                        }
                    }
                }
                return chns.ToArray();
            }
            catch(Exception e) { throw new Exception(e.Message); }
        }
        
        public static bool ListElementEqual<T>(List<T> a, List<T> b)
        {
            // Same reference, or both null, counts as equal.
            if(a == b)
                return true;

            if(a == null || b == null)
                return false;

            if(a.Count != b.Count)
                return false;

            for(int i = 0; i < a.Count; i++)
            {
                // Uses each element's Equals. A null element in a throws NullReferenceException
                // when T is a reference type.
                if(!a[i].Equals(b[i]))
                    return false;
            }

            return true;
        }

        #region  generate wave
        /// <summary>
        /// Each value is used as an index into _wavgens, so the enum order must match that array's
        /// order.
        /// </summary>
        public enum EnumWaveType
        {
            DC = 0,
            Sine,
            Rectangle,
            Sawtooth,
            Triangle,
            Noise,
            Chirp
        }

        static readonly Func<int, int, double> _dc = (index, NT) => 0;
        static readonly Func<int, int, double> _sine = (index, NT) => Math.Sin(2 * Math.PI * index / NT);
        /// <summary>
        /// Maps each cycle position linearly onto -1..1. With NT=4, indices 0..3 give -1, -1/3,
        /// 1/3, 1.
        /// </summary>
        static readonly Func<int, int, double> _saw = (index, NT) => (index % NT * 2.0 / (NT - 1) - 1.0);
        /// <summary>
        /// Is 1 in the first half of a cycle and -1 in the second. With NT=4 it gives 1, 1, -1, -1.
        /// </summary>
        static readonly Func<int, int, double> _rect = (index, NT) => (DeviceUltility._saw(index, NT) < 0 ? 1 : -1);
        /// <summary>
        /// Folds the sawtooth into a triangle. With NT=4 the values are -1, 1/3, 1/3, -1.
        /// </summary>
        static readonly Func<int, int, double> _triang = (index, NT) => (2 * DeviceUltility._saw(index, NT) * DeviceUltility._rect(index, NT) + 1);
        static readonly Func<Random, int, int, double> _noise = (R, index, NT) => (R.NextDouble() * 2.0 - 1.0);
        /// <summary>
        /// Binds one Random into a generator with the common (index, NT) signature so it fits the
        /// table. The cycle arguments are ignored.
        /// </summary>
        static readonly Func<Random, Func<int, int, double>> _noises = R => (index, NT) => DeviceUltility._noise(R, index, NT);
        /// <summary>
        /// The frequency factor grows by 0.1 per full cycle of points, so the period shortens as
        /// the index rises.
        /// </summary>
        static readonly Func<int, int, double> _chirp = (index, NT) => (Math.Sin(2 * Math.PI * index / NT * (1.0 + (index * 0.1 / NT))));
        /// <summary>
        /// Built once at type initialisation, so every Noise waveform shares this single
        /// time-seeded Random.
        /// </summary>
        static readonly Func<int, int, double>[] _wavgens = { _dc, _sine, _rect, _saw, _triang, _noises(new Random((int)DateTime.Now.Ticks)), _chirp };

        /// <summary>
        /// 波形生成器
        /// </summary>
        /// <param name="wave">波形策略</param>
        /// <param name="amplitude">幅值</param>
        /// <param name="offset">偏置</param>
        /// <param name="cyclePoints">每个周期点数</param>
        /// <returns></returns>
        public static IEnumerable<double> WaveGenerator(EnumWaveType wave, double amplitude, double offset, int cyclePoints)
        {
            // The iterator is deferred, so this check only runs on the first MoveNext and not when
            // the method is called.
            if(cyclePoints < 2)
                throw new Exception(@"每周期点数(cyclePoints)当不小于2");
            // 取策略
            var wavegen = _wavgens[(int)wave];
            // 生成波形
            for(int index = 0;;++index)
                yield return amplitude * wavegen(index, cyclePoints) + offset;
        }
        public static double[] WaveGenerator(EnumWaveType wave, double amplitude, double offset, int cyclePoints, int numPoints)
        {
            return DeviceUltility.WaveGenerator(wave, amplitude, offset, cyclePoints).Take(numPoints).ToArray();
        }
        
        /// <summary>
        /// 波形interleave
        /// </summary>
        /// <param name="waves"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static IEnumerable<T> WaveInterleave<T>(params IEnumerable<T>[] waves)
        {
            // Each round advances every enumerator, and the sequence stops as soon as any one is
            // exhausted.
            bool forward = true;
            var waveEnums = new IEnumerator <T>[waves.Length];
            for(int i = 0; i < waves.Length; i++)
                waveEnums[i] = waves[i].GetEnumerator();
            while(true)
            {
                foreach(var waveEnum in waveEnums)
                    forward = forward && waveEnum.MoveNext();
                if(!forward)
                    yield break;
                // Emits one sample per wave in argument order. Inputs [a0,a1] and [b0,b1,b2] give
                // a0, b0, a1, b1.
                foreach(var waveEnum in waveEnums)
                    yield return waveEnum.Current;
            }
        }

        public static double[] WaveInterleave(int length, params IEnumerable<double>[] waves)
        {
            // The length is per wave, so 3 waves with length 100 give 300 interleaved samples.
            return DeviceUltility.WaveInterleave(waves).Take(waves.Length * length).ToArray();
        }
        #endregion
        public static IEnumerable<double> Array2IEnumerable(double[] data)
        {
            // Returns the same array instance typed as a sequence, without copying it.
            return data;
        }
    }
}
