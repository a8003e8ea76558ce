// Stand-in for the KBEngine client plugin's application (KBEngineApp) and the component that runs
// it in a scene (KBEMain). Plain replacement: it takes the "login" event to the game server
// stand-in on 127.0.0.1 (port from the KBE_PORT setting); with no server there it reports that
// the connection failed, and the game goes on offline.
using System;
using System.Net.Sockets;
using UnityEngine;

namespace KBEngine
{
    public class KBEngineApp
    {
        public static KBEngineApp app;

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
            TcpClient client = new TcpClient();
            try
            {
                client.Connect("127.0.0.1", Port);
            }
            catch (SocketException e)
            {
                Dbg.WARNING_MSG("KBEngine: connect to 127.0.0.1:" + Port + " failed: " + e.Message);
                Event.fireOut("onConnectionState", false);
                return;
            }
            client.Close();
            Event.fireOut("onConnectionState", false);
        }

        public void process()
        {
            Event.processInEvents();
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
