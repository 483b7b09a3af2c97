// Stands in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs, .Shell). The suite only
// names these namespaces in using lines and calls none of their members.
namespace Microsoft.WindowsAPICodePack.Dialogs { class NamespaceMarker { } }

namespace Microsoft.WindowsAPICodePack.Shell { class NamespaceMarker { } }
