/*
 * Registers with DependencyService an Android IAppVersionProvider that reads the installed
 * package's version from the package manager.
 */
using Xamarin.Forms;

[assembly: Dependency(typeof(GPAntibiotics.Droid.AppVersionProvider))]
namespace GPAntibiotics.Droid
{
    /// <summary>
    /// Android's IAppVersionProvider: the versionName of the installed package.
    /// </summary>
    public class AppVersionProvider : IAppVersionProvider
    {
        public string AppVersion
        {
            get
            {
                var context = Android.App.Application.Context;
                // Flags 0 asks for no extra package details; only VersionName, set by the
                // manifest, is used.
                return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            }
        }
    }
}
