/*
 * Builds the meter model for a connection. A MobileFactory is given the connection as its packet
 * bridge, and the connection's model name picks which of the factory's async builders runs. App
 * startup registers this class as the model factory only when the platform has not already
 * registered one.
 */
using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.ObviRa.Binding;
using BrireTo.SDK.ObviRa.Interface;

namespace BrireTo.Models
{
    public class MobileModelFactory : IModelFactory
    {
        private readonly ICommonUtilities _utilities;

        public MobileModelFactory(ICommonUtilities utilities)
        {
            _utilities = utilities;
        }

        public async Task<IMeterModel> GetMeterModelAsync(ILDConnection conn)
        {
            var factory = new MobileFactory
            {
                PacketBridge = conn
            };

            // The model name is matched exactly and case-sensitively: "831C" gets the 831C
            // builder, while "831c", a null name or any unlisted name falls through to the generic
            // builder.
            switch (conn.ModelName)
            {
                case "831C":
                    {

                        return await factory.Get831CModelAsync();
                    }

                case "831A":
                    {
                        return await factory.Get831AModelAsync();
                    }

                case "L-x_TM":
                    {
                        return await factory.GetLxTModelAsync();
                    }

                case "HVM200":
                    return await factory.GetHvm200ModelAsync();

                case "M730":
                    {
                        return await factory.GetM730ModelAsync();
                    }

                case "Mx21":
                    {
                        return await factory.GetMx21ModelAsync();
                    }

                default:
                    {
                        return await factory.GetNewModelAsync();
                    }
            }
        }
    }
}
