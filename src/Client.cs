/*
 * Keeps one TCP connection to the game server, sends length-prefixed strings and turns incoming
 * frames into queued text messages. Start begins an asynchronous connect. ConnectCallback then
 * starts a receive loop, in which ReceiveCallback appends bytes to readbuff and OnReceiveData
 * splits out each complete frame into MessageManager.Msglist under a lock. These callbacks run off
 * the main thread, so Update drains the queue on the main thread. Each message except "Connect"
 * goes to MessageManager.Cal, while "Connect" marks the link as up. Update also watches the socket
 * and, while it is down, shows NoConnectPanel and retries every 10 seconds.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MyGame
{
    public class Client : MonoSingleton<Client>
    {
        /// <summary>
        /// Parsed in Start into the endpoint that the first connect and every reconnect in Update
        /// use, always on port 6677.
        /// </summary>
        public string serverip = "203.0.113.10";

        IPEndPoint serverpoint;
        Socket socket;
        /// <summary>
        /// Number of queued messages. OnReceiveData increases it and Update decreases it, both
        /// under the lock on Msglist, and Update skips draining while it is zero.
        /// </summary>
        int msgcount;
        /// <summary>
        /// Set on the first frame of an outage, so the log, the panel and the timer reset happen
        /// once per outage rather than every frame.
        /// </summary>
        bool IsConnecting;
        /// <summary>
        /// Set only by a queued "Connect" message and cleared whenever the socket is null or not
        /// connected.
        /// </summary>
        bool Connected;
        /// <summary>
        /// Seconds since the outage began or since the last reconnect attempt.
        /// </summary>
        float time;

        /// <summary>
        /// Receive buffer shared by ReceiveCallback and OnReceiveData. It starts at 1024 bytes and
        /// is resized to twice its length when fewer than 8 free bytes remain.
        /// </summary>
        ByteArray readbuff = new ByteArray(1024);

        //创建Client对象后就开始连接服务器
        private void Start()
        {
            serverpoint = new IPEndPoint(IPAddress.Parse(serverip),6677);
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);          
            // Returns at once. The socket is passed as state so the callback finishes the socket
            // that started the connect, even if Update has since replaced the field.
            socket.BeginConnect(serverpoint,ConnectCallback,socket);
            // Keeps the object, and with it the socket and the queue, alive across loads of the
            // Loading, Login and other scenes.
            DontDestroyOnLoad(this);
        }

        void Update()
        {
            if(msgcount!=0)
            {
                // At most ten messages are handled per frame, so a burst is spread over several
                // frames; the lock is taken once per message.
                for(int i=0;i<10;i++)
                {
                    string str = null;
                    lock (MessageManager.Msglist)
                    {

                        if (MessageManager.Msglist.Count > 0)
                        {

                            str = MessageManager.Msglist[0];
                            MessageManager.Msglist.RemoveAt(0);
                            msgcount--;
                        }
                        if(str!=null)
                        {
                            // The "Connect" entry only sets Connected and never reaches Cal.
                            // Handlers run while the lock is held, so the receive thread waits for
                            // them before it can enqueue.
                            if(str=="Connect")
                            {
                                Connected = true;
                                continue;
                            }
                            MessageManager.Cal(str);
                        }
                    }
                }
                
            }
            // Polled every frame, so a socket closed by ReceiveCallback or OnReceiveData shows up
            // here as a lost connection.
            if (socket == null || socket.Connected == false)
            {
                Connected = false;
            }
            if (!Connected)
            {
                if(!IsConnecting)
                {
                    IsConnecting = true;
                    time = 0;
                    Debug.LogError("没有连接");
                    NoConnectPanel.Instance.Open();
                }
                time += Time.deltaTime;
                // A fresh socket is made for each retry because a closed Socket can't connect
                // again. For example, at 60 fps a retry fires about every 600 frames.
                if( time >= 10)
                { 
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    socket.BeginConnect(serverpoint, ConnectCallback, socket);
                    // Common.LoadScene goes through the Loading scene, so an outage always returns
                    // the player to Login.
                    if (SceneManager.GetActiveScene().name!= "Login")
                    {
                        Common.LoadScene("Login");
                    }
                    time = 0;
                }
            }
            else
            {
                // NoConnectPanel.Close only acts while its animation runs, so calling it on every
                // connected frame does nothing otherwise.
                IsConnecting = false;
                NoConnectPanel.Instance.Close();
            }
            
        }



        //连接Callback
        void ConnectCallback(IAsyncResult ar)
        {
            Socket socket = (Socket)ar.AsyncState;
            // EndConnect throws if the connect failed. No receive starts then, and Update keeps
            // retrying because socket.Connected stays false.
            socket.EndConnect(ar);
            // Receives into the free tail of the buffer, starting at writeIdx for remain bytes.
            socket.BeginReceive(readbuff.bytes, readbuff.writeIdx, readbuff.remain, 0, ReceiveCallback, socket);
        }

        public void SendMassageToServer(string massage)
        {
            // A frame is a 2-byte length from BitConverter (machine byte order) followed by the
            // UTF-8 body. For example, "abc" is sent as the length 3 in two bytes, then the three
            // body bytes. The Int16 cast caps a body at 32767 bytes.
            byte[] body = Encoding.UTF8.GetBytes(massage);
            Int16 len = (Int16)body.Length;
            byte[] lenBytes = BitConverter.GetBytes(len);
            // A blocking send on the caller's thread, using the current socket field.
            socket.Send(lenBytes.Concat(body).ToArray());
            Debug.Log(len);
        }


        //接收callback
        void ReceiveCallback(IAsyncResult ar)
        {
            Socket workedSocket = (Socket)ar.AsyncState;
            int length = workedSocket.EndReceive(ar);
            // No bytes means the server closed the connection; closing here lets Update see it.
            if (length == 0)
            {
                workedSocket.Close();
            }

            // Moves the write index past the new bytes, then parses every complete frame before
            // deciding whether to receive again.
            readbuff.writeIdx += length;
            OnReceiveData();
            // Stops the loop if the socket was closed, either above on zero bytes or by
            // OnReceiveData on a bad length.
            if (!workedSocket.Connected)
            {
                return;
            }
            readbuff.CheckAndMoveBytes();
            // Once fewer than 8 free bytes are left, the unread data is moved and the buffer
            // doubled before the next receive.
            if (readbuff.remain < 8)
            {
                readbuff.MoveBytes();
                readbuff.ReSize(readbuff.length * 2);
            }
            // Re-arms the receive with the same socket, so only one receive is outstanding at a
            // time.
            workedSocket.BeginReceive(readbuff.bytes, readbuff.writeIdx, readbuff.remain, 0, ReceiveCallback, workedSocket);
        }

        public void OnReceiveData()
        {
            // Waits until more than the 2-byte length prefix is buffered.
            if (readbuff.length <= 2)
                return;
            // Reads the length prefix; the rewind below shows this moves readIdx past it.
            Int16 bodyLen = readbuff.ReadInt16();
            // A negative length can't frame a body. The socket is closed and the buffer replaced,
            // which ends the receive loop and lets Update reconnect.
            if (bodyLen < 0)
            {
                socket.Close();
                readbuff = new ByteArray(1024);
                return;
            }
            // An incomplete body leaves its length unread, to be read again with the rest.
            if (readbuff.length < bodyLen)
            {
                readbuff.readIdx -= 2;
                return;
            }
            // Decodes bodyLen bytes at readIdx and consumes them. For example, a buffer holding 05
            // 00 followed by "hello" yields "hello".
            String s = Encoding.UTF8.GetString(readbuff.bytes, readbuff.readIdx, bodyLen);
            readbuff.readIdx += bodyLen;
            readbuff.CheckAndMoveBytes();
            Debug.LogError(s);
            
            // Uses the same lock as Update because this runs on the receive callback's thread.
            lock (MessageManager.Msglist)
            {
                MessageManager.Msglist.Add(s);
                msgcount++;
            }
            
            // One receive can carry several frames, and each recursive call consumes one of them.
            if (readbuff.length > 2)
            {
                OnReceiveData();
            }
        }


        //游戏结束时关闭连接
        void OnApplicationQuit()
        {
            // Closing on quit ends the pending receive.
            socket.Close();
        }
    }

}
