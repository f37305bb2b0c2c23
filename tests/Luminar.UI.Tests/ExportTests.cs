/*
 * Exercises the export side of the UI with xUnit: the export dialog model's default path, cancel
 * event and format-dependent option visibility, the extra-plugin guard, the path validator's
 * overwrite prompts, and the ExportParameters path and default rules. Each test instance creates
 * its own uniquely named temp folder, and Dispose deletes it with everything written into it, so
 * file-based tests start from an empty folder. Private fakes at the end stand in for the dialog,
 * plugin manager, plugin helper and image information provider, recording what they receive. Some
 * tests also write through CommonSettings.Instance or subscribe to the EventContainer aggregator,
 * which are not owned by the test instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Core.Interfaces;
using Common.Core.Models.Export;
using Common.Files.Export;
using Common.ImageProcessing.Primitives;
using Common.Infrastructure.DataModels.Export.Enums;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Enums.Dialogs;
using Common.Infrastructure.Events;
using Common.Infrastructure.Events.ExportEvents;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Interfaces.Plugin;
using Common.Infrastructure.Logics;
using Common.Settings;
using Luminar.UI.Helpers;
using Luminar.UI.Models;
using Luminar.UI.ViewModels.Dialogs;
using Xunit;

namespace Luminar.UI.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test and disposes it afterwards, so each test gets its
    /// own _folder.
    /// </summary>
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// The Guid suffix keeps folders of concurrent or earlier runs apart, and CreateDirectory
        /// runs in the field initializer so the folder exists before any test body.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "export-tests-" + Guid.NewGuid())).FullName;

        /// <summary>
        /// The recursive flag is needed because several tests leave files such as a.jpg and a_1.jpg
        /// in the folder.
        /// </summary>
        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public void ExportDialog_OpensInTheLastFolderOrTheFallbackWithTheImageName()
        {
            // Only the plugin manager is supplied; the test expects GetFilePath to work with the
            // other three arguments null.
            var model = new ExportDialogModel(new PluginManager(), null, null, null);
            var image = new InfoProvider { ExportFileName = "Sunset.CR2", OriginalImagePath = @"/photos/Sunset.CR2" };

            // The last saved path lies in an existing folder, so the expected result keeps that
            // folder but takes the image's stem with a .jpg extension: _folder/Last.png gives
            // _folder/Sunset.jpg, dropping both the old name and its .png.
            CommonSettings.Instance.SaveExportParameters(new ExportParameters { ExportFilePath = Path.Combine(_folder, "Last.png") });
            Assert.Equal(Path.Combine(_folder, "Sunset.jpg"), model.GetFilePath(image));

            // The "gone" subfolder is never created, so the expected folder switches to the
            // fallback directory while the name is still Sunset.jpg.
            CommonSettings.Instance.SaveExportParameters(new ExportParameters { ExportFilePath = Path.Combine(_folder, "gone", "Last.png") });
            Assert.Equal(Path.Combine(ExportParameters.GetFallbackDirectory(), "Sunset.jpg"), model.GetFilePath(image));

            // In plugin mode the expected path is the original image path, untouched, extension
            // included.
            var pluginModel = new ExportDialogModel(new PluginManager { IsPluginMode = true }, null, null, null);
            Assert.Equal(@"/photos/Sunset.CR2", pluginModel.GetFilePath(image));
        }

        [Fact]
        public void ExportDialog_CancelPublishesExportFinishedWithCancel()
        {
            var results = new List<ExportResultEnum>();
            // Publishes on the shared aggregator land in this list, which lets the test count what
            // CloseDialog sends.
            EventContainer.EventInstance.EventAggregator.GetEvent<ExportFinished>().Subscribe(results.Add);

            // Closing without exporting is expected to publish exactly one ExportFinished carrying
            // Cancel.
            new ExportDialogModel(new PluginManager(), null, null, null).CloseDialog();

            Assert.Equal(new[] { ExportResultEnum.Cancel }, results);
        }

        [Fact]
        public void ExtraPlugin_ExportsNothingWhenThePrimaryPluginIsNotInstalled()
        {
            // With IsPrimaryPluginMissing set, the fake's HandleNotInstalledPrimaryPlugin returns
            // true, which the test expects to stop the export.
            var pluginManager = new PluginManager { IsPrimaryPluginMissing = true, LastSelectedExtraPsPluginTitle = "Noise Ninja" };
            var refreshed = 0;
            // Counts refresh events so the test can check that an abandoned export raises none.
            EventContainer.EventInstance.EventAggregator.GetEvent<RefreshExtraPluginsEvent>().Subscribe(() => refreshed++);

            new ExtraPluginModel(new InfoProvider(), pluginManager, new PluginHelper(), null, null).ExportToExtraPlugin();

            // The check is expected once with the last selected title, and an empty Applied list
            // shows ApplyPsPlugin was never called.
            Assert.Equal(new[] { "Noise Ninja" }, pluginManager.NotInstalledChecks);
            Assert.Empty(pluginManager.Applied);
            Assert.Equal(0, refreshed);
        }

        /// <summary>
        /// Rows give the format and the expected quality, TIFF options and resolution visibility:
        /// JPEG and PNG show quality and resolution, TIFF shows its options and resolution, DNG
        /// shows none of them.
        /// </summary>
        [Theory]
        [InlineData(FileFormats.Jpeg, true, false, true)]
        [InlineData(FileFormats.Png, true, false, true)]
        [InlineData(FileFormats.Tiff, false, true, true)]
        [InlineData(FileFormats.Dng, false, false, false)]
        public void ExportDialog_FormatDecidesWhichOfQualityTiffOptionsAndResolutionShow(FileFormats format, bool quality, bool tiff, bool resolution)
        {
            var visibility = new ParametersVisibilityViewModel();

            visibility.SetFormat(format);

            // Comparing tuples checks all three flags in one assertion and reports every flag on
            // failure.
            Assert.Equal((quality, tiff, resolution), (visibility.IsQualityVisible, visibility.IsPropertiesForTiffFormatVisible, visibility.IsResolutionVisible));
        }

        [Fact]
        public void PathValidator_PassesAFreePathWithoutAsking()
        {
            // No answers are queued, so any prompt would dequeue from an empty queue and throw,
            // failing the test.
            var dialog = new OverwriteDialog();
            string path = Path.Combine(_folder, "a.jpg");

            // The fresh folder holds no a.jpg, so the path is expected to pass unchanged.
            Assert.True(new PathValidator(dialog).ValidatePath(path, out string validPath));
            Assert.Equal(path, validPath);
            Assert.Empty(dialog.Asked);
        }

        /// <summary>
        /// Rows give the answer, expected validity and expected name; KeepBoth expects a_2.jpg
        /// because a_1.jpg is also created, so the numbering skips names already taken.
        /// </summary>
        [Theory]
        [InlineData(FileOverwriteEnum.Overwrite, true, "a.jpg")]
        [InlineData(FileOverwriteEnum.Skip, false, "a.jpg")]
        [InlineData(FileOverwriteEnum.Cancel, false, "a.jpg")]
        [InlineData(FileOverwriteEnum.KeepBoth, true, "a_2.jpg")]
        public void PathValidator_AsksAboutAnExistingFileAndFollowsTheAnswer(FileOverwriteEnum answer, bool valid, string expectedName)
        {
            // Empty files suffice, since only their existence is relevant to the validator.
            File.WriteAllText(Path.Combine(_folder, "a.jpg"), "");
            File.WriteAllText(Path.Combine(_folder, "a_1.jpg"), "");
            var dialog = new OverwriteDialog(answer);

            Assert.Equal(valid, new PathValidator(dialog).ValidatePath(Path.Combine(_folder, "a.jpg"), out string validPath));
            Assert.Equal(Path.Combine(_folder, expectedName), validPath);
            // The dialog is expected to receive the bare file name, not the full path.
            Assert.Equal(new[] { "a.jpg" }, dialog.Asked);
        }

        [Fact]
        public void PathValidator_AppliesAnAnswerToAllUntilReset()
        {
            File.WriteAllText(Path.Combine(_folder, "a.jpg"), "");
            File.WriteAllText(Path.Combine(_folder, "b.jpg"), "");
            // Answers are replayed in order: the first combines Skip with the ApplyToAll flag, and
            // Overwrite is only dequeued at the next prompt.
            var dialog = new OverwriteDialog(FileOverwriteEnum.Skip | FileOverwriteEnum.ApplyToAll, FileOverwriteEnum.Overwrite);
            var validator = new PathValidator(dialog);

            Assert.False(validator.ValidatePath(Path.Combine(_folder, "a.jpg"), out _));
            // No prompt is expected for b.jpg here: the remembered Skip is applied, which is why
            // Asked lists b.jpg just once.
            Assert.False(validator.ValidatePath(Path.Combine(_folder, "b.jpg"), out _));
            // ResetToDefault drops the remembered answer, so the next existing file prompts again
            // and dequeues Overwrite, giving true.
            validator.ResetToDefault();
            Assert.True(validator.ValidatePath(Path.Combine(_folder, "b.jpg"), out _));

            Assert.Equal(new[] { "a.jpg", "b.jpg" }, dialog.Asked);
        }

        /// <summary>
        /// Rows give the assigned file, the format and the expected name: an extension that already
        /// matches the format is kept as written (x.TIFF), otherwise it is replaced, e.g. x.jpg
        /// with Tiff gives x.tif and x.jpeg with Png gives x.png.
        /// </summary>
        [Theory]
        [InlineData("x.jpg", FileFormats.Jpeg, "x.jpg")]
        [InlineData("x.jpg", FileFormats.Tiff, "x.tif")]
        [InlineData("x.TIFF", FileFormats.Tiff, "x.TIFF")]
        [InlineData("x.jpeg", FileFormats.Png, "x.png")]
        public void ExportParameters_PathIsTheFolderTheNameAndTheFormatsExtension(string file, FileFormats format, string expected)
        {
            // FileFormat is assigned after the path, yet the expected path already carries the
            // format's extension.
            var parameters = new ExportParameters { ExportFilePath = Path.Combine(_folder, file), FileFormat = format };

            Assert.Equal(Path.Combine(_folder, expected), parameters.ExportFilePath);

            // Only the stem of the new name is expected to be used: the /elsewhere folder and the
            // .dng extension are dropped, so the x.TIFF row yields _folder/Renamed.TIFF.
            parameters.SetFileName("/elsewhere/Renamed.dng");
            Assert.Equal(Path.Combine(_folder, "Renamed" + Path.GetExtension(expected)), parameters.ExportFilePath);
        }

        /// <summary>
        /// Rows show the mapping ignores case (.PNG gives Png), accepts .jpeg, and falls back to
        /// Tiff for an unlisted extension such as .psd.
        /// </summary>
        [Theory]
        [InlineData("/p/result.tif", FileFormats.Tiff)]
        [InlineData("/p/result.PNG", FileFormats.Png)]
        [InlineData("/p/result.jpeg", FileFormats.Jpeg)]
        [InlineData("/p/result.psd", FileFormats.Tiff)]
        public void ExportParameters_PluginFileFormatComesFromTheExtensionElseTiff(string path, FileFormats expected)
        {
            Assert.Equal(expected, ExportParameters.GetPluginFileFormat(path));
        }

        [Fact]
        public void ExportParameters_PluginGetsA16BitTiffAtTheImageSize()
        {
            // This factory takes a System.Drawing.Size, while GetDefaultParameters takes an
            // IntSize.
            var parameters = ExportParameters.GetPluginParameters(new System.Drawing.Size(4000, 3000));

            Assert.Equal((FileFormats.Tiff, ColorDepths.Bits16, ResizeTypes.ActualSize, 4000, 3000),
                (parameters.FileFormat, parameters.ColorDepth, parameters.ResizeType, parameters.Width, parameters.Height));
        }

        [Fact]
        public void ExportParameters_DefaultsStartFromTheSavedOnesAtTheImageSizeAndLeaveThemAlone()
        {
            var saved = new ExportParameters { FileFormat = FileFormats.Png, Quality = 80, Resolution = 72, Width = 10, Height = 10 };

            // The expected result copies format and resolution from saved, replaces width and
            // height with 600 by 400, and is a separate object: setting its Quality to 50 leaves
            // saved at 80 and width 10.
            var parameters = ExportParameters.GetDefaultParameters(saved, new IntSize(600, 400));
            parameters.Quality = 50;

            // Quality is written as 50d because the property is compared as a double.
            Assert.Equal((FileFormats.Png, 50d, 72, 600, 400), (parameters.FileFormat, parameters.Quality, parameters.Resolution, parameters.Width, parameters.Height));
            Assert.Equal((80d, 10), (saved.Quality, saved.Width));
        }

        /// <summary>
        /// Replays queued answers in order and records each file name it is asked about.
        /// </summary>
        private class OverwriteDialog : IFileOverwriteDialog
        {
            private readonly Queue<FileOverwriteEnum> _answers;

            public OverwriteDialog(params FileOverwriteEnum[] answers) => _answers = new Queue<FileOverwriteEnum>(answers);

            public List<string> Asked { get; } = new List<string>();

            public FileOverwriteEnum ShowDialog(string fileName, bool isApplyAllPossible)
            {
                Asked.Add(fileName);
                // Dequeue throws InvalidOperationException on an empty queue, so an unplanned
                // extra prompt fails the test.
                return _answers.Dequeue();
            }
        }

        /// <summary>
        /// Settable flags choose the branches under test, and the two lists record which plugin
        /// calls were made and with what.
        /// </summary>
        private class PluginManager : IPluginManager
        {
            public bool IsPluginMode { get; set; }
            public bool IsPrimaryPluginMissing { get; set; }
            public string ResultPath { get; set; }
            public string LastSelectedExtraPsPluginTitle { get; set; }
            public string LastSelectedExtraPsPluginPath { get; set; }
            public IEnumerable<IPlugin> Plugins { get; set; }
            public List<string> NotInstalledChecks { get; } = new List<string>();
            public List<string> Applied { get; } = new List<string>();

            public void ImportImage(string filePath)
            {
            }

            public void CheckPluginsUpdate()
            {
            }

            public bool HandleNotInstalledPrimaryPlugin(string pluginTitle)
            {
                NotInstalledChecks.Add(pluginTitle);
                // Returns the configured flag, so tests decide whether the primary plugin counts
                // as missing.
                return IsPrimaryPluginMissing;
            }

            public bool ApplyPsPlugin(string filePath, string pluginTitle, string pluginPath)
            {
                // Records the path and reports success, so any call shows up in Applied.
                Applied.Add(filePath);
                return true;
            }
        }

        /// <summary>
        /// Settable flags with a plugin-type check that returns false; the extra-plugin test relies
        /// on no other behaviour here.
        /// </summary>
        private class PluginHelper : IPluginHelper
        {
            public bool IsExternalEditor { get; set; }
            public bool IsPluginMode { get; set; }
            public bool IsExportCompleted { get; set; }
            public bool IsPhotoshopPlugin() => false;
        }

        /// <summary>
        /// Plain settable properties, with GetExportManager returning null and the remaining
        /// members doing nothing.
        /// </summary>
        private class InfoProvider : IExportInformationProvider
        {
            public int OriginalImageWidth { get; set; }
            public int OriginalImageHeight { get; set; }
            public string OriginalImagePath { get; set; }
            public string ExportFileName { get; set; }
            public FlipRotateInfo FlipRotateInfo { get; set; }
            public bool IsConstructed { get; set; }
            public IDocument Document { get; set; }

            public IExportManager GetExportManager() => null;

            public void SetSaveCheckPoint()
            {
            }

            public void Dispose()
            {
            }
        }
    }
}
