// Stand-in for the maker's SeeSharpTools.JY.GUI.Properties namespace: the program only imports it, and a namespace is
// seen from another assembly only when it holds a type.
namespace SeeSharpTools.JY.GUI.Properties
{
    internal static class Namespace
    {
    }
}
