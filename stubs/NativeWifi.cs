// Plain stand-in for the Native Wifi wrapper that can't be had: the PC's Wi-Fi adapter and the
// networks in range. It touches no network of the machine. There is one interface, and its state
// is shared by every WlanClient in the process. The networks in range come from the text file
// named by the environment variable WLAN_STANDIN_NETWORKS, read again at each Scan: one network a
// line, SSID<TAB>auth<TAB>cipher<TAB>quality<TAB>key. A line whose SSID begins with '*' is the
// network the PC is joined to when the process starts. Enum values are Windows' own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;

namespace NativeWifi
{
    /// <summary>
    /// Windows' DOT11 algorithm enums under their native names.
    /// </summary>
    public static class WlanNativeStructs
    {
        public enum DOT11_AUTH_ALGORITHM
        {
            DOT11_AUTH_ALGO_80211_OPEN = 1,
            DOT11_AUTH_ALGO_80211_SHARED_KEY = 2,
            DOT11_AUTH_ALGO_WPA = 3,
            DOT11_AUTH_ALGO_WPA_PSK = 4,
            DOT11_AUTH_ALGO_RSNA = 6,
            DOT11_AUTH_ALGO_RSNA_PSK = 7
        }

        public enum DOT11_CIPHER_ALGORITHM
        {
            DOT11_CIPHER_ALGO_NONE = 0,
            DOT11_CIPHER_ALGO_TKIP = 2,
            DOT11_CIPHER_ALGO_CCMP = 4
        }
    }

    /// <summary>
    /// The structs and enums of the Native Wifi API.
    /// </summary>
    public static class Wlan
    {
        public enum Dot11AuthAlgorithm : uint
        {
            IEEE80211_Open = 1,
            IEEE80211_SharedKey = 2,
            WPA = 3,
            WPA_PSK = 4,
            RSNA = 6,
            RSNA_PSK = 7
        }

        public enum Dot11CipherAlgorithm : uint
        {
            None = 0,
            TKIP = 2,
            CCMP = 4,
            WEP = 0x101
        }

        public enum WlanInterfaceState
        {
            Connected = 1,
            Disconnected = 4,
            Associating = 5,
            Discovering = 6,
            Authenticating = 7
        }

        public enum WlanProfileFlags
        {
            AllUser = 0
        }

        public enum WlanConnectionMode
        {
            Profile = 0
        }

        public enum Dot11BssType
        {
            Any = 3
        }

        public struct Dot11Ssid
        {
            private readonly string m_name;

            public Dot11Ssid(string name)
            {
                m_name = name;
            }

            public override string ToString()
            {
                return m_name ?? "";
            }
        }

        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
            public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
            public Dot11CipherAlgorithm dot11DefaultCipherAlgorithm;
        }

        public struct WlanAssociationAttributes
        {
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
        }

        public struct WlanSecurityAttributes
        {
            public Dot11AuthAlgorithm dot11AuthAlgorithm;
            public Dot11CipherAlgorithm dot11CipherAlgorithm;
        }

        public struct WlanConnectionAttributes
        {
            public string profileName;
            public WlanAssociationAttributes wlanAssociationAttributes;
            public WlanSecurityAttributes wlanSecurityAttributes;
        }

        public struct WlanProfileInfo
        {
            public string profileName;
        }
    }

    /// <summary>
    /// One network that answers a scan, as a line of the networks file gives it.
    /// </summary>
    public sealed class ScanReply
    {
        public Wlan.WlanAvailableNetwork Network;
        public string Key;
        public bool Joined;

        /// <summary>
        /// Reads the file named by WLAN_STANDIN_NETWORKS; without it no network is in range.
        /// </summary>
        public static List<ScanReply> Read()
        {
            List<ScanReply> replies = new List<ScanReply>();
            string path = Environment.GetEnvironmentVariable("WLAN_STANDIN_NETWORKS");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return replies;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                if (f.Length < 4)
                {
                    continue;
                }

                bool joined = f[0].StartsWith("*");
                Wlan.WlanAvailableNetwork network = new Wlan.WlanAvailableNetwork();
                network.dot11Ssid = new Wlan.Dot11Ssid(joined ? f[0].Substring(1) : f[0]);
                network.dot11DefaultAuthAlgorithm = (Wlan.Dot11AuthAlgorithm)Number(f[1]);
                network.dot11DefaultCipherAlgorithm = (Wlan.Dot11CipherAlgorithm)Number(f[2]);
                network.wlanSignalQuality = Number(f[3]);
                replies.Add(new ScanReply { Network = network, Key = f.Length > 4 ? f[4] : "", Joined = joined });
            }
            return replies;
        }

        private static uint Number(string text)
        {
            return Convert.ToUInt32(text, text.StartsWith("0x") ? 16 : 10);
        }
    }

    public class WlanClient : IDisposable
    {
        private static readonly WlanInterface s_interface = new WlanInterface();

        public WlanInterface[] Interfaces
        {
            get { return new WlanInterface[] { s_interface }; }
        }

        public void Dispose()
        {
        }

        public class WlanInterface
        {
            // Profile XML words for Windows' algorithm numbers.
            private static readonly Dictionary<uint, string> s_authText = new Dictionary<uint, string>
            {
                { 1, "open" }, { 2, "shared" }, { 3, "WPA" }, { 4, "WPAPSK" }, { 6, "WPA2" }, { 7, "WPA2PSK" }
            };
            private static readonly Dictionary<uint, string> s_cipherText = new Dictionary<uint, string>
            {
                { 0, "none" }, { 2, "TKIP" }, { 4, "AES" }, { 0x101, "WEP" }
            };

            private readonly object m_lock = new object();
            private readonly Dictionary<string, string> m_profiles = new Dictionary<string, string>();
            private List<ScanReply> m_inRange;
            private ScanReply m_joined;
            private string m_joinedProfile;

            internal WlanInterface()
            {
                m_inRange = ScanReply.Read();
                foreach (ScanReply reply in m_inRange.Where(r => r.Joined))
                {
                    string ssid = reply.Network.dot11Ssid.ToString();
                    m_profiles[ssid] = ProfileXml(ssid, reply);
                    m_joined = reply;
                    m_joinedProfile = ssid;
                }
            }

            /// <summary>
            /// No real adapter's name, so that netsh, handed it, changes nothing.
            /// </summary>
            public string InterfaceName
            {
                get { return "WLAN stand-in"; }
            }

            public Wlan.WlanInterfaceState InterfaceState
            {
                get { lock (m_lock) { return m_joined != null ? Wlan.WlanInterfaceState.Connected : Wlan.WlanInterfaceState.Disconnected; } }
            }

            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    lock (m_lock)
                    {
                        if (m_joined == null)
                        {
                            throw new Win32Exception(5023);   // ERROR_INVALID_STATE
                        }
                        Wlan.WlanConnectionAttributes attributes = new Wlan.WlanConnectionAttributes();
                        attributes.profileName = m_joinedProfile;
                        attributes.wlanAssociationAttributes.dot11Ssid = m_joined.Network.dot11Ssid;
                        attributes.wlanAssociationAttributes.wlanSignalQuality = m_joined.Network.wlanSignalQuality;
                        attributes.wlanSecurityAttributes.dot11AuthAlgorithm = m_joined.Network.dot11DefaultAuthAlgorithm;
                        attributes.wlanSecurityAttributes.dot11CipherAlgorithm = m_joined.Network.dot11DefaultCipherAlgorithm;
                        return attributes;
                    }
                }
            }

            public void Scan()
            {
                List<ScanReply> inRange = ScanReply.Read();
                lock (m_lock)
                {
                    m_inRange = inRange;
                }
            }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                lock (m_lock)
                {
                    return m_inRange.Select(r => r.Network).ToArray();
                }
            }

            public void SetProfile(Wlan.WlanProfileFlags flags, string profileXml, bool overwrite)
            {
                string name = Read(Load(profileXml), "name");
                lock (m_lock)
                {
                    if (!overwrite && m_profiles.ContainsKey(name))
                    {
                        throw new Win32Exception(183);   // ERROR_ALREADY_EXISTS
                    }
                    m_profiles[name] = profileXml;
                }
            }

            public Wlan.WlanProfileInfo[] GetProfiles()
            {
                lock (m_lock)
                {
                    return m_profiles.Keys.Select(k => new Wlan.WlanProfileInfo { profileName = k }).ToArray();
                }
            }

            public string GetProfileXmlUnencrypted(string profileName)
            {
                lock (m_lock)
                {
                    string xml;
                    if (!m_profiles.TryGetValue(profileName, out xml))
                    {
                        throw new Win32Exception(1168);   // ERROR_NOT_FOUND
                    }
                    return xml;
                }
            }

            /// <summary>
            /// Joins the network in range whose SSID, authentication, encryption and key fit the
            /// profile; an open network takes no key. Otherwise it stays disconnected.
            /// </summary>
            public bool ConnectSynchronously(Wlan.WlanConnectionMode connectionMode, Wlan.Dot11BssType bssType, string profile, int connectTimeout)
            {
                lock (m_lock)
                {
                    m_joined = null;
                    string xml;
                    if (!m_profiles.TryGetValue(profile, out xml))
                    {
                        return false;
                    }

                    XmlDocument doc = Load(xml);
                    string ssid = Read(doc, "name", "SSID");
                    string auth = Read(doc, "authentication");
                    string cipher = Read(doc, "encryption");
                    string key = Read(doc, "keyMaterial");
                    m_joined = m_inRange.FirstOrDefault(r => r.Network.dot11Ssid.ToString() == ssid
                        && TextOf(s_authText, (uint)r.Network.dot11DefaultAuthAlgorithm) == auth
                        && TextOf(s_cipherText, (uint)r.Network.dot11DefaultCipherAlgorithm) == cipher
                        && (r.Network.dot11DefaultCipherAlgorithm == Wlan.Dot11CipherAlgorithm.None || r.Key == key));
                    m_joinedProfile = profile;
                    return m_joined != null;
                }
            }

            public void Disconnect()
            {
                lock (m_lock)
                {
                    m_joined = null;
                }
            }

            private static string TextOf(Dictionary<uint, string> texts, uint value)
            {
                string text;
                return texts.TryGetValue(value, out text) ? text : null;
            }

            /// <summary>
            /// The text of the first element of that name, below the first element named parent
            /// where one is given; "" where there is none.
            /// </summary>
            private static string Read(XmlDocument doc, string name, string parent = null)
            {
                XmlElement scope = parent == null ? doc.DocumentElement : (XmlElement)doc.GetElementsByTagName(parent)[0];
                XmlNode node = scope == null ? null : scope.GetElementsByTagName(name)[0];
                return node == null ? "" : node.InnerText;
            }

            private static XmlDocument Load(string xml)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                return doc;
            }

            private static string ProfileXml(string ssid, ScanReply reply)
            {
                string name = SecurityElement.Escape(ssid);
                string sharedKey = string.IsNullOrEmpty(reply.Key) ? "" :
                    "<sharedKey><keyType>passPhrase</keyType><protected>false</protected><keyMaterial>" + SecurityElement.Escape(reply.Key) + "</keyMaterial></sharedKey>";
                return string.Format("<?xml version=\"1.0\"?><WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\"><name>{0}</name><SSIDConfig><SSID><name>{0}</name></SSID></SSIDConfig><connectionType>ESS</connectionType><MSM><security><authEncryption><authentication>{1}</authentication><encryption>{2}</encryption><useOneX>false</useOneX></authEncryption>{3}</security></MSM></WLANProfile>",
                                     name, TextOf(s_authText, (uint)reply.Network.dot11DefaultAuthAlgorithm), TextOf(s_cipherText, (uint)reply.Network.dot11DefaultCipherAlgorithm), sharedKey);
            }
        }
    }
}
