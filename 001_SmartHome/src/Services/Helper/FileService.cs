using System.IO;
using System.Text;

namespace SmartHome.Services.Helper
{
    /// <summary>
    /// Reads resources embedded in the core assembly.
    /// </summary>
    public static class FileService
    {
        /// <summary>
        /// The whole text of the embedded resource with the given logical name (for example
        /// "SmartHome.Data.tips.xml"), or null when the assembly has no such resource.
        /// </summary>
        public static string ReadResourceContent(string resourceName, Encoding encoding)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                return null;
            }

            using (var stream = typeof(FileService).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return null;
                }

                using (var reader = new StreamReader(stream, encoding ?? Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
