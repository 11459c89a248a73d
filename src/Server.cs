using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class Server : MonoBehaviour
{
    /// <summary>
    /// Address the listener binds to; it must belong to a local network interface or binding fails.
    /// </summary>
    public string serverip = "192.168.0.102";//受信侧IP

    //Receive側。
    private UdpClient udpService;
    void Start()
    {
        // Listens on UDP port 30000 at the address above.
        IPEndPoint ip = new IPEndPoint(IPAddress.Parse(serverip), 30000);
        //传入要监听的IP和端口,并实例化UDP服务器
        udpService = new UdpClient(ip);
        //让线程开启这个方法,开始接收UDP消息。
        Thread t1 = new Thread(new ThreadStart(ReceiveMassage));
        t1.Start();
    }
    /// <summary>
    /// Handles exactly one datagram, then the thread ends.
    /// </summary>
    void ReceiveMassage()
    {
        print("线程开启");
        // Overwritten by Receive with the sender's address and port.
        IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);//也可以接受来自00.00.00.00的数据
        try
        {
            byte[] getMassageBytes = udpService.Receive(ref sender);//接收到字节数组
            print(sender.Address + " " + sender.Port);
            print(Encoding.UTF8.GetString(getMassageBytes));

        }
        catch (SocketException)
        {
            // Closing the socket at quit or destroy ends the wait with nothing received.
        }
        
    }
    //关闭UDP连接
    void OnApplicationQuit()
    {
        //关闭udp
        udpService.Close();

    }

    // A scene change destroys the listener too; the port is freed for the next one.
    void OnDestroy()
    {
        udpService.Close();
    }

}
