/*
 * Fills a cell comment with a picture chosen by the user. On a ribbon click, the dialog asks for
 * one image file, and the selection must be a range that is neither final nor protected. Only the
 * top-left cell of the selection is used. addPictureComment creates the comment when absent, sizes
 * its shape to the image, and sets the image as the shape's fill, then sends WM_COMMENTS_UPDATE
 * through the module.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlQuickTools;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;


namespace ObroVik.AddIns.xlQuickTools {

  /// <summary>
  ///   ADX Module - Add picture to comment, the Excel worksheet 
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class PictureCommentsModule : IxneNexModule {
    /// <summary>
    /// Message id sent through Module.SendMessage after a picture comment is added.
    /// </summary>
    public const int WM_COMMENTS_UPDATE = 1571;

    private string productNameQuickTools {
      get { return IxneNexModule.ModuleInstance.productNameQuickTools; }
    }

    public ObroVik.MSO.ADXRibbonButton rbAddComment {
      get { return IxneNexModule.ModuleInstance.rbAddComment; }
    }

    public override void OnRibbonButtonClick(
      object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
      if (sender == rbAddComment) {
        doAddComment();
      }
      base.OnRibbonButtonClick(sender, control, pressed);
    }

    /// <summary>
    /// Forces the button to disabled while the module is not activated, and writes Enabled only
    /// when it changes.
    /// </summary>
    public void SetRibbonButtonsEnabled(bool enabled) {
      if (!this.IsActivated) enabled = this.IsActivated;
      if (rbAddComment.Enabled != enabled) rbAddComment.Enabled = enabled;
    }

    private void addPictureComment(Microsoft.Office.Interop.Excel.Range commentedCell, string imagePath) {
      AddinManager.Logger.AddMessage(" #### PictureCommentsModule.AddPictureComment");
      Microsoft.Office.Interop.Excel.Comment commentToUpdate = null;
      Microsoft.Office.Interop.Excel.Shape commentShapeToUpdate = null;
      Microsoft.Office.Interop.Excel.FillFormat commentFillFormat = null;
      try {
        // An existing comment keeps its text. A newly created one gets a single space as text
        // after the picture is set.
        commentToUpdate = commentedCell.Comment;
        bool encloseWithSpace = true;
        if (commentToUpdate == null) {
          encloseWithSpace = false;
          commentedCell.AddComment();
          commentToUpdate = commentedCell.Comment;
        }
        if (commentToUpdate != null) {
          commentShapeToUpdate = commentToUpdate.Shape;
          if (commentShapeToUpdate != null) {
            commentFillFormat = commentShapeToUpdate.Fill;
            if (commentFillFormat != null) {
              // The image is loaded only to read its pixel size, which is assigned to the shape's
              // width and height, so a 200x100 image gives a 200x100 shape. Disposing the image
              // before UserPicture releases the lock that Image.FromFile holds on the file.
              System.Drawing.Image img = System.Drawing.Image.FromFile(imagePath);
              commentShapeToUpdate.Width = img.Width;
              commentShapeToUpdate.Height = img.Height;
              img.Dispose();
              commentFillFormat.UserPicture(imagePath);
              if(!encloseWithSpace) commentToUpdate.Text(" ");
            }
          }
        }
        // Sent whenever no exception occurred, even when the comment, shape or fill came back null
        // and no picture was set.
        AddinManager.Getinstance().Module.SendMessage(WM_COMMENTS_UPDATE);
      }
      catch (System.Exception exc) {
        AddinManager.Logger.AddException(" #### PictureCommentsModule.AddPictureComment", exc);
      }
      finally {
        if (commentToUpdate != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(commentToUpdate);
        commentToUpdate = null;
        if (commentShapeToUpdate != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(commentShapeToUpdate);
        commentShapeToUpdate = null;
        if (commentFillFormat != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(commentFillFormat);
        commentFillFormat = null;
      }
    }
  
    private void doAddComment() {
      AddinManager.Logger.AddMessage(" #### PictureCommentsModule.DoAddComment");
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Multiselect = false;
      dlg.Filter = "Picture Files|*.BMP;*.JPG;*.GIF;*.PNG";
      dlg.Title = Localization.ui.OpenImageCaption;

      // The file is only chosen here; a cancelled dialog skips to the disposal and the statistic
      // below.
      if (dlg.ShowDialogEx(DPIAwareAPI.DPIAwarenessContext.SYSTEM_AWARE) == DialogResult.OK) {
        object selection = null;
        Microsoft.Office.Interop.Excel.Range selectionRange = null;
        Microsoft.Office.Interop.Excel.Range selectedCell = null;
        try {
          selection = ExcelApp.Selection;
          if (selection != null && selection is Microsoft.Office.Interop.Excel.Range) {

            // Either check returning true ends the method before any comment is touched.
            if (adxRangeUtils.IsFinal(selection as Microsoft.Office.Interop.Excel.Range, true, productNameQuickTools, AddinImages.insert_picture_all_16_64)) return;
            if(adxRangeUtils.IsProtected(selection as Microsoft.Office.Interop.Excel.Range, true, productNameQuickTools, AddinImages.insert_picture_all_16_64)) return;

            selectionRange = (selection as Microsoft.Office.Interop.Excel.Range).Cells;
            if (selectionRange != null) {
              // Cells[1, 1] is the top-left cell of the selection, so a multi-cell selection puts
              // the picture on that cell only.
              selectedCell = selectionRange[1, 1] as Microsoft.Office.Interop.Excel.Range;
              if (selectedCell != null) {
                addPictureComment(selectedCell, dlg.FileName);
              }
            }
          }
          else {
            Messages.ShowWarning(AddinImages.insert_picture_all_16_64, ObroVik.AddIns.Templates.Localization.messages.WarningSelectionIsNotRange, productNameQuickTools);
            return;
          }
        }
        catch (System.Exception exc) {
          AddinManager.Logger.AddException(" #### PictureCommentsModule.DoAddComment", exc);
        }
        finally {
          if (selection != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
          selection = null;
          if (selectionRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(selectionRange);
          selectionRange = null;
          if (selectedCell != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedCell);
          selectedCell = null;
        }
      }
      // Reached after a cancelled dialog or after the try block completes; the returns inside the
      // try skip both the disposal and the count.
      dlg.Dispose();
      global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.AddComment);
    }
  
  }
}
