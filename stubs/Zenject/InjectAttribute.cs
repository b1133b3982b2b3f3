// Stand-in for Zenject's Inject attribute: marks the method the injector calls with its
// dependencies.
namespace Zenject
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class InjectAttribute : System.Attribute
    {
    }
}
