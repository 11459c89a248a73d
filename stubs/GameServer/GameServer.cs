// Stand-in for the game server: a TCP server speaking the client's protocol. Frames both ways are
// a 2-byte little-endian length then UTF-8 text. Accounts and their player records live in memory;
// a new account starts from newaccount.txt, one "key=value" line per record field, in record order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Account
    {
        public string Password;
        public string[] Record;
    }

    public class Server
    {
        readonly string[] keys;
        readonly string[] defaults;
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        int lastPlayerId;
        TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>accountsFile, if given, holds ready accounts, one a line: "ID password key=value ...",
        /// each a new account's record with those fields changed.</summary>
        public Server(string dataFile, string accountsFile = null)
        {
            string[][] lines = File.ReadAllLines(dataFile).Where(l => l != "").Select(l => l.Split('=', 2)).ToArray();
            keys = lines.Select(l => l[0]).ToArray();
            defaults = lines.Select(l => l[1]).ToArray();
            if (accountsFile == null) return;
            foreach (string line in File.ReadAllLines(accountsFile).Where(l => l != "" && !l.StartsWith("#")))
            {
                // A value may hold spaces (a time); each field starts at a space before "key=".
                string[] words = Regex.Split(line.Trim(), @"\s+(?=[^\s=]+=)");
                string[] login = words[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string[] record = NewRecord();
                foreach (string[] field in words.Skip(1).Select(w => w.Split('=', 2))) Set(record, field[0], field[1]);
                accounts[login[0]] = new Account { Password = login[1], Record = record };
            }
        }

        string[] NewRecord()
        {
            string[] record = (string[])defaults.Clone();
            Set(record, "playerid", (++lastPlayerId).ToString());
            Set(record, "LastLoginTime", Now);
            return record;
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (clients) clients.Add(client);
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and closes the connections.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients) clients.ForEach(c => c.Close());
        }

        void Serve(TcpClient client)
        {
            string player = null;
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    Send(stream, "Connect");
                    while (true)
                    {
                        byte[] head = ReadExactly(stream, 2);
                        if (head == null) return;
                        byte[] body = ReadExactly(stream, BitConverter.ToInt16(head, 0));
                        if (body == null) return;
                        string request = Encoding.UTF8.GetString(body);
                        Console.WriteLine("<- " + request);
                        string reply = Handle(request);
                        Console.WriteLine("-> " + reply);
                        if (reply.StartsWith("Login|Succ") || reply.StartsWith("Register|Succ")) player = request.Split('|', 2)[1].Split(',')[0];
                        Send(stream, reply);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                finally
                {
                    // The player was last online when the connection ended.
                    if (player != null) lock (accounts) Set(accounts[player].Record, "LastOnlineTime", Now);
                }
            }
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>Each frame goes out in one write, so a reader gets its length and body together.</summary>
        static void Send(Stream stream, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            stream.Write(BitConverter.GetBytes((short)body.Length).Concat(body).ToArray());
        }

        /// <summary>Applies a "Type|args" request and returns "Type|Succ/payload" or "Type|Fail/reason".</summary>
        public string Handle(string request)
        {
            string[] parts = request.Split('|', 2);
            string type = parts[0];
            string[] args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
            lock (accounts)
            {
                try
                {
                    return type + "|" + Apply(type, args);
                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is KeyNotFoundException)
                {
                    return type + "|Fail/bad request";
                }
            }
        }

        string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        string Apply(string type, string[] args)
        {
            if (type == "Register")
            {
                if (accounts.ContainsKey(args[0])) return "Fail/ID exists";
                string[] record = NewRecord();
                Set(record, "IsNewPlayer", "1");
                accounts[args[0]] = new Account { Password = string.Join(",", args.Skip(1)), Record = record };
                return "Succ/" + string.Join("+", record);
            }
            if (type == "Login")
            {
                if (!accounts.TryGetValue(args[0], out Account account) || account.Password != string.Join(",", args.Skip(1)))
                    return "Fail/wrong ID or password";
                Set(account.Record, "LastLoginTime", Now);
                return "Succ/" + string.Join("+", account.Record);
            }
            Account player = accounts.Values.FirstOrDefault(a => a.Record[Index("playerid")] == args[0]);
            if (player == null) return "Fail/no such player";
            string[] r = player.Record;
            switch (type)
            {
                case "ChangeEnergy":
                    return "Succ/" + Set(r, "Item_Energy", args[1]);
                case "ChangeNewPlayer":
                    return "Succ/" + Set(r, "IsNewPlayer", args[1]);
                case "ChangePlayerName":
                    return "Succ/" + Set(r, "playerName", args[1]);
                case "ChangeLastFightChar":
                    return "Succ/" + Set(r, "LastFightChar", args[1]);
                case "ChangeLevel":
                    return "Succ/" + args[1] + "," + SetChar(r, args[1], 0, args[2]);
                case "ChangeExperence":
                    return "Succ/" + args[1] + "," + SetChar(r, args[1], 1, args[2]);
                case "ChangeWeapon":
                    return "Succ/" + args[1] + "," + SetChar(r, args[1], 8, args[2]);
                case "ChangeConnect":
                    return "Succ/" + args[1] + "," + SetChar(r, args[1], 12, args[2]);
                case "ChangeGrowth":
                    // "str+" moves strength growth (field 5) up by 0.1; agi is field 6, int field 7.
                    int field = 5 + Array.IndexOf(new[] { "str", "agi", "int" }, args[2].Substring(0, 3));
                    double growth = double.Parse(r[Index(args[1])].Split(',')[field]) + (args[2].EndsWith("+") ? 0.1 : -0.1);
                    SetChar(r, args[1], field, Math.Round(growth, 2).ToString());
                    return "Succ/" + args[2];
                case "ChangeTalent":
                    // The reply is "name,old talent,slot,new talent".
                    string old = r[Index(args[1])].Split(',')[9 + int.Parse(args[2])];
                    SetChar(r, args[1], 9 + int.Parse(args[2]), args[3]);
                    return "Succ/" + args[1] + "," + old + "," + args[2] + "," + args[3];
                case "UnlockCharacter":
                    Set(r, args[1], "1,0,10,10,10,2,2,1,null,null,null,null,0");
                    return "Succ/" + args[1];
                case "UnlockWeapon":
                case "UnlockTalent":
                    Set(r, args[1], "1");
                    return "Succ/" + args[1];
                case "GainItem":
                case "ReduceItem":
                    int count = int.Parse(args[2]) * (type == "GainItem" ? 1 : -1);
                    if (Index(args[1]) < 0) return "Fail/no such item";
                    Set(r, args[1], (int.Parse(r[Index(args[1])]) + count).ToString());
                    return "Succ/" + args[1] + "+" + args[2];
                case "CompleteScene":
                    Set(r, args[2], "1");
                    return "Succ/" + args[1] + "," + args[2];
                default:
                    return "Fail/unknown request";
            }
        }

        int Index(string key) => Array.IndexOf(keys, key);

        string Set(string[] record, string key, string value)
        {
            int i = Index(key);
            if (i < 0) throw new KeyNotFoundException(key);
            record[i] = value;
            return value;
        }

        /// <summary>Sets one comma field of a character's entry, e.g. field 0 (the level) of "Char1".</summary>
        string SetChar(string[] record, string name, int field, string value)
        {
            string[] fields = record[Index(name)].Split(',');
            if (fields.Length < 13) throw new KeyNotFoundException(name);
            fields[field] = value;
            Set(record, name, string.Join(",", fields));
            return value;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 6677;
            Server server = new Server(Path.Combine(AppContext.BaseDirectory, "newaccount.txt"), args.Length > 1 ? args[1] : null);
            server.Start(IPAddress.Loopback, port);
            Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
