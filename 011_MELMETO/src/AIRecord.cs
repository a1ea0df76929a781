using System;

namespace MELMETO
{
    /// <summary>
    /// Settings for recording acquired data to a file, used in Record mode.
    /// </summary>
    public sealed class AIRecord
    {
        public string FilePath { get; set; }

        /// <summary>
        /// Read-only: Bin is the only format this driver supports.
        /// </summary>
        public FileFormat FileFormat { get; }

        public RecordMode Mode { get; set; }

        /// <summary>
        /// Default length is 1, used for finite recording.
        /// </summary>
        public double Length { get; set; }

        public AIRecordAdvanced Advanced { get; set; }

        #region Private API
        internal AIRecord()
        {
            // The default file name is built from the local time at second resolution, e.g.
            // 2024-01-05_093012.bin in the current directory, so two tasks created within the same
            // second get the same path.
            FilePath = Environment.CurrentDirectory + "\\" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bin";
            FileFormat = FileFormat.Bin;
            Mode = RecordMode.Finite;
            Length = 1;
            Advanced = new AIRecordAdvanced();
        }
        #endregion
    }

    public sealed class AIRecordAdvanced
    {
        /// <summary>
        /// Defaults are a 64 MiB preview buffer, 1 Mi preview samples, and 16 record blocks of 32
        /// MiB each, 512 MiB in all.
        /// </summary>
        internal AIRecordAdvanced()
        {
            _previewCircularBufferSize = 1024 * 1024 * 64;
            _samplesToPreviewBuffer = 1024 * 1024;
            _recordBlockSize = 1024 * 1024 * 32;
            _recordBlockCount = 16;
        }

        int _previewCircularBufferSize;

        /// <summary>
        /// Gets or sets the size of internal buffer to cache data for waveform preview.
        /// </summary>
        public int PreviewBufferSize
        {
            get
            {
                return _previewCircularBufferSize;
            }
            // Setters are internal, so only the driver can change buffer sizing; callers can read
            // it.
            internal set
            {
                _previewCircularBufferSize = value;
            }
        }

        int _samplesToPreviewBuffer;

        /// <summary>
        /// Gets or sets the number of points of waveform data to be previewed in the waveform editor.
        /// </summary>
        public int SamplesToPreviewBuffer
        {
            get
            {
                return _samplesToPreviewBuffer;
            }
            internal set
            {
                _samplesToPreviewBuffer = value;
            }
        }

        int _recordBlockSize;

        /// <summary>
        /// Gets or sets the size of the internal data block for record.
        /// </summary>
        public int BlockSize
        {
            get
            {
                return _recordBlockSize;
            }
            internal set
            {
                _recordBlockSize = value;
            }
        }

        int _recordBlockCount;
        /// <summary>
        /// Gets or sets the number  of block for record.
        /// </summary>
        public int BlockCount
        {
            get
            {
                return _recordBlockCount;
            }
            internal set
            {
                _recordBlockCount = value;
            }
        }
    }
}
