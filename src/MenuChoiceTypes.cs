/*
 * Lists menu actions as fixed integer codes 0 to 11, so each code stays the same if members are
 * reordered.
 */
namespace Flycatcher {
    public enum MenuChoiceTypes {
        StartGame     = 0,
        ExitGame      = 1,
        Options       = 2,
        Signs         = 3,
        Music         = 4,
        SoundEffects  = 5,
        RestartLevel  = 6,
        PurchaseGame  = 7,
        Credits       = 8,
        ChooseLevel   = 9,
        HighScores    = 10,
        ExitLevel     = 11,
    }
}
