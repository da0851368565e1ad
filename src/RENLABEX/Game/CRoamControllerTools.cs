/*
 * Snaps angles in degrees to one of 32 directions, each 11.25° wide, by rounding to the nearest
 * direction and folding 32 back to 0. It also converts angles to horizontal direction vectors.
 */
using UnityEngine;
using RENLABEX.Map;


namespace RENLABEX.Game
{
    public class CRoamControllerTools
    {
        public const int const_iDivCount = 32;
        public const float const_fOneRange = 360f / CRoamControllerTools.const_iDivCount;
        /// <summary>
        /// Half a step (5.625°) is the rounding threshold.
        /// </summary>
        public const float const_fDivRange = const_fOneRange / 2;

        public static float GetAngleByDir(int nDir)
        {
            return nDir * const_fOneRange;
        }

        /// <summary>
        /// Example: 17° gives s=1, and the remainder 5.75 ≥ 5.625 gives 2; 355° rounds to 32 and
        /// wraps to 0. Only results of 32 or more are folded back.
        /// </summary>
        public static int GetDirByAngle(float fAngle)
        {
            int s = (int)(fAngle / const_fOneRange);  
            if (fAngle - s* const_fOneRange >= const_fDivRange )							
            {																
                s++;						
            }
			
            if (s >= const_iDivCount)
            {
                s %= const_iDivCount;
            }
			
            return s;
        }

        /// <summary>
        /// Uses the same rounding as GetDirByAngle but returns the snapped angle, e.g. 17° → 22.5°.
        /// </summary>
        public static float PerformAngle( float fAngle )			
        {					
            int s = (int)(fAngle / const_fOneRange);					
            if ( fAngle - s * const_fOneRange >= const_fDivRange ) 
            {					
                s++;						
            }						

            if( s >= const_iDivCount )					
            {						
                s %= const_iDivCount;					
            }

            return GetAngleByDir(s);
        }

        /// <summary>
        /// Measures from +Z toward +X on the XZ plane: 0° gives (0,0,1) and 90° gives (1,0,0),
        /// always at unit length.
        /// </summary>
        public static Vector3 GetV3DirByAngle(float fAngle)
        {
            float fRealAngle = fAngle * Mathf.Deg2Rad;
            return new Vector3(Mathf.Sin(fRealAngle), 0, Mathf.Cos(fRealAngle));
        }
    }
}
