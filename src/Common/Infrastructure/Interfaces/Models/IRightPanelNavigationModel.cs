using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Interfaces.Models
{
    public interface IRightPanelNavigationModel
    {
        bool IsCurrentMode(NavigationToViewRightPanelEnum mode);
    }
}
