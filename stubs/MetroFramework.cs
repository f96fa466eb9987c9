// Stand-in for MetroFramework, the outside UI library that is not served on NuGet.
// Define.cs names only these namespaces and uses nothing from them, so they stay empty.
namespace MetroFramework { }
namespace MetroFramework.Controls { }
namespace MetroFramework.Components { }
