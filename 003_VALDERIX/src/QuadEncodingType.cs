using System.Linq;

namespace VALDERIX
{
    /// <summary>
    /// The decoding type when counting quadrature encoder pulses from the encoder.
    /// </summary>
    public enum QuadEncodingType
    {
        /// <summary>
        /// X1, X2 and X4 have the values 0, 1 and 2, not the decode factor.
        /// </summary>
        X1 = 0, 
        X2 = 1, 
        X4 = 2, 
    }
}
