namespace Selvolia.Medical
{
    /// <summary>Reads a file's eDocFormat from its extension, for Media.Format.</summary>
    public static class eDocFormatHelper
    {
        #region Methods

        /// <summary>The format of a file from its extension, with or without the dot and in any case ("JPG" gives Jpeg).</summary>
        public static eDocFormat FromExtension(string _extension)
        {
            switch ((_extension ?? "").Trim().TrimStart('.').ToLowerInvariant())
            {
                case "pdf": return eDocFormat.Pdf;
                case "jpg":
                case "jpeg": return eDocFormat.Jpeg;
                case "png": return eDocFormat.Png;
                case "tif":
                case "tiff": return eDocFormat.Tiff;
                case "txt": return eDocFormat.Text;
                default: return eDocFormat.Unknown;
            }
        }

        #endregion
    }
}
