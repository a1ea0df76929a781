// Namespace AOSignalExport.cs imports; no file of the part declared it.
namespace VALDERIX.VirtualChannel
{
}
