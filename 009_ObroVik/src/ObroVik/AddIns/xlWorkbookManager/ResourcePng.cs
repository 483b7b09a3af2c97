/*
 * Supplies the workbook manager's toolbar and drag-and-drop images. Each property creates a Bitmap
 * copy of a DPIImages resource on its first read, keeps it in its own field, and returns that same
 * instance afterwards. An image is therefore built only if it is used. Each ResourcePng instance
 * holds its own set of bitmaps.
 */
namespace ObroVik.AddIns.xlWorkbookManager
{
    using System.Drawing;

    using ObroVik.AddIns.Common;

    internal class ResourcePng
    {
        /// <summary>
        /// All ten fields stay null until their property is first read.
        /// </summary>
        private Bitmap arrowForDragAndDrop;
        private Bitmap newImage;
        private Bitmap openImage;
        private Bitmap saveImage;
        private Bitmap saveAsImage;
        private Bitmap deleteImage;
        private Bitmap editImage;
        private Bitmap sortZaImage;
        private Bitmap sortAzImage;
        private Bitmap searchImage;

        internal Bitmap ArrowForDragAndDrop
        {
            get
            {
                // When the field is set, ?? returns the cached bitmap. Only when it is null is a
                // new Bitmap built from the resource, stored, and returned as the assignment's
                // value.
                return this.arrowForDragAndDrop ?? (this.arrowForDragAndDrop = new Bitmap(DPIImages.arrow_right));
            }
        }

        internal Bitmap NewImage
        {
            get
            {
                return this.newImage ?? (this.newImage = new Bitmap(DPIImages.wm_new));
            }
        }

        internal Bitmap OpenImage
        {
            get
            {
                return this.openImage ?? (this.openImage = new Bitmap(DPIImages.wm_open));
            }
        }

        internal Bitmap SaveImage
        {
            get
            {
                return this.saveImage ?? (this.saveImage = new Bitmap(DPIImages.wm_save));
            }
        }
        internal Bitmap SaveAsImage
        {
            get
            {
                return this.saveAsImage ?? (this.saveAsImage = new Bitmap(DPIImages.wm_saveas));
            }
        }
        internal Bitmap DeleteImage
        {
            get
            {
                return this.deleteImage ?? (this.deleteImage = new Bitmap(DPIImages.wm_delete));
            }
        }
        internal Bitmap EditImage
        {
            get
            {
                return this.editImage ?? (this.editImage = new Bitmap(DPIImages.wm_rename));
            }
        }
        internal Bitmap SortZaImage
        {
            get
            {
                return this.sortZaImage ?? (this.sortZaImage = new Bitmap(DPIImages.wm_sortza));
            }
        }
        internal Bitmap SortAzImage
        {
            get
            {
                return this.sortAzImage ?? (this.sortAzImage = new Bitmap(DPIImages.wm_sortaz));
            }
        }
        internal Bitmap SearchImage
        {
            get
            {
                return this.searchImage ?? (this.searchImage = new Bitmap(DPIImages.wm_search));
            }
        }
    }
}
