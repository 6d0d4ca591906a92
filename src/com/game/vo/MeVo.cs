namespace com.game.vo
{
    /// <summary>
    /// The local player's data, filled at login.
    /// </summary>
    public class MeVo
    {
        public static MeVo instance = new MeVo();

        public uint Id;
        public string name;
        public int Level;
        public int job;
        public uint fashionId;
        public int NowAddition;
    }
}
