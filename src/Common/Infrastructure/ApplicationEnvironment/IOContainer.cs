using Unity;

namespace Common.Infrastructure.ApplicationEnvironment
{
    /// <summary>
    /// The program's container: the program registers its services here, the parts that are not handed them resolve them.
    /// </summary>
    public static class IOContainer
    {
        public static IUnityContainer Instance { get; } = new UnityContainer();
    }
}
