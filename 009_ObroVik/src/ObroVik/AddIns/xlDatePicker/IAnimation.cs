/*
 * Contract for an animation that reports whether it is active, advances through Update, and
 * finishes through Complete.
 */
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
    #region Nested type: IAnimation

    public interface IAnimation
    {
        #region Properties

        bool IsActive { get; }

        #endregion

        #region Methods

        bool Update();

        void Complete();

        #endregion
    }

    #endregion
}
