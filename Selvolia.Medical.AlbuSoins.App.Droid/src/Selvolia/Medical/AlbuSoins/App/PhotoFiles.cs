using System;
using System.IO;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Keeps the photos of the entries and of the patients in the app's data folder.
    /// </summary>
    public static class PhotoFiles
    {
        /// <summary>
        /// The photo copied into the app's data folder (Photos/{id}.ext), where it stays once saved;
        /// a photo already there is kept as it is, and one it replaces with another extension is removed.
        /// </summary>
        public static string Keep(string _source, Guid _id)
        {
            string folder = Path.Combine(AppStorage.DataFolder, "Photos");
            string target = Path.Combine(folder, _id + Path.GetExtension(_source));
            if (Path.GetFullPath(_source) != target)
            {
                Directory.CreateDirectory(folder);
                File.Copy(_source, target, true);
                foreach (string replaced in Directory.GetFiles(folder, _id + ".*"))
                {
                    if (replaced != target)
                    {
                        File.Delete(replaced);
                    }
                }
            }
            return target;
        }
    }
}
