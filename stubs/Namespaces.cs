// Stand-in for namespaces that the add-in imports without using a type of them: two of the CAD
// host's and one of the road-design program's. A namespace with no type does not reach another
// assembly, so the add-in's project compiles this file itself.
namespace Bentley.MicroStation.Interfaces
{
}

namespace Bentley.MicroStation.XmlObjectModels
{
}

namespace Bentley.Civil.CivilEntity
{
}
