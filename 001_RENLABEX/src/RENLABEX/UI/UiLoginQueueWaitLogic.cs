namespace RENLABEX.Ui {
    /// <summary>
    /// The wait before the login queue: the kinds of wait that the login module's queue event
    /// carries.
    /// </summary>
    public class UiLoginQueueWaitLogic {
        public enum QueueWaitType {
        }
    }
}
