/*
 * Converts Unity's unsigned vector angle into a full turn around the y axis.
 */
using UnityEngine;

namespace RENLABEX.Game
{
    public class MoveComponentTools
    {

        /// <summary>
        /// Returns Vector3.Angle when the cross product's y is positive, otherwise 360 minus it.
        /// For example, 90 degrees with a negative y gives 270, and parallel vectors give 360,
        /// which is folded to 0.
        /// </summary>
        public static float Angle(Vector3 _from, Vector3 _to)
        {
            Vector3 axis = Vector3.Cross(_from, _to);
            float angle = 0.0f;
            if (axis.y > 0.0f)
            {
                angle = Vector3.Angle(_from, _to); 
            }
            else
            {
                angle = 360.0f - Vector3.Angle(_from, _to);
            }
            if(angle == 360.0f){
                angle = 0.0f;
            }
            return angle;
        }
    }
}
