using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// A static factory used to create AlertManager instances  
    /// </summary>
    public static class AlertManagerFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IAlertManager CreateAlertManager(ICameraProperties cameraProperties)
        {
            return new AlertManager(cameraProperties);
        }
    }
}
