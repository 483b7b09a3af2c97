// Stand-in for ZipStorer (a small outside zip-reading class): the called members only, reading through .NET's ZipArchive.
using System.Collections.Generic;
using System.Linq;

namespace System.IO.Compression
{
	public class ZipStorer
	{
		public class ZipFileEntry
		{
			internal ZipArchiveEntry Entry;
			public string FilenameInZip { get { return Entry.FullName; } }
		}

		ZipArchive archive;

		public static ZipStorer Open(string fileName, FileAccess access)
		{
			return new ZipStorer { archive = new ZipArchive(File.Open(fileName, FileMode.Open, access), ZipArchiveMode.Read) };
		}

		public List<ZipFileEntry> ReadCentralDir()
		{
			return archive.Entries.Select(e => new ZipFileEntry { Entry = e }).ToList();
		}

		public bool ExtractFile(ZipFileEntry entry, string fileName)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			if (entry.FilenameInZip.EndsWith("/"))
				return true;
			using (Stream source = entry.Entry.Open())
			using (FileStream target = File.Create(fileName))
				source.CopyTo(target);
			return true;
		}
	}
}
