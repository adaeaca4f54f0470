/*
 * Spider states are numbered implicitly from 0, so walking is the default and dead is 6.
 */
namespace Flycatcher {
    public enum SpiderState {
        walking,
        standing,
        jumping,
        swinging,
        climbing,
        dying,
        dead
    }
}
