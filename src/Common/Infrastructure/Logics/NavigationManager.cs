/*
 * Tracks the current module as a single process-wide instance. The private constructor subscribes
 * to the navigation-to-module event on the shared event aggregator, and each published module
 * replaces the stored one, which both getters then report. Until the first event arrives, the
 * module reads as the library view.
 */
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Interfaces.Managers;
using Prism.Events;

namespace Common.Infrastructure.Logics
{
    /// <summary>
    /// Knows the module shown: it follows the navigation published on the program's event aggregator.
    /// </summary>
    public class NavigationManager : INavigationManager
    {
        private NavigationToViewEnum _currentModule = NavigationToViewEnum.ViewLibrary;

        private NavigationManager()
        {
            // Handlers run on the publisher's thread, and the third argument keeps the subscriber
            // reference alive, so the aggregator holds this instance strongly.
            EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>()
                .Subscribe(OnNavigationToModule, ThreadOption.PublisherThread, true);
        }

        /// <summary>
        /// Created at type initialisation, which also performs the subscription; the private
        /// constructor allows no second instance.
        /// </summary>
        public static NavigationManager Instance { get; } = new NavigationManager();

        public NavigationToViewEnum GetCurrentModule()
        {
            return _currentModule;
        }

        public bool IsCurrentModule(NavigationToViewEnum module)
        {
            return _currentModule == module;
        }

        private void OnNavigationToModule(NavigationToViewEnum module)
        {
            _currentModule = module;
        }
    }
}
