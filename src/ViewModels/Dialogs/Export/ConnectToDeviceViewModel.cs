/*
 * Drives a dialog that shows a QR code for linking a device and closes itself once that device
 * connects. The constructor subscribes to three device-model events. It sets IsReconnection before
 * IsOnline so that the online setter reads the right flag. Init then starts connecting.
 * DialogClosed removes the handlers and stops connecting unless a device is already connected.
 * Online-status events flow through IsOnline into NeedScanToConnect and ConnectionLost, which are
 * always set to opposite values.
 */
using System;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Images;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Logics.Special;
using Common.Infrastructure.Models;
using Common.MVVM;
using Common.Web.Helpers;
using Prism.Commands;

namespace Luminar.UI.ViewModels.Dialogs.Export
{
    public class ConnectToDeviceViewModel : ObservableItem
    {
        private DelegateCommand _closeWindowCommand;
        private IImageControl _qrCodeImage;
        private readonly IDeviceModel _deviceModel;
        private readonly IDispatcher _dispatcher;
        private readonly IDialogCreator _dialogCreator;

        private bool _isReconnection;
        private bool _isOnline;
        private bool _needScanToConnect;
        private bool _connectionLost;

        public event Action CloseRequest;

        public IImageControl QRCode
        {
            get => _qrCodeImage;
            set => SetProperty(ref _qrCodeImage, value);
        }

        public bool IsReconnection
        {
            get => _isReconnection;
            set => SetProperty(ref _isReconnection, value);
        }
        
        public bool NeedScanToConnect
        {
            get => _needScanToConnect;
            set => SetProperty(ref _needScanToConnect, value);
        }

        public bool ConnectionLost
        {
            get => _connectionLost;
            set => SetProperty(ref _connectionLost, value);
        }

        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                SetProperty(ref _isOnline, value);
                // This runs on every assignment, including one with an unchanged value, because
                // the result of SetProperty is not checked.
                CheckOnlineAvailable(value);
            }
        }

        private void CheckOnlineAvailable(bool value)
        {
            // Example: online on a first connection gives NeedScanToConnect true and
            // ConnectionLost false. Being offline, or online during a reconnection, gives the
            // reverse.
            NeedScanToConnect = value && !IsReconnection;
            ConnectionLost = !NeedScanToConnect;
        }

        public DelegateCommand CloseCommand => 
            _closeWindowCommand ?? (_closeWindowCommand = new DelegateCommand(OnClose));

        public ConnectToDeviceViewModel(IDeviceModel deviceModel, 
            IDispatcher dispatcher, 
            IDialogCreator dialogCreator,
            bool isReconnection)
        {
              _deviceModel = deviceModel;
              _dispatcher = dispatcher;
              _dialogCreator = dialogCreator;
              _deviceModel.QrCodeChanged += OnQrCodeChanged;
              _deviceModel.DeviceConnected += OnDeviceConnected;
              _deviceModel.OnlineStatusChanged += OnOnlineStatusChanged;
              // This must come before IsOnline below, because the IsOnline setter reads
              // IsReconnection to derive the two flags.
              IsReconnection = isReconnection;
              IsOnline = _deviceModel.IsOnline;
        }
        
        public void Init()
        {
            _deviceModel.StartConnect();
        }

        public void DialogClosed(object sender, EventArgs e)
        {
            _deviceModel.QrCodeChanged -= OnQrCodeChanged;
            _deviceModel.DeviceConnected -= OnDeviceConnected;
            _deviceModel.OnlineStatusChanged -= OnOnlineStatusChanged;
            // StopConnect is skipped when a device is connected, so a connection made while the
            // dialog was open is kept.
            if (!_deviceModel.IsDeviceConnected)
            {
                _deviceModel.StopConnect();                
            }
        }

        private void OnQrCodeChanged(IImage image)
        {
            // A null image clears the displayed code.
            QRCode = image?.UniformImage;
        }

        private void OnClose()
        {
            CloseRequest?.Invoke();
        }

        private void OnDeviceConnected(string deviceName)
        {
            // The dialog asks to close first, and only then sends the analytics event with the
            // connection hash.
            OnClose();
            Analytics.Send(AnalyticsEventsEnum.ExportToDeviceConnected, _deviceModel.ConnectionHash);
        }

        private void OnOnlineStatusChanged(bool isAvailable)
        {
            IsOnline = isAvailable;
        }
    }
}
