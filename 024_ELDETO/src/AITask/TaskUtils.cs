/*
 * Stateless static helpers for the analog-input task. They map requested sample rates, poll speeds
 * and voltage ranges onto fixed step tables by taking the first step not below the request and
 * clamping at the top. They also round sizes up to block multiples and convert analog values into
 * clamped, linearly scaled digital codes. The only shared data are the read-only tables below.
 */
using ELDETO.AITask;
using System;

namespace ELDETO.AITask
{
  class TaskUtils
  {
    // first row:  speed value according to the configured AD sampling rate
    // second row: offset of the PollSpeed.array
    static readonly int[,] POLL_SPEED_STEP = { { 20, 40, 80, 160, 320, 640, 1000, 2000 },
                                             { 00002, 00003, 00004, 00005, 00006, 00007, 00008, 00009 } };

    // first row: sample range
    // second row: offset of the SampleRateNew.array
    static readonly int[] SAMPLE_STEP =
    {
      20, 40, 80, 160, 320, 500, 1000, 2000
    };

    // first row:  A/D Gain
    // second row: offset of the LAD_Range.array
    static readonly double[,] VOLT_TO_ADRANGE =
    {
      { 0.3125, 2.5,  12.5, 25},
      { 06,     03,   36,   35 }
    };

    /// <summary>
    /// 把analog数据转换为digital数据
    /// </summary>
    internal static short[,] ConvertAnalogToDigitalData(double[,] Buf, double maxValue, double minValue, short maxDigit, short minDigit = 0)
    {
      // The output has the same shape as the input; each element is converted on its own, clamped
      // to [minDigit, maxDigit].
      short[,] newBuf = new short[Buf.GetLength(0), Buf.GetLength(1)];
      for (int i = 0; i < Buf.GetLength(0); i++)
      {
        for (int j = 0; j < Buf.GetLength(1); j++)
        {
          newBuf[i, j] = analogToDigital(Buf[i, j], minDigit, maxDigit, minValue, maxValue);
        }
      }

      return newBuf;
    }

    /// <summary>
    /// 把analog数据转换为digital数据
    /// </summary>
    /// <param name="colCount">转换后的列数</param>
    internal static short[,] ConvertAnalogToDigitalData(double[] Buf, short maxDigit, double minValue, double maxValue, int colCount)
    {
      // The flat buffer must split into whole rows: 12 values with 4 columns give 3 rows, while 10
      // values throw.
      if (Buf.Length % colCount != 0)
      {
        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid column count.");
      }

      int rowCount = Buf.Length / colCount;
      short[,] outputBuf = new short[rowCount, colCount];

      int globalIdx = 0;
      for (int i = 0; i < rowCount; i++)
      {
        for (int j = 0; j < colCount; j++)
        {
          // Values are read in row-major order and the low digital bound is fixed at 0 in this
          // overload.
          outputBuf[i, j] = analogToDigital(Buf[globalIdx++], 0, maxDigit, minValue, maxValue);
        }
      }
      return outputBuf;
    }

    private static short analogToDigital(double value, short minDigit, short maxDigit, double minValue, double maxValue)
    {
      short result;
      if (value > maxValue)
      {
        result = maxDigit;
      }
      else if (value < minValue)
      {
        result = minDigit;
      }
      else
      {
        // Linear map from [minValue, maxValue] to [minDigit, maxDigit], truncated by the cast:
        // value 0 in [-10, 10] with digits [0, 32767] gives 16383.5, stored as 16383; value equal
        // to maxValue gives maxDigit.
        result = (short)(((value - minValue) / (maxValue - minValue)) * (maxDigit - minDigit) + minDigit);
      }
      return result;
    }

    /// <summary>
    /// 根据channelids计算二维数组的列数，ai模块卡返回的数据每一路都有两个byte
    /// </summary>
    internal static int GetDataBufferColumnCount(UInt16[] channelIds)
    {
      // Ids below 4 count in one group and the rest in the other; the column count is twice the
      // larger group, e.g. ids {0, 1, 5} give 2 and 1, so 4 columns.
      int singleEndCount = 0, diffCount = 0;
      foreach (var channel in channelIds)
      {
        if (channel < 4)
          singleEndCount++;
        else
          diffCount++;
      }
      if (singleEndCount < diffCount)
        return diffCount * 2;
      return singleEndCount * 2;
    }

    internal static UInt16 GetValidPollSpeed(double sampleRate)
    {
      // Zero, negative and NaN rates take the last poll-speed code; Double.CompareTo orders NaN
      // below every number, so 0d.CompareTo(NaN) is positive.
      if (0d.CompareTo(sampleRate) >= 0)
        return 00009;

      // Picks the first speed step at or above the rate: 100 lands on the 160 column and returns
      // 5; rates above 2000 fall through to the same code as the last column.
      for (int i = 0; i < POLL_SPEED_STEP.GetLength(1); i++)
      {
        if (POLL_SPEED_STEP[0, i] >= sampleRate)
          return (UInt16)POLL_SPEED_STEP[1, i];
      }

      return 00009;
    }

    internal static uint GetCeilBlocksize(uint requestSize, uint blockSize)
    {
      // A zero block size leaves the request unchanged, as does an exact multiple.
      if (blockSize <= 0 || requestSize % blockSize == 0)
      {
        return requestSize;
      }

      // Rounds up to the next whole block: 1000 with block 256 gives (3 + 1) × 256 = 1024.
      return (requestSize / blockSize + 1) * blockSize;
    }

    internal static UInt16 GetValidSampleRate(double sampleRate)
    {
      // Rounds up to the next supported rate: 300 becomes 320, anything at or below 20 becomes 20,
      // and anything above 2000 is clamped to 2000.
      for (int i = 0; i < SAMPLE_STEP.Length; i++)
      {
        if (SAMPLE_STEP[i] >= sampleRate)
          return (UInt16)SAMPLE_STEP[i];
      }

      return 2000;
    }

    internal static UInt16 GetAdRange(ChannelType channelType, double rangeLow, double rangeHigh)
    {
      // Channel types other than DifferentialAndSingleEnd get a fixed range code whatever their
      // limits.
      if (channelType != ChannelType.DifferentialAndSingleEnd)
      {
        return 0x0003;
      }

      // The larger magnitude of the two bounds picks the range: low -3, high 2 gives 3, the first
      // gain at or above it is 12.5, so the code is 36.
      var valueLow = System.Math.Abs(rangeLow);
      var valueHigh = System.Math.Abs(rangeHigh);
      var maxValue = valueLow > valueHigh ? valueLow : valueHigh;
      for (int i = 0; i < VOLT_TO_ADRANGE.GetLength(1); i++)
      {
        if (VOLT_TO_ADRANGE[0, i] >= maxValue)
          return (UInt16)VOLT_TO_ADRANGE[1, i];
      }

      // Above 25 the fallback 0x0023 equals 35, the same code as the 25 column.
      return 0x0023;
    }

    private static void checkSrcBufAndDstBufSize(short[] Buf, ref short[] dstBuffer, int channelCount, int dstColCount)
    {
      if (Buf.Length % channelCount != 0)
      {
        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid ReadBuf size.");
      }

      if (dstBuffer == null)
      {
        dstBuffer = new short[dstColCount * (Buf.Length / channelCount)];
      }
      else if (dstBuffer.Length < dstColCount * (Buf.Length / channelCount))
      {
        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid ReadBuf size.");
      }
    }
  }
}
