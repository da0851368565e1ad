/*
 * Attaches a trail to live particles of this object's ParticleSystem by having a hidden sphere
 * with a TrailRenderer follow each one. Each PStruct pairs a particle snapshot with its follower
 * object. Update clears all matches, matches current particles to entries by random seed, and
 * moves existing followers or creates new ones. It then destroys one follower left unmatched. At
 * most nMaxTrail particles are read per frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TT {
    public class PStruct {
        public bool bLife;
        public bool bupdated;
        public ParticleSystem.Particle pt;
        public GameObject gb;
    }

    [UnConfuseAll]
    public class ParticleScript : MonoBehaviour {
        ParticleSystem.Particle[] ps;
        public Material mat;
        List<PStruct> plist = new List<PStruct>();
        public float fTrailTime = 3;
        public int nMaxTrail = 10;
        /// <summary>
        /// Linear search by randomSeed, the only key used to recognise a particle between frames;
        /// returns null when no entry matches.
        /// </summary>
        PStruct GetPStruct(ParticleSystem.Particle pt) {
            foreach (PStruct p in plist) {
                if (pt.randomSeed == p.pt.randomSeed) {
                    return p;
                }
            }
            return null;
        }
        // Use this for initialization
        void Start() {
            // The buffer size caps how many particles GetParticles copies, and so how many
            // particles are followed each frame.
            ps = new ParticleSystem.Particle[nMaxTrail];
        }

        // Update is called once per frame
        void Update() {
            foreach (PStruct p in plist) {
                p.bupdated = false;
            }
            // Only the first n entries of ps hold current particles.
            int n = GetComponent<ParticleSystem>().GetParticles(ps);
            if (n > 0) {
                foreach (ParticleSystem.Particle p in ps) {
                    PStruct pt = GetPStruct(p);
                    if (pt != null) {
                        pt.gb.transform.localPosition = p.position;
                        pt.bupdated = true;
                    } else {
                        pt = new PStruct();
                        plist.Add(pt);
                        // The sphere's renderer is disabled below, so only the TrailRenderer
                        // draws.
                        pt.gb = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                        TrailRenderer tr = pt.gb.AddComponent<TrailRenderer>();
                        tr.material = mat;
                        tr.time = fTrailTime;
                        pt.gb.transform.parent = transform;
                        pt.gb.GetComponent<Renderer>().enabled = false;
                        pt.pt = p;
                    }
                    pt.gb.transform.localPosition = p.position;
                    pt.bupdated = true;
                    n--;
                    // Stopping at the n-th entry skips the rest of ps. Example: nMaxTrail 10 with
                    // 3 live particles handles ps[0] to ps[2].
                    if (n < 1) {
                        break;
                    }
                }
            }
            foreach (PStruct p in plist) {
                if (p.bupdated == false) {
                    Destroy(p.gb);
                    // Removing from plist inside foreach would break the enumeration, so the loop
                    // exits at once, and at most one follower is removed per frame.
                    plist.Remove(p);
                    break;
                }
            }
        }
    }
}
