using System.Runtime.CompilerServices;

namespace Cameras
{
    /// <summary>
    /// A static factory used to create AlertManager instances  
    /// </summary>
    public static class AlertManagerFactory
    {
        #region alertmanagerfactory

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IAlertManager CreateAlertManager(ICameraProperties cameraProperties)
        {
            return new AlertManager(cameraProperties);
        }

        #endregion
    }
}
