using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;

namespace ObroVik.AddIns.xlWatermark
{
    /// <summary>
    /// A watermark the user keeps in the watermark file: a picture put into the centre header of the active sheet.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlInclude(typeof(WatermarkPictureFile)), XmlInclude(typeof(WatermarkText))]
    public abstract class Watermark
    {
        /// <summary>
        /// Each instance gets a fresh ID, and deserialization replaces it with the stored one. Save
        /// and Delete match entries by this ID, never by Name.
        /// </summary>
        public string ID { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; } = string.Empty;
        public bool Transparency { get; set; } = true;
        /// <summary>
        /// Not written to XML, so every watermark read from the file starts as true.
        /// </summary>
        [XmlIgnore] public bool IsSavedInFile { get; set; } = true;
        /// <summary>The picture file the header shows.</summary>
        public abstract string FileName { get; set; }
        string scaledFile;

        /// <summary>
        /// 72 points make an inch and an inch is 25.4 mm, so 36 pt gives 12.7 mm.
        /// </summary>
        public static double PointsToMillimeters(double points) { return points / 72 * 25.4; }

        public virtual string GetCaption() { return Name; }
        public string GetChangedNameByUser() { return Name; }
        public virtual Image GetImage() { return Image.FromFile(FileName); }

        /// <summary>Writes the picture at the given size to a temporary file that DeleteFile removes.</summary>
        public string GetFileNameOfScaledImage(int width, int height)
        {
            // The previous scaled file is removed first, so only the latest one stays on disk.
            DeleteFile();
            using (Image image = GetImage())
            using (Bitmap scaled = new Bitmap(image, Math.Max(1, width), Math.Max(1, height)))
                scaled.Save(scaledFile = Path.GetTempFileName() + ".png", ImageFormat.Png);
            return scaledFile;
        }

        public virtual void DeleteFile()
        {
            if (scaledFile != null && File.Exists(scaledFile))
                File.Delete(scaledFile);
            scaledFile = null;
        }

        public virtual void Fill(Watermark watermark)
        {
            Name = watermark.Name;
            Transparency = watermark.Transparency;
        }

        /// <summary>Writes this watermark into the watermark file, in the place of the entry with its ID.</summary>
        public void Save()
        {
            Watermarks watermarks = Watermarks.FromFile();
            // An ID not yet in the file is appended; a known ID replaces its entry in place.
            int index = watermarks.List.FindIndex(x => x.ID == ID);
            if (index < 0)
                watermarks.List.Add(this);
            else
                watermarks.List[index] = this;
            // The whole list read just above is written back, which keeps the other entries.
            watermarks.Save();
            IsSavedInFile = true;
        }

        public void Delete()
        {
            Watermarks watermarks = Watermarks.FromFile();
            // The file is rewritten only when something was removed; an unknown ID leaves it
            // untouched.
            if (watermarks.List.RemoveAll(x => x.ID == ID) > 0)
                watermarks.Save();
        }

        /// <summary>Puts the watermark into the active sheet's header; once more when the header needs a second try.</summary>
        public void Insert()
        {
            // InsertWatermark runs at most twice; the repeat flag from the second call is ignored.
            WatermarkManager.InsertWatermark(this, out bool repeat);
            if (repeat)
                WatermarkManager.InsertWatermark(this, out repeat);
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WatermarkPictureFile : Watermark
    {
        public override string FileName { get; set; } = string.Empty;

        public override void Fill(Watermark watermark)
        {
            base.Fill(watermark);
            // Reading FileName from a WatermarkText source renders its picture file as a side
            // effect.
            FileName = watermark.FileName;
        }
    }

    /// <summary>A text drawn in grey into a picture file of its own while it is inserted.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WatermarkText : Watermark
    {
        public string Text { get; set; } = string.Empty;
        string tempFile;

        [XmlIgnore]
        public override string FileName
        {
            get
            {
                // The picture is rendered once and reused until DeleteFile. Editing Text does not
                // re-render it before then. Empty Text gives "" and creates no file.
                if (tempFile == null && Text.Length > 0)
                    using (Image image = GetImage())
                        image.Save(tempFile = Path.GetTempFileName() + ".png", ImageFormat.Png);
                return tempFile ?? string.Empty;
            }
            // The setter ignores its value, so neither the XML nor Fill can set a text watermark's
            // file.
            set { }
        }

        /// <summary>
        /// Falls back to the text itself when no name is given.
        /// </summary>
        public override string GetCaption() { return Name.Length > 0 ? Name : Text; }

        public override void DeleteFile()
        {
            // Removes both the scaled copy and the rendered text picture.
            base.DeleteFile();
            if (tempFile != null && File.Exists(tempFile))
                File.Delete(tempFile);
            tempFile = null;
        }

        public override Image GetImage()
        {
            using (Font font = new Font("Arial", 72, FontStyle.Bold))
            {
                Size size;
                // The 1x1 bitmap exists only to give a Graphics to measure with.
                using (Bitmap measure = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(measure))
                    size = g.MeasureString(Text, font).ToSize();
                // Empty text measures as zero, so each side is raised to at least 1.
                Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.DrawString(Text, font, Brushes.Gray, 0, 0);
                // The caller owns the returned bitmap and must dispose it.
                return bitmap;
            }
        }

        public override void Fill(Watermark watermark)
        {
            base.Fill(watermark);
            // The cast throws InvalidCastException when the source is not a WatermarkText.
            Text = ((WatermarkText)watermark).Text;
        }
    }

    /// <summary>The user's watermarks, kept in one XML file.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Watermarks
    {
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ixnenex", "Watermark", "Watermarks.xml");
        /// <summary>
        /// Can hold both subclasses because Watermark declares them with XmlInclude.
        /// </summary>
        public List<Watermark> List = new List<Watermark>();

        public static Watermarks FromFile()
        {
            // A missing file yields an empty list, not an error.
            if (!File.Exists(FilePath))
                return new Watermarks();
            using (FileStream stream = File.OpenRead(FilePath))
                return (Watermarks)new XmlSerializer(typeof(Watermarks)).Deserialize(stream);
        }

        public void Save()
        {
            // Creates the folder on first save; File.Create truncates any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (FileStream stream = File.Create(FilePath))
                new XmlSerializer(typeof(Watermarks)).Serialize(stream, this);
        }
    }

    static class ImageExtensions
    {
        /// <summary>
        /// Pixels divided by dpi give inches, so 300 px at 96 dpi is 79.375 mm.
        /// </summary>
        public static double WidthInMm(this Image image) { return image.Width / image.HorizontalResolution * 25.4; }
        public static double HeightInMm(this Image image) { return image.Height / image.VerticalResolution * 25.4; }
    }
}
