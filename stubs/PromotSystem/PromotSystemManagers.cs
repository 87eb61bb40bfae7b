// Stand-in for the cross-promotion plug-in: no promotion is enabled unless the host turns it on.
namespace PromotSystem
{
    public class PromotSystemManagers
    {
        static PromotSystemManagers current;

        static PromotSystemManagers() { Stubs.Engine.Resetting += () => current = null; }

        public static PromotSystemManagers Instance() => current ??= new PromotSystemManagers();

        public bool enablePromot;
    }
}

namespace PromotSystemLibrary
{
    // The game imports this namespace without using anything from it.
    internal static class Marker { }
}
