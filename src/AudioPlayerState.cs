/*
 * Lists the states an audio player moves through, idle to stopping.
 */
namespace Cameras {
    public enum AudioPlayerState {
        Idle,
        Loaded,
        Starting,
        Playing,
        Stopping
    }
}
