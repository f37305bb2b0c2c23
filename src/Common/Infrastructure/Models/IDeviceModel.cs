/*
 * Contract for a device connection. It raises events for a new QR code image, a connected device
 * and online-status changes, exposes the matching state, and starts or stops connecting.
 */
using System;
using Common.Infrastructure.Images;

namespace Common.Infrastructure.Models
{
    public interface IDeviceModel
    {
        event Action<IImage> QrCodeChanged;
        event Action<string> DeviceConnected;
        event Action<bool> OnlineStatusChanged;

        bool IsOnline { get; }
        bool IsDeviceConnected { get; }
        string ConnectionHash { get; }

        void StartConnect();
        void StopConnect();
    }
}
