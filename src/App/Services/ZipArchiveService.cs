using System;
using System.IO;
using System.IO.Compression;
using App.Interfaces;

namespace App.Services
{
    public class ZipArchiveService : IZipArchiveService
    {
        public void Unzip(string zipPath, string folderPath)
        {
            using (var archive = ZipFile.OpenRead(zipPath))
            {
                foreach (var entry in archive.Entries)
                {
                    var path = Path.GetFullPath(Path.Combine(folderPath, entry.FullName));

                    if (!path.StartsWith(Path.GetFullPath(folderPath) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                        throw new IOException($"Entry {entry.FullName} is outside {folderPath}");

                    Directory.CreateDirectory(Path.GetDirectoryName(path));

                    if (entry.Name.Length > 0) entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
