using System;
using System.IO;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public static class PhotoFiles
    {
        /// <summary>
        /// The photo copied into the app's data folder (Photos/{id}.ext), where it stays once saved;
        /// a photo already there is kept as it is.
        /// </summary>
        public static string Keep(string _source, Guid _id)
        {
            string folder = Path.Combine(AppStorage.DataFolder, "Photos");
            string target = Path.Combine(folder, _id + Path.GetExtension(_source));
            if (Path.GetFullPath(_source) != target)
            {
                Directory.CreateDirectory(folder);
                File.Copy(_source, target, true);
            }
            return target;
        }
    }
}
