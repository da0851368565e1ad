/*
 * Declares a type whose only member is an empty constructor.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CUnionPartyInfo
    {
        public CUnionPartyInfo()
        {

        }
    }
}
