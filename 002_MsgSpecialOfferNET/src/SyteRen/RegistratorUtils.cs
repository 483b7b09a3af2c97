/*
 * Holds an add-in's settings as public fields with no logic, one of them a Windows Forms CheckBox;
 * the second class has only an empty constructor.
 */
using System.Windows.Forms;

namespace SyteRen
{
    public class AddinProtInfo
    {
        public AddinCommandName Addin;
        public string MarketingName;
        public string FullAddinName;
        public string ProtID;
        public string ProtDesc;
        public string ProtClsID;
        /// <summary>
        /// Only field tied to a Windows Forms control.
        /// </summary>
        public CheckBox checkBox;
        public string Path;
        public string TypeLibClsid;
        public string ProductProtKey;
        public string ProductKeyPrefix;

        public AddinProtInfo()
        {

        }
    }
    class RegistratorUtils
    {
        public RegistratorUtils()
        {

        }
    }
}
