using System.Threading;
using Common.MVVM;

namespace Common.Infrastructure.DataModels
{
    /// <summary>
    /// A progress that blocks the program while it runs: shown by whoever handles the ShowProgress event,
    /// which can cancel the work through Cancel.
    /// </summary>
    public class BlockingProgressInfo : ObservableItem
    {
        private readonly CancellationTokenSource _cancellationTokenSource;
        private int _totalItems;
        private int _processedItems;

        public BlockingProgressInfo(string title, bool isIndeterminate, CancellationTokenSource cancellationTokenSource)
        {
            Title = title;
            IsIndeterminate = isIndeterminate;
            _cancellationTokenSource = cancellationTokenSource;
        }

        public string Title { get; }

        public bool IsIndeterminate { get; }

        public int TotalItems
        {
            get => _totalItems;
            private set => SetProperty(ref _totalItems, value);
        }

        public int ProcessedItems
        {
            get => _processedItems;
            set => SetProperty(ref _processedItems, value);
        }

        public void SetTotalItems(int count)
        {
            TotalItems = count;
        }

        public void Cancel()
        {
            _cancellationTokenSource?.Cancel();
        }
    }
}
