// Stand-in for the KBEngine client plugin's application (KBEngineApp) and the component that runs
// it in a scene (KBEMain). Plain replacement: it takes the "login" event to the game server
// stand-in (stubs/KBEngine/GameServer.cs) on 127.0.0.1 (port from the KBE_PORT setting); with no
// server there it reports that the connection failed, and the game goes on offline. Calls travel
// as lines of tab-separated words, a method name and its arguments: the entity's baseCall sends
// one, and each line from the server calls that method of the entity, once the server has named
// the entity's class ("onCreatedProxies", id, class name).
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace KBEngine
{
    public class KBEngineApp
    {
        public static KBEngineApp app;
        public ulong entity_uuid;
        TcpClient client;
        Entity entity;
        Decoder decoder = Encoding.UTF8.GetDecoder();
        StringBuilder received = new StringBuilder();

        public static int Port
        {
            get
            {
                string port = Environment.GetEnvironmentVariable("KBE_PORT");
                return string.IsNullOrEmpty(port) ? 20013 : int.Parse(port);
            }
        }

        public KBEngineApp()
        {
            app = this;
            Event.registerIn("login", this, "login");
        }

        public string serverErr(ushort id)
        {
            return "error " + id;
        }

        public byte[] serverdatas()
        {
            return new byte[0];
        }

        public void login(string username, string password, byte[] datas)
        {
            client = new TcpClient();
            try
            {
                client.Connect("127.0.0.1", Port);
            }
            catch (SocketException e)
            {
                Dbg.WARNING_MSG("KBEngine: connect to 127.0.0.1:" + Port + " failed: " + e.Message);
                Event.fireOut("onConnectionState", false);
                client = null;
                return;
            }
            Event.fireOut("onConnectionState", true);
            Send("login", username);
        }

        public void Send(string method, params object[] args)
        {
            byte[] line = Encoding.UTF8.GetBytes(method + "\t" + string.Join("\t", args) + "\n");
            client.GetStream().Write(line, 0, line.Length);
        }

        public void process()
        {
            Event.processInEvents();
            if (client == null)
            {
                return;
            }
            byte[] buffer = new byte[4096];
            char[] chars = new char[4096];
            while (client.GetStream().DataAvailable)
            {
                int n = client.GetStream().Read(buffer, 0, buffer.Length);
                received.Append(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
            }
            string text = received.ToString();
            int end;
            while ((end = text.IndexOf('\n')) >= 0)
            {
                Call(text.Substring(0, end).Split('\t'));
                text = text.Substring(end + 1);
            }
            received.Clear().Append(text);
        }

        void Call(string[] words)
        {
            if (words[0] == "onCreatedProxies")
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType("KBEngine." + words[2]);
                    if (type != null && type.IsSubclassOf(typeof(Entity)))
                    {
                        entity = (Entity)Activator.CreateInstance(type);
                    }
                }
                entity.id = int.Parse(words[1]);
                entity.__init__();
                return;
            }
            MethodInfo method = entity.GetType().GetMethod(words[0]);
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType);
            }
            method.Invoke(entity, args);
        }
    }

    public class KBEMain : MonoBehaviour
    {
        private void Awake()
        {
            new KBEngineApp();
        }

        private void Update()
        {
            KBEngineApp.app.process();
            Event.processOutEvents();
        }

        private void OnDestroy()
        {
            Event.deregisterIn(KBEngineApp.app);
        }
    }
}
