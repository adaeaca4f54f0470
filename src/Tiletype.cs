/*
 * Tile kinds have fixed codes 0 to 12, and None is 3, so a zeroed Tiletype is Ledge rather than
 * None.
 */
namespace Flycatcher {
    public enum Tiletype {
        Ledge       = 0,
        Peg         = 1,
        Base        = 2,
        None        = 3,
        FirePeg     = 4,
        WaterFall   = 5,
        Cloud       = 6,
        WaterPool   = 7,
        Gas         = 8,
        Ground      = 9,
        Tree        = 10,
        Exit        = 11,
        GasCloud    = 12,
    }
}
