/*
 * Turns placed map objects into sprite records. A loader component reports its sprite type and id,
 * and SetupBaseInfo copies these into a SpriteInfo, together with the object's position and
 * rotation converted to server form by MapConfig. CreateInfoByType picks the matching SpriteInfo
 * subclass for a type. The factory base class is the hook for attaching loader components and
 * returns null until a subclass overrides it.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Map
{
    public class AMapSpriteLoaderFactory
    {
        /// <summary>
        /// 设置对应类型的组件
        /// </summary>
        public virtual GameObject SetupMapLoaderComp(Transform _Parent, Vector3 _Pos, Quaternion _Rot, CSprite.ESpriteType _Type, int _Id, 
            MapData.Info.SpriteInfo aInfo)
        {
            return null;
        }
    }

    /// <summary>
    /// Only one loader of any kind may sit on a GameObject, so each object yields a single record.
    /// </summary>
    [DisallowMultipleComponent]
    public abstract class AMapSpriteLoader : MonoBehaviour
    {
        public abstract CSprite.ESpriteType type { get; }
        public abstract int id { get; }

        /// <summary>
        /// Fills the supplied record instead of creating one, so overrides of GetInfo can pass a
        /// subclass instance and fill their own fields afterwards.
        /// </summary>
        protected void SetupBaseInfo(MapData.Info.SpriteInfo aInfo)
        {
            aInfo.type = (int)type;
            aInfo.id = id;

            Vector3 posConvert = Vector3.zero;
            MapConfig.Instance.ToServer(transform.position, ref posConvert);
            aInfo.pos = posConvert;
            int intRotate = 0;
            MapConfig.Instance.ToServer(transform.rotation, ref intRotate);
            aInfo.dir = intRotate;
        }

        /// <summary>
        /// The base version returns a plain SpriteInfo with only the shared fields filled.
        /// </summary>
        public virtual MapData.Info.SpriteInfo GetInfo()
        {
            var refInfo = new MapData.Info.SpriteInfo();
            SetupBaseInfo(refInfo);
            return refInfo;
        }

        public virtual void SetupInfo(MapData.Info.SpriteInfo aInfo)
        {

        }

        /// <summary>
        /// 当改变可编辑资源
        /// </summary>
        public virtual bool ReLoadSpriteObj(int id)
        {
            return false;
        }

        /// <summary>
        /// Types not listed below fall back to the plain SpriteInfo.
        /// </summary>
        public static MapData.Info.SpriteInfo CreateInfoByType(CSprite.ESpriteType eType)
        {
            switch (eType)
            {
                case CSprite.ESpriteType.Organ:
                    return new MapData.Info.OrganInfo();
                case CSprite.ESpriteType.Npc:
                    return new MapData.Info.NpcInfo();
                case CSprite.ESpriteType.Monster:
                    return new MapData.Info.MonsterInfo();
                case CSprite.ESpriteType.WorldEvent:
                    return new MapData.Info.WorldEventInfo();
                case CSprite.ESpriteType.Road:
                    return new MapData.Info.RoadInfo();
                default:
                    return new MapData.Info.SpriteInfo();
            }
        }
    }
}
