using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.ObviRa.Gateway
{
    /// <summary>
    /// Hands out the one gateway of the application, made on first use over the registered
    /// options.
    /// </summary>
    public static class GatewayFactory
    {
        private static readonly Lazy<MeterGateway> s_gateway = new Lazy<MeterGateway>(() =>
            new MeterGateway(SimpleIoc.Default.IsRegistered<IPersistenceManager>()
                ? SimpleIoc.Default.GetInstance<IPersistenceManager>()
                : null));

        public static Task<MeterGateway> GetGatewayAsync() => Task.FromResult(s_gateway.Value);
    }
}
