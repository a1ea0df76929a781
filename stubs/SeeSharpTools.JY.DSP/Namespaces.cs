// Stand-in for the maker's signal-processing libraries (SeeSharpTools.JY.DSP.*, SeeSharpTools.JXI.DSP): the program
// only imports these namespaces, and a namespace is seen from another assembly only when it holds a type.
namespace SeeSharpTools.JY.DSP.Fundamental { internal static class Namespace { } }
namespace SeeSharpTools.JY.DSP.SoundVibration.DataStructure { internal static class Namespace { } }
namespace SeeSharpTools.JY.DSP.Utility { internal static class Namespace { } }
namespace SeeSharpTools.JY.DSP.Measurements { internal static class Namespace { } }
namespace SeeSharpTools.JXI.DSP { internal static class Namespace { } }
