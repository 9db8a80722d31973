// Stand-in for the device parts of Xamarin.Essentials (the served package throws
// NotImplementedInReferenceAssemblyException for these on .NET): the network and the display.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { None, Internet }

    public static class Connectivity
    {
        /// <summary>Internet, or None where the environment variable IXTETIA_NETWORK is "none".</summary>
        public static NetworkAccess NetworkAccess =>
            Environment.GetEnvironmentVariable("IXTETIA_NETWORK") == "none" ? NetworkAccess.None : NetworkAccess.Internet;
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        /// <summary>In pixels.</summary>
        public double Width { get; }

        /// <summary>In pixels.</summary>
        public double Height { get; }

        /// <summary>Pixels per device-independent unit.</summary>
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>A phone of 1080 x 2340 px at density 3.</summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 2340, 3);
    }
}
