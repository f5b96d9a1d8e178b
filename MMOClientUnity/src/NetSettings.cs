/*
 * Holds connection settings and turns the configured server address into a string the peer can
 * connect to, resolving host names through DNS.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
namespace MMO.Client.Unity
{
    [System.Serializable]
    public class NetSettings
    {
        /// <summary>
        /// Defaults shared by every peer: Peer copies ChannelCount when constructed, and
        /// diagnostics and operations both use channel 0.
        /// </summary>
        static NetSettings()
        {
            ChannelCount = 3;
            DiagnosticsChannel = 0;
            OperationChannel = 0;
        }

        public static byte ChannelCount { get; set; }

        public static byte DiagnosticsChannel { get; set; }

        public static byte OperationChannel { get; set; }

        public string ApplicationName { get; set; }
        public string ServerAddress { get; set; }

        public string WorldName { get; set; }

        /// <summary>
        /// Empty input gives an empty string; an address starting with a digit, even a host name,
        /// is returned as-is, as is one with no colon. Otherwise the part before the first colon is
        /// resolved and only its first address used, and the second part is parsed as the port,
        /// throwing if it is not a number.
        /// </summary>
        public string DeterminatedServerAddress
        {
            get
            {
                if (string.IsNullOrEmpty(ServerAddress))
                    return string.Empty;
                if (char.IsDigit(ServerAddress[0]))
                    return ServerAddress;
                string[] address = this.ServerAddress.Split(new string[] { ":" }, StringSplitOptions.None);
                if (address.Length == 0)
                    return string.Empty;
                if (address.Length == 1)
                    return address[0];
                IPAddress[] adresses = Dns.GetHostAddresses(address[0]);
                if (adresses.Length == 0)
                    return string.Empty;
                if (Application.platform == RuntimePlatform.IPhonePlayer &&
                    !adresses[0].IsIPv4MappedToIPv6 && adresses[0].AddressFamily == AddressFamily.InterNetwork)
                {
                    IPAddress addressIPv6 = adresses[0].MapToIPv6();
                    if (addressIPv6.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        string returnToken = string.Format("[{0}]:{1}", addressIPv6.ToString(), int.Parse(address[1]));
                        UnityEngine.Debug.Log("LOVELY NAT64: " + returnToken);
                        return returnToken;
                    }
                }
                IPEndPoint endPoint = new IPEndPoint(adresses[0], int.Parse(address[1]));
                if (endPoint.AddressFamily == AddressFamily.InterNetworkV6)
                    return string.Format("[{0}]:{1}", endPoint.Address, endPoint.Port);
                return endPoint.ToString(); 
            }
        }

      
    }
}
