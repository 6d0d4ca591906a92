/*
 * Singleton model base. DataUpdate passes a code to every dataUpdated subscriber, and
 * DataUpdateWithParam passes a code with a param to dataUpdatedWithParam subscribers. When no one
 * is subscribed, nothing happens.
 */
namespace com.game.module.test
{
    public delegate void DataUpateHandler(object sender, int code);

    public delegate void DataUpateHandlerWithParam(object sender, int code, object param);

    /// <summary>
    /// Model base: raises its subscribers with itself as sender.
    /// </summary>
    public class BaseMode<T> : Singleton<T> where T : new()
    {
        public event DataUpateHandler dataUpdated;
        public event DataUpateHandlerWithParam dataUpdatedWithParam;

        public void DataUpdate(int code)
        {
            if (dataUpdated != null)
            {
                dataUpdated(this, code);
            }
        }

        public void DataUpdateWithParam(uint code, object param)
        {
            if (dataUpdatedWithParam != null)
            {
                // In the default unchecked context, codes above int.MaxValue wrap; for example,
                // 4294967295 arrives as -1.
                dataUpdatedWithParam(this, (int)code, param);
            }
        }
    }
}
