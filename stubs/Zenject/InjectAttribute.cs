// Stand-in for Zenject's Inject attribute: marks the method the injector calls with its
// dependencies.
namespace Zenject
{
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public sealed class InjectAttribute : System.Attribute
    {
    }
}
