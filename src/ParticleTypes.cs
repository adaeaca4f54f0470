/*
 * Names sixteen particle kinds with fixed integer codes 0 to 15.
 */
namespace Flycatcher {
    public enum ParticleTypes {
         Gas             = 0,
         Fire            = 1,
         Smoke           = 2,
         Rain            = 3,
         Ember           = 4,
         Firefly         = 5,
         Fireflyember    = 6,
         Fireflysmoke    = 7,
         Zoom            = 8,
         /// <summary>
         /// Member names mix letter case, so any reference must match each spelling exactly.
         /// </summary>
         b               = 9,
         z               = 10,
         spiderweb       = 11,
         Soot            = 12,
         capture         = 13,
         HouseSmoke      = 14,
         HighScore       = 15,
    }
}
