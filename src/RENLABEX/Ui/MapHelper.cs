/*
 * Converts points between a world's minimap and its scene, and loads that world's minimap
 * resource. Setup looks up the world's configuration by id, reads two pairs of matching reference
 * points and derives one scale ratio, then stores the world data. LoadMap depends on that stored
 * data, so Setup has to run first. Both conversions are the same linear map run in opposite
 * directions: offset from the first reference point, scale by the ratio, then add the other
 * space's first point.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteCommon.Package;
using LiteExtra;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
public class MapHelper
{

    private WorldData m_aWorldData;
    private CMoudlePlay m_iMoudlePlay;

    public MapHelper(CMoudlePlay iMoudlePlay)
    {
        m_iMoudlePlay = iMoudlePlay;
    }

    public RENLABEX.Data.WorldData DatWorld
    {
        get { return m_aWorldData; }
    }

    
    /// <summary>
    /// 读取地图
    /// </summary>
    public bool LoadMap(Action<UnityEngine.Object> _OnLoaded)
    {
        // Returns false and loads nothing until Setup has stored a world whose midmap is non-null.
        if (m_aWorldData != null && m_aWorldData.midmap != null)
        {
            // Adapts the loader's two-argument callback to the caller's one-argument action and
            // drops the path. A null _OnLoaded still loads the resource, but nothing is notified.
            PackageLoader.OnResourceLoaded callBack = delegate(string strResourcePath, UnityEngine.Object objResource)
            { if (_OnLoaded != null) { _OnLoaded(objResource); } };
            PackageLoader.Instance.LoadResource(m_aWorldData.midmap,
                callBack, null, true, true);
            return true;
        }
        return false;
    }

    #region 坐标转换
    /// 小地图的坐标点
    Vector2 m_v2Mapped1 = Vector2.zero;
    Vector2 m_v2Mapped2 = Vector2.one;
    /// 场景的坐标点
    Vector2 m_v2Scene1 = Vector2.zero;
    Vector2 m_v2Scene2 = Vector2.one;
    float m_fRatio = 1f;
    /// <summary>
    /// 设置小地图和场景的坐标系统
    /// </summary>
    /// <param name="nWorldId"></param>
    public void Setup(int nWorldId)
    {
        WorldData aData = null;

        // An unknown id, or a null entry, leaves every earlier point, ratio and world untouched.
        if (AData<WorldData>.Dict.TryGetValue(nWorldId, out aData) && aData != null)
        {
            var arrConMapped = aData.coordinate_mapped;
            // The eight values are read as mapped1.x, mapped1.y, scene1.x, scene1.y, mapped2.x,
            // mapped2.y, scene2.x, scene2.y. A shorter array keeps the previous points, but the
            // ratio and world below are still updated.
            if (arrConMapped != null && arrConMapped.Length > 7)
            {
                m_v2Mapped1 = new Vector2(arrConMapped[0], arrConMapped[1]);
                m_v2Mapped2 = new Vector2(arrConMapped[4], arrConMapped[5]);

                m_v2Scene1 = new Vector2(arrConMapped[2], arrConMapped[3]);
                m_v2Scene2 = new Vector2(arrConMapped[6], arrConMapped[7]);
            }

            // Gives minimap units per scene unit. For example, mapped points (0,0) and (100,0)
            // with scene points (0,0) and (500,0) give 100 / 500 = 0.2. A single ratio serves both
            // axes, so no rotation or per-axis stretch is modelled.
            m_fRatio = Vector2.Distance(m_v2Mapped2, m_v2Mapped1) / Vector2.Distance(m_v2Scene2, m_v2Scene1);

            m_aWorldData = aData;
        }
    }


    /// <summary>
    /// 从小地图坐标转换到场景坐标
    /// </summary>
    /// <param name="v2Mapped"></param>
    /// <returns></returns>
    public Vector2 ConvertMappedToScene(Vector2 v2Mapped)
    {
        // With the example above, mapped (20,0) becomes (20 - 0) / 0.2 + (0,0) = (100,0) in scene
        // space.
        return (v2Mapped - m_v2Mapped1) / m_fRatio + m_v2Scene1;
    }

    /// <summary>
    /// 从场景坐标转到小地图坐标
    /// </summary>
    /// <param name="v2Scene"></param>
    /// <returns></returns>
    public Vector2 ConvertSceneToMapped(Vector2 v2Scene)
    {
        // With the example above, scene (100,0) becomes 0.2 * (100 - 0) + (0,0) = (20,0) on the
        // minimap.
        return m_fRatio * (v2Scene - m_v2Scene1) + m_v2Mapped1;
    }
        #endregion
}
}
