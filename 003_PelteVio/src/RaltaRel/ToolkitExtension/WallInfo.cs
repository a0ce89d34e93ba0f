/*
 * Abstract base for wall description types; it declares no members.
 */
namespace RaltaRel.ToolkitExtension
{
    public abstract class WallInfo
    {
        protected WallInfo() { }
    }
}
