using System.IO;

namespace BrimeVo.Helpers
{
    /// <summary>
    /// Platform file access; InternalDatabase uses it to find and seed its database file.
    /// </summary>
    public interface IFileHelper
    {
        string GetPathForFilename(string filename);

        string GetStorageFolderPath();

        /// <returns>Der Inhalt der App-Ressource, oder null, wenn es sie nicht gibt.</returns>
        Stream GetAssetsStream(string filename);

        Stream GetDatabaseStream(string databaseFilename);
    }
}
