// Stand-in for the game server: in-process, with its own state and its own clock on Time.time.
using System;
using System.Collections.Generic;
using System.Text.Json;
using PCustomDataType;
using UnityEngine;

namespace Server
{
    public partial class GameServer
    {
        private static JsonSerializerOptions copy = new JsonSerializerOptions { IncludeFields = true };
        private int startTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        private Dictionary<Type, Action<object>> handlers = new Dictionary<Type, Action<object>>();
        private List<object> messages = new List<object>();

        public PRoleInfo Role = new PRoleInfo { id = 10001, name = "云中客", level = 60, job = 1, fashionId = 0 };
        public uint MapId;

        public GameServer()
        {
            On<PLoginReq>(req => Push(new PLoginResult { role = Role, time = Now }));
            InitTeam();
            InitRoulette();
            InitRole();
        }

        // Each part of the server registers its request handlers in its own file.
        partial void InitTeam();
        partial void InitRoulette();
        partial void InitRole();

        public int Now
        {
            get { return startTime + (int)Time.time; }
        }

        protected void On<TReq>(Action<TReq> handler)
        {
            handlers[typeof(TReq)] = req => handler((TReq)req);
        }

        public void Receive(object request)
        {
            handlers[request.GetType()](request);
        }

        // Queues a copy, so that the client never shares the server's state.
        public void Push(object msg)
        {
            messages.Add(JsonSerializer.Deserialize(JsonSerializer.Serialize(msg, msg.GetType(), copy), msg.GetType(), copy));
        }

        public List<object> TakeMessages()
        {
            List<object> taken = messages;
            messages = new List<object>();
            return taken;
        }

        // The player enters a map whose run ends after the given seconds.
        public void EnterMap(uint mapId, int seconds)
        {
            MapId = mapId;
            Push(new PEnterMap { mapId = mapId, endTime = Now + seconds });
        }

        // The run gets a new end time.
        public void SetEndTime(int seconds)
        {
            Push(new PMapEndTime { endTime = Now + seconds });
        }

        // In a gold run, the count of monsters that escaped so far.
        public void EscapeMonsters(uint count)
        {
            Push(new PDungeonEscape { count = count });
        }
    }
}
