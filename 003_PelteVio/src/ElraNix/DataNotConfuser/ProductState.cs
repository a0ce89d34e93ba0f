/*
 * Four product states, Offline through Processing, numbered 0 to 3.
 */
namespace ElraNix.DataNotConfuser
{
    public enum ProductState
    {
        Offline,
        Online,
        Waiting,
        Processing
    }
}
