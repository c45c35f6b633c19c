// Stand-in for the nsoftware IPWorks Zip component, which can't be had: only the Zip members PublishUtils calls.
// The files included are written flat (by their file names) into ArchiveFile by System.IO.Compression.
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace nsoftware.IPWorksZip
{
    public class Zip
    {
        private ArrayList files = new ArrayList();

        public string ArchiveFile { get; set; }

        public void IncludeFiles(string file)
        {
            files.Add(file);
        }

        /// <summary>Writes the archive anew, replacing one of the same name.</summary>
        public void Compress()
        {
            using (ZipArchive archive = new ZipArchive(new FileStream(ArchiveFile, FileMode.Create), ZipArchiveMode.Create))
            {
                foreach (string file in files)
                    archive.CreateEntryFromFile(file, Path.GetFileName(file));
            }
        }
    }
}
