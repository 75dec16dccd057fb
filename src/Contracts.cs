/*
 * Defines the shared vocabulary of the camera layer: enums for states and for the reasons behind
 * starts and stops, plus interfaces that split a camera into readable properties, raised events
 * and commands. A factory builds cameras from settings; callers issue commands through the method
 * interface, read status through the property interface and react through the event interface.
 * Frames leave through disposable streams, pan, tilt and zoom go through a separate provider, and
 * an alert manager takes settings, monitoring and motion notifications and reports email, alarm,
 * launch-program and disc-space outcomes through events named and typed like the camera's own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cameras.AudioGrabber;
using Cameras.FrameGrabber;
using Cameras.Settings;
using AudioPlayerContract;
using AsyncAudioPlayerContract;
using System.Collections;

namespace Cameras {
    /// <summary>
    /// Mirrors MonitoringStopReason member for member, so each start reason has a stop reason at
    /// the same numeric value; with no None member, the default value is Explicit (0).
    /// </summary>
    public enum MonitoringStartReason {
        Explicit,
        CriticalSettingsChanged,
        CaptureSettingsChanged,
        ResolutionChange,
        AudioCapturingFailed,
        AudioServiceStopped,
        AudioCriticalSettingsChanged,
    }

    public enum MonitoringStopReason {
        Explicit,
        CriticalSettingsChanged,
        CaptureSettingsChanged,
        ResolutionChange,
        AudioCapturingFailed,
        AudioServiceStopped,
        AudioCriticalSettingsChanged,
    }

    /// <summary>
    /// Unlike the monitoring reasons, this starts with None, so an unset reason is 0 and distinct
    /// from Explicit (1).
    /// </summary>
    public enum RecordingStartReason {
        None,
        Explicit,
        SplitDurationReached,
        CriticalSettingsChanged,
        ResolutionChanged,
        MediaFolderChanged,
        AudioCapturingFailed,
        AudioServiceStopped,
        AudioCriticalSettingsChanged,
        AudioDeviceDetected,
    }

    /// <summary>
    /// Has three members with no start counterpart (DurationReached, CaptureSettingsChange,
    /// DueToStopMonitoring), so numeric values here don't line up with RecordingStartReason:
    /// Explicit is 2 here but 1 there.
    /// </summary>
    public enum RecordingStopReason {
        None,
        DurationReached,
        Explicit,
        SplitDurationReached,
        CriticalSettingsChanged,
        CaptureSettingsChange,
        ResolutionChange,
        MediaFolderChanged,
        AudioCapturingFailed,
        AudioServiceStopped,
        AudioCriticalSettingsChanged,
        AudioDeviceDetected,
        DueToStopMonitoring,
    }

    public enum CaptureStartReason {
        None,
        Explicit,
        CriticalSettingsChanged,
        UsbCameraPlugged,
        VideoResolutionChanged,
    }
    
    public enum CaptureStopReason {
        None,
        Explicit,
        CriticalSettingsChanged,
        UsbCameraUnplugged,
        VideoResolutionChanged,
    }

    /// <summary>
    /// Stopping adds CriticalCaptureSettingsChanged, so from VideoResolutionChanged on the values
    /// differ from this enum: it is 3 here and 4 in the stopping enum.
    /// </summary>
    public enum ReasonForStartingBroadcasting {
        None,
        Explicit,
        CriticalBroadcastingSettingsChanged,
        VideoResolutionChanged,
        NetworkFailure,
    }

    public enum ReasonForStoppingBroadcasting {
        None,
        Explicit,
        CriticalBroadcastingSettingsChanged,
        CriticalCaptureSettingsChanged,
        VideoResolutionChanged,
        NetworkFailure,
    }

    /// <summary>
    /// Buffering is declared last, so adding a state before it would renumber it.
    /// </summary>
    public enum RecordingState {
        Idle,
        Starting,
        Recording,
        Stopping,
        Buffering,
    }

    /// <summary>
    /// None is the last member (6), so default(CaptureState) is Idle (0), not None.
    /// </summary>
    public enum CaptureState {
        Idle,
        StartingCapture,
        Capturing,
        CaptureFailed,
        CaptureStopping,
        CaptureStopped,
        None,
    }

    /// <summary>
    /// Member order matches RecordingFailureReason, so both hold 14 members with the same
    /// position-based values, for example AccessDenied is 5 in each.
    /// </summary>
    public enum TakePhotoFailureReason {
        Unknown,
        EmptyPath,
        PathNotFound,
        InvalidPath,
        InvalidDrive,
        AccessDenied,
        PathTooLong,
        NetworkPathNotFound,
        NetworkPathInvalid,
        NetworkPathNotAllowed,
        DiscSpaceLessThenRequiredLimit,
        SpaceNotAvailable,
        NetworkLocationNotAccessable,
        FolderPathValidationReservedSystemKeyword,
    }

    /// <summary>
    /// Each direction enum puts None first, so an unset direction is 0.
    /// </summary>
    public enum PanDirection {
        None,
        Left,
        Right,
    } 
    
    public enum TiltDirection {
        None,
        Up,
        Down
    }

    public enum ZoomDirection {
        None,
        In,
        Out,
    }

    /// <summary>
    /// Starting is member 0, so an unassigned BroadcastingState reads as Starting rather than
    /// NotBroadcasting or None.
    /// </summary>
    public enum BroadcastingState {
        Starting,
        Broadcasting,
        Failed,
        Stopping,
        NotBroadcasting,
        None,
    }

    public enum RecordingFailureReason {
        Unknown,
        EmptyPath,
        PathNotFound,
        InvalidPath,
        InvalidDrive,
        AccessDenied,
        PathTooLong,
        NetworkPathNotFound,
        NetworkPathInvalid,
        NetworkPathNotAllowed,
        DiscSpaceLessThenRequiredLimit,
        SpaceNotAvailable,
        NetworkLocationNotAccessible,
        FolderPathValidationReservedSystemKeyword,
    }
 
    /// <summary>
    /// Email-specific members come right after Unknown, shifting the shared path members: EmptyPath
    /// is 6 here but 1 in the photo and recording failure enums, so values can't be cast across
    /// them.
    /// </summary>
    public enum EmailFailureReason {
        Unknown,
        InvalidEmailAddress,
        AuthenticationRequired,
        InvalidAuthenticationDetails,
        NetworkConnectionFailed,
        SmtpServerConnectionFailed,
        EmptyPath,
        PathNotFound,
        InvalidPath,
        InvalidDrive,
        AccessDenied,
        PathTooLong,
        NetworkPathNotFound,
        NetworkPathInvalid,
        NetworkPathNotAllowed,
        DiscSpaceLessThenRequiredLimit,
        SpaceNotAvailable,
        FolderPathValidationReservedSystemKeyword,
    }

    public enum CameraWindowMode {
        None,
        Empty,
        CameraAssociated,
    }

    public enum CameraWindowPreviewMode {
        None,
        Stretch,
        MaintainAspectRatio,
        SizeToFit,
    }

    /// <summary>
    /// Combined modes such as MonitoringWithBroadcasting are single members, so a camera that
    /// monitors and broadcasts is in one state rather than two flags.
    /// </summary>
    public enum CameraState {
        Idle,
        StartingPreview,
        Previewing,        
        StoppingPreview,
        PreviewStopped,
        PreviewFailed,
        Monitoring,
        ManualRecording,
        Broadcasting,
        MonitoringWithBroadcasting,
        RecordingWithBroadcasting,        
    }

    public enum PhotoCaptureReason {
        None,
        Explicit,
        MotionDetected,
        RegularInterval,
    }

    /// <summary>
    /// Same as PhotoCaptureReason without Explicit, so it names only the automatic triggers, and
    /// RegularInterval is 2 here but 3 there.
    /// </summary>
    public enum ReasonOfStartingTakePhotoAction {
        None,
        MotionDetection,
        RegularInterval,
    }

    public enum MonitoringState {
        NotMonitoring,
        Monitoring,
    }

    public enum EmailType {
        MotionDetection,
        RegularInterval,
        PreviewFailure,
        CameraUnplugged,
    }

    /// <summary>
    /// Both methods take settings; CreateCameraForIpcv is a separate entry point with the same
    /// signature.
    /// </summary>
    public interface ICameraFactory {
        ICamera CreateCamera(ICameraSettings settings);
        ICamera CreateCameraForIpcv(ICameraSettings cameraSettings);
    }

    /// <summary>
    /// Read-only view of a camera; status values reuse the enums above, and AudioCaptureStatus
    /// shares CaptureState with the video CaptureStatus.
    /// </summary>
    public interface ICameraProperties {
        bool IsConnectingFirstTime { get; }

        ICameraSettings Settings { get; }

        BroadcastInfo BroadcastInfo { get; }

        BroadcastingState BroadcastingStatus { get; }
        RecordingState RecordingStatus { get; }
        CaptureState CaptureStatus { get; }
        MonitoringState MonitoringStatus { get; }
        /// <summary>
        /// Qualified because another AudioPlayerState is in view from the imported contracts; this
        /// is the enum in the Cameras namespace.
        /// </summary>
        Cameras.AudioPlayerState AudioPlayerState { get; }

        /// <summary>
        /// Single latest frames at three stages, matching the three frame-stream factories in
        /// ICameraMethods.
        /// </summary>
        System.Drawing.Image PreviewFrame { get; }
        System.Drawing.Image RawFrame { get; }
        System.Drawing.Image ProcessedFrame { get; }

        double CurrentFrameRate { get; }

        System.Drawing.Size CurrentVideoResolution { get; }

        CaptureFailureReason CaptureFailureReason { get; }

        AudioFormat AudioFormat { get; }
        CaptureState AudioCaptureStatus { get; }

        bool AudioPlaybackEnabled { get; }
        bool IsAudioAlarmRunning { get; }
    }

    /// <summary>
    /// Email, alarm, launch-program and low-disc-space events carry the same names and argument
    /// types as IAlertManager's, so a camera can re-raise them to its own subscribers.
    /// </summary>
    public interface ICameraEvents {
        event EventHandler StartingCapture;
        event EventHandler<CaptureStartedEventArgs> CaptureStarted;
        event EventHandler<CaptureStoppedEventArgs> CaptureStopped;
        event EventHandler<CaptureFailedEventArgs> CaptureFailed;
        event EventHandler CurrentVideoResolutionChanged;

        event EventHandler<PhotoTakenEventArgs> PhotoTaken;

        event EventHandler<RecordingStartedEventArgs> RecordingStarted;
        event EventHandler<RecordingStoppedEventArgs> RecordingStopped;
        event EventHandler<RecordingCompletedEventArgs> RecordingCompleted;
        event EventHandler<RecordingFailedEventArgs> RecordingFailed;

        event EventHandler<MonitoringStartedEventArgs> MonitoringStarted;
        event EventHandler<MotionDetectedEventArgs> MotionDetected;
        event EventHandler<MonitoringStoppedEventArgs> MonitoringStopped;

        event EventHandler<BroadcastingStartedEventArgs> BroadcastingStarted;
        event EventHandler<BroadcastingStoppedEventArgs> BroadcastingStopped;
        event EventHandler<BroadcastingFailedEventArgs> BroadcastingFailed;
        event EventHandler ClientInformationChanged;
        event EventHandler<BroadcastingPortSwitchedEventArgs> BroadcastingPortSwitched;
        event EventHandler<BroadcastingIPAddressChangedEventArgs> BroadcastingIPAddressChanged;

        event EventHandler<TakePhotoActionStartedEventArgs> TakePhotoActionStarted;
        event EventHandler<TakePhotoActionCompletedEventArgs> TakePhotoActionCompleted;
        event EventHandler<TakePhotoActionStoppedEventArgs> TakePhotoActionStopped;
        event EventHandler<TakePhotoFailedEventArgs> TakePhotoFailed;

        event EventHandler<StartingEmailNotificationEventArgs> StartingEmailNotification;
        event EventHandler<EmailNotificationStartedEventArgs> EmailNotificationStarted;
        event EventHandler<EmailNotificationSentEventArgs> EmailNotificationSent;
        event EventHandler<EmailNotificationStoppedEventArgs> EmailNotificationStopped;
        event EventHandler<EmailNotificationFailedEventArgs> EmailNotificationFailed;

        event EventHandler AudioAlarmStarted;
        event EventHandler AudioAlarmCompleted;
        event EventHandler AudioAlarmStopped;
        event EventHandler<AudioAlarmFailedEventArgs> AudioAlarmFailed;

        event EventHandler LaunchProgramStarted;
        event EventHandler<StartingLaunchProgramEventArgs> StartingLaunchProgram;
        event EventHandler<LaunchProgramFailedEventArgs> LaunchProgramFailed;

        event EventHandler<EncounteredLowDiscSpaceEventArgs> EncounteredLowDiscSpace;

        /// <summary>
        /// Names the AudioGrabber args type explicitly so the playback-failure event binds to that
        /// type.
        /// </summary>
        event EventHandler<Cameras.AudioGrabber.PlaybackFailedEventArgs> AudioPlaybackFailed;
        event EventHandler<AudioCapturingFailedEventArgs> AudioCaptureFailed;

        event EventHandler AudioCapturingStarted;
        event EventHandler AudioCapturingStopped;
        event EventHandler AudioPlaybackStarted;
        event EventHandler AudioPlaybackStopped;
    }

    /// <summary>
    /// Commands come in start and stop pairs; only broadcasting takes a reason argument, while the
    /// others carry no reason in the call.
    /// </summary>
    public interface ICameraMethods {
        void ApplySettings(ICameraSettings newSettings);
        void StartCapture();
        void StopCapture();
        void TakePhoto();

        void StartRecording();
        void StopRecording();

        void StartMonitoring();
        void StopMonitoring();

        void StartBroadcasting(ReasonForStartingBroadcasting broadcastStartReason);
        void StopBroadcasting(ReasonForStoppingBroadcasting broadcastStopReason);

        void StopAudioAlarmAction();

        void StartAudioPlayback();
        void StopAudioPlayback();

        void StartAudioCapture();
        void StopAudioCapture();

        /// <summary>
        /// Each call returns a new IDisposable stream; the caller owns it and disposes it when
        /// done.
        /// </summary>
        IFrameStream CreateRawFrameStream();
        IFrameStream CreateProcessedFrameStream();
        IFrameStream CreatePreviewFrameStream();

        IEnumerable<BroadcastViewerInfo> GetBroadcastViewers();
    }

    public interface IFrameStream: IDisposable {
        event EventHandler<NewFrameArrivedEventArgs> NewFrameArrived;
    }

    /// <summary>
    /// Callers check the Supports flags before calling the matching action; Pan and Tilt share one
    /// stop call, while zoom has no stop in this contract.
    /// </summary>
    public interface IPtzProvider: IDisposable {
        bool SupportsPan { get; }
        bool SupportsTilt { get; }
        bool SupportsZoom { get; }
        bool SupportsReset { get; }

        void Pan(PanDirection panDirection);
        void Tilt(TiltDirection tiltDirection);
        void StopPanTiltAction();
        void Zoom(ZoomDirection zoomDirection);
        void Reset();
    }

    /// <summary>
    /// The event half reports outcomes; the On methods are the inputs that feed the manager camera
    /// settings, monitoring transitions and motion detections.
    /// </summary>
    public interface IAlertManager: IDisposable {
        event EventHandler<StartingEmailNotificationEventArgs> StartingEmailNotification;
        event EventHandler<EmailNotificationStartedEventArgs> EmailNotificationStarted;
        event EventHandler<EmailNotificationStoppedEventArgs> EmailNotificationStopped;
        event EventHandler<EmailNotificationSentEventArgs> EmailNotificationSent;
        event EventHandler<EmailNotificationFailedEventArgs> EmailNotificationFailed;
        event EventHandler AudioAlarmStarted;
        event EventHandler AudioAlarmStopped;
        event EventHandler AudioAlarmCompleted;
        event EventHandler<AudioAlarmFailedEventArgs> AudioAlarmFailed;
        event EventHandler<StartingLaunchProgramEventArgs> StartingLaunchProgram;
        event EventHandler LaunchProgramStarted;
        event EventHandler<LaunchProgramFailedEventArgs> LaunchProgramFailed;
        event EventHandler<EncounteredLowDiscSpaceEventArgs> EncounteredLowDiscSpace;

        /// <summary>
        /// Unlike ICameraProperties, this exposes the AsyncAudioPlayerContract enum, so values must
        /// be mapped, not assigned, between the two.
        /// </summary>
        AsyncAudioPlayerContract.AudioPlayerState AudioPlayerState { get; }

        void OnCameraSettingsChanged(ICameraSettings updatedCameraSettings);
        void OnMonitoringStarted();
        void OnMonitoringStopped();
        void OnMotionDetected(MotionDetectedEventArgs motionDetectedEventArgs);
        void StopAudioAlarmAction();
    }
}
