namespace com.game.Public.Message
{
    public class MessageManager
    {
        public static void Show(string msg)
        {
            throw new System.NotImplementedException();
        }
    }
}
