/*
 * Contract a feature module implements to fill ribbon tabs, groups, boxes and context menus, to
 * enable or disable its buttons, and to undo an operation by id.
 */
namespace ObroVik.AddIns.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IModule
    {
        void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab);

        void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group);
        void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box);
        void PopulateRibbonContextMenus(ObroVik.MSO.ADXAddinModule addinModule);

        void EnableButtons(bool enable);

        void Undo(string operationId);
    }
}
