/*
 * Contract that announces the layers panel's current view each time it changes.
 */
using System;
using Common.Core.Interfaces;

namespace Common.Infrastructure.Interfaces.Models
{
    public interface ILayersPanelNavigationModel
    {
        event Action<IView> CurrentViewChanged;
    }
}
