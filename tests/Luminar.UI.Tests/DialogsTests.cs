/*
 * xUnit tests for the program's dialog view models and helpers. They cover the custom message box,
 * the file-overwrite question, the save command mediator and the file-dialog filter strings. They
 * also cover the Windows update dialog, the missing-catalog notice and the device connection
 * dialogs. The connection tests use a test device whose events are public delegate fields behind
 * explicit interface events. A test can therefore raise those events directly, and afterwards
 * check whether the view model has unsubscribed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.Files.Helpers;
using Common.Infrastructure.DataModels.Dialogs;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Images;
using Common.Infrastructure.Interfaces;
using Common.Infrastructure.Mediators;
using Common.Infrastructure.Models;
using Luminar.UI.Dialogs;
using Luminar.UI.ViewModels.Dialogs;
using Luminar.UI.ViewModels.Dialogs.Export;
using Xunit;

namespace Luminar.UI.Tests
{
    public class DialogsTests
    {
        /// <summary>
        /// Runs a command with a null parameter, as a button bound without a CommandParameter
        /// would.
        /// </summary>
        private static void Run(ICommand command) => command.Execute(null);

        /// <summary>
        /// Each row gives the button set and the expected visibility of OK, Yes, No and Cancel; for
        /// example, YesNoCancel shows every button but OK.
        /// </summary>
        [Theory]
        [InlineData(CustomMessageBoxButton.OK, true, false, false, false)]
        [InlineData(CustomMessageBoxButton.OkCancel, true, false, false, true)]
        [InlineData(CustomMessageBoxButton.YesNo, false, true, true, false)]
        [InlineData(CustomMessageBoxButton.YesNoCancel, false, true, true, true)]
        public void CustomMessageBox_ShowsCaptionTextAndTheAskedButtonsWithTheirTexts(
            CustomMessageBoxButton buttons, bool ok, bool yes, bool no, bool cancel)
        {
            var viewModel = new CustomMessageBoxViewModel();

            // Only the Yes text is overridden, so the other three buttons are expected to keep
            // their default texts even when hidden.
            viewModel.Show(new MessageBoxInfo("Delete the photo?", "Luminar", buttons) { YesButtonText = "Delete" });

            // MessageBoxInfo takes the text first and the caption second, so this tuple is in the
            // reverse order of the constructor's arguments.
            Assert.Equal(("Luminar", "Delete the photo?"), (viewModel.Caption, viewModel.Content));
            Assert.Equal((ok, yes, no, cancel),
                (viewModel.IsOkButtonVisible, viewModel.IsYesButtonVisible, viewModel.IsNoButtonVisible, viewModel.IsCancelButtonVisible));
            Assert.Equal(("OK", "Delete", "No", "Cancel"),
                (viewModel.OkButtonText, viewModel.YesButtonText, viewModel.NoButtonText, viewModel.CancelButtonText));
        }

        [Fact]
        public void FileOverwrite_AnswersTheChosenButtonWithApplyToAllWhenTicked()
        {
            var viewModel = new FileOverwriteViewModel(null);
            var answers = new List<FileOverwriteEnum>();
            viewModel.OnDialogResult += answers.Add;

            Run(viewModel.OverwriteCommand);
            Run(viewModel.SkipCommand);
            // Ticking apply-to-all before the third command adds the ApplyToAll flag to its answer
            // only; the two answers sent earlier have it clear.
            viewModel.IsApplyAll = true;
            Run(viewModel.KeepBothCommand);

            // ApplyToAll is combined with a bitwise OR, so the enum is used as a flags value.
            Assert.Equal(new[] { FileOverwriteEnum.Overwrite, FileOverwriteEnum.Skip, FileOverwriteEnum.KeepBoth | FileOverwriteEnum.ApplyToAll }, answers);
        }

        [Fact]
        public void SaveChanges_SaveRunsTheHandlerThatTheProgramSetOnTheFilesSaveCommand()
        {
            var saved = 0;
            // The mediator container is a shared singleton, so this handler stays set on the Save
            // command after the test ends.
            CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>().FilesCommands.Save.ActionExecute = () => saved++;

            CommandMediatorContainer.Instance.GetMediator<ICommonCommandMediatorContainer>().FilesCommands.Save.Execute();

            Assert.Equal(1, saved);
        }

        [Fact]
        public void FilePickers_FiltersListTheImageTexturesAndDocumentTypes()
        {
            // The bool selects the texture list, which leaves out raw formats such as DNG, as the
            // checks below show.
            var images = ImageFileTypes.GetExtensionFilterForOpenFileDialog(false);
            var textures = ImageFileTypes.GetExtensionFilterForOpenFileDialog(true);
            var withDocuments = ImageFileTypes.GetExtensionFilterForOpenFileDialog(false, true, ".lmnr");

            Assert.StartsWith("All supported files|*.jpg;*.jpeg;*.png;", images);
            Assert.Contains("*.dng", images);
            Assert.DoesNotContain("*.dng", textures);
            // The extra document extension is appended after the image list, separated by a
            // semicolon.
            Assert.Equal(images + ";*.lmnr", withDocuments);
            // The single-extension overload names the filter with the upper-cased extension
            // without its dot.
            Assert.Equal("LUMINARPRESETS|*.luminarpresets", ImageFileTypes.GetExtensionFilterForOpenFileDialog(".luminarpresets"));
            // The name and extensions are joined as name|*.a;*.b.
            Assert.Equal("Images|*.jpg;*.png", FileDialogHelper.GetMultiExtensionsFilter("Images", new[] { ".jpg", ".png" }));
        }

        [Fact]
        public void UpdateWindows_ShowsNothingOnACurrentSystem()
        {
            // A false answer means the dialog decided not to show itself.
            Assert.False(new UpdateWindowsDialog().TryShowDialog());
        }

        [Fact]
        public void CatalogNotFound_NamesTheProgramAndTheMissingCatalog()
        {
            // The caption is built from the application name, and the catalog path appears in
            // parentheses inside the message.
            var viewModel = new CatalogWasNotFoundViewModel(null, @"D:\Photos\Old.luminar", null, new ApplicationInfo());

            Assert.Equal("Luminar Neo catalog was not found", viewModel.Caption);
            Assert.Contains(@"(D:\Photos\Old.luminar)", viewModel.Message);
        }

        [Fact]
        public void ConnectToDevice_ShowsScanOrLostFromTheOnlineStateAndClosesWhenADeviceConnects()
        {
            var device = new DeviceModel { IsOnline = true };
            // The last argument marks a reconnection; with false and an online device, the dialog
            // starts in the scan state.
            var viewModel = new ConnectToDeviceViewModel(device, null, null, false);
            var closed = 0;
            viewModel.CloseRequest += () => closed++;

            // Init starts connecting on the device and subscribes to its events.
            viewModel.Init();
            Assert.True(device.Connecting);
            Assert.Equal((true, false), (viewModel.NeedScanToConnect, viewModel.ConnectionLost));

            var qrCode = new ImageControl();
            // The QR code shown is the image's UniformImage control, not the image itself.
            device.QrCodeChanged?.Invoke(new Image(qrCode));
            Assert.Same(qrCode, viewModel.QRCode);

            // Going offline swaps the scan state for the lost state.
            device.OnlineStatusChanged?.Invoke(false);
            Assert.Equal((false, true), (viewModel.NeedScanToConnect, viewModel.ConnectionLost));

            // A device connecting asks the dialog to close exactly once.
            device.DeviceConnected?.Invoke("Phone");
            Assert.Equal(1, closed);
        }

        [Fact]
        public void ConnectToDevice_ClosingWithoutADeviceStopsConnectingAndAReconnectionShowsLost()
        {
            var device = new DeviceModel { IsOnline = true };
            // With the reconnection flag set, the dialog shows the lost state at once, even though
            // the device is online.
            var viewModel = new ConnectToDeviceViewModel(device, null, null, true);
            viewModel.Init();

            Assert.True(viewModel.ConnectionLost);

            // Closing with no device connected stops connecting and removes all three handlers,
            // which leaves the delegate fields null.
            viewModel.DialogClosed(null, EventArgs.Empty);

            Assert.False(device.Connecting);
            Assert.Null(device.QrCodeChanged);
            Assert.Null(device.DeviceConnected);
            Assert.Null(device.OnlineStatusChanged);
        }

        [Fact]
        public void ConnectToDevice_ClosingWithAConnectedDeviceKeepsTheConnection()
        {
            var device = new DeviceModel();
            var viewModel = new ConnectToDeviceViewModel(device, null, null, false);
            viewModel.Init();
            // Set after Init to stand for a device that connected while the dialog was open.
            device.IsDeviceConnected = true;

            viewModel.DialogClosed(null, EventArgs.Empty);

            // With a device connected, closing leaves the connection that Init started in place.
            Assert.True(device.Connecting);
        }

        [Fact]
        public void ConnectionLost_CloseAsksToCloseTheDialog()
        {
            var viewModel = new ConnectionLostViewModel();
            var closed = false;
            viewModel.CloseRequest += () => closed = true;

            Run(viewModel.CloseCommand);

            Assert.True(closed);
        }

        /// <summary>
        /// Supplies the name that the expected caption begins with.
        /// </summary>
        private class ApplicationInfo : IApplicationInfo
        {
            public string AppName => "Luminar Neo";
        }

        private class ImageControl : IImageControl
        {
        }

        private class Image : IImage
        {
            public Image(IImageControl uniformImage) => UniformImage = uniformImage;

            public IImageControl UniformImage { get; }
        }

        /// <summary>
        /// Keeps StartConnect and StopConnect as a plain Connecting flag so the tests can see which
        /// one ran last.
        /// </summary>
        private class DeviceModel : IDeviceModel
        {
            public Action<IImage> QrCodeChanged;
            public Action<string> DeviceConnected;
            public Action<bool> OnlineStatusChanged;

            public bool IsOnline { get; set; }
            public bool IsDeviceConnected { get; set; }
            public string ConnectionHash => "hash";
            public bool Connecting { get; private set; }

            /// <summary>
            /// The explicit events forward to the public fields, so a test can raise handlers
            /// directly and see a removal leave the field null.
            /// </summary>
            event Action<IImage> IDeviceModel.QrCodeChanged { add => QrCodeChanged += value; remove => QrCodeChanged -= value; }
            event Action<string> IDeviceModel.DeviceConnected { add => DeviceConnected += value; remove => DeviceConnected -= value; }
            event Action<bool> IDeviceModel.OnlineStatusChanged { add => OnlineStatusChanged += value; remove => OnlineStatusChanged -= value; }

            public void StartConnect() => Connecting = true;
            public void StopConnect() => Connecting = false;
        }
    }
}
