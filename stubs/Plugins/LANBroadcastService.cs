// Stand-in for the LANBroadcastService script (LAN game discovery): announces this host by UDP to the address of its setting, once a second.
using System.Net.Sockets;
using System.Text;
using UnityEngine;

public class LANBroadcastService : MonoBehaviour
{
    public delegate void delJoinServer(string strIP);
    public delegate void delStartServer();

    // The setting: where announcements go (this machine unless changed).
    public static string m_broadcastAddress = "127.0.0.1";
    public static int m_broadcastPort = 22043;
    public const string AnnounceMessage = "iamaserver";

    public delJoinServer delWhenServerFound;
    public delStartServer delWhenServerMustStarted;
    UdpClient m_udp;
    float m_nextAnnounce;

    public void StartAnnounceBroadCasting()
    {
        m_udp = new UdpClient();
        Announce();
    }

    public void StopAllLANFunction()
    {
        if (m_udp != null)
            m_udp.Close();
        m_udp = null;
    }

    void Announce()
    {
        byte[] message = Encoding.ASCII.GetBytes(AnnounceMessage);
        m_udp.Send(message, message.Length, m_broadcastAddress, m_broadcastPort);
        m_nextAnnounce = 1;
    }

    void Update()
    {
        m_nextAnnounce -= Time.deltaTime;
        if (m_udp != null && m_nextAnnounce <= 0)
            Announce();
    }

    void OnDestroy()
    {
        StopAllLANFunction();
    }
}
