namespace com.game.Public.Rules
{
    public class RulesView
    {
        public static RulesView instance = new RulesView();

        public void ShowWindow(int panelId, string extra)
        {
            throw new System.NotImplementedException();
        }
    }
}
