using Xamarin.Forms;

namespace GPAntibiotics
{
    /// <summary>
    /// Interface to enable us to obtain the app version.
    /// </summary>
    public interface IAppVersionProvider
    {
        /// <summary>
        /// Read-only; each platform's implementation supplies the version string.
        /// </summary>
        string AppVersion { get; }
    }
}
