/*
 * Declares an empty class whose public constructor takes no arguments and does nothing.
 */
namespace MelviVex
{
    public class TaskProcesserInterface
    {
        public TaskProcesserInterface()
        {
        }
    }
}
