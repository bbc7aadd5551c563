/*
 * Gates the TCP monitor's list refresh behind the Location permission on mobile. The refresh
 * checks the permission first and asks the user only when it is not yet granted. It hands on to
 * the base monitor's refresh only once the permission is held.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Monitors;
using BrireTo.SDK.ObviRa.Connection;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using static BrireTo.SDK.ObviRa.Connection.TcpConnection;

namespace DrariTec.Connection
{
    public class MobileTCPMonitor : TcpMonitor
    {
        /// <summary>
        /// Passes the meter manager, log, network and device-query services straight to the base
        /// monitor.
        /// </summary>
        public MobileTCPMonitor(BrireTo.SDK.BraviRa.Utilities.KnownMeterManager devMan, ILogProvider logProvider,
            BrireTo.SDK.BraviRa.Interface.INetworkStatusInfo networkInfo, BrireTo.SDK.BraviRa.Interface.IDeviceInfoQueryService deviceQuery)
            : base(devMan, logProvider, networkInfo, deviceQuery)
        {
        }

        /// <summary>
        /// A numbered monitor of the app's connections list, posting what it finds to the panel.
        /// </summary>
        public MobileTCPMonitor(int id, ICollection<MessagePayload> broadcast)
            : base(id, broadcast)
        {
        }

        protected async override void UpdateTcpList()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            if (status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
                //Best practice to always check that the key exists
                   var keyExists = results.ContainsKey(Permission.Location);
                // The refresh runs only if the result map holds Location as granted; a denial or a
                // missing key leaves the list as it was for this call.
                if (keyExists && results[Permission.Location] == PermissionStatus.Granted)
                {
                    base.UpdateTcpList();

                }
            }
            else
            {
                base.UpdateTcpList();
            }
           
        }
    }
}
