using System.Collections.Generic;

namespace DrariTec.Utilities
{
    /// <summary>
    /// The phone's own settings.
    /// </summary>
    public interface ISystemSettings
    {
        /// <summary>
        /// The language the phone's interface is set to, as a code ("en", "de-AT").
        /// </summary>
        string InterfaceLanguage { get; }
    }

    /// <summary>
    /// A view model that takes a value when its page is navigated to.
    /// </summary>
    public interface IVmParameter<T>
    {
        T Value { set; }
    }

    /// <summary>
    /// Certificates the person chose to trust.
    /// </summary>
    public interface ITrustCerts
    {
        List<byte[]> CertList { get; }
        void AddTrustedCert(byte[] cert);
        void ClearCerts();
        void SerializeItems();
    }

    /// <summary>
    /// A certificate a person trusted for a domain.
    /// </summary>
    public class TrustedCert
    {
        public string Domain { get; set; }
        public byte[] encoded { get; set; }
    }

    /// <summary>
    /// Where the platform serves the app's web content from.
    /// </summary>
    public interface IBaseURL
    {
    }

    public interface IDeviceHelper
    {
    }

    public interface IDeviceOrientation
    {
    }

    /// <summary>
    /// Opens the phone's settings pages for the connections the app needs.
    /// </summary>
    public interface ILDCheckConnectivity
    {
        void OpenLocationSettings();
        void OpenWirelessDataSettings();
    }

    public interface IOpenPDF
    {
        void OpenPDF(string filePath);
    }

    /// <summary>
    /// Shows a page of the app by its name, as the platform presents pages.
    /// </summary>
    public interface IPageService
    {
        System.Threading.Tasks.Task PushNewPageAsync(string viewName);
    }
}
