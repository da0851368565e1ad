/*
 * Declares an empty class in the effect tools namespace, holding no state or behaviour.
 */
using UnityEngine;

namespace TT.EffectTools {
    public class ParticleTrail {

    }
}
