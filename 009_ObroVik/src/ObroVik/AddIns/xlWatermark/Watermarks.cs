/*
 * Drives the watermark task pane. ViewManager keeps the list of expandable panels and tracks one
 * current panel, collapsing the previous one when another becomes current; it also marks the last
 * panel with a bottom line. It stores watermarks through Watermarks.FromFile and Save, matching
 * entries by ID, and lets the user choose an image file for a picture watermark. Cnvrt and its two
 * subclasses convert integer values; the base returns its input unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;


namespace ObroVik.AddIns.xlWatermark
{
    /// <summary>
    /// Summary description for Watermarks.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
	public class ViewManager
	{
		public ObroVik.AddIns.AdxControls.Panel panWatermarks;
		public ObroVik.AddIns.Templates.TaskPaneTemplate taskPaneTemplate;
        public ObroVik.XL.ADXExcelTaskPane taskPane;
		private ObroVik.AddIns.AdxControls.Button deleteButton;
    
        /// <summary>
        /// Order matters: DeleteCurrentPanel takes the final entry as the new LastPanel.
        /// </summary>
        public List<CommonExpPanel> panels = new List<CommonExpPanel>();
		private CommonExpPanel currentPanel;
        private CommonExpPanel lastPanel;

        static public IntPtr msg_UpdateAutoScrollSize = (IntPtr)92;

        /// <summary>
        /// While true, new panels are created without becoming current, so bulk loading doesn't
        /// expand each one.
        /// </summary>
        public bool InitializationProcess;

        // ctor
        public ViewManager(ObroVik.XL.ADXExcelTaskPane taskPane,
                        ObroVik.AddIns.Templates.TaskPaneTemplate taskPaneTemplate, 
                        ObroVik.AddIns.AdxControls.Panel panWatermarks,
                        ObroVik.AddIns.AdxControls.Button deleteButton)
		{
            this.taskPane = taskPane;
            this.taskPaneTemplate = taskPaneTemplate;
            this.panWatermarks = panWatermarks;
            this.deleteButton = deleteButton;

            // Starts with no current panel, which also disables the delete button.
            this.SetCurrentPanel(null);
		}

   		/// <summary>
   		/// Acts only when a panel is current and the user answers OK. The panel leaves the list,
   		/// its watermark is deleted, its control is removed and the selection is cleared. The final
   		/// remaining list entry then becomes LastPanel, or null when the list is empty.
   		/// </summary>
   		public void DeleteCurrentPanel()
		{
			if (this.CurrentPanel != null)
            {
                DialogResult result = Messages.ShowQuestion(AddinImages.watermark_all_16_64,
                                                            Localization.messages.btnDeleteQuestion,
                                                            Localization.strings.ProductNameShort);
                if (result == DialogResult.OK)
                {
                    this.panels.Remove(this.CurrentPanel);
                    this.CurrentPanel.watermark.Delete();
                    this.panWatermarks.Controls.Remove(this.CurrentPanel);
                    this.SetCurrentPanel(null);

                    if (this.panels.Count > 0)
                        this.LastPanel = (CommonExpPanel)this.panels[this.panels.Count - 1];
                    else
                        this.LastPanel = null;
                }
            }
		}

        /// <summary>
        /// The new panel is bound to this manager and becomes current, and so expanded, unless
        /// InitializationProcess is set.
        /// </summary>
        public TextExpPanel AddTextExpPanel(WatermarkText watermark)
        {
            TextExpPanel panel = new TextExpPanel(this, watermark);

			if (!this.InitializationProcess)
				this.SetCurrentPanel(panel);
        
			return panel;
		}

        public PictureExpPanel AddPictureExpPanel(WatermarkPictureFile watermark)
        {
            PictureExpPanel panel = new PictureExpPanel(this, watermark);

			if (!this.InitializationProcess)
				this.SetCurrentPanel(panel);
        
			return panel;
		}

		public CommonExpPanel CurrentPanel
		{
			get {return this.currentPanel;}
		}
        public CommonExpPanel LastPanel
		{
			get
            {
                return this.lastPanel;
            }
            // The bottom line is hidden on the previous last panel before it is shown on the new
            // one, and the new panel (or null) becomes the template's ControlBeforeActionButton.
            set
            {
                if (this.lastPanel != null)
                    this.lastPanel.BottomLineVisible = false;

                this.lastPanel = value;

                if (this.lastPanel != null)
                    this.lastPanel.BottomLineVisible = true;

                this.taskPaneTemplate.ControlBeforeActionButton = this.lastPanel;

                this.UpdateAutoScrollSize();
            }
        }

        /// <summary>
        /// Collapses the previous panel only when a different panel is passed; passing the current
        /// one again keeps it expanded and reruns DoAfterExpand. The delete button is enabled only
        /// while a current panel exists and is expanded.
        /// </summary>
        public void SetCurrentPanel(CommonExpPanel panel)
		{
			if ( (this.currentPanel != null) && (!object.ReferenceEquals(this.currentPanel, panel)) )
				this.currentPanel.Expanded = false;

			this.currentPanel = panel;
			
			if (this.currentPanel != null)
			{
				this.currentPanel.Expanded = true;
				this.currentPanel.DoAfterExpand();
			}

			this.deleteButton.Enabled = ((this.currentPanel != null) && (this.currentPanel.Expanded));
			this.UpdateAutoScrollSize();
		}

		/// <summary>
		/// The selection is cleared only if the collapsed panel is the current one, which also
		/// disables the delete button.
		/// </summary>
		public void ForgetCurrentPanel(CommonExpPanel collapsedPanel)
		{
			if (object.ReferenceEquals(this.currentPanel, collapsedPanel))
			{
				if (collapsedPanel.Expanded) 
					collapsedPanel.Expanded = false;
				this.SetCurrentPanel(null);
			}
            this.UpdateAutoScrollSize();
        }

		/// <summary>
		/// Layout is suspended so that collapsing many panels causes a single relayout at
		/// ResumeLayout.
		/// </summary>
		public void CollapseAllButThis(CommonExpPanel expandedPanel)
		{
			this.panWatermarks.SuspendLayout();
			
			foreach (CommonExpPanel panel in this.panels)
				if (panel != expandedPanel)
					panel.Expanded = false;
			
			this.panWatermarks.ResumeLayout();
		}

        public void UpdateAutoScrollSize()
        {
        }

		/// <summary>
		/// Only WatermarkPictureFile and WatermarkText entries get panels; other Watermark kinds in
		/// the stored list are skipped.
		/// </summary>
		public void LoadWatermarks(string focusedID)
		{
            List<Watermark> watermarkList = Watermarks.FromFile().List;
            foreach (Watermark wt in watermarkList)
            {
                if (wt is WatermarkPictureFile)
                    this.AddPictureExpPanel(wt as WatermarkPictureFile);

                if (wt is WatermarkText)
					this.AddTextExpPanel(wt as WatermarkText);
			}
		}


        /// <summary>
        /// Reloads the stored list, finds the entry whose ID equals watermark.ID under a
        /// current-culture comparison, and saves. An unsaved watermark replaces any match by
        /// removal and is re-added at the end. A saved one is copied into the existing entry with
        /// Fill, keeping its position, or appended when there is no match. Null is ignored.
        /// </summary>
        public void SaveWatermark_(Watermark watermark)
        {
            if (watermark == null)
                return;

            if (!watermark.IsSavedInFile) // сохраненные для предв.просмотра
            {
                Watermarks watermarks = Watermarks.FromFile();
                Watermark old_watermark = null;
                // Проверяем - может быть, такой уже сохранен?
                {
                    old_watermark = watermarks.List.Find(delegate (Watermark x) { return String.Compare(x.ID, watermark.ID, StringComparison.CurrentCulture) == 0; });
                    if (old_watermark != null)
                        watermarks.List.Remove(old_watermark);
                }

                watermarks.List.Add(watermark);
                watermarks.Save();
            }
            else
            {
                Watermarks watermarks = Watermarks.FromFile();
                Watermark old_watermark = watermarks.List.Find(delegate (Watermark x) { return String.Compare(x.ID, watermark.ID, StringComparison.CurrentCulture) == 0; });
                if (old_watermark != null)
                {
                    old_watermark.Fill(watermark);
                    watermarks.Save();
                }
                else
                {
                    watermarks.List.Add(watermark);
                    watermarks.Save();
                }
            }
            
        }

        /// <summary>
        /// Same ID matching and save rules as SaveWatermark_, applied to a picture watermark.
        /// </summary>
        public void SavePictureWatermark(WatermarkPictureFile pictureWatermark, PictureWatermarkControls pictureControls)
        {
            if (pictureWatermark == null)
                return;

            if (!pictureWatermark.IsSavedInFile) // сохраненные для предв.просмотра
            {
                Watermarks watermarks = Watermarks.FromFile();
                Watermark old_watermark = null;
                // Проверяем - может быть, такой уже сохранен?
                {
                    old_watermark = watermarks.List.Find(delegate (Watermark x) { return String.Compare(x.ID, pictureWatermark.ID, StringComparison.CurrentCulture) == 0; });
                    if (old_watermark != null)
                        watermarks.List.Remove(old_watermark);
                }

                watermarks.List.Add(pictureWatermark);
                watermarks.Save();
            }
            else
            {
                Watermarks watermarks = Watermarks.FromFile();
                Watermark old_watermark = watermarks.List.Find(delegate (Watermark x) { return String.Compare(x.ID, pictureWatermark.ID, StringComparison.CurrentCulture) == 0; });
                if (old_watermark != null)
                {
                    old_watermark.Fill(pictureWatermark);
                    watermarks.Save();
                }
                else
                {
                    watermarks.List.Add(pictureWatermark);
                    watermarks.Save();
                }
            }
        }

        /// <summary>
        /// Opens the dialog in the last used folder, or in the current file's folder when that
        /// exists; errors while checking the old path are ignored. On OK, a given watermark takes
        /// the chosen file and is saved, and the chosen folder is remembered for next time. Any
        /// exception is logged, not thrown.
        /// </summary>
        public void DoGetPictureFromFile(WatermarkPictureFile wt)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Title = Localization.ui.PleaseSelectPictureFile;
                openFileDialog.InitialDirectory = AddinManager.Getinstance().Reg.SelectPictureFileDefaultPath;
                if (wt != null)
                {
                    try
                    {
                        if(File.Exists(wt.FileName))
                            openFileDialog.FileName = Path.GetFileName(wt.FileName);
                        if (Directory.Exists(Path.GetDirectoryName(wt.FileName)))
                            openFileDialog.InitialDirectory = Path.GetDirectoryName(wt.FileName);
                    }
                    catch { }
                }

                // The filter starts with an "All Images" entry, followed by one entry per GDI+
                // encoder. For a codec name such as "Built-in BMP Codec", Substring(8) and Trim
                // leave "BMP Codec", which is shown as "BMP Files" with the encoder's extension
                // pattern.
                openFileDialog.Filter = "";
                System.Drawing.Imaging.ImageCodecInfo[] cdci = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                string separator = string.Empty;
                foreach (System.Drawing.Imaging.ImageCodecInfo o in cdci)
                {
                    string name = o.CodecName.Substring(8).Replace("Codec", "Files").Trim();
                    openFileDialog.Filter = string.Format("{0}{1}{2} ({3})|{3}",
                        openFileDialog.Filter, separator, name, o.FilenameExtension);
                    separator = "|";
                }

                string allSupportedImagesfilter = string.Format("{0} ({1})|{1}",
                    "All Images", "*.BMP;*.DIB;*.RLE;*.JPG;*.JPEG;*.JPE;*.JFIF;*.GIF;*.TIF;*.TIFF;*.PNG");

                openFileDialog.Filter = string.Format("{0}{1}{2}", allSupportedImagesfilter, separator, openFileDialog.Filter);
                if (openFileDialog.ShowDialogEx() == DialogResult.OK)
                {
                    if (wt != null)
                    {
                        // The name follows the new file only when it is empty or still equals the
                        // old file's base name, so a name typed by the user is kept.
                        if (String.Compare(wt.Name, Path.GetFileNameWithoutExtension(wt.FileName), StringComparison.CurrentCulture) == 0 || wt.Name.Length == 0)
                            wt.Name = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                        wt.FileName = openFileDialog.FileName;
                        wt.Save();
                    }

                    //Добавляем в Recent
                    AddinManager.Getinstance().Reg.SelectPictureFileDefaultPath = Path.GetDirectoryName(openFileDialog.FileName);
                }

                openFileDialog.Dispose();
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("doGetPictureFromFile()", ex);
            }
        }

	}

    [System.Runtime.InteropServices.ComVisible(false)]
	class Cnvrt
	{
		/// <summary>
		/// The base converter returns its input unchanged; subclasses override Convert with a fixed
		/// factor.
		/// </summary>
		public virtual int Convert(int value)
		{
			return value;
		}
	}

    [System.Runtime.InteropServices.ComVisible(false)]
	class InchToPoint : Cnvrt
	{
		/// <summary>
		/// Whole inches to points at 72 per inch: 2 gives 144.
		/// </summary>
		public override int Convert(int value)
		{
			return value * 72;
		}
	}

    [System.Runtime.InteropServices.ComVisible(false)]
	class InchToMm : Cnvrt
	{
		/// <summary>
		/// Truncates like WatermarkManager.InchToMm: 3 inches is 76.2 mm and returns 76.
		/// </summary>
		public override int Convert(int value) 
		{
			return (int) (((double) value) * 25.4);
		}
	}
}
