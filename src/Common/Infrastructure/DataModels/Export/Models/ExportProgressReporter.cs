/*
 * Feeds a BlockingProgressInfo: it sets the total once, then adds each reported count to a running
 * total that becomes ProcessedItems.
 */
using System.Threading;

namespace Common.Infrastructure.DataModels.Export.Models
{
    /// <summary>
    /// Counts the exported images into the progress that is shown.
    /// </summary>
    public class ExportProgressReporter
    {
        private readonly BlockingProgressInfo _progressInfo;
        private int _processedCount;

        public ExportProgressReporter(BlockingProgressInfo progressInfo)
        {
            _progressInfo = progressInfo;
        }

        public void SetTotalCount(int count)
        {
            _progressInfo.SetTotalItems(count);
        }

        public void ReportProgress(int count)
        {
            // Interlocked.Add returns the new sum, so reports of 2 and 3 from two threads both
            // count and give 5.
            _progressInfo.ProcessedItems = Interlocked.Add(ref _processedCount, count);
        }
    }
}
