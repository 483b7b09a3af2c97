// Stands in for DevExpress namespaces that part 009 only names in using directives: one internal type in each lets the directive resolve.
namespace DevExpress.Utils.Menu { class NamespaceMarker { } }
namespace DevExpress.Utils.Win { class NamespaceMarker { } }
namespace DevExpress.XtraEditors.ButtonPanel { class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Columns { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Design { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Drawing { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Handler { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Menu { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Painter { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.ScrollHelpers { class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.StyleFormatConditions { class NamespaceMarker { } }
namespace DevExpress.XtraBars.Commands { class NamespaceMarker { } }
