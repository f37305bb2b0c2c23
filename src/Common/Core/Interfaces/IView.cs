/*
 * A view prepares asynchronously when navigated to and synchronously when left.
 */
using System.Threading.Tasks;

namespace Common.Core.Interfaces
{
    public interface IView
    {
        Task OnNavigateToAsync();

        void OnNavigateFrom();
    }
}
