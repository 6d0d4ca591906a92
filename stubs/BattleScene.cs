// Stand-in for the battle scene: the local player's display, its controller and its AI
// controller (the AI itself is not rebuilt; SetHalfAi records the mode).
namespace com.game
{
    public class AppMap
    {
        public static AppMap Instance = new AppMap();
        public MeDisplay me = new MeDisplay();
    }

    public class MeDisplay
    {
        public MeControler Controller = new MeControler();
    }

    public class MeControler
    {
        public AiControler AiController = new AiControler();
    }

    public class AiControler
    {
        public bool IsHalfAi;

        public void SetHalfAi(bool isHalf)
        {
            IsHalfAi = isHalf;
        }
    }
}
