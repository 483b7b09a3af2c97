// Stands in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs, .Shell): its common file dialog hands on to the Windows Forms folder and open-file dialogs.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public enum CommonFileDialogResult { None, Ok, Cancel }

	public class CommonOpenFileDialog : System.IDisposable
	{
		public CommonOpenFileDialog() { }
		public CommonOpenFileDialog(string title) { Title = title; }
		public string Title { get; set; }
		public bool IsFolderPicker { get; set; }
		public string InitialDirectory { get; set; }
		public string FileName { get; private set; }
		public CommonFileDialogResult ShowDialog()
		{
			if (IsFolderPicker)
				using (var d = new FolderBrowserDialog { Description = Title, SelectedPath = InitialDirectory ?? "" })
					return Result(d.ShowDialog(), d.SelectedPath);
			using (var f = new OpenFileDialog { Title = Title, InitialDirectory = InitialDirectory })
				return Result(f.ShowDialog(), f.FileName);
		}
		CommonFileDialogResult Result(DialogResult r, string name)
		{
			if (r != DialogResult.OK) return CommonFileDialogResult.Cancel;
			FileName = name;
			return CommonFileDialogResult.Ok;
		}
		public void Dispose() { }
	}
}

namespace Microsoft.WindowsAPICodePack.Shell { class NamespaceMarker { } }
