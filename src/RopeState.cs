/*
 * Rope states are numbered implicitly from 0, so none is the default value.
 */
namespace Flycatcher {
    public enum RopeState {
        none,
        fired,
        caught,
        taut,
        retract
    }
}
