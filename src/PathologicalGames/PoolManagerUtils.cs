/*
 * Visibility helpers for a GameObject: the plain path flips its active flag, but when an Animator
 * is found it stays active and is hidden by freezing animation and disabling renderers.
 */
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
            // Compares with activeSelf, so the object's own flag is set whenever it differs,
            // even under an inactive parent.
            if (obj.activeSelf == state)
            {
                return;
            }
            obj.SetActive(state);
        }

        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }

        /// <summary>
        /// With an Animator found on the object or its children, hiding sets speed to 0, stops each
        /// Animation and disables each Renderer, while showing reverses these.
        /// </summary>
        internal static void SetAllMeshRenderEnable(GameObject obj, bool state)
        {
            if (obj == null)
            {
                return;
            }

            Animator ani = obj.GetComponentInChildren<Animator>();
            if (ani != null)
            {
                if (state)
                {
                    ani.speed = 1;
                }
                else
                {
                    ani.speed = 0;
                }

                // Play starts each Animation's default clip.
                var animations = obj.GetComponentsInChildren<Animation>();
                if (animations != null)
                {
                    for(int i = 0;i < animations.Length; i++)
                    {
                        Animation an = animations[i];
                        if (state)
                        {
                            an.Play();
                        }
                        else
                        {
                            an.Stop();
                        }   
                    }
                }

                Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
                if (renders != null)
                {
                    for (int i = 0; i < renders.Length; ++i)
                    {
                        Renderer r = renders[i];
                        r.enabled = state;
                    }
                }

                // Hiding never deactivates on this path, but showing still activates an inactive
                // object so it renders.
                if (state && !obj.activeSelf)
                {
                    SetActive(obj, true);
                }
            }

            else
            {
                // With no Animator found, visibility is just the active flag.
                SetActive(obj, state);
            }
        }
    }
}
