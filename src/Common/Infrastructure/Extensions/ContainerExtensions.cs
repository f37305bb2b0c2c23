using Unity;

namespace Common.Infrastructure.Extensions
{
    public static class ContainerExtensions
    {
        /// <summary>
        /// Registers one instance of <typeparamref name="TTo"/> that both interfaces resolve to.
        /// </summary>
        public static IUnityContainer RegisterSingletons<TFrom1, TFrom2, TTo>(this IUnityContainer container)
            where TTo : TFrom1, TFrom2
        {
            return container.RegisterSingleton<TTo>()
                .RegisterType<TFrom1, TTo>()
                .RegisterType<TFrom2, TTo>();
        }
    }
}
