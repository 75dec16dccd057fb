using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using AsyncAudioPlayer;
using AsyncAudioPlayerContract;
using Cameras.Settings;
using DSUtilities.Localization;
using Timer = System.Timers.Timer;

namespace Cameras
{
    /// <summary>
    /// Provides operations to control the audio alarm for a camera object.
    /// </summary>
    internal sealed class AlertManager : IAlertManager, IDisposable
    {
        private readonly object mStartingLaunchProgramEvent = new object();
        private readonly object mLaunchProgramStartedEvent = new object();
        private readonly object mLaunchProgramFailedEvent = new object();
        private readonly object mStartingEmailNotificationEvent = new object();
        private readonly object mEmailNotificationStartedEvent = new object();
        private readonly object mEmailNotificationStoppedEvent = new object();
        private readonly object mEmailNotificationSentEvent = new object();
        private readonly object mEmailNotificationFailedEvent = new object();
        private readonly object mEncounteredLowDiscSpaceEvent = new object();

        private readonly object mAudioAlarmStartedEvent = new object();
        private readonly object mAudioAlarmStoppedEvent = new object();
        private readonly object mAudioAlarmCompletedEvent = new object();
        private readonly object mAudioAlarmFailedEvent = new object();

        /// <summary>
        /// Initializes a new instance of the AlertManager class.
        /// </summary>
        /// <param name="cameraProperties">A reference to a camera object that uses this class.</param>
        public AlertManager(ICameraProperties cameraProperties)
        {
            mCameraProperties = cameraProperties;

            // instantiate audio alarm objects
            InstantiateAudioPlayer();
            InstantiateVolume();

            // instantiate launch program objects
            InstantiateProcess();
            InstantiateProgramInterval();
        }

        #region LaunchProgramManager Events

        public event EventHandler<StartingLaunchProgramEventArgs> StartingLaunchProgram
        {
            add { lock (mStartingLaunchProgramEvent) { mStartingLaunchProgram += value; } }
            remove { lock (mStartingLaunchProgramEvent) { mStartingLaunchProgram -= value; } }
        }
        public event EventHandler LaunchProgramStarted
        {
            add { lock (mLaunchProgramStartedEvent) { mLaunchProgramStarted += value; } }
            remove { lock (mLaunchProgramStartedEvent) { mLaunchProgramStarted -= value; } }
        }
        public event EventHandler<LaunchProgramFailedEventArgs> LaunchProgramFailed
        {
            add { lock (mLaunchProgramFailedEvent) { mLaunchProgramFailed += value; } }
            remove { lock (mLaunchProgramFailedEvent) { mLaunchProgramFailed -= value; } }
        }

        private void OnStartingLaunchProgram(StartingLaunchProgramEventArgs eventArgs)
        {
            lock (mStartingLaunchProgramEvent)
            {
                mStartingLaunchProgram?.Invoke(this, eventArgs);
            }
        }
        private void OnLaunchProgramStarted(EventArgs eventArgs)
        {
            lock (mLaunchProgramStartedEvent)
            {
                mLaunchProgramStarted?.Invoke(this, eventArgs);
            }
        }
        private void OnLaunchProgramFailed(LaunchProgramFailedEventArgs eventArgs)
        {
            lock (mLaunchProgramFailedEvent)
            {
                mLaunchProgramFailed?.Invoke(this, eventArgs);
            }
        }

        #endregion

        #region EmailNotificationManager Events

        public event EventHandler<StartingEmailNotificationEventArgs> StartingEmailNotification
        {
            add
            {
                lock (mStartingEmailNotificationEvent) { mStartingEmailNotification += value; }
            }
            remove
            {
                lock (mStartingEmailNotificationEvent) { mStartingEmailNotification -= value; }
            }
        }
        public event EventHandler
            <EmailNotificationStartedEventArgs> EmailNotificationStarted
        {
            add
            {
                lock (mEmailNotificationStartedEvent) { mEmailNotificationStarted += value; }
            }
            remove
            {
                lock (mEmailNotificationStartedEvent) { mEmailNotificationStarted -= value; }
            }
        }
        public event EventHandler
            <EmailNotificationStoppedEventArgs> EmailNotificationStopped
        {
            add
            {
                lock (mEmailNotificationStoppedEvent) { mEmailNotificationStopped += value; }
            }
            remove
            {
                lock (mEmailNotificationStoppedEvent) { mEmailNotificationStopped -= value; }
            }
        }
        public event EventHandler<EmailNotificationSentEventArgs> EmailNotificationSent
        {
            add
            {
                lock (mEmailNotificationSentEvent) { mEmailNotificationSent += value; }
            }
            remove
            {
                lock (mEmailNotificationSentEvent) { mEmailNotificationSent -= value; }
            }
        }
        public event EventHandler
            <EmailNotificationFailedEventArgs> EmailNotificationFailed
        {
            add
            {
                lock (mEmailNotificationFailedEvent) { mEmailNotificationFailed += value; }
            }
            remove
            {
                lock (mEmailNotificationFailedEvent) { mEmailNotificationFailed -= value; }
            }
        }
        public event EventHandler
            <EncounteredLowDiscSpaceEventArgs> EncounteredLowDiscSpace
        {
            add
            {
                lock (mEncounteredLowDiscSpaceEvent)
                { mEncounteredLowDiscSpace += value; }
            }
            remove
            {
                lock (mEncounteredLowDiscSpaceEvent)
                { mEncounteredLowDiscSpace -= value; }
            }
        }

        private void OnStartingEmailNotification(StartingEmailNotificationEventArgs eventArgs)
        {
            lock (mStartingEmailNotificationEvent)
            {
                mStartingEmailNotification?.Invoke(this, eventArgs);
            }
        }

        private void OnEmailNotificationStarted(EmailNotificationStartedEventArgs eventArgs)
        {
            lock (mEmailNotificationStartedEvent)
            {
                mEmailNotificationStarted?.Invoke(this, eventArgs);
            }
        }

        private void OnEmailNotificationStopped(EmailNotificationStoppedEventArgs eventArgs)
        {
            lock (mEmailNotificationStoppedEvent)
            {
                mEmailNotificationStopped?.Invoke(this, eventArgs);
            }
        }

        private void OnEmailNotificationSent(EmailNotificationSentEventArgs eventArgs)
        {
            lock (mEmailNotificationSentEvent)
            {
                mEmailNotificationSent?.Invoke(this, eventArgs);
            }
        }

        private void OnEmailNotificationFailed(EmailNotificationFailedEventArgs eventArgs)
        {
            lock (mEmailNotificationFailedEvent)
            {
                mEmailNotificationFailed?.Invoke(this, eventArgs);
            }
        }

        private void OnEncounteredLowDiscSpace(EncounteredLowDiscSpaceEventArgs eventArgs)
        {
            lock (mEncounteredLowDiscSpaceEvent)
            {
                mEncounteredLowDiscSpace?.Invoke(this, eventArgs);
            }
        }

        #endregion

        #region AudioAlarmManager Events

        public event EventHandler AudioAlarmStarted
        {
            add { lock (mAudioAlarmStartedEvent) { mAudioAlarmStarted += value; } }
            remove { lock (mAudioAlarmStartedEvent) { mAudioAlarmStarted -= value; } }
        }

        public event EventHandler AudioAlarmStopped
        {
            add { lock (mAudioAlarmStoppedEvent) { mAudioAlarmStopped += value; } }
            remove { lock (mAudioAlarmStoppedEvent) { mAudioAlarmStopped -= value; } }
        }

        public event EventHandler AudioAlarmCompleted
        {
            add { lock (mAudioAlarmCompletedEvent) { mAudioAlarmCompleted += value; } }
            remove { lock (mAudioAlarmCompletedEvent) { mAudioAlarmCompleted -= value; } }
        }

        public event EventHandler<AudioAlarmFailedEventArgs> AudioAlarmFailed
        {
            add { lock (mAudioAlarmFailedEvent) { mAudioAlarmFailed += value; } }
            remove { lock (mAudioAlarmFailedEvent) { mAudioAlarmFailed -= value; } }
        }

        #endregion

        #region Event-Raising Methods

        private void OnAudioAlarmStarted(EventArgs eventArgs)
        {
            lock (mAudioAlarmStartedEvent)
            {
                mAudioAlarmStarted?.Invoke(this, eventArgs);
            }
        }

        private void OnAudioAlarmStopped(EventArgs eventArgs)
        {
            lock (mAudioAlarmStoppedEvent)
            {
                mAudioAlarmStopped?.Invoke(this, eventArgs);
            }
        }

        private void OnAudioAlarmCompleted(EventArgs eventArgs)
        {
            lock (mAudioAlarmCompletedEvent)
            {
                mAudioAlarmCompleted?.Invoke(this, eventArgs);
            }
        }

        private void OnAudioAlarmFailed(AudioAlarmFailedEventArgs eventArgs)
        {
            lock (mAudioAlarmFailedEvent)
            {
                mAudioAlarmFailed?.Invoke(this, eventArgs);
            }
        }

        #endregion

        #region Public OnEventMethods Methods

        public void OnMonitoringStarted()
        {
            mIsToWriteErrorOccurredEvent = false;
            ResetLaunchIntervalAndAlarm();
        }

        public void OnMonitoringStopped()
        {
            WhenMonitoringStopped();
        }

        public void OnMotionDetected(MotionDetectedEventArgs eventArgs)
        {
            SetLanguageCulture();

            // start playing the audio file
            if (mCameraProperties.Settings.MonitoringSettings.EnableAudioAlarm)
            {
                StartAudioAlarmAction();
            }

            // start the launch program action
            if (mCameraProperties.Settings.MonitoringSettings.EnableLaunchProgram)
            {
                StartLaunchProgramAction();
            }
        }

        // sets the language of the camera so that when any events are raised
        // any text returned will be in the correct language
        // hack to make sure the Language of the thread gets set      
        private static void SetLanguageCulture()
        {
            CultureInfo languageCulture = LanguageManager.Instance.GetCurrentCultureInfo();
            if (Thread.CurrentThread.CurrentUICulture != languageCulture)
            {
                Thread.CurrentThread.CurrentUICulture = languageCulture;
                Thread.CurrentThread.CurrentCulture = languageCulture;
            }
        }

        public void StopAudioAlarmAction()
        {
            if (mAsyncPlayer.State == AudioPlayerState.Playing ||
                mAsyncPlayer.State == AudioPlayerState.Paused)
            {
                mAsyncPlayer.StopAudio();
            }
        }

        #endregion

        #region AudioAlarmManager

        /// <summary>
        /// Resets values so that the camera works correctly.
        /// </summary>
        private void ResetLaunchIntervalAndAlarm()
        {
            mIsToStartNewSoundAlert = true;
            mIsToStartLaunchInterval = true;
        }

        /// <summary>
        /// Stops or unloads the audio alarm when monitoring has stopped.
        /// </summary>
        private void WhenMonitoringStopped()
        {
            if (mCameraProperties.Settings.MonitoringSettings.MonitoringType ==
                MonitoringType.MotionDetector && mSoundAlertInterval != null)
            {
                mSoundAlertInterval.Stop();
            }
            if (mCameraProperties.CaptureStatus == CaptureState.CaptureFailed)
            {
                return;
            }
            switch (mAsyncPlayer.State)
            {
                case AudioPlayerState.Ready:
                    mAsyncPlayer.UnloadAudioFile();
                    break;
                case AudioPlayerState.Playing:
                case AudioPlayerState.Paused:

                    mAsyncPlayer.StopAudio();
                    break;
            }
        }

        private void OnPlayingStarted(object sender, EventArgs eventArgs)
        {
            mIsToWriteErrorOccurredEvent = false;
            OnAudioAlarmStarted(eventArgs);
            mIsToStartNewSoundAlert = false;
        }

        private void OnPlayingCompleted(object sender, EventArgs eventArgs)
        {
            OnAudioAlarmCompleted(eventArgs);
            mTimeExpendedResetTimer.Start();

            if ((int)mCameraProperties.MonitoringStatus == (int)MonitoringState.Stopped &&
                mAsyncPlayer.State == AudioPlayerState.Ready)
            {
                mAsyncPlayer.UnloadAudioFile();
            }
        }

        private void OnPlayingStopped(object sender, EventArgs eventArgs)
        {
            OnAudioAlarmStopped(eventArgs);
            mTimeExpendedResetTimer.Start();

            if ((int)mCameraProperties.MonitoringStatus == (int)MonitoringState.Stopped &&
                mAsyncPlayer.State == AudioPlayerState.Ready)
            {
                mAsyncPlayer.UnloadAudioFile();
            }

        }

        /// <summary>
        /// Occurs when audio player encounters an error.
        /// </summary>
        /// <param name="sender">The object that called this method.</param>
        /// <param name="errorOccurredEventArgs">An object that describes the error that occurred.</param>
        private void OnErrorOccurred(object sender,
            ErrorOccurredEventArgs errorOccurredEventArgs)
        {
            if (!mIsToWriteErrorOccurredEvent)
            {
                mIsToWriteErrorOccurredEvent = true;
                OnAudioAlarmFailed(new AudioAlarmFailedEventArgs(
                    errorOccurredEventArgs.Exception));
            }
            mIsToStartNewSoundAlert = true;
        }

        /// <summary>
        /// Allows a new sound alert once the interval to wait between sound alerts 
        /// has expended.
        /// </summary>
        private void OnTimeExpendedResetTimer(object sender, ElapsedEventArgs eventArgs)
        {
            mTimeExpendedResetTimer.Stop();

            mIsToStartNewSoundAlert = true;
        }

        private void InstantiateAudioPlayer()
        {
            mAsyncPlayer = AsyncAudioPlayer.Factory.Instance().CreateAsyncAudioPlayer(
                DSPlayerBasedAudioPlayer.Factory.Instance.CreateAudioPlayer());
            mAsyncPlayer.ErrorOccurred +=
                new EventHandler<ErrorOccurredEventArgs>(OnErrorOccurred);

            mAsyncPlayer.PlayingStarted += new EventHandler(OnPlayingStarted);
            mAsyncPlayer.PlayingCompleted += new EventHandler(OnPlayingCompleted);
            mAsyncPlayer.PlayingStopped += new EventHandler(OnPlayingStopped);

            // instantiate time expended reset Timer  
            mTimeExpendedResetTimer = new Timer();
            mTimeExpendedResetTimer.Elapsed +=
                new ElapsedEventHandler(OnTimeExpendedResetTimer);
        }

        /// <summary>
        /// Starts playing the audio file.
        /// </summary>
        private void StartAudioAlarmAction()
        {
            // return without doing anything if audio already playing or 
            // player is set to wait between sound alerts and it is not time yet
            if (!mIsToStartNewSoundAlert &&
                mCameraProperties.Settings.AudioAlarmSettings.IsToWaitBetweenSoundAlerts)
            {
                return;
            }

            // return without doing anything if player is neither closed nor ready
            if (mAsyncPlayer.State != AudioPlayerState.Closed &&
                mAsyncPlayer.State != AudioPlayerState.Ready)
            {
                return;
            }

            // upload any new changes
            InstantiateVolume();

            // if no audio file is loaded then load it into memory
            if (mAsyncPlayer.State == AudioPlayerState.Closed)
            {
                LoadAudioFile(mAsyncPlayer, mAudioAlarmSettings.AudioFileName);
            }

            if (mAsyncPlayer.State == AudioPlayerState.Ready)
            {
                // audio player has the audio file loaded
                // and ready to start playing
                mAsyncPlayer.Volume = mAudioAlarmSettings.Volume;

                // play audio file
                mAsyncPlayer.PlayAudio((int)mAudioAlarmSettings.Duration.TotalSeconds);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void LoadAudioFile(IAsyncWrapper asyncPlayer, string audioFileName)
        {
            asyncPlayer.LoadAudioFile(Path.Combine(System.Windows.Forms.Application.StartupPath, audioFileName));
        }

        private void DeinitializeAudioPlayer()
        {
            mAsyncPlayer.ErrorOccurred -= OnErrorOccurred;

            mAsyncPlayer.PlayingStarted -= OnPlayingStarted;
            mAsyncPlayer.PlayingCompleted -= OnPlayingCompleted;
            mAsyncPlayer.PlayingStopped -= OnPlayingStopped;
        }

        public void OnCameraSettingsChanged(ICameraSettings cameraSettings)
        {
            // make sure we have a valid camera settings parameter
            if (cameraSettings == null)
            {
                throw new ArgumentNullException("cameraSettings");
            }

            // check if the property has changed
            if (!mAudioAlarmSettings.Equals(cameraSettings.AudioAlarmSettings))
            {
                // set the flag to instantiate the volume again
                mIsToInstantiateVolume = true;
            }

            if (!mLaunchProgramSettings.Equals(cameraSettings.LaunchProgramSettings))
            {
                mLaunchProgramSettings = null;
                InstantiateProgramInterval();
            }
        }

        public AsyncAudioPlayerContract.AudioPlayerState AudioPlayerState
        {
            get
            {
                return mAsyncPlayer.State;
            }
        }

        // creates a reference to the audio alarm settings
        // if a reference already exists, then nothing is done
        // unless the volume is flagged to be instantiated again
        private void InstantiateVolume()
        {
            // check whether to instantiate volume or not
            if (mAudioAlarmSettings != null && !mIsToInstantiateVolume)
            {
                // return without instaniating new settings
                return;
            }

            mIsToInstantiateVolume = false;

            // check whether the audio file has a new audio file name to the file loaded 
            // in memory
            if (mAudioAlarmSettings != null && string.Compare(
                mAudioAlarmSettings.AudioFileName,
                mCameraProperties.Settings.AudioAlarmSettings.AudioFileName,
                StringComparison.OrdinalIgnoreCase) != 0 &&
                mAsyncPlayer.State == AudioPlayerState.Ready)
            {
                // unload audio since it isn't the same as stored at the moment
                mAsyncPlayer.UnloadAudioFile();
            }

            // create reference to audio alarm settings
            mAudioAlarmSettings =
                (IAudioAlarmSettings)mCameraProperties.Settings.AudioAlarmSettings.Clone();

            // set the interval; the timer refuses zero, so no wait becomes one millisecond
            mTimeExpendedResetTimer.Interval = Math.Max(1,
                mAudioAlarmSettings.IntervalToWaitBetweenSoundAlerts.TotalMilliseconds);
        }

        #endregion

        #region LaunchProgramManager

        /// <summary>
        /// Starts the background thread to launch a program.
        /// </summary>
        private void StartLaunchProgramAction()
        {
            // avoid doing anything if we don't need to start a new program interval
            if (mLaunchProgramSettings.ProgramInterval != TimeSpan.Zero &&
               !mIsToStartLaunchInterval)
            {
                return;
            }

            // if no program interval then only check the list if the process 
            // has not been run at least once
            if (mLaunchProgramSettings.ProgramInterval == TimeSpan.Zero &&
               IsProgramRunning())
            {
                return;
            }

            try
            {
                mLaunchProgram.StartInfo = new ProcessStartInfo
                                               {
                    Arguments = mCameraProperties.Settings.LaunchProgramSettings.Parameters,
                    WorkingDirectory =
                    mCameraProperties.Settings.LaunchProgramSettings.StartInfolder,
                    FileName = mCameraProperties.Settings.LaunchProgramSettings.ProgramName,
                    WindowStyle = mCameraProperties.Settings.LaunchProgramSettings.WindowStyle
                   };
                // raise this event here and allow UI to log this information
                // if the program doesn't get run because the cmd is invalid
                // we will still log the information to say we did attempt to run it
                OnStartingLaunchProgram(new StartingLaunchProgramEventArgs(
                    mCameraProperties.Settings.LaunchProgramSettings.ProgramName,
                    mCameraProperties.Settings.LaunchProgramSettings.Parameters));
                mLaunchProgram.Start();
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                OnLaunchProgramFailed(new LaunchProgramFailedEventArgs(win32Exception.Message,
                    mCameraProperties.Settings.LaunchProgramSettings.ProgramName));
                return;
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                OnLaunchProgramFailed(new LaunchProgramFailedEventArgs(fileNotFoundException.Message,
                    mCameraProperties.Settings.LaunchProgramSettings.ProgramName));
                return;
            }

            OnLaunchProgramStarted(EventArgs.Empty);

            mIsToStartLaunchInterval = false;
            mLaunchIntervalResetTimer.Start();
        }

        /// <summary>
        /// Checks if the launched program is currently running.
        /// </summary>
        /// <returns><b>true</b> if it is running; otherwise <b>false</b>.</returns>
        private bool IsProgramRunning()
        {
            Process[] processes = null;
            try
            {
                processes = Process.GetProcesses();
                if ((from t in processes
                     where t.Id == mLaunchProgram.Id
                     select t).Any())
                {
                    return true;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Instantiates launch program object which launches the 
        /// user-specified program, and the timer that resets the program interval.
        /// </summary>
        private void InstantiateProcess()
        {
            mLaunchProgram = new Process();
            mLaunchIntervalResetTimer = new Timer();
            mLaunchIntervalResetTimer.Elapsed +=
                new ElapsedEventHandler(OnLaunchIntervalResetTimer);
        }

        /// <summary>
        /// Instantiates the program interval which amount of time to wait between
        /// launching the program.
        /// </summary>
        private void InstantiateProgramInterval()
        {
            // check if this member already has been instantiated
            if (mLaunchProgramSettings != null)
            {
                return;
            }

            // create new reference to current settings
            mLaunchProgramSettings =
                (ILaunchProgramSettings)
                mCameraProperties.Settings.LaunchProgramSettings.Clone();

            if (mLaunchProgramSettings.ProgramInterval != TimeSpan.Zero)
            {
                // set the interval
                mLaunchIntervalResetTimer.Interval =
                    mLaunchProgramSettings.ProgramInterval.TotalMilliseconds;
            }
        }

        /// <summary>
        /// Resets the camera to its initial state when the specified program has been 
        /// started.
        /// </summary>
        private void OnLaunchIntervalResetTimer(object sender, ElapsedEventArgs eventArgs)
        {
            mLaunchIntervalResetTimer.Stop();

            mIsToStartLaunchInterval = true;
        }

        #endregion

        #region IDisposable Pattern

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes of the alert manager's resources.
        /// </summary>
        /// <param name="isDisposing">Indicates whether managed resources are to be
        /// disposed.</param>
        private void Dispose(bool isDisposing)
        {
            // check if object already has been disposed
            if (mIsDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                if (mSoundAlertInterval != null)
                {
                    mSoundAlertInterval.Dispose();
                    mSoundAlertInterval = null;
                }

                if (mLaunchIntervalResetTimer != null)
                {
                    mLaunchIntervalResetTimer.Elapsed -= OnLaunchIntervalResetTimer;
                    mLaunchIntervalResetTimer.Dispose();
                    mLaunchIntervalResetTimer = null;
                }
                if (mLaunchProgram != null) // dispose launch program object
                {
                    mLaunchProgram.Dispose();
                    mLaunchProgram = null;
                }

                if (mTimeExpendedResetTimer != null) // dispose sound alert object
                {
                    mTimeExpendedResetTimer.Elapsed -= OnTimeExpendedResetTimer;
                    mTimeExpendedResetTimer.Dispose();
                    mTimeExpendedResetTimer = null;
                }

                if (mAsyncPlayer != null) // only dispose if mAudioPlayer exists
                {
                    // de-initialize object
                    DeinitializeAudioPlayer();

                    // call dispose on object
                    mAsyncPlayer.Dispose();
                    mAsyncPlayer = null;
                }
            }

            mIsDisposed = true;
        }

        #endregion

        #region Member Variables

        private EventHandler<StartingLaunchProgramEventArgs> mStartingLaunchProgram;
        private EventHandler mLaunchProgramStarted;
        private EventHandler<LaunchProgramFailedEventArgs> mLaunchProgramFailed;

        private EventHandler<StartingEmailNotificationEventArgs> mStartingEmailNotification;
        private EventHandler<EmailNotificationStartedEventArgs> mEmailNotificationStarted;
        private EventHandler<EmailNotificationStoppedEventArgs> mEmailNotificationStopped;
        private EventHandler<EmailNotificationSentEventArgs> mEmailNotificationSent;
        private EventHandler<EmailNotificationFailedEventArgs> mEmailNotificationFailed;
        private EventHandler<EncounteredLowDiscSpaceEventArgs> mEncounteredLowDiscSpace;

        private EventHandler mAudioAlarmStarted;
        private EventHandler mAudioAlarmStopped;
        private EventHandler mAudioAlarmCompleted;
        private EventHandler<AudioAlarmFailedEventArgs> mAudioAlarmFailed;

        private readonly ICameraProperties mCameraProperties;

        // flag that specifies whether this class has been disposed or not
        private bool mIsDisposed;

        // used to interact with the audio file and the speaker
        private IAsyncWrapper mAsyncPlayer;

        private Timer mSoundAlertInterval;

        // timer that resets the audio alarm after the interval to wait between sound alerts
        private Timer mTimeExpendedResetTimer;

        // indicates to wrap around the sound alert or not
        private bool mIsToStartNewSoundAlert = true;

        // stores the reference to audio alarm settings
        private IAudioAlarmSettings mAudioAlarmSettings;

        // indicates whether to instantiate volume or continue to use existing one
        private bool mIsToInstantiateVolume;

        // stores the reference to current lauch program settings
        private ILaunchProgramSettings mLaunchProgramSettings;

        // program to launch
        private Process mLaunchProgram;

        // timer that resets the launch program after the program interval has 
        // expended
        private Timer mLaunchIntervalResetTimer;

        // indicates that a program should be run without waiting for duration to expend
        private bool mIsToStartLaunchInterval = true;
        // indicates whether the audio alarm failed event has already been raised
        private bool mIsToWriteErrorOccurredEvent;

        #endregion
    }
}
