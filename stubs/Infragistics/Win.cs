// Stand-in for the Infragistics shared types (namespaces Infragistics.Win and Infragistics.Shared)
// that the plug-ins use: defaultable booleans, appearances, and the operating system version check.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False,
    }

    public class Appearance
    {
        public Image Image { get; set; }
    }
}

namespace Infragistics.Shared
{
    public enum OSVersionInfo
    {
        BeforeVista,
        Vista,
    }

    /// <summary>
    /// The version of the running operating system, compared with OSVersionInfo values: a Windows
    /// of version 6 or later counts as Vista, any other system as before it.
    /// </summary>
    public class OperatingSystemVersion
    {
        private readonly OSVersionInfo m_Version;

        public OperatingSystemVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            m_Version = os.Platform == PlatformID.Win32NT && os.Version.Major >= 6 ? OSVersionInfo.Vista : OSVersionInfo.BeforeVista;
        }

        public static bool operator <(OperatingSystemVersion a, OSVersionInfo b)
        {
            return a.m_Version < b;
        }

        public static bool operator >(OperatingSystemVersion a, OSVersionInfo b)
        {
            return a.m_Version > b;
        }
    }
}
