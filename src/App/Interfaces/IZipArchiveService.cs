namespace App.Interfaces
{
    public interface IZipArchiveService
    {
        void Unzip(string zipPath, string folderPath);
    }
}
