/*
 * Opens configuration dialogs for capture devices and copies what the user chose back into their
 * capture settings. For a USB device, it binds the device's display-name moniker to a DirectShow
 * filter. It then shows either the filter's own property pages or the capture pin's stream-format
 * pages in a modal OLE property frame. Afterwards it reads the video processing amplifier values
 * or the current frame size into the settings object. For an IP camera it only hands the camera's
 * HTTP address to Process.Start. The static hr field carries the latest HRESULT from one step to
 * the check that follows it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using DirectShowLib;
using System.Drawing;
using Cameras.Settings;
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Cameras
{
    /// <summary>
    /// Stateless apart from the shared hr field, so every public method binds its own filter
    /// instance from the moniker and releases it before returning.
    /// </summary>
    public static class CameraPropertyProvider
    {
        /// <summary>
        /// Displays camera properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DisplayCameraProperties(IntPtr parentWindow,
                                                   IUsbCameraCaptureSettings captureSettings)
        {
            // The cast passes a null result through unchanged. ShowPropertyPageDialog returns
            // early on null, the as-test below yields null, and ReleaseComObject skips null, so an
            // unbindable device leaves the settings untouched.
            var pVideoInputFilter =
                (IBaseFilter) CreateDeviceInstanceByMoniker(captureSettings.VideoDeviceMoniker);

            // The property frame is modal, so the values read below are the ones the user left
            // when the dialog closed.
            ShowPropertyPageDialog(pVideoInputFilter, parentWindow, captureSettings.VideoDeviceName);

            var videoProcAmp = pVideoInputFilter as IAMVideoProcAmp;

            if (videoProcAmp != null)
            {
                // These are read back from the device after the dialog, not from captureSettings.
                var colorSettings = GetCurrentSettings(videoProcAmp);

                // An all-zero reading is treated as no usable values, and the previous
                // ColorSettings are kept. EnableColorPreview is not part of that test.
                if (!AreAllColorSettingsZero(colorSettings))
                    captureSettings.ColorSettings = colorSettings;
            }

            ReleaseComObject(ref pVideoInputFilter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool AreAllColorSettingsZero(IColorSettings colorSettings)
        {
            // Checks nine of the ten values GetCurrentSettings fills; a reading where only
            // EnableColorPreview is nonzero still counts as all zero.
            return colorSettings.BacklightCompensation == 0 &&
                   colorSettings.Brightness == 0 &&
                   colorSettings.Contrast == 0 &&
                   colorSettings.Gain == 0 &&
                   colorSettings.Gamma == 0 &&
                   colorSettings.Hue == 0 &&
                   colorSettings.Saturation == 0 &&
                   colorSettings.Sharpness == 0 &&
                   colorSettings.WhiteBalance == 0;
        }

        /// <summary>
        /// Display videoinput property page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DisplayCameraVideoProperties(IntPtr parentWindow,
                                                        IUsbCameraCaptureSettings captureSettings)
        {
            // Unlike the overload above, this one stops at once when the moniker cannot be bound.
            var pVideoInputFilter =
                (IBaseFilter) CreateDeviceInstanceByMoniker(captureSettings.VideoDeviceMoniker);

            if (pVideoInputFilter == null)
                return;

            // Also applies the stored resolution before the dialog and saves the resolution chosen
            // in it.
            ShowVideoInputPropertyPageDialog(pVideoInputFilter, parentWindow, captureSettings);

            ReleaseComObject(ref pVideoInputFilter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DisplayCameraProperties(IIPCameraCaptureSettings captureSettings)
        {
            bool result;

            try
            {
                // The port is formatted with the invariant culture, so a HttpPort of 8080 always
                // becomes ":8080" after the address. Process.Start then opens the resulting URL
                // with its associated program.
                Process.Start(
                    String.Format(CultureInfo.InvariantCulture, "http://{0}:{1}",
                        captureSettings.IPAddress, captureSettings.HttpPort.ToString(CultureInfo.InvariantCulture)));
                result = true;
            }
            catch (Exception)
            {
                // Any failure to start the program, whatever its cause, is reported only as false.
                result = false;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IColorSettings GetCurrentUsbColorSettings(IUsbCameraCaptureSettings captureSettings)
        {
            var pVideoInputFilter =
                (IBaseFilter) CreateDeviceInstanceByMoniker(captureSettings.VideoDeviceMoniker);

            var videoProcAmp = pVideoInputFilter as IAMVideoProcAmp;

            // Null when the moniker could not be bound or the filter does not expose
            // IAMVideoProcAmp.
            var settings = videoProcAmp == null ? null : GetCurrentSettings(videoProcAmp);

            ReleaseComObject(ref pVideoInputFilter);

            return settings;
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions is what lets the AccessViolationException catch
        /// below actually receive that exception from the native property frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private static void ShowVideoInputPropertyPageDialog(IBaseFilter videoInputFilter,
            IntPtr parentWindowHandle, IUsbCameraCaptureSettings captureSettings)
        {
            ICaptureGraphBuilder2 graphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;

            IGraphBuilder graph = new FilterGraph() as IGraphBuilder;

            // The filter must sit in a graph attached to the builder before FindInterface can
            // locate its capture pin. On failure, both new COM objects are released before
            // returning.
            hr = graph.AddFilter(videoInputFilter, FilterNameText);

            if (hr < 0)
            {
                ReleaseComObject(ref graph);
                ReleaseComObject(ref graphBuilder);
                return;
            }

            hr = graphBuilder.SetFiltergraph(graph);

            if (hr < 0)
            {
                ReleaseComObject(ref graph);
                ReleaseComObject(ref graphBuilder);
                return;
            }

            // Without a stored resolution, 640x480 is requested; the format changes only if the
            // device offers exactly that size.
            SetClosetResolution(graphBuilder, videoInputFilter,
                captureSettings.VideoResolution.HasValue ? captureSettings.VideoResolution.Value : new Size(640, 480));

            object obj;
            
            // obj receives the capture pin's IAMStreamConfig, whose property pages are the format
            // pages. If nothing is found obj stays null, the type test fails, and the finally
            // block still releases the graph objects.
            graphBuilder.FindInterface(PinCategory.Capture, MediaType.Video, videoInputFilter,
                typeof(IAMStreamConfig).GUID, out obj);

            try
            {
                if (obj is ISpecifyPropertyPages)
                {
                    var propertyPages = (ISpecifyPropertyPages) obj;

                    DsCAUUID caGuid;

                    // GetPages returns a counted array of page CLSIDs in task memory, which the
                    // inner finally frees.
                    propertyPages.GetPages(out caGuid);

                    try
                    {
                        try
                        {
                            // Opens one object's pages at position 0,0 with the device name as
                            // caption; any access violation raised inside the frame is swallowed.
                            hr =
                                Interop.NativeMethods.OleCreatePropertyFrame(
                                    parentWindowHandle,
                                    0,
                                    0,
                                    captureSettings.VideoDeviceName,
                                    1,
                                    ref obj,
                                    caGuid.cElems,
                                    caGuid.pElems,
                                    0,
                                    0,
                                    IntPtr.Zero);

                            // Returning here still runs both finally blocks, so the page array and
                            // all COM objects are freed.
                            if (hr < 0)
                                return;

                            // Re-reads the pin's current format, so choosing 1280x720 in the
                            // dialog stores 1280x720. A failed read (null) keeps the earlier
                            // value.
                            var resolution = GetVideoResolution(graphBuilder, videoInputFilter);

                            captureSettings.VideoResolution =
                                resolution.HasValue
                                    ? resolution.GetValueOrDefault()
                                    : captureSettings.VideoResolution;
                        }
                        catch (AccessViolationException)
                        {
                        }
                    }
                    finally
                    {
                        Marshal.FreeCoTaskMem(caGuid.pElems);
                    }
                }
            }
            finally
            {
                // Released innermost first: the pin interface, then the graph holding the filter,
                // then the builder.
                ReleaseComObject(ref obj);
                ReleaseComObject(ref graph);
                ReleaseComObject(ref graphBuilder);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowPropertyPageDialog(IBaseFilter videoInputFilter, IntPtr windowParentHandle,
                                                   string captureSourceName)
        {
            if (videoInputFilter == null)
                return;

            // Filters without property pages get no dialog and no error.
            if (!(videoInputFilter is ISpecifyPropertyPages))
                return;

            var propertyPages = (ISpecifyPropertyPages) videoInputFilter;

            DsCAUUID caGuid;

            propertyPages.GetPages(out caGuid);

            // OleCreatePropertyFrame takes the object by ref, hence the copy into an object-typed
            // local.
            object filterObj = videoInputFilter;

            try
            {
                // The frame is opened only when there is at least one page to show.
                if (caGuid.cElems != 0 && caGuid.pElems != IntPtr.Zero)
                {
                    try
                    {
                        hr =
                            Interop.NativeMethods.OleCreatePropertyFrame(
                                windowParentHandle,
                                0,
                                0,
                                captureSourceName,
                                1,
                                ref filterObj,
                                caGuid.cElems,
                                caGuid.pElems,
                                0,
                                0,
                                IntPtr.Zero);
                    }
                    catch (AccessViolationException)
                    {
                    }
                }
            }
            finally
            {
                // Runs even when no pages were returned; FreeCoTaskMem ignores IntPtr.Zero.
                Marshal.FreeCoTaskMem(caGuid.pElems);
            }
        }

        /// <summary>
        /// Reports the capture pin's current frame size from its VIDEOINFOHEADER, or null when the
        /// pin, its stream config or its format cannot be obtained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Size? GetVideoResolution(ICaptureGraphBuilder2 graphBuilder, IBaseFilter videoInputFilter)
        {
            object videoSourceObj;
            
            hr = graphBuilder.FindInterface(PinCategory.Capture, MediaType.Video,
                                            videoInputFilter, typeof(IAMStreamConfig).GUID,
                                            out videoSourceObj);

            if (hr < 0) return null;

            var outSize = new Size();

            if (videoSourceObj == null || !(videoSourceObj is IAMStreamConfig))
                return null;

            AMMediaType mediaType;

            var videoStreamConfig = videoSourceObj as IAMStreamConfig;

            hr = videoStreamConfig.GetFormat(out mediaType);

            try
            {
                if (hr < 0) return null;

                var videoFormatHeader = new VideoInfoHeader();

                // The format block is read as a VideoInfoHeader; the bitmap header's Width and
                // Height give the frame size.
                Marshal.PtrToStructure(mediaType.formatPtr, videoFormatHeader);

                outSize.Width = videoFormatHeader.BmiHeader.Width;

                outSize.Height = videoFormatHeader.BmiHeader.Height;
            }
            finally
            {
                // Frees the format block that GetFormat allocated, on success and on early return
                // alike.
                DsUtils.FreeAMMediaType(mediaType);
                
                ReleaseComObject(ref videoSourceObj);
            }

            return outSize;
        }

        /// <summary>
        /// Walks the pin's capabilities and applies the first one that matches finalSize exactly
        /// and keeps the current media type and subtype. If none matches, the format is left as it
        /// was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetClosetResolution(ICaptureGraphBuilder2 graphBuilder, IBaseFilter videoInputFilter,
                                                Size finalSize)
        {
            object videoSourceObj;

            graphBuilder.FindInterface(PinCategory.Capture, MediaType.Video, videoInputFilter,
                                       typeof(IAMStreamConfig).GUID, out videoSourceObj);

            if (videoSourceObj == null)
                return;

            if (!(videoSourceObj is IAMStreamConfig))
                return;

            AMMediaType mediaType;

            var videoStreamConfig = videoSourceObj as IAMStreamConfig;

            // The current format is only a reference for the major type and subtype; it is freed
            // in the finally block.
            hr = videoStreamConfig.GetFormat(out mediaType);

            try
            {
                if (hr < 0)
                    return;

                int count;
                int size;

                // count is the number of capabilities; size is the byte size of the capability
                // structure each GetStreamCaps call writes.
                videoStreamConfig.GetNumberOfCapabilities(out count, out size);

                for (int i = 0; i < count; ++i)
                {
                    // A fresh buffer for each capability, freed within the same iteration.
                    var allocatePtr = Marshal.AllocCoTaskMem(size);

                    AMMediaType actualMT;

                    if (videoStreamConfig.GetStreamCaps(i, out actualMT, allocatePtr) == 0)
                    {
                        // Matching the subtype means only the frame size changes, never the
                        // compression or pixel format.
                        if (actualMT.majorType == mediaType.majorType &&
                            actualMT.subType == mediaType.subType)
                        {
                            var cMediaType = new VideoInfoHeader();

                            Marshal.PtrToStructure(actualMT.formatPtr, cMediaType);

                            // Exact match only: with 640x480 requested, a 640x480 entry is applied
                            // and an 800x600 entry is skipped.
                            if (cMediaType.BmiHeader.Width == finalSize.Width &&
                                cMediaType.BmiHeader.Height == finalSize.Height)
                            {
                                // Frees are done here because the break skips the per-iteration
                                // frees below.
                                hr = videoStreamConfig.SetFormat(actualMT);

                                Marshal.FreeCoTaskMem(allocatePtr);

                                DsUtils.FreeAMMediaType(actualMT);

                                break;
                            }
                        }
                    }
                    Marshal.FreeCoTaskMem(allocatePtr);

                    // actualMT may be null when GetStreamCaps fails, so the free is guarded.
                    if (actualMT != null)
                        DsUtils.FreeAMMediaType(actualMT);
                }
            }
            finally
            {
                DsUtils.FreeAMMediaType(mediaType);
                
                ReleaseComObject(ref videoSourceObj);
            }
        }

        /// <summary>
        /// Fills a new color settings object with the device's current values for ten amplifier
        /// properties; null input gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IColorSettings GetCurrentSettings(IAMVideoProcAmp pVideoProcAmp)
        {
            if (pVideoProcAmp == null)
                return null;

            var settings = SettingsFactory.Instance.CreateColorSettings();

            settings.Brightness = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Brightness);

            settings.Contrast = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Contrast);

            settings.Hue = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Hue);

            settings.Saturation = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Saturation);

            settings.Sharpness = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Sharpness);

            settings.Gamma = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Gamma);

            // The ColorEnable property's integer value goes into EnableColorPreview.
            settings.EnableColorPreview = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.ColorEnable);

            settings.WhiteBalance = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.WhiteBalance);

            settings.BacklightCompensation = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.BacklightCompensation);
            
            settings.Gain = GetVideoProcAmpValue(ref pVideoProcAmp, VideoProcAmpProperty.Gain);
            
            return settings;
        }

        /// <summary>
        /// The HRESULT of Get and the returned flags are both discarded; only the value written to
        /// the out parameter is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetVideoProcAmpValue(ref IAMVideoProcAmp videoProcAmp,
            VideoProcAmpProperty property)
        {
            int value;

            VideoProcAmpFlags flags;

            videoProcAmp.Get(property, out value, out flags);

            return value;
        }
        
        /// <summary>
        /// Turns a moniker display-name string into a filter instance, returning null if the bind
        /// context cannot be created, the name cannot be parsed, or binding throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CreateDeviceInstanceByMoniker(string deviceMoniker)
        {
            object deviceInstance = null;

            IBindCtx bindCtx;

            int cbEaten = 0;

            // Zero is S_OK; any other result skips straight to returning null.
            if (Interop.NativeMethods.CreateBindCtx(0, out bindCtx) == 0)
            {
                IMoniker moniker;

                // cbEaten receives how many characters were parsed and is not used afterwards.
                if (Interop.NativeMethods.MkParseDisplayName(bindCtx, deviceMoniker, ref cbEaten, out moniker) == 0)
                {
                    try
                    {
                        var guid = typeof(IBaseFilter).GUID;

                        // Binding instantiates the device filter; any exception here yields null
                        // rather than propagating.
                        moniker.BindToObject(null, null, ref guid, out deviceInstance);
                    }
                    catch (Exception)
                    {
                        deviceInstance = null;
                    }
                    // The moniker and bind context are released whether or not binding succeeded.
                    ReleaseComObject(ref moniker);
                }
                ReleaseComObject(ref bindCtx);
            }

            return deviceInstance;
        }

        /// <summary>
        /// Releases a runtime callable wrapper and nulls the caller's variable. Null or non-COM
        /// values are skipped and left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReleaseComObject<T>(ref T o) where T : class
        {
            if (o == null || !Marshal.IsComObject(o))
                return;

            // FinalReleaseComObject releases every reference the wrapper holds, not just one.
            var hResult = Marshal.FinalReleaseComObject(o);

            // The returned count is passed to ThrowExceptionForHR, which throws only for a
            // negative value.
            Marshal.ThrowExceptionForHR(hResult);

            // Nulling through ref means the caller's variable is null after the call.
            o = null;
        }

        /// <summary>
        /// Shared by every method; each method tests it right after the call that set it.
        /// </summary>
        static int hr;

        /// <summary>
        /// Name under which the filter is added to the graph.
        /// </summary>
        const string FilterNameText = "SDSC";
    }
}
