// Stand-in for ControlLibrary.ControlUtilities (outside control library, not available): its
// callers import it with `using static` but call none of its members.
namespace ControlLibrary
{
    public static class ControlUtilities
    {
    }
}
