// Namespaces the program's files import but take nothing from.
namespace JalvaVio.DIO.Interface { }
namespace JalvaVio.Interface { }
namespace JalvaVio.RunTime { }
namespace JalvaVio.Exceptions { }
namespace JalvaVio.DOTask { }
namespace JalvaVio.AO.Config.XmlProcess { }
