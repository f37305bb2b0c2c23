/*
 * Video player control that starts playback as soon as it is constructed. While it is loaded, a
 * 100 ms DispatcherTimer copies the player position into the seek slider. The Play and Pause
 * handlers drive the player and keep IsPlaying in step, and the slider's range is set once the
 * media opens. Any slider change, including one made by the timer, seeks the player and shows the
 * position as hh:mm:ss.
 */
using Common.Infrastructure.Logics.Loggers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Luminar.UI.Views.Video
{
    /// <summary>
    /// Interaction logic for VideoView.xaml
    /// </summary>
    public partial class VideoView : UserControl
    {
        #region Private fields

        private readonly DispatcherTimer _timer = new DispatcherTimer();

        #endregion Private fields

        #region Dependency Properties

        /// <summary>
        /// Defaults to true to match autoplay; Play_Click and Pause_Click switch it.
        /// </summary>
        public static readonly DependencyProperty IsPlayingProperty = DependencyProperty.Register(
            "IsPlaying",
            typeof(bool),
            typeof(VideoView),
            new PropertyMetadata(true));

        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            set => SetValue(IsPlayingProperty, value);
        }

        #endregion Dependency Properties

        #region Constructors

        public VideoView(INotifyPropertyChanged dataContext)
        {
            InitializeComponent();

            DataContext = dataContext;

            _timer.Interval = TimeSpan.FromMilliseconds(100);
            _timer.Tick += OnTimerTick;
            // Started here and again on Loaded, and stopped on Unloaded, so position updates
            // resume when the control is shown again.
            _timer.Start();
            Loaded += (sender, e) => _timer.Start();
            Unloaded += (sender, e) => _timer.Stop();

            // MediaElement volume ranges from 0 to 1, so this is full volume.
            player.Volume = 1;

            // A playback failure is only logged, so the control is still created.
            try
            {
                player.Play();
                IsPlaying = true;
            }
            catch (Exception ex)
            {
                Log.Warning("Couldn't play video file. " + ex.Message);
            }
        }

        #endregion

        #region Private Methods

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Assigning Value raises SliderValueChanged when the value differs, which writes this
            // position back to the player and refreshes the time text.
            sliderSeek.Value = player.Position.TotalSeconds;
        }

        private void Play_Click(object sender, RoutedEventArgs e)
        {
            player.Play();
            IsPlaying = true;
        }

        private void Pause_Click(object sender, RoutedEventArgs e)
        {
            player.Pause();
            IsPlaying = false;
        }

        private void MediaOpened(object sender, RoutedEventArgs e)
        {
            sliderSeek.Minimum = 0;
            // Streams or media of unknown length have no TimeSpan duration; the slider maximum is
            // then left unchanged.
            if (player.NaturalDuration.HasTimeSpan)
            {
                sliderSeek.Maximum = player.NaturalDuration.TimeSpan.TotalSeconds;
            }
        }

        private void SliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            player.Position = TimeSpan.FromSeconds(sliderSeek.Value);
            // For example, 75 seconds is shown as 00:01:15.
            currentPosition.Text = player.Position.ToString(@"hh\:mm\:ss");
        }

        #endregion
    }
}
