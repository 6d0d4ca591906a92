using UnityEngine;

namespace com.game.module.SystemData
{
    /// <summary>
    /// The server's clock: synced at login, then advancing with Time.time.
    /// </summary>
    public class ServerTime
    {
        private int syncTimestamp;
        private float syncTime;

        public static ServerTime Instance
        {
            get { return Singleton<ServerTime>.Instance; }
        }

        public int Timestamp
        {
            get { return syncTimestamp + (int)Time.time - (int)syncTime; }
        }

        public void Sync(int timestamp)
        {
            syncTimestamp = timestamp;
            syncTime = Time.time;
        }
    }
}
