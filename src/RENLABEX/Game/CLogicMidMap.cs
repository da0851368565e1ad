/*
 * Logic module that exposes EventMapInfoUpdate, a parameterless delegate for map-information
 * listeners; its Create and Release only forward to CLogicBase, and the class itself never raises
 * the event.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Map;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CLogicMidMap : CLogicBase
    {
        public DelegateMapInfoUpdate EventMapInfoUpdate;

        public override void Create()
        {
            base.Create();
        }

        public override void Release()
        {
            base.Release();
        }

        public delegate void DelegateMapInfoUpdate();
    }
}
