using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Network, JSON and logging helpers of the meter monitors.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Raised for every message passed to <see cref="LogMessage"/>.
        /// </summary>
        public static event EventHandler<LogMessageEventArgs> MessageLogged;

        #region logging

        /// <summary>
        /// Writes <paramref name="e"/> to the trace and raises <see cref="MessageLogged"/>.
        /// </summary>
        public static void LogMessage(object sender, LogMessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            string text = $"{sender?.GetType().Name}: {e.Message}";
            switch (e.Type)
            {
                case ActivityLogType.Error:
                    Trace.TraceError(text);
                    break;
                case ActivityLogType.Warning:
                    Trace.TraceWarning(text);
                    break;
                case ActivityLogType.Debug:
                    Debug.WriteLine(text);
                    break;
                default:
                    Trace.TraceInformation(text);
                    break;
            }
            MessageLogged?.Invoke(sender, e);
        }

        /// <summary>
        /// Logs an exception as an error, with the location stored in its "LOCATION" data.
        /// </summary>
        public static void WriteFault(Exception ex)
        {
            if (ex == null)
            {
                return;
            }
            string location = ex.Data.Contains("LOCATION") ? ex.Data["LOCATION"] + ": " : string.Empty;
            LogMessage(null, new LogMessageEventArgs(location + ex, ActivityLogType.Error));
        }

        #endregion

        #region collections and JSON

        /// <summary>
        /// Removes <paramref name="key"/> while holding the dictionary; true when it was there.
        /// </summary>
        public static bool LDRemove<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            lock (dictionary)
            {
                return dictionary.Remove(key);
            }
        }

        /// <summary>
        /// Runs <paramref name="action"/> for each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// The token as a boolean; false when it is missing or not a boolean.
        /// </summary>
        public static bool AsBool(this JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return false;
            }
            if (token.Type == JTokenType.Boolean)
            {
                return token.Value<bool>();
            }
            return bool.TryParse(token.ToString(), out bool value) && value;
        }

        /// <summary>
        /// The token as text; null when it is missing.
        /// </summary>
        public static string AsString(this JToken token)
        {
            return token == null || token.Type == JTokenType.Null ? null : token.ToString();
        }

        #endregion

        #region addresses

        /// <summary>
        /// The network part of an address, for telling networks apart: the first three parts of
        /// an IPv4 address ("192.168.1.20" gives "192.168.1"), the first four groups of an IPv6
        /// address; null for text that is not an address.
        /// </summary>
        public static string GetSubnet(string address)
        {
            if (string.IsNullOrWhiteSpace(address) || !IPAddress.TryParse(address.Trim(), out IPAddress ip))
            {
                return null;
            }
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                byte[] b = ip.GetAddressBytes();
                return $"{b[0]}.{b[1]}.{b[2]}";
            }
            byte[] v6 = ip.GetAddressBytes();
            return string.Join(":", Enumerable.Range(0, 4).Select(i => ((v6[2 * i] << 8) | v6[2 * i + 1]).ToString("x")));
        }

        /// <summary>
        /// True when both addresses lie in one network: the network of the local interface that
        /// holds either address, else a /24 (IPv4) or /64 (IPv6) network.
        /// </summary>
        public static bool IsOnTheSameSubnetThan(this IPAddress address, IPAddress other)
        {
            if (address == null || other == null)
            {
                return false;
            }
            if (address.IsIPv4MappedToIPv6)
            {
                address = address.MapToIPv4();
            }
            if (other.IsIPv4MappedToIPv6)
            {
                other = other.MapToIPv4();
            }
            if (address.AddressFamily != other.AddressFamily)
            {
                return false;
            }
            byte[] mask = (FindInterfaceMask(address) ?? FindInterfaceMask(other))?.GetAddressBytes()
                ?? DefaultMask(address.AddressFamily);
            byte[] a = address.GetAddressBytes();
            byte[] b = other.GetAddressBytes();
            for (int i = 0; i < a.Length; i++)
            {
                byte m = i < mask.Length ? mask[i] : (byte)0;
                if ((a[i] & m) != (b[i] & m))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// <see cref="IsOnTheSameSubnetThan(IPAddress, IPAddress)"/> for an address given as text;
        /// false when the text is not an address.
        /// </summary>
        public static bool IsOnTheSameSubnetThan(this string address, IPAddress other)
        {
            return !string.IsNullOrWhiteSpace(address)
                && IPAddress.TryParse(address.Trim(), out IPAddress ip)
                && ip.IsOnTheSameSubnetThan(other);
        }

        /// <summary>
        /// The network mask of the local interface that holds <paramref name="local"/>; when no
        /// interface holds it, the mask of the interface on <paramref name="ip"/>'s network, or of
        /// the interface with the hardware address <paramref name="mac"/> (of kind
        /// <paramref name="macType"/>). The null mask when none is found.
        /// </summary>
        public static IPAddress GetSubnetMask(this IPAddress local, MACType macType, IPAddress ip, MacAddress mac)
        {
            IPAddress mask = FindInterfaceMask(local) ?? FindInterfaceMask(ip);
            if (mask == null && mac != null && !mac.IsNone)
            {
                foreach (NetworkInterface nic in Interfaces())
                {
                    byte[] physical = nic.GetPhysicalAddress().GetAddressBytes();
                    if (physical.Length == 6 && new MacAddress(physical).Equals(mac))
                    {
                        mask = nic.GetIPProperties().UnicastAddresses
                            .Where(u => u.Address.AddressFamily == (local?.AddressFamily ?? AddressFamily.InterNetwork))
                            .Select(u => u.IPv4Mask)
                            .FirstOrDefault(m => m != null);
                        break;
                    }
                }
            }
            if (mask != null)
            {
                return mask;
            }
            return IPAddress.Parse(local != null && local.AddressFamily == AddressFamily.InterNetworkV6
                ? Constants.DEFAULT_NULL_IPv6_SUBNET
                : Constants.DEFAULT_NULL_IPv4_SUBNET);
        }

        private static IEnumerable<NetworkInterface> Interfaces()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces();
            }
            catch (NetworkInformationException)
            {
                return Enumerable.Empty<NetworkInterface>();
            }
        }

        /// <summary>
        /// Mask of the local interface that holds <paramref name="address"/>, or whose network
        /// contains it; null when there is none.
        /// </summary>
        private static IPAddress FindInterfaceMask(IPAddress address)
        {
            if (address == null)
            {
                return null;
            }
            foreach (NetworkInterface nic in Interfaces())
            {
                foreach (UnicastIPAddressInformation unicast in nic.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily != address.AddressFamily)
                    {
                        continue;
                    }
                    byte[] mask = unicast.Address.AddressFamily == AddressFamily.InterNetwork
                        ? unicast.IPv4Mask?.GetAddressBytes()
                        : PrefixMask(unicast.PrefixLength, 16);
                    if (mask == null)
                    {
                        continue;
                    }
                    if (unicast.Address.Equals(address) || SameNetwork(unicast.Address.GetAddressBytes(), address.GetAddressBytes(), mask))
                    {
                        return new IPAddress(mask);
                    }
                }
            }
            return null;
        }

        private static bool SameNetwork(byte[] a, byte[] b, byte[] mask)
        {
            if (a.Length != b.Length || mask.All(m => m == 0))
            {
                return false;
            }
            for (int i = 0; i < a.Length && i < mask.Length; i++)
            {
                if ((a[i] & mask[i]) != (b[i] & mask[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private static byte[] DefaultMask(AddressFamily family)
        {
            return family == AddressFamily.InterNetworkV6 ? PrefixMask(64, 16) : PrefixMask(24, 4);
        }

        private static byte[] PrefixMask(int prefixLength, int size)
        {
            byte[] mask = new byte[size];
            for (int i = 0; i < size; i++)
            {
                int bits = Math.Max(0, Math.Min(8, prefixLength - 8 * i));
                mask[i] = (byte)(0xFF << (8 - bits));
            }
            return mask;
        }

        #endregion
    }
}
