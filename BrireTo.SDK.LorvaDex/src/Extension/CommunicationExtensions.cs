/*
 * Address helpers. They convert an endpoint's address to the form that matches its family, and
 * compute an IPv4 directed broadcast address from the host's address and a subnet mask.
 */
namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;

    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Sys;

    public static class CommunicationExtensions {
        public static IPAddress ToIpAddress(this IPEndPoint ipe) {
            // InterNetwork endpoints give the IPv4 form; every other family is mapped to IPv6.
            return ipe.AddressFamily == AddressFamily.InterNetwork
                       ? ipe.Address.MapToIPv4()
                       : ipe.Address.MapToIPv6();
        }

        public static string GetBroadcastAddressV4(this string ipAddress, string mask) {
            try {
                // First() throws when there is no IPv4 entry. That, a mask that will not parse, or
                // a length mismatch all land in the catch and return null.
                var addr = (
                                from entry in ipAddress.GetCurrentIpAddresses()
                                where entry.AddressFamily == AddressFamily.InterNetwork
                                select entry).First();

                var ip = addr.GetAddressBytes();
                var subnet = IPAddress.Parse(mask).GetAddressBytes();

                if (ip.Length != 4 || subnet.Length != 4 || ip.Length != subnet.Length) {
                    throw new ArgumentException("IP Address and Subnet Mask must be valid IP addresses.");
                }

                var broadcastAddress = new byte[4];

                for (var i = 0; i < broadcastAddress.Length; i++) {
                    broadcastAddress[i] = (byte)(ip[i] | (subnet[i] ^ 255));
                }

                return new IPAddress(broadcastAddress).ToString();
            }
            catch {
                return default;
            }
        }

        public static string ToIpAddressString(this IPEndPoint ipe) {
            // Uses the same family mapping as ToIpAddress and returns the result as text.
            return ipe.AddressFamily == AddressFamily.InterNetwork
                       ? ipe.Address.MapToIPv4().ToString()
                       : ipe.Address.MapToIPv6().ToString();
        }
    }
}
