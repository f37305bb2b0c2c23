/*
 * A view model that takes a tutorial service and a Prism event aggregator through its constructor
 * and keeps both in read-only fields.
 */
using Common.MVVM;
using Luminar.DAM.Core.Interfaces.Tutorial;
using Prism.Events;

namespace Luminar5.EducationCenter.ViewModels
{
    public class TutorialViewModel : ObservableItem
    {
        private readonly ITutorialService _tutorialService;
        private readonly IEventAggregator _eventAggregator;

        public TutorialViewModel(ITutorialService tutorialService, IEventAggregator eventAggregator)
        {
            _tutorialService = tutorialService;
            _eventAggregator = eventAggregator;
        }
    }
}
