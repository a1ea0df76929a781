// Stand-in for the maker's array helpers (SeeSharpTools.JY.ArrayUtility): only what the program and the data logger call.
namespace SeeSharpTools.JY.ArrayUtility
{
    /// <summary>
    /// How a two-dimensional waveform array holds its lines: one line a row, or one line a column.
    /// </summary>
    public enum MajorOrder
    {
        Row,
        Column
    }

    public static class ArrayManipulation
    {
        public enum IndexType
        {
            Row,
            Column
        }

        /// <summary>
        /// Copies row (or column) index of src into dst, as many elements as dst holds.
        /// </summary>
        public static void GetArraySubset<T>(T[,] src, int index, ref T[] dst, IndexType type)
        {
            for (int i = 0; i < dst.Length; i++)
            {
                dst[i] = type == IndexType.Row ? src[index, i] : src[i, index];
            }
        }
    }
}
