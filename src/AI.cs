/*
 * Defines the data that is passed with the events of a photo-taking action (started, completed,
 * stopped and failed), a holder of static disk-space thresholds, and a helper that fills delegate
 * fields through reflection. Each constructor first calls
 * Protection.RuntimeInitializer.Initialize() and only then stores its values. The event-argument
 * classes expose their values through private setters, so these values are fixed once the
 * constructor returns. ValidationInformation keeps its settings in static fields, so all instances
 * share them.
 */
namespace Cameras {
	using System;
	using System.Runtime.CompilerServices;

	public class TakePhotoActionCompletedEventArgs : EventArgs {
		private int numberOfPhotos;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TakePhotoActionCompletedEventArgs(int numberOfPhotos) {
		Protection.RuntimeInitializer.Initialize();
		// The count is stored through the private setter without any range check, so zero or
		// negative counts are kept as given.
		NumberOfPhotos = numberOfPhotos;
		}
		
		public int NumberOfPhotos
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return numberOfPhotos;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				numberOfPhotos = value;
			}
		}
	}
}
namespace Cameras {
	using System;
	using System.Runtime.CompilerServices;

	public class TakePhotoActionStartedEventArgs : EventArgs {
		private TimeSpan regularInterval;
		private TimeSpan takePhotoInterval;
		private TimeSpan takePhotoDuration;
		/// <summary>
		/// These four values are set only by the constructor and copied unchanged, with no check
		/// that the intervals or the duration are positive.
		/// </summary>
		private ReasonOfStartingTakePhotoAction reasonOfStartingTakePhoto;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TakePhotoActionStartedEventArgs(TimeSpan regularInterval, TimeSpan takePhotoInterval, TimeSpan takePhotoDuration, ReasonOfStartingTakePhotoAction reasonOfStartingTakePhoto) {
		Protection.RuntimeInitializer.Initialize();
		TakePhotoInterval = takePhotoInterval;
		RegularInterval = regularInterval;
		TakePhotoDuration = takePhotoDuration;
		ReasonOfStartingTakePhoto = reasonOfStartingTakePhoto;
		}
		
		public TimeSpan RegularInterval
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return regularInterval;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				regularInterval = value;
			}
		}
		
		public TimeSpan TakePhotoInterval
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return takePhotoInterval;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				takePhotoInterval = value;
			}
		}
		
		public TimeSpan TakePhotoDuration
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return takePhotoDuration;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				takePhotoDuration = value;
			}
		}
		
		public ReasonOfStartingTakePhotoAction ReasonOfStartingTakePhoto
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return reasonOfStartingTakePhoto;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				reasonOfStartingTakePhoto = value;
			}
		}
	}
}
namespace Cameras {
	using System;
	using System.Runtime.CompilerServices;

	public class TakePhotoActionStoppedEventArgs : EventArgs {
		private int numberOfPhotos;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TakePhotoActionStoppedEventArgs(int numberOfPhotos) {
		Protection.RuntimeInitializer.Initialize();
		// The count is stored as given, as in the completed-event arguments, and cannot change
		// after construction.
		NumberOfPhotos = numberOfPhotos;
		}
		
		public int NumberOfPhotos
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return numberOfPhotos;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				numberOfPhotos = value;
			}
		}
	}
}
namespace Cameras {
	using System;
	using System.Runtime.CompilerServices;

	public class TakePhotoFailedEventArgs : EventArgs {
		private TakePhotoFailureReason takePhotoFailureReason;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TakePhotoFailedEventArgs(TakePhotoFailureReason takePhotoFailureReason) {
		Protection.RuntimeInitializer.Initialize();
		this.TakePhotoFailureReason = takePhotoFailureReason;
		}
		
		public TakePhotoFailureReason TakePhotoFailureReason
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return takePhotoFailureReason;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] private set
			{
				takePhotoFailureReason = value;
			}
		}
	}
}
namespace Cameras {
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The instance constructor writes the static fields. Every new ValidationInformation()
	/// therefore resets the shared settings to their defaults, overwriting values set earlier
	/// through the public static setters. Until the first construction, the fields hold the type
	/// defaults: 0 and false.
	/// </summary>
	public sealed class ValidationInformation {
		private static double spaceLimitToCheckDuringMonitoring;
		private static bool enableLowDiscSpaceNotificationToBeTriggered;
		private static double lowDiscSpaceNotificationLowerLimit;
		private static double lowDiscSpaceNotificationUpperLimit;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValidationInformation() {
		Protection.RuntimeInitializer.Initialize();
		// Math.Pow(1024, 3) evaluates to 1073741824. The same value is used as the lower
		// notification limit.
		SpaceLimitToCheckDuringMonitoring = Math.Pow(1024d, 3d);
		// Low-disc-space notifications start disabled and must be switched on explicitly through
		// the static setter.
		EnableLowDiscSpaceNotificationToBeTriggered = false;
		LowDiscSpaceNotificationLowerLimit = Math.Pow(1024d, 3d);
		// The upper limit is twice the lower limit: 1073741824 * 2 = 2147483648.
		LowDiscSpaceNotificationUpperLimit = Math.Pow(1024d, 3d) * 2d;
		}
		
		public static double SpaceLimitToCheckDuringMonitoring
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return spaceLimitToCheckDuringMonitoring;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				spaceLimitToCheckDuringMonitoring = value;
			}
		}
		
		public static bool EnableLowDiscSpaceNotificationToBeTriggered
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return enableLowDiscSpaceNotificationToBeTriggered;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				enableLowDiscSpaceNotificationToBeTriggered = value;
			}
		}
		
		public static double LowDiscSpaceNotificationLowerLimit
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return lowDiscSpaceNotificationLowerLimit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				lowDiscSpaceNotificationLowerLimit = value;
			}
		}
		
		public static double LowDiscSpaceNotificationUpperLimit
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return lowDiscSpaceNotificationUpperLimit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				lowDiscSpaceNotificationUpperLimit = value;
			}
		}
	}
}
namespace Protection {
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Binds static delegate fields to methods located only by metadata tokens. The module it
	/// resolves against is set in the static constructor, which runs before InitializeDelegates can
	/// execute.
	/// </summary>
	internal class DelegateProxyResolver {
		internal static Module manifestModule;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeDelegates(int typemdt) {
			// Adding 33554432 turns the index typemdt into a token that ResolveType accepts. The
			// resolved type both declares the fields and is the type of the delegates created for
			// them.
			Type delegateType = manifestModule.ResolveType(33554432 + typemdt);
			MethodInfo method;
			// GetFields() with no arguments returns only public fields. SetValue(null, ...) below
			// then requires that each of them is static.
			foreach (FieldInfo field in delegateType.GetFields()) {
				// Each field's own token is shifted by 100663296 into a method token, so a field
				// and its target method are paired by position. A token that resolves to a
				// constructor fails this cast.
				method = (MethodInfo)manifestModule.ResolveMethod(field.MetadataToken + 100663296);
				// CreateDelegate(Type, MethodInfo) binds to a static method, and it throws if the
				// method's signature does not match the delegate type.
				field.SetValue(null, Delegate.CreateDelegate(delegateType, method));
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DelegateProxyResolver() {
		RuntimeInitializer.Initialize();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		static DelegateProxyResolver() {
		RuntimeInitializer.Initialize();
		// The manifest module must be assigned before InitializeDelegates resolves any token.
		// Otherwise manifestModule is null and the first call throws.
		manifestModule = typeof(DelegateProxyResolver).Assembly.ManifestModule;
		}
		
		internal delegate void ObjectCallback(object o);
	}
}
