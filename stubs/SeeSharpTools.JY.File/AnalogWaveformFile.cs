// Stand-in for the maker's waveform file AnalogWaveformFile (SeeSharpTools.JY.File): one file holds the samples (doubles,
// in the order written) followed by the header (channels, sample rate, start time, archive information, time labels) and
// the header's offset, rewritten after every Write so the file is whole at any time.
using System;
using System.Collections.Generic;
using System.IO;

namespace SeeSharpTools.JY.File
{
    public enum FileOperation
    {
        OpenOrCreateForRead,
        OpenOrCreateForReadWrite
    }

    public class ChannelInfo
    {
        public string Name { get; set; } = "";
    }

    public class ArchiveInformation
    {
        public string DataGroupID { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class TimeLabel
    {
        public string Name { get; set; }
        public long Position { get; set; }
        public DateTime Time { get; set; }
        public string Description { get; set; }
    }

    public class AnalogWaveformFile
    {
        private const string Magic = "AnalogWaveformFile";
        private readonly FileStream _stream;
        private readonly bool _writable;
        private long _position;

        public List<ChannelInfo> Channels { get; set; } = new List<ChannelInfo>();
        public int NumberOfChannels { get; set; }
        public double SampleRate { get; set; }
        public DateTime DataStartTime { get; set; }
        public ArchiveInformation ArchiveInformation { get; } = new ArchiveInformation();
        public List<TimeLabel> TimeLabels { get; } = new List<TimeLabel>();
        /// <summary>
        /// Samples in the file, all channels counted.
        /// </summary>
        public long DataLength { get; private set; }

        /// <summary>
        /// Opens the file (created empty when missing) and reads its header; a file that holds samples but no valid header
        /// throws.
        /// </summary>
        public AnalogWaveformFile(string path, FileOperation operation)
        {
            _writable = operation == FileOperation.OpenOrCreateForReadWrite;
            _stream = new FileStream(path, FileMode.OpenOrCreate, _writable ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite);
            if (_stream.Length == 0)
            {
                return;
            }
            BinaryReader reader = new BinaryReader(_stream);
            _stream.Seek(-8, SeekOrigin.End);
            long header = reader.ReadInt64();
            if (header < 0 || header > _stream.Length - 8)
            {
                throw new InvalidDataException(path + " is not an analog waveform file");
            }
            _stream.Position = header;
            if (reader.ReadString() != Magic)
            {
                throw new InvalidDataException(path + " is not an analog waveform file");
            }
            DataLength = header / sizeof(double);
            SampleRate = reader.ReadDouble();
            DataStartTime = new DateTime(reader.ReadInt64());
            ArchiveInformation.DataGroupID = reader.ReadString();
            ArchiveInformation.Description = reader.ReadString();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                Channels.Add(new ChannelInfo { Name = reader.ReadString() });
            }
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                TimeLabels.Add(new TimeLabel { Name = reader.ReadString(), Position = reader.ReadInt64(), Time = new DateTime(reader.ReadInt64()), Description = reader.ReadString() });
            }
            NumberOfChannels = Channels.Count;
        }

        /// <summary>
        /// Moves to sample position, all channels counted.
        /// </summary>
        public void SetFilePosition(long position)
        {
            _position = position;
        }

        /// <summary>
        /// Reads buffer.Length samples from the current position on; past the end the buffer keeps its values.
        /// </summary>
        public void Read(double[] buffer)
        {
            int count = (int)Math.Max(0, Math.Min(buffer.Length, DataLength - _position));
            byte[] bytes = new byte[count * sizeof(double)];
            _stream.Position = _position * sizeof(double);
            int read = 0;
            while (read < bytes.Length)
            {
                read += _stream.Read(bytes, read, bytes.Length - read);
            }
            Buffer.BlockCopy(bytes, 0, buffer, 0, bytes.Length);
            _position += count;
        }

        /// <summary>
        /// Appends the samples of data in their memory order (row after row) and rewrites the header behind them.
        /// </summary>
        public void Write(double[,] data)
        {
            byte[] bytes = new byte[data.Length * sizeof(double)];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            _stream.Position = DataLength * sizeof(double);
            _stream.Write(bytes, 0, bytes.Length);
            DataLength += data.Length;
            WriteHeader();
        }

        public void AddTimeLabel(string name, long position, DateTime time, string description)
        {
            TimeLabels.Add(new TimeLabel { Name = name, Position = position, Time = time, Description = description });
        }

        public void Close()
        {
            if (_writable)
            {
                WriteHeader();
            }
            _stream.Close();
        }

        private void WriteHeader()
        {
            long header = DataLength * sizeof(double);
            _stream.Position = header;
            BinaryWriter writer = new BinaryWriter(_stream);
            writer.Write(Magic);
            writer.Write(SampleRate);
            writer.Write(DataStartTime.Ticks);
            writer.Write(ArchiveInformation.DataGroupID ?? "");
            writer.Write(ArchiveInformation.Description ?? "");
            writer.Write(Channels.Count);
            Channels.ForEach(channel => writer.Write(channel.Name ?? ""));
            writer.Write(TimeLabels.Count);
            foreach (TimeLabel label in TimeLabels)
            {
                writer.Write(label.Name ?? "");
                writer.Write(label.Position);
                writer.Write(label.Time.Ticks);
                writer.Write(label.Description ?? "");
            }
            writer.Write(header);
            writer.Flush();
            _stream.SetLength(_stream.Position);
        }
    }
}
