/*
 * Tests the client's socket reading and reply dispatch in three ways. The first test plays the
 * server itself with a TcpListener, so it controls how the length-prefixed replies are cut into
 * sends. The second feeds reply strings straight to MessageManager.Cal to show which status
 * reaches a listener. The third checks the ByteArray receive buffer's arithmetic on its own.
 * Listeners registered with MessageManager stay registered beyond a test, so each test removes its
 * own in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

namespace MyGame.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Builds one reply as the client reads it: a two-byte length from BitConverter in the
        /// machine's byte order, then the UTF-8 body. For "Connect" that is 7, then 7 bytes, so 9
        /// bytes in all.
        /// </summary>
        static byte[] Frame(string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            return BitConverter.GetBytes((short)body.Length).Concat(body).ToArray();
        }

        [Fact]
        public void RepliesThatArriveTogetherEachFireTheirEvent()
        {
            // Reset first so no client or scene from an earlier test is still running when this
            // test binds port 6677.
            Engine.Reset();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 6677);
            listener.Start();
            List<string> fired = new List<string>();
            // Each listener tags what it receives, so the final list shows which event fired, with
            // what payload and in what order.
            MessageManager.MsgListener newPlayer = msg => fired.Add("NewPlayer:" + msg);
            MessageManager.MsgListener lastChar = msg => fired.Add("LastChar:" + msg);
            MessageManager.AddListener(GameEvent.ChangeNewPlayerSucc, newPlayer);
            MessageManager.AddListener(GameEvent.ChangeLastPlayChar, lastChar);
            try
            {
                Client client = new GameObject("Client").AddComponent<Client>();
                client.serverip = "127.0.0.1";
                // One engine frame lets the new Client start its connection, which AcceptSocket
                // below then takes.
                Engine.Frame();
                using Socket server = listener.AcceptSocket();
                server.Send(Frame("Connect"));
                // Both replies go out in one Send, so they can reach the client in a single
                // receive and both must still be dispatched. The ChangeLastFightChar reply is
                // expected to fire GameEvent.ChangeLastPlayChar.
                server.Send(Frame("ChangeNewPlayer|Succ/2").Concat(Frame("ChangeLastFightChar|Succ/Char3")).ToArray());
                Frames.Until(() => fired.Count == 2);
                Assert.Equal(new[] { "NewPlayer:2", "LastChar:Char3" }, fired);

                // A reply split across two receives is read once it is whole.
                byte[] split = Frame("ChangeNewPlayer|Succ/3");
                // The frame is 2 length bytes plus 22 body bytes, so the first send carries the
                // whole length and only 4 bytes of the body.
                server.Send(split.Take(6).ToArray());
                // The pause gives the client time to receive the first part on its own before the
                // rest arrives.
                System.Threading.Thread.Sleep(200);
                server.Send(split.Skip(6).ToArray());
                Frames.Until(() => fired.Count == 3);
                Assert.Equal("NewPlayer:3", fired[2]);
            }
            finally
            {
                MessageManager.RemoveListener(GameEvent.ChangeNewPlayerSucc, newPlayer);
                MessageManager.RemoveListener(GameEvent.ChangeLastPlayChar, lastChar);
                listener.Stop();
                Engine.Reset();
            }
        }

        [Fact]
        public void OnlySuccessFiresAndOtherStatusesAndTypesFireNothing()
        {
            List<string> fired = new List<string>();
            MessageManager.MsgListener succ = msg => fired.Add("Succ:" + msg);
            MessageManager.MsgListener fail = msg => fired.Add("Fail:" + msg);
            MessageManager.AddListener(GameEvent.ChangeNewPlayerSucc, succ);
            MessageManager.AddListener(GameEvent.ChangeLastPlayChar, fail);
            try
            {
                // Only the field after the status reaches the listener: "3" is delivered and
                // "/ignored" is dropped.
                MessageManager.Cal("ChangeNewPlayer|Succ/3/ignored");
                MessageManager.Cal("ChangeNewPlayer|Fail/x");
                // A Wait status, like Fail, fires nothing, and so does an unknown message type on
                // the next line.
                MessageManager.Cal("ChangeLastFightChar|Wait/x");
                MessageManager.Cal("Unknown|Succ/x");
                Assert.Equal(new[] { "Succ:3" }, fired);
            }
            finally
            {
                MessageManager.RemoveListener(GameEvent.ChangeNewPlayerSucc, succ);
                MessageManager.RemoveListener(GameEvent.ChangeLastPlayChar, fail);
            }
        }

        [Fact]
        public void ReceiveBufferReadsLittleEndianAndGrowsToThePowerOfTwo()
        {
            ByteArray buff = new ByteArray(1024);
            buff.bytes[0] = 0x05;
            buff.bytes[1] = 0x01;
            // readIdx stays at 0 while writeIdx is set to 1020, so 1020 bytes count as written.
            buff.writeIdx = 1020;
            // Low byte first: 0x05 + 0x01 * 256 = 261. Reading moves readIdx to 2, which leaves
            // length 1020 - 2 = 1018.
            Assert.Equal(261, buff.ReadInt16());
            Assert.Equal(1018, buff.length);
            buff.MoveBytes();
            // The request of 2036 bytes is rounded up to the next power of two, 2048, so remain is
            // 2048 - 1018 = 1030. MoveBytes has already brought readIdx back to 0.
            buff.ReSize(buff.length * 2);
            Assert.Equal(2048 - 1018, buff.remain);
            Assert.Equal(0, buff.readIdx);
        }
    }
}
