/*
 * Picks the first IPv4 unicast address that is not loopback, searching every network interface in
 * the order the system lists them, and returns it as text or an empty string.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DordaVik.Common
{
    public class ComputerInfo
    {
        /// <summary>
        /// 本机IPv4地址（第一个非回环地址，没有则为空）
        /// </summary>
        public string GetIP()
        {
            IPAddress ip = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            return ip == null ? "" : ip.ToString();
        }
    }
}
