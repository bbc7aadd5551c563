using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Base;
using BrireTo.SDK.ObviRa.Models;

namespace BrireTo.SDK.ObviRa.Binding
{
    /// <summary>
    /// Makes meter models over one connection (<see cref="PacketBridge"/>): each model gets the
    /// connection and the meter's serial number and model name from it, and a Bluetooth LE
    /// connection is told its new model.
    /// </summary>
    public class MobileFactory
    {
        public ILDConnection PacketBridge { get; set; }

        public Task<IMeterModel> Get831CModelAsync() => Build<M831CMeterModel>(m => m.Is831C = true);

        public Task<IMeterModel> Get831AModelAsync() => Build<M831AMeterModel>();

        /// <summary>
        /// The LxT has no model of its own: a new-meter model marked as an LxT sound level meter.
        /// </summary>
        public Task<IMeterModel> GetLxTModelAsync() => Build<NewMeterModel>(m =>
        {
            m.IsSlm = true;
            m.IsLxT = true;
        });

        /// <summary>
        /// The HVM200 has no model of its own: a new-meter model marked as an HVM200.
        /// </summary>
        public Task<IMeterModel> GetHvm200ModelAsync() => Build<NewMeterModel>(m =>
        {
            m.IsHvm = true;
            m.IsHvm200 = true;
        });

        public Task<IMeterModel> GetM730ModelAsync() => Build<M730MeterModel>();

        public Task<IMeterModel> GetMx21ModelAsync() => Build<Mx21MeterModel>(m => m.IsSpartanX21 = true);

        public Task<IMeterModel> GetNewModelAsync() => Build<NewMeterModel>();

        private Task<IMeterModel> Build<TModel>(Action<TModel> setup = null) where TModel : MeterModelBase, new()
        {
            var connection = PacketBridge ?? throw new InvalidOperationException("The factory has no connection (PacketBridge) to make a model over.");

            var model = new TModel
            {
                Connection = connection,
                LastConnectionType = connection is BLEConnection ? ConnectionType.BLE : ConnectionType.Network
            };
            if (connection.SerialNumber != null)
                model.SerialNumber = connection.SerialNumber;
            if (!string.IsNullOrWhiteSpace(connection.ModelName))
                model.ModelName = connection.ModelName;
            setup?.Invoke(model);

            (connection as BLEConnection)?.UpdateModel(model);
            return Task.FromResult<IMeterModel>(model);
        }
    }
}
