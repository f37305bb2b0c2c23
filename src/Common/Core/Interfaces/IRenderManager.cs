/*
 * Keeps the current and fit-to-screen scales and raises each change event with the new value. It
 * also shows the original and exports to a plug-in.
 */
using System;
using System.Threading.Tasks;

namespace Common.Core.Interfaces
{
    public interface IRenderManager
    {
        event Action<double> ScaleChanged;
        event Action<double> FitToScreenScaleChanged;

        double Scale { get; }
        double FitToScreenScale { get; }

        void SetScale(double scale);
        void FitToScreen();
        void ShowOriginal(bool isVisible);
        Task ExportToPluginAsync();
    }
}
