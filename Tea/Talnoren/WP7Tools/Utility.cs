/*
 * Reads the version from the running assembly's full name on first use and caches it for later
 * callers.
 */
namespace Talnoren.WP7Tools
{
    public static class Utility
    {
        private static string _ApplicationVersion;
        public static string ApplicationVersion
        {
            get
            {
                if (_ApplicationVersion == null)
                {
                    _ApplicationVersion = GetApplicationVersion();
                }
                return _ApplicationVersion;
            }
        }

        private static string GetApplicationVersion()
        {
            string AssemblyFullName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            // For a name such as "Name, Version=A.B.C.D, Culture=…", the text after the first "="
            // up to the next comma is "A.B.C.D".
            string Version = AssemblyFullName.Split('=')[1];
            return Version.Split(',')[0];
        }
    }
}
