using BrireTo.SDK.BraviRa.Interface;

namespace DrariTec.Connection
{
    /// <summary>
    /// The app's hold on the SDK's connection service.
    /// </summary>
    public class DrariTecConnectionService
    {
        public DrariTecConnectionService(IConnectionService service)
        {
            Service = service;
        }

        public IConnectionService Service { get; }
    }
}
