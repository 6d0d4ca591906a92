using System;
using System.Collections.Generic;
using Server;

namespace com.game.net
{
    /// <summary>
    /// The one connection to the server: controls send requests and listen for replies and pushes,
    /// which arrive on the next frame.
    /// </summary>
    public class GameClient
    {
        private GameServer server;
        private Dictionary<Type, Action<object>> handlers = new Dictionary<Type, Action<object>>();

        public void Connect(GameServer gameServer)
        {
            server = gameServer;
        }

        public void On<TMsg>(Action<TMsg> handler)
        {
            handlers[typeof(TMsg)] = msg => handler((TMsg)msg);
        }

        public void Send(object request)
        {
            server.Receive(request);
        }

        // Hands each message that arrived since the last frame to its handler.
        public void Update()
        {
            Action<object> handler;
            foreach (object msg in server.TakeMessages())
            {
                if (handlers.TryGetValue(msg.GetType(), out handler))
                {
                    handler(msg);
                }
            }
        }
    }
}
