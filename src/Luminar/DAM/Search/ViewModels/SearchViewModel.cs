/*
 * An observable view model that keeps the search manager handed to its constructor.
 */
using Common.MVVM;
using Luminar.DAM.Core.Interfaces.Managers;

namespace Luminar.DAM.Search.ViewModels
{
    public class SearchViewModel : ObservableItem
    {
        private readonly ISearchManager _searchManager;

        public SearchViewModel(ISearchManager searchManager)
        {
            _searchManager = searchManager;
        }
    }
}
