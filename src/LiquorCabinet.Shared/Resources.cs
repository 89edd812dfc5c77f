using System.Reflection;

namespace LiquorCabinet.Shared
{
    public class Resources
    {
        /// <summary>
        /// Maps a file embedded in the program, such as "0x90up.xpm", to the name of its resource.
        /// </summary>
        public static string GetResourceName(string fileName)
        {
            foreach (string name in Assembly.GetExecutingAssembly().GetManifestResourceNames())
                if (name == fileName || name.EndsWith("." + fileName))
                    return name;
            return fileName;
        }
    }
}
