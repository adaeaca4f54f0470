/*
 * Sign categories are spaced ten apart, from controls at 0 to secrets at 70.
 */
namespace Flycatcher {
    public enum SignTypeA {
        controls = 0,
        fly = 10,
        terrain = 20,
        beetles = 30,
        wasps = 40,
        fireflies = 50,
        hornets = 60,
        secrets = 70
    }
}
