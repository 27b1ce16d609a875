// Stand-in for the Fleck WebSocket server library, which no registry here serves.
// Only what HrdLogCat calls; the WebSocket work is handed to websocket-sharp.
using System;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Fleck
{
    public interface IWebSocketServer : IDisposable
    {
        void Start(Action<IWebSocketConnection> config);
    }

    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }
        Action OnClose { get; set; }
        Action<string> OnMessage { get; set; }
        void Send(string message);
    }

    public class WebSocketServer : IWebSocketServer
    {
        private readonly WebSocketSharp.Server.WebSocketServer server;

        public WebSocketServer(string location)
        {
            server = new WebSocketSharp.Server.WebSocketServer(location);
        }

        // config runs once for each new connection, before its OnOpen
        public void Start(Action<IWebSocketConnection> config)
        {
            server.AddWebSocketService<Connessione>("/", () => new Connessione(config));
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    class Connessione : WebSocketBehavior, IWebSocketConnection
    {
        private readonly Action<IWebSocketConnection> config;

        public Connessione(Action<IWebSocketConnection> config)
        {
            this.config = config;
        }

        /// <summary>
        /// These handlers stay null unless config sets them, so an event without one throws here,
        /// unlike Fleck, whose connections start with empty handlers.
        /// </summary>
        Action IWebSocketConnection.OnOpen { get; set; }
        Action IWebSocketConnection.OnClose { get; set; }
        Action<string> IWebSocketConnection.OnMessage { get; set; }

        /// <summary>
        /// Returns nothing in this stub, while Fleck's Send returns a Task.
        /// </summary>
        void IWebSocketConnection.Send(string message)
        {
            Send(message);
        }

        protected override void OnOpen()
        {
            config(this);
            ((IWebSocketConnection)this).OnOpen();
        }

        protected override void OnClose(CloseEventArgs e)
        {
            ((IWebSocketConnection)this).OnClose();
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            ((IWebSocketConnection)this).OnMessage(e.Data);
        }
    }
}
