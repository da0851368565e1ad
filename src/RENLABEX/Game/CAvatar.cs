/*
 * Keeps a character's look as body, weapon and wing parts plus a footmark id, and dresses a
 * CSpriteModel in it. Parts are built from a server message.Avatar, or copied from another CAvatar
 * with item overrides laid over them. Each part turns its id into an AvatarData row, directly or
 * through the fashion or weapon table, and caches that row's model path arrays the first time they
 * are read. Its colour ids become TheColorData tint vectors and brightness. ChangeAvatar picks the
 * path set that matches the apply type and hands paths and colours to the model. CBuffData holds
 * one buff's ids and flags, with a finish time on the Environment.TickCount millisecond scale.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    #region 形象相关
    /// <summary>
    /// One piece of a look. It resolves model paths and colour values from the tables on demand,
    /// and most getters write their result back into the backing fields.
    /// </summary>
    public class CAvatarPart
    {
        #region
        /// <summary>
        /// Either an AvatarData key, or for Body and Weapon a fashion or weapon id that
        /// GetTheRealAvatarID maps to one. While it is 0, the path getters skip the lookup and give
        /// null.
        /// </summary>
        public int m_nAcatarID = 0;
        public int m_nFashionOrWeaponLevel = 0;
        public TheAvatarType thePart_Type = TheAvatarType.None;
        /// <summary>
        /// Path caches. Each is filled on its first read and is not rebuilt while it is non-null.
        /// Changing m_nAcatarID after a read keeps the old paths unless null is written through the
        /// setter first.
        /// </summary>
        string[] m_aSourceDataLowModel = null;
        string[] m_aSourceDataHighModel = null;
        string[] m_aSourceDataGameMenuHighModel = null;
        string[] m_aSourceDataHeroMenuHighModel = null;

        /// <summary>
        /// Every component starts at -1. The getters overwrite only the components they find data
        /// for, so the others keep their last value.
        /// </summary>
        private Vector4 m_v4Part1 = new Vector4(-1, -1, -1, -1);
        private Vector4 m_v4Part2 = new Vector4(-1, -1, -1, -1);

        private float m_fPart1Scale = 0.0f;
        private float m_fPart2Scale = 0.0f;
       
        /// <summary>
        /// TheColorData ids of the two colour regions; -1 means none chosen.
        /// </summary>
        public int ThePart_1_ID = -1;
        public int ThePart_2_ID = -1;

        /// <summary>
        /// Alpha on a 0–255 scale that replaces the fashion's A_value when it is not -1.
        /// </summary>
        public int ThePart_1_Alpha = -1;
        public int ThePart_2_Alpha = -1;

        /// <summary>
        /// Brightness of the part 1 colour row. It is 0 when no colour is chosen.
        /// </summary>
        public float fPart1Scale
        {
            get
            {
                if (ThePart_1_ID == -1)
                {
                    m_fPart1Scale = 0.0f;
                }
                else
                {
                    // When the id has no TheColorData row, the last stored value is returned
                    // unchanged.
                    if (AData<TheColorData>.Dict.ContainsKey(ThePart_1_ID))
                    {
                        if (AData<TheColorData>.Dict[ThePart_1_ID] != null)
                        {
                             m_fPart1Scale = AData<TheColorData>.Dict[ThePart_1_ID].brightness;
                        }
                       
                    }
                }
              
                return m_fPart1Scale;
            }
            set
            {
                // A written value survives a read only when ThePart_1_ID is not -1 and has no
                // colour row. In every other case the getter replaces it.
                m_fPart1Scale = value;
            }
        }
        public float fPart2Scale
        {
            get
            {
               // Same rules as fPart1Scale, for the part 2 colour.
               if(ThePart_2_ID == -1)
               {
                   m_fPart2Scale = 0.0f;
               }
               else
               {
                    if(AData<TheColorData>.Dict.ContainsKey(ThePart_2_ID))
                    {
                        if (AData<TheColorData>.Dict[ThePart_2_ID] != null)
                        {
                             m_fPart2Scale = AData<TheColorData>.Dict[ThePart_2_ID].brightness;
                        }
                       
                    }
               }
 
                return m_fPart2Scale;
            }
            set
            {
                m_fPart2Scale = value;
            }
        }

        /// <summary>
        /// Tint of colour region 1: rgb from the colour row and w as alpha. Values are computed
        /// only for Body parts; other part types get the stored vector back.
        /// </summary>
        public Vector4 v4Part1
        {
            get
            {
                if (ThePart_1_ID != -1)
                {
                    if (thePart_Type == TheAvatarType.Body)
                    {
                        FashionData aAvatarData = null;
                        if (AData<FashionData>.Dict.TryGetValue(m_nAcatarID, out aAvatarData))
                        {
                            if (aAvatarData.A_value != null)
                            {
                                if (aAvatarData.A_value.Length >= 1)
                                {
                                    // A_value holds alpha as 0–255. For example, 128 gives w = 128
                                    // / 255 ≈ 0.502.
                                    m_v4Part1.w = (float)aAvatarData.A_value[0] / 255.0f;
                                }
                            }
                        }


                        TheColorData aData = null;
                        if (AData<TheColorData>.Dict.TryGetValue(ThePart_1_ID, out aData))
                        {
                            m_v4Part1.x = aData.tone_model.r;
                            m_v4Part1.y = aData.tone_model.g;
                            m_v4Part1.z = aData.tone_model.b;

                            // An explicit part alpha is applied after the fashion alpha, so it
                            // wins whenever the colour row exists.
                            if (ThePart_1_Alpha != -1)
                            {
                                m_v4Part1.w = (float)ThePart_1_Alpha / 255.0f;
                            }
                        }
                    }
                }
                else
                {
                    // With no colour chosen, a Body part uses the fashion's first tone_initial
                    // entry for rgb, and A_value[0] for alpha.
                    FashionData aAvatarData = null;
                    if (thePart_Type == TheAvatarType.Body &&
                        AData<FashionData>.Dict.TryGetValue(m_nAcatarID, out aAvatarData))
                    {
                        TheColorData aData = null;
                        if (aAvatarData.tone_initial != null && aAvatarData.tone_initial.Length > 0 &&
                            AData<TheColorData>.Dict.TryGetValue(aAvatarData.tone_initial[0], out aData))
                        {
                            m_v4Part1.x = aData.tone_model.r;
                            m_v4Part1.y = aData.tone_model.g;
                            m_v4Part1.z = aData.tone_model.b;
                        }

                        if (aAvatarData.A_value != null)
                        {
                            if (aAvatarData.A_value.Length >= 1)
                            {
                                m_v4Part1.w = (float)aAvatarData.A_value[0] / 255.0f;
                            }
                        }
                    }
                }
                


                return m_v4Part1;
            }
            set
            {
                m_v4Part1 = value;
            } 
        }

        /// <summary>
        /// Mirrors v4Part1 for colour region 2, taking alpha from A_value[1] and the explicit value
        /// from ThePart_2_Alpha.
        /// </summary>
        public Vector4 v4Part2
        {
            get
            {
                if (ThePart_2_ID != -1)
                {
                    if (thePart_Type == TheAvatarType.Body)
                    {
                        FashionData aAvatarData = null;
                        if (AData<FashionData>.Dict.TryGetValue(m_nAcatarID, out aAvatarData))
                        {
                            if (aAvatarData.A_value != null)
                            {
                                if (aAvatarData.A_value.Length >= 2)
                                {
                                    m_v4Part2.w = (float)aAvatarData.A_value[1] / 255.0f;
                                }
                            }
                        }

                        TheColorData aData = null;
                        if (AData<TheColorData>.Dict.TryGetValue(ThePart_2_ID, out aData))
                        {
                            m_v4Part2.x = aData.tone_model.r;
                            m_v4Part2.y = aData.tone_model.g;
                            m_v4Part2.z = aData.tone_model.b;
                            if (ThePart_2_Alpha != -1)
                            {
                                m_v4Part2.w = (float)ThePart_2_Alpha / 255.0f;
                            }
                        }
                    }
                }
                else
                {
                    // With no colour chosen, rgb again comes from the first tone_initial entry,
                    // and alpha from A_value[1] when A_value has two entries.
                    FashionData aAvatarData = null;
                    if (thePart_Type == TheAvatarType.Body &&
                        AData<FashionData>.Dict.TryGetValue(m_nAcatarID, out aAvatarData))
                    {
                        TheColorData aData = null;
                        if (aAvatarData.tone_initial != null && aAvatarData.tone_initial.Length > 0 &&
                            AData<TheColorData>.Dict.TryGetValue(aAvatarData.tone_initial[0], out aData))
                        {
                            m_v4Part2.x = aData.tone_model.r;
                            m_v4Part2.y = aData.tone_model.g;
                            m_v4Part2.z = aData.tone_model.b;
                        }

                        if (aAvatarData.A_value != null)
                        {
                            if (aAvatarData.A_value.Length >= 2)
                            {
                                m_v4Part2.w = (float)aAvatarData.A_value[1] / 255.0f;
                            }
                        }
                    }
                }
                return m_v4Part2;
            }
            set
            {
                m_v4Part2 = value;
            }
        }

        /// <summary>
        /// Paths for models shown in game menus. They come from the resolved AvatarData row's
        /// ltGameMenuHigh, built once and then cached.
        /// </summary>
        public string[] aSourceDataGameMenuHighModel
        {
            get
            {
                //reconnection的时候可能会id是空直接返回了
                if (m_aSourceDataGameMenuHighModel == null && m_nAcatarID != 0)
                {
                    AvatarData aAvatarData = null;
                    if (AData<AvatarData>.Dict.TryGetValue(GetTheRealAvatarID(), out aAvatarData))
                    {
                        List<SourceData> ltSourceData = aAvatarData.ltGameMenuHigh;
                        // The array has one slot per list entry. Null SourceData entries leave
                        // null slots, which CTools.GetPath returns as "".
                        m_aSourceDataGameMenuHighModel = new string[ltSourceData.Count];
                        for (int i = 0; i < ltSourceData.Count; ++i)
                        {
                            if (ltSourceData[i] != null)
                            {
                                m_aSourceDataGameMenuHighModel[i] = ltSourceData[i].SourcePath;
                            }
                        }
                    }
                }

                return m_aSourceDataGameMenuHighModel;
            }
            set
            {
                m_aSourceDataGameMenuHighModel = value;
            } 
        }

        /// <summary>
        /// Same caching as the game-menu paths, read from ltHeroMenuHigh. CTools uses these for
        /// role creation.
        /// </summary>
        public string[] aSourceDataHeroMenuHighModel
        {
            get
            {
                if (m_aSourceDataHeroMenuHighModel == null && m_nAcatarID != 0)
                {
                    AvatarData aAvatarData = null;
                    if (AData<AvatarData>.Dict.TryGetValue(GetTheRealAvatarID(), out aAvatarData))
                    {
                        List<SourceData> ltSourceData = aAvatarData.ltHeroMenuHigh;
                        m_aSourceDataHeroMenuHighModel = new string[ltSourceData.Count];

                        for (int i = 0; i < ltSourceData.Count; ++i)
                        {
                            if(ltSourceData[i] != null)
                            {
                                m_aSourceDataHeroMenuHighModel[i] = ltSourceData[i].SourcePath;
                            }
                        }
                    }
                }

                return m_aSourceDataHeroMenuHighModel;
            }
            set
            {
                m_aSourceDataHeroMenuHighModel = value;
            }
        }

        /// <summary>
        /// Game-scene low-model paths, copied from the row's ltGameLow on the first read. A missing
        /// AvatarData row leaves the cache null, so the lookup is tried again on the next read.
        /// </summary>
        public string[] aSourceDataLowModel
        {
            get
            {
                //reconnection的时候可能会id是空直接返回了
                if(m_aSourceDataLowModel == null && m_nAcatarID != 0)
                {
                    AvatarData aAvatarData = null;
                    if (AData<AvatarData>.Dict.TryGetValue(GetTheRealAvatarID(), out aAvatarData))
                    {
                        m_aSourceDataLowModel = aAvatarData.ltGameLow.ToArray();;
                    }
                }

                

                return m_aSourceDataLowModel;
            }
            set
            {
                m_aSourceDataLowModel = value;
            }

        }

        /// <summary>
        /// Game-scene high-model paths from ltGameHigh, cached the same way as the low-model ones.
        /// </summary>
        public string[] aSourceDataHighModel
        {
            get
            {
                //reconnection的时候可能会id是空直接返回了
                if (m_aSourceDataHighModel == null && m_nAcatarID != 0)
                {
                    AvatarData aAvatarData = null;
                    if (AData<AvatarData>.Dict.TryGetValue(GetTheRealAvatarID(), out aAvatarData))
                    {
                        m_aSourceDataHighModel = aAvatarData.ltGameHigh.ToArray(); 
                    }
                }

                return m_aSourceDataHighModel;
            }
            set
            {
                m_aSourceDataHighModel = value;
            }
        }

        /// <summary>
        /// The first path of each set, or "" when the set is null or empty. ChangeAvatar itself
        /// reads paths by index through CTools.
        /// </summary>
        public string StrHighModel
        {
            get
            {
                if (aSourceDataHighModel != null && aSourceDataHighModel.Length > 0)
                {
                    return aSourceDataHighModel[0];
                }

                return "";
            }
         }

        public string StrLowModel
        {
            get
            {
                if (aSourceDataLowModel != null && aSourceDataLowModel.Length > 0)
                {
                    return aSourceDataLowModel[0];
                }

                return "";
            }
        }


        public string StrGameMenuHighModel
        {
            get 
            {
                if(aSourceDataGameMenuHighModel != null && aSourceDataGameMenuHighModel.Length > 0)
                {
                    return aSourceDataGameMenuHighModel[0];
                }

                return "";
            }
        }

        public string StrHeroMenuHighModel
        {
            get
            {
                if (aSourceDataHeroMenuHighModel != null && aSourceDataHeroMenuHighModel.Length > 0)
                {
                    return aSourceDataHeroMenuHighModel[0];
                }

                return "";
            }
        }
        #endregion

        /// <summary>
        /// An id that is already an AvatarData key is used as it is. Otherwise, Body ids are looked
        /// up in FashionData and Weapon ids in WeaponData. The row's GetAvatarId then picks the
        /// model for the row's own sex, the part's level and E_AvatarChangeType.Currrent. Wing and
        /// other types, and ids found in no table, pass through unchanged.
        /// </summary>
        private int GetTheRealAvatarID()
        {
            int nAvatarID = m_nAcatarID;
            if (thePart_Type == TheAvatarType.Body)
            {
                if (!AData<AvatarData>.Dict.ContainsKey(nAvatarID))
                {
                    FashionData aData = null;
                    if (AData<FashionData>.Dict.TryGetValue(nAvatarID, out aData))
                    {
                        nAvatarID = aData.GetAvatarId((E_Sex)aData.sex, m_nFashionOrWeaponLevel, E_AvatarChangeType.Currrent);
                    }
                }
            }
            else if (thePart_Type == TheAvatarType.Weapon)
            {
                if (!AData<AvatarData>.Dict.ContainsKey(nAvatarID))
                {
                    WeaponData aData = null;
                    if (AData<WeaponData>.Dict.TryGetValue(nAvatarID, out aData))
                    {
                        nAvatarID = aData.GetAvatarId((E_Sex)aData.sex, m_nFashionOrWeaponLevel, E_AvatarChangeType.Currrent);
                    }
                } 
            }

            return nAvatarID;
        }
    }

    /// <summary>
    /// A full look. The three parts may each be null, and aFootMarkId holds a footmark table id.
    /// </summary>
    public class CAvatar
    {
        /// <summary>
        /// ChangeAvatar acts only on GameScene, UI and CreateRole. Model and AvatarApplyType_Wing
        /// leave the model untouched.
        /// </summary>
        public enum E_AvatarApplyType
        {
            GameScene,//改形象仅考虑游戏中的情况
            CreateRole,
            UI,//系统菜单，商城等
            Model = 3,
            AvatarApplyType_Wing = 4,
        };

        public CAvatar()
        {

        }

        /// <summary>
        /// A look made of one body model path, stored as its low-model set. The part id stays 0, so
        /// the getter never overwrites that path from the tables.
        /// </summary>
        public CAvatar(string strPath)
        {
            aBody = new CAvatarPart();
             List<string> ltSource = new List<string>();
             ltSource.Add(strPath);
             aBody.aSourceDataLowModel = ltSource.ToArray();
        }

        /// <summary>
        /// Shares the other look's part objects instead of copying them, so a later change to a
        /// part shows in both. aFootMarkId is left as it is.
        /// </summary>
        public void Copy(CAvatar o)
        {
            aBody = o.aBody;
            ltWeapons = o.ltWeapons;
            aWing = o.aWing;
        }

        /// <summary>
        /// Builds an independent part by sending the fields through the same message path the
        /// server data takes. The new part starts with empty path caches and takes the colour ids
        /// and level from the source.
        /// </summary>
        private CAvatarPart CopyAvatarPartByMessage(CAvatarPart aPart)
        {
            if (aPart == null)
            {
                return null;
            }

            message.AvatarPart msgPart = new message.AvatarPart();
            msgPart.avatarId = aPart.m_nAcatarID;
            msgPart.upColor = aPart.ThePart_1_ID;
            msgPart.downColor = aPart.ThePart_2_ID;
            msgPart.level = aPart.m_nFashionOrWeaponLevel;

            CAvatarPart aRetPart = GetAvatarPartByMessage(msgPart); 
            // GetAvatarPartByMessage never sets thePart_Type, so it is copied here.
            // GetTheRealAvatarID and the colour getters depend on it.
            aRetPart.thePart_Type = aPart.thePart_Type;

            return aRetPart;
        }

        /// <summary>
        /// Turns one server part into a CAvatarPart. For body parts (type 1), it fills a missing
        /// colour with the fashion's default tones.
        /// </summary>
        private CAvatarPart GetAvatarPartByMessage(message.AvatarPart msgPart)
        {
            CAvatarPart aPart = new CAvatarPart();
            aPart.m_nAcatarID = msgPart.avatarId;
            aPart.ThePart_1_ID = msgPart.upColor;
            aPart.ThePart_2_ID = msgPart.downColor;
            aPart.m_nFashionOrWeaponLevel = msgPart.level;

            if (msgPart.type == 1)
            {
                FashionData aFashion = null;
                AData<FashionData>.Dict.TryGetValue(msgPart.avatarId, out aFashion);
                // For example, with upColor -1, downColor -1 and tone_initial {5, 7}, the part
                // gets colours 5 and 7. With tone_initial {5}, part 2 stays -1, because the second
                // default needs two entries.
                if (aFashion != null &&
                    msgPart.upColor == -1 && aFashion != null &&
                    aFashion.tone_initial != null && aFashion.tone_initial.Length > 0)
                {
                    aPart.ThePart_1_ID = aFashion.tone_initial[0];
                }
                if (msgPart.downColor == -1 && aFashion != null &&
                    aFashion.tone_initial != null && aFashion.tone_initial.Length > 1)
                {
                    aPart.ThePart_2_ID = aFashion.tone_initial[1];
                }
            }

            return aPart;
        }

        /// <summary>
        /// Loads the parts named in a server avatar message into this look. Part types absent from
        /// the message keep their current parts, so it updates the look rather than replacing it.
        /// </summary>
        public void GetAvatarListByMessage(message.Avatar msgAvatar)
        {
            if (msgAvatar != null)
            {
                for (int i = 0; i < msgAvatar.avatarParts.Count; ++i)
                {
                    message.AvatarPart msgPart = msgAvatar.avatarParts[i];
                    // Entries with avatarId 0 are skipped, so they cannot clear a part. When a
                    // type appears more than once, the last entry is kept.
                    if (msgPart != null && msgPart.avatarId != 0)
                    {
                        CAvatarPart aPart = GetAvatarPartByMessage(msgPart);

                        // Types 1, 2 and 3 are body, weapon and wing. Any other type builds a part
                        // that is thrown away.
                        if (msgPart.type == 1)
                        {
                            aBody = aPart;
                            aBody.thePart_Type = TheAvatarType.Body;
                        }
                        if (msgPart.type == 2)
                        {
                            ltWeapons = aPart;
                            ltWeapons.thePart_Type = TheAvatarType.Weapon;
                        }
                        if (msgPart.type == 3)
                        {
                            aWing = aPart;
                            aWing.thePart_Type = TheAvatarType.Wing;
                        }
                        if(msgPart.type == 6)
                        {
                            // Type 6 keeps only the id, as the footmark. No part is stored for it.
                            aFootMarkId = msgPart.avatarId;
                        }
                    }
                }
            }
        }

        //通过游戏数据
        public void GetAvatarListByMessage(CAvatar aAvatar,List<ItemNeed> ltAvatar)
        {
            // Copies the three parts of aAvatar, then applies the overrides in ltAvatar. With
            // aAvatar null, nothing changes and the overrides are ignored.
            if (aAvatar != null)
            {
                aBody = CopyAvatarPartByMessage(aAvatar.aBody);
                aWing = CopyAvatarPartByMessage(aAvatar.aWing);
                ltWeapons = CopyAvatarPartByMessage(aAvatar.ltWeapons);

                if (ltAvatar != null)
                {
                    TheAvatarType eApplyAvatarType = TheAvatarType.None;
                    CAvatarPart aActiveAavtarPart = null;
                    for (int i = 0; i < ltAvatar.Count; ++i)
                    {
                        // For each override, nItemDataID is read as a TheAvatarType and nNumber as
                        // the new part id. Entries with nNumber 0 are skipped.
                        if (ltAvatar[i] != null && ltAvatar[i].nNumber != 0)
                        {
                            eApplyAvatarType = (TheAvatarType)ltAvatar[i].nItemDataID;
                            aActiveAavtarPart = null;
                            switch (eApplyAvatarType)
                            {
                                case TheAvatarType.Body:
                                    {
                                        if (aBody == null)
                                        {
                                            // A part the source look lacked is created empty, so
                                            // an override can add a body, weapon or wing.
                                            aBody = new CAvatarPart();
                                        }
                                        aActiveAavtarPart = aBody;
                                    }
                                    break;
                                case TheAvatarType.Weapon:
                                    {
                                        if (ltWeapons == null)
                                        {
                                            ltWeapons = new CAvatarPart();
                                        }
                                        aActiveAavtarPart = ltWeapons;
                                    }
                                    break;
                                case TheAvatarType.Wing:
                                    {
                                        if (aWing == null)
                                        {
                                            aWing = new CAvatarPart();
                                        }
                                        aActiveAavtarPart = aWing;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            // Only the type and id change. Colours and level remain from the copy.
                            // Because the copied part's path caches are still empty, the new id
                            // decides its paths.
                            if (aActiveAavtarPart != null)
                            {
                                aActiveAavtarPart.thePart_Type = eApplyAvatarType;
                                aActiveAavtarPart.m_nAcatarID = ltAvatar[i].nNumber;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the look on the model. Body parts pass three paths and two colour regions, weapons
        /// three paths, and wings one path. A null model or look does nothing.
        /// </summary>
        public static void ChangeAvatar(CSpriteModel aModel, CAvatar aAvatar, E_AvatarApplyType eApplyType = E_AvatarApplyType.GameScene)
        {
            if (aModel == null || aAvatar == null)
            {
                return;
            }

            if (eApplyType == E_AvatarApplyType.GameScene)
            {
                bool useHighModel = false;
                if (PerformanceDeviceManager.GetInstance().GetGraphicType() != E_GraphicsType.Best)
                {
                    useHighModel = true;
                }
                else
                {
                    useHighModel = false;
                }

                // A null body skips the body call, so the model keeps whatever body it already
                // shows.
                if (aAvatar.aBody != null)
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Body,
                        CTools.GetAvatarPart(aAvatar.aBody,0,useHighModel),
                        CTools.GetAvatarPart(aAvatar.aBody,1,useHighModel),
                        CTools.GetAvatarPart(aAvatar.aBody,2,useHighModel),
                        aAvatar.aBody.fPart1Scale,
                        aAvatar.aBody.v4Part1,
                        aAvatar.aBody.fPart2Scale,
                        aAvatar.aBody.v4Part2);
                }

                // The weapon is always applied. A null weapon part gives "" for every path through
                // CTools.GetAvatarPart, which sends empty paths for the weapon.
                aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Weapon,
                    CTools.GetAvatarPart(aAvatar.ltWeapons,0,useHighModel),
                    CTools.GetAvatarPart(aAvatar.ltWeapons,1,useHighModel),
                    CTools.GetAvatarPart(aAvatar.ltWeapons,2,useHighModel));

                if (aAvatar.aWing != null)
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Wing,
                        CTools.GetAvatarPart(aAvatar.aWing,0,useHighModel),"","");
                }
                else
                {
                    // With no wing part, empty paths are sent, which clears any wing shown before.
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Wing,"","","");
                }
            }
            else if (eApplyType == E_AvatarApplyType.UI)
            {
                // Panels use the game-menu high-model paths, with the same body, weapon and wing
                // rules as the game scene.
                if (aAvatar.aBody != null)
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Body,
                        CTools.GetAvatarPartUI(aAvatar.aBody, 0),
                        CTools.GetAvatarPartUI(aAvatar.aBody, 1),
                        CTools.GetAvatarPartUI(aAvatar.aBody, 2),
                        aAvatar.aBody.fPart1Scale,
                        aAvatar.aBody.v4Part1,
                        aAvatar.aBody.fPart2Scale,
                        aAvatar.aBody.v4Part2);
                }

                aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Weapon,
                    CTools.GetAvatarPartUI(aAvatar.ltWeapons, 0),
                    CTools.GetAvatarPartUI(aAvatar.ltWeapons, 1),
                    CTools.GetAvatarPartUI(aAvatar.ltWeapons, 2));

                if (aAvatar.aWing != null)
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Wing,
                        CTools.GetAvatarPartUI(aAvatar.aWing, 0), "", "");
                }
                else
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Wing, "", "", "");
                }
            }
            else if (eApplyType == E_AvatarApplyType.CreateRole)
            {
                // Role creation uses the hero-menu high-model paths, with the same rules again.
                // The footmark is not applied by any branch.
                if (aAvatar.aBody != null)
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Body,
                        CTools.GetAvatarPartCreateRole(aAvatar.aBody, 0),
                        CTools.GetAvatarPartCreateRole(aAvatar.aBody, 1),
                        CTools.GetAvatarPartCreateRole(aAvatar.aBody, 2),
                        aAvatar.aBody.fPart1Scale,
                        aAvatar.aBody.v4Part1,
                        aAvatar.aBody.fPart2Scale,
                        aAvatar.aBody.v4Part2);
                }

                aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Weapon,
                    CTools.GetAvatarPartCreateRole(aAvatar.ltWeapons, 0),
                    CTools.GetAvatarPartCreateRole(aAvatar.ltWeapons, 1),
                    CTools.GetAvatarPartCreateRole(aAvatar.ltWeapons, 2));

                if (aAvatar.aWing != null)
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Wing,
                        CTools.GetAvatarPartCreateRole(aAvatar.aWing, 0), "", "");
                }
                else
                {
                    aModel.ChangeAvatar(E_AvatarType.E_AvatarType_Wing, "", "", "");
                }
            }
        }

        /// <summary>
        /// The footmark is applied separately, through CTools.AddFootMarkEffect.
        /// </summary>
        public int aFootMarkId;
        public CAvatarPart aBody;
        /// <summary>
        /// Holds the single weapon part, which GetAvatarListByMessage marks TheAvatarType.Weapon.
        /// </summary>
        public CAvatarPart ltWeapons;
        public CAvatarPart aWing;
    }

    #endregion
    #region buff
    /// <summary>
    /// A buff on a sprite, as sent by the server or built from the same values.
    /// </summary>
    public class CBuffData
    {
        /// <summary>
        /// The sprite that carries the buff.
        /// </summary>
        public int nSpriteId;

        /// <summary>
        /// The creator id taken from the server data.
        /// </summary>
        public int nMakerId;

        public int nBuffID;

        private BuffTemplate aBuffTemplate = null;
        /// <summary>
        /// Looked up by nBuffID on the first read. A missing row leaves it null, so the lookup is
        /// retried on later reads.
        /// </summary>
        public BuffTemplate Template
        {
            get
            {
                if (aBuffTemplate == null)
                {
                    aBuffTemplate = null;
                    AData<BuffTemplate>.Dict.TryGetValue(nBuffID, out aBuffTemplate);
                }
                return aBuffTemplate;
            }
        }

        //预留，目前不作处理
        public int nBuffLayerNum;

        //持续时间
        private int nKeepTime;

        //上一次更新时间
        private int nLastTime;

        //结束时间
        private int nFinishTime;

        //时间类型
        public int nTimeType;
        public int nIsHide;
        public int nIsShowPanel;
        //是否播放效果
        public int nIsHaveArtEffect;

        //新建
        public CBuffData(int nTargetSpriteID, int nDataModelId, int nHasArtShow, int nPanel, int nType, int nLayerNum, int nHide, int nCreaterId, int nKeepTime, int nLastTime)
        {
            // The constructor's nKeepTime and nLastTime parameters hide the fields of the same
            // names, so SetFinishTime receives the parameter values.
            nSpriteId = nTargetSpriteID;
            nBuffID = nDataModelId;
            nIsHaveArtEffect = nHasArtShow;
            nIsShowPanel = nPanel;
            nTimeType = nType;
            nBuffLayerNum = nLayerNum;
            nIsHide = nHide;
            nMakerId = nCreaterId;
            SetFinishTime(nKeepTime, nLastTime);
        }
        /// <summary>
        /// Same fields as the constructor above, read from message.BuffInfo. The finish time is
        /// counted from the moment of construction.
        /// </summary>
        public CBuffData(int nTargetSpriteID, message.BuffInfo msgBuffInfo)
        {
            nSpriteId = nTargetSpriteID;
            nBuffID = msgBuffInfo.dataModelId;
            nIsHaveArtEffect = msgBuffInfo.hasArtShow;
            nIsShowPanel = msgBuffInfo.panel;
            nTimeType = msgBuffInfo.ttype;
            nBuffLayerNum = msgBuffInfo.layerNum;
            nIsHide = msgBuffInfo.hide;
            nMakerId = msgBuffInfo.createrId;
            // 初始化的时候，超时时间
            SetFinishTime(msgBuffInfo.keepTime, msgBuffInfo.lastTime);
        }

        /// <summary>
        /// Stores both times and derives the finish time from the time still left (keep minus
        /// last), plus 500 ms, counted from the current tick.
        /// </summary>
        public void SetFinishTime(int _nKeepTime, int _nLastTime)
        {
            nKeepTime = _nKeepTime;
            nLastTime = _nLastTime;
            // For example, keep 10000, last 3000 and a tick of 50000 give a finish time of 50000 +
            // 7000 + 500 = 57500.
            nFinishTime = CTools.TickCount() + (nKeepTime - nLastTime) + 500;
        }

        public int KeepTime
        {
            get { return nKeepTime; }//时间类型为0时使用
        }

        /// <summary>
        /// On the CTools.TickCount scale, so compare it with CTools.TickCount and not with server
        /// time.
        /// </summary>
        public int GetFinishTime()
        {
            return nFinishTime;
        }
    }
    #endregion
}
