// Stand-in for the arena's KBEngine game server, plain: it listens on 127.0.0.1 at the KBE_PORT
// setting and speaks the client stand-in's lines (a method name and its arguments, separated by
// tabs). It logs players in with an "Account" entity, pairs the first two that search (a lone
// searcher gets code 2 after the timeout, a cancel gets code 3), relays every room message to both
// players of the room, tells both when both have loaded the map, and ends the room when one leaves
// or disconnects: the leaver gets onLeaveGame, the other onPlayerQuit with the leaver's id.
// Started by its own command: mono stubs/bin/Debug/net48/Stubs.exe [search timeout in seconds].
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace KBEngine
{
    public class GameServer
    {
        class Player
        {
            public StreamWriter writer;
            public string userId;
            public List<Player> room;
            public bool loaded;
            public int searches;
        }

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, KBEngineApp.Port);
        readonly List<Player> searching = new List<Player>();
        readonly int timeoutMilliseconds;
        int lastEntityId;

        public static void Main(string[] args)
        {
            GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 30);
            Console.WriteLine("game server on 127.0.0.1:" + KBEngineApp.Port);
            server.Run();
        }

        public GameServer(int timeoutSeconds)
        {
            timeoutMilliseconds = timeoutSeconds * 1000;
            listener.Start();
        }

        public void Run()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            Player p = new Player { writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true } };
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            string line;
            try
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lock (searching)
                    {
                        Handle(p, line.Split('\t'));
                    }
                }
            }
            catch (IOException)
            {
            }
            lock (searching)
            {
                Leave(p);
            }
        }

        void Handle(Player p, string[] words)
        {
            Console.WriteLine((p.userId ?? "?") + ": " + string.Join(" ", words));
            switch (words[0])
            {
                case "login":
                    p.userId = words[1];
                    Send(p, "onCreatedProxies", ++lastEntityId, "Account");
                    break;
                case "reqSearchGame":
                    p.userId = words[1];
                    if (searching.Count > 0)
                    {
                        List<Player> room = new List<Player> { searching[0], p };
                        searching.RemoveAt(0);
                        foreach (Player q in room)
                        {
                            q.room = room;
                            q.loaded = false;
                            Send(q, "onSearchGameResult", 0, room[0].userId + "," + room[1].userId);
                        }
                        break;
                    }
                    searching.Add(p);
                    int ticket = ++p.searches;
                    new Thread(() =>
                    {
                        Thread.Sleep(timeoutMilliseconds);
                        lock (searching)
                        {
                            if (p.searches == ticket && searching.Remove(p))
                            {
                                Send(p, "onSearchGameResult", 2, "");
                            }
                        }
                    }) { IsBackground = true }.Start();
                    break;
                case "reqCancelSearchGame":
                    searching.Remove(p);
                    Send(p, "onSearchGameResult", 3, "");
                    break;
                case "reqOnGameMapLoaded":
                    p.loaded = true;
                    if (p.room != null && p.room.TrueForAll(q => q.loaded))
                    {
                        p.room.ForEach(q => Send(q, "onBattleReady"));
                    }
                    break;
                case "reqSendMsg":
                    if (p.room != null)
                    {
                        p.room.ForEach(q => Send(q, "onReceiveMsg", words[1]));
                    }
                    break;
                case "reqLeaveGame":
                    Leave(p);
                    Send(p, "onLeaveGame");
                    break;
            }
        }

        void Leave(Player p)
        {
            searching.Remove(p);
            if (p.room != null)
            {
                foreach (Player q in p.room)
                {
                    q.room = null;
                    if (q != p)
                    {
                        Send(q, "onPlayerQuit", p.userId);
                    }
                }
            }
        }

        void Send(Player p, string method, params object[] args)
        {
            try
            {
                p.writer.Write(method + "\t" + string.Join("\t", args) + "\n");
            }
            catch (IOException)
            {
            }
        }
    }
}
