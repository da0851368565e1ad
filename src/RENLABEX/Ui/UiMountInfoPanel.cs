/*
 * Shows the preview of one mount. Setup first releases any earlier car and role models, then fills
 * the name, icon, descriptions, expiry time, lock state, equip button and grade label from a
 * CMountInfo, and starts loading the mount model. When the model finishes, OnModelFinish hands its
 * transform to the touch spinner. The show-role button toggles a player model seated on the
 * mount's drive attachment, and that model plays a drive animation once loaded. Button clicks go
 * to the main logic object. Release and _Release destroy both models and stop this panel's timers.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using System.Globalization;

namespace RENLABEX.Ui
{
    public class UiMountInfoPanel : UiItemCommonPanelBase
    {
        #region -----------------------------坐骑预览界面的东西定义
        [SerializeField]
        [Tooltip("坐骑名称")]
        public UILabel m_uiLabelName;

        [SerializeField]
        [Tooltip("坐骑icon")]
        RenlabexUISprite m_uiSpriteMountIcon;

        [SerializeField]
        [Tooltip("坐骑描述")]
        public UILabel m_uiLabelDesc;

        [SerializeField]
        [Tooltip("坐骑rp描述")]
        public UILabel m_uiLabelRpDesc;

        [SerializeField]
        [Tooltip("坐骑剩余时间")]
        public UILabel m_uiLabelLeftTime;

        [SerializeField]
        [Tooltip("坐骑模型挂点")]
        public Transform m_trsAttach;

        [SerializeField]
        [Tooltip("坐骑模型手动旋转")]
        UITouchSpinNew m_uiTouchSpinNew;

        [SerializeField]
        [Tooltip("装备按钮碰撞")]
        public GameObject m_aPutonCollider;

        [SerializeField]
        [Tooltip("装备按钮文字")]
        public UILabel m_uiLabelPuton;

        [SerializeField]
        [Tooltip("装备中uisprite")]
        RenlabexUISprite m_uiSpriteEquiped;

        [SerializeField]
        [Tooltip("显示角色按钮碰撞")]
        public GameObject m_aShowRoleCollider;

        [SerializeField]
        [Tooltip("驾照按钮")]
        public GameObject m_uiButtonLicense;

        [SerializeField]
        [Tooltip("属性详情按钮")]
        public GameObject m_ButtonPropertyDetail;

        [SerializeField]
        [Tooltip("未解锁坐骑")]
        public Transform m_traNoLock;

        [SerializeField]
        [Tooltip("未解锁table")]
        UITable m_uiTableNoLock;

        [SerializeField]
        [Tooltip("坐骑战力")]
        UILabel m_uiLabelGSValue;

        [SerializeField]
        [Tooltip("装备中按钮")]
        Transform m_traEquipedBtn;

        [SerializeField]
        [Tooltip("坐骑阶级")]
        UILabel m_uilabelMount;
        #endregion

        #region ----------------------------- 新坐骑界面 定义
        [SerializeField]
        [Tooltip("左边按钮")]
        GameObject m_objLeftBtn;

        [SerializeField]
        [Tooltip("右边按钮")]
        GameObject m_objRightBtn;
        #endregion


        /// <summary>
        /// The mount currently shown, which Setup stores and which the click handlers, Refresh,
        /// LoadMountModel and GetPutonText all read.
        /// </summary>
        CMountInfo m_aMountInfo;
        /// <summary>
        /// Mount model created by LoadMountModel and destroyed in _Release; ShowRoleInfo needs its
        /// body and drive attachment.
        /// </summary>
        CSpriteModel m_aCarSpriteModel;
        /// <summary>
        /// Player model seated on the mount, non-null only between a successful ShowRoleInfo and
        /// the next toggle or release.
        /// </summary>
        CSpriteModel m_aRoleSpriteModel;
        public UiMountMainLogic m_aLogic;

        /// <summary>
        /// True once ShowRoleInfo has attached the role model, so the next click on the show-role
        /// button removes it instead of creating it.
        /// </summary>
        bool m_bShowRole = false;
		/// <summary>
		/// OnModelFinish reads this to decide whether to seat the player model as soon as a new
		/// mount model finishes loading.
		/// </summary>
		bool bIsShowRole = false;

        long last;

        TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();

        public override void Init()
        {
            base.Init();

            m_bShowRole = false;
            // The `as` cast leaves m_aLogic null if UiLogic is another type, and the GS label line
            // below dereferences it.
            m_aLogic = UiLogic as UiMountMainLogic;
			if (m_aPutonCollider != null) 
			{
				ToolsForUI.AddClickEvent (m_aPutonCollider, OnClickPuton);
			}
			if (m_aShowRoleCollider != null) 
			{
				ToolsForUI.AddClickEvent (m_aShowRoleCollider, OnClickShowRole);
			}
			if (m_uiButtonLicense != null)
			{
				ToolsForUI.AddClickEvent (m_uiButtonLicense, OnClickShowLicense);
			}
			if(m_ButtonPropertyDetail != null)
			{
				ToolsForUI.AddClickEvent(m_ButtonPropertyDetail,OnClickPropertyBtn);
			}
            if(m_uiLabelGSValue != null)
            {
                m_uiLabelGSValue.text = (m_aLogic.MoudlePlay.RoleInfo.GsValue).ToString();
            }
            // The equip button, equipped marker and put-on collider start hidden; Setup decides
            // which of them to show for the chosen mount.
            if(m_traEquipedBtn != null)
            {
                m_traEquipedBtn.gameObject.SetActive(false);
            }
            if (m_uiSpriteEquiped != null)
            {
                m_uiSpriteEquiped.gameObject.SetActive(false);
            }
            if (m_aPutonCollider != null)
            {
                m_aPutonCollider.gameObject.SetActive(false);
            }
        }

        #region 提升成长激活时，战斗力由小变大开始计时的时间
        /// <summary>
        /// Animates the combat power label from the old value to the new one.
        /// </summary>
        public void RefreshGsValue(int nOldValue,int nNowGsValue)
        {
            // Stopping any count-up still running on the same label keeps two animations from
            // writing to it at once.
            TimeCallBack.StopAllSelf(m_uiLabelGSValue);
            TimeCallBack.DelegateFactorCallBack fac = (obj, fFactor) =>
            {
                if (m_uiLabelGSValue != null)
                {
                    // Mathf.Lerp clamps the factor, and the cast truncates. From 1000 to 2000, a
                    // factor of 0.5 shows 1500, and 0.7549 shows 1754.
                    m_uiLabelGSValue.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
                }
            };
            // Runs for 1.0 second and is keyed on the label, which is why StopAllSelf above
            // targets the label.
            TimeCallBack.BeginForFactorCallBack(m_uiLabelGSValue, 1.0f, fac);
        }
        #endregion

        #region 显示驾照界面
        void OnClickShowLicense(GameObject go)
        {
            if (m_aLogic != null)
            {
                m_aLogic.OpenMountLicense();
            }
        }
        #endregion
		#region 打开属性详情提示框
		void OnClickPropertyBtn(GameObject go)
		{
			m_aLogic.OpenPropTips ();
		}
		#endregion
        #region 显示角色ui
        void OnClickShowRole(GameObject go)
        {
            // This toggle works only from m_bShowRole. A click while hidden destroys any leftover
            // role model before trying again, and the flag becomes true only if ShowRoleInfo gets
            // through all of its checks, such as the mount model having a body.
            if (m_bShowRole)
            {
                m_bShowRole = false;
                if(m_aRoleSpriteModel != null)
                {
                    // 移除人物创建后的回调
                    m_aRoleSpriteModel.EventOnModelFinish -= SetAnimator;
                    m_aRoleSpriteModel.Destroy();
                    m_aRoleSpriteModel = null;
                }
            }
            else
            {
                if(m_aRoleSpriteModel == null)
                {
                    ShowRoleInfo();
                }
                else
                {
                    m_aRoleSpriteModel.Destroy();
                    m_aRoleSpriteModel = null;
                    ShowRoleInfo();
                }
            }
        }

        void ShowRoleInfo()
        {
            // Every link from the local player down to its menu model name must exist, and so must
            // the loaded mount body and its drive attachment. If any is missing, nothing is
            // created and m_bShowRole stays false.
            if (m_aLogic.MoudlePlay.World.Self != null && m_aCarSpriteModel != null && m_aCarSpriteModel.HaveBody)
            {
                CSprite sprite = CGameMaster.Instance.MoudlePlay.World.GetSprite(m_aLogic.MoudlePlay.World.Self.SpriteId);
                if (sprite != null)
                {
                    CPlayerSpriteBase aSprite = sprite as CPlayerSpriteBase;
                    if (aSprite != null && aSprite.ModelComponent != null && aSprite.ModelComponent.Avatar != null && aSprite.ModelComponent.Avatar.aBody != null)
                    {
                        if (!string.IsNullOrEmpty(aSprite.ModelComponent.Avatar.aBody.StrGameMenuHighModel) && m_aCarSpriteModel != null && m_aCarSpriteModel.ModelTransform != null)
                        {
                            m_aRoleSpriteModel = new CSpriteModel(null);
                            if (m_aRoleSpriteModel != null)
                            {
                                m_aRoleSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.ELongPersistPrefab;

                                Transform aDriceAttachmentTransform = m_aCarSpriteModel.GetAttachment(TAttachmentType.ATTACHMENT_DRIVE);
                                if (aDriceAttachmentTransform != null)
                                {
                                    // The finish handler is attached before Create, so it is in
                                    // place whenever the model completes. On completion it starts
                                    // the drive animation.
                                    m_aRoleSpriteModel.EventOnModelFinish += SetAnimator;
                                    m_aRoleSpriteModel.Create("role", aSprite.ModelComponent.Avatar.aBody.StrGameMenuHighModel, true, 0);

                                    // The player model takes the attachment's layer so it renders
                                    // on the same layer as the mount, then it is fitted to the
                                    // drive point.
                                    m_aRoleSpriteModel.ChangeLayer(aDriceAttachmentTransform.gameObject.layer);
                                    //挂接到坐骑上去
                                    m_aRoleSpriteModel.RootFitTo(aDriceAttachmentTransform, true);

                                    m_bShowRole = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 人物模型创建完成
        /// </summary>
        void OnRoleModelFinish()
        {
            if (m_aRoleSpriteModel!=null && m_aRoleSpriteModel.HostModel != null)
            {
                // Looks for the direct child path "yinying" under the loaded player model and
                // hides that object when it is present.
                Transform aYingTran = m_aRoleSpriteModel.HostModel.transform.Find("yinying");
                if (aYingTran != null)
                {
                    aYingTran.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 模型创建完成 播放动画
        /// </summary>
        void SetAnimator()
        {
            if(m_aLogic != null && m_aMountInfo != null)
            {
                // The clip name is "drivestand" plus the mount host type padded to two digits, so
                // host type 3 plays "drivestand03".
                m_aRoleSpriteModel.AnimatorPlay("drivestand"+ m_aLogic.MountHostType(m_aMountInfo.MountId).ToString("00"), 1f);
            }
            OnRoleModelFinish();
        }

        #endregion

        void OnClickPuton(GameObject go)
        {
            if (m_aLogic == null)
            {
                return;
            }
            // Open mounts are equipped. Closed spirit mounts (is_spirit == 1) and closed
            // non-fashion mounts (is_fashion == 0) only show a notice naming their grade from the
            // matching config and return. Only closed fashion, non-spirit mounts reach Active.
            if (m_aMountInfo.Open)
            {
                m_aLogic.Use(m_aMountInfo.MountId);
            }
            else 
            {
                if (m_aMountInfo.MountData.is_spirit == 1)
                {
                    MountBaseSpiritGradeData spiritData = null;
                    MountBaseSpiritGradeData.Dict.TryGetValue(m_aMountInfo.MountData.grade_id, out spiritData);
                    if(spiritData!=null)
                    {
                        // Each notice is built with string.Format from localized text and the
                        // grade name, and is skipped if the text lookup returns null.
                        string strCookie = CTools.GetTextByStrID(90162755);
                        string strGrade = spiritData.GradeName;
                        if (strCookie != null)
                        {
                            m_aLogic.MoudlePlay.ShowNotice(string.Format(strCookie, strGrade), 0, true, false);
                        }
                    }
                    return;
                }

                if (m_aMountInfo.MountData.is_fashion == 0)
                {
                    MountGrateData aGrateData = null;
                    MountGrateData.Dict.TryGetValue(m_aMountInfo.MountData.grade_id, out aGrateData);
                    if(aGrateData != null)
                    {
                        string strCookie = CTools.GetTextByStrID(90094738);
                        string strMountGrade = aGrateData.name;
                        if (strCookie != null)
                        {
                            m_aLogic.MoudlePlay.ShowNotice(string.Format(strCookie, strMountGrade), 0, true, false);
                        }
                    }
                    return;
                }

                m_aLogic.Active(m_aMountInfo.MountId);
            }
        }

        public void Refresh()
        {
            // This re-runs Setup with the stored mount. If Setup was never called, m_aMountInfo is
            // null and Setup returns at once.
            Setup(m_aMountInfo);
        }

        public void Setup(CMountInfo aMountInfo)
        {
            if (aMountInfo == null)
            {
                return;
            }

            // Releasing first destroys the previous mount and role models and their handlers
            // before the new mount's model loads. It also resets m_bShowRole, so a seated player
            // does not carry over between mounts.
            _Release();

            m_aMountInfo = aMountInfo;


            if(m_objLeftBtn != null)
            {
                m_objLeftBtn.gameObject.SetActive(false);
            }

            if(m_objRightBtn != null)
            {
                m_objRightBtn.gameObject.SetActive(false);
            }

            if (aMountInfo.MountData != null)
            {
                if (m_uiLabelName != null)
                {
                    m_uiLabelName.text = CTools.GetTextByTxtData(aMountInfo.MountData.name);
                }
                if (m_uiSpriteMountIcon != null)
                {
                    SetIcon(m_uiSpriteMountIcon, aMountInfo.MountData.icon,null,false);
                }

                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = CTools.GetTextByTxtData(aMountInfo.MountData.des);
                }
                if (m_uiLabelRpDesc != null)
                {
                    m_uiLabelRpDesc.text = CTools.GetTextByTxtData(aMountInfo.MountData.rpDes);
                }
                // The put-on collider is hidden here and shown again below only when the mount is
                // not currently in use.
                if (m_aPutonCollider != null)
                {
					m_aPutonCollider.gameObject.SetActive(false);
                }

                if (m_uiLabelLeftTime != null)
                {
                    // A positive LeftTime is converted to a date and formatted with the invariant
                    // culture as yyyy-MM-dd HH:mm:ss. It is then prefixed with localized text and
                    // colored yellow. Zero or negative hides the label.
                    if (aMountInfo.LeftTime > 0)
                    {
						if (m_uiLabelLeftTime != null)
						{
							m_uiLabelLeftTime.gameObject.SetActive(true);
						}
                        string strDate = string.Empty;

                      strDate= CTools.ConvertIntDateTime((int)aMountInfo.LeftTime).ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
						strDate = ToolsForUI.AddColorCode(Color.yellow, CTools.GetTextByStrID(90097133) +strDate);
                        m_uiLabelLeftTime.text = strDate;
                    }
                    else
                    {
						m_uiLabelLeftTime.gameObject.SetActive(false);
                    }
                }

                if (m_traNoLock != null)
                {
                    // The locked-state group shows only for mounts that are not open, and the
                    // table is repositioned after that change.
                    m_traNoLock.gameObject.SetActive(!aMountInfo.Open);
                }
                if (m_uiTableNoLock != null)
                {
                    m_uiTableNoLock.Reposition();
                }

                LoadMountModel();

                if (m_uiSpriteEquiped != null)
                {
                    // In use shows the equipped marker. Otherwise the put-on collider is shown,
                    // labelled by GetPutonText, which depends on whether the mount is open.
                    if (m_aLogic.IsMountUse(m_aMountInfo.MountId))
                    {
                       m_uiSpriteEquiped.gameObject.SetActive(true);
                    }
                    else
                    {
						if (m_aPutonCollider != null) 
						{
							m_aPutonCollider.gameObject.SetActive (true);
						}
						m_uiSpriteEquiped.gameObject.SetActive(false);
                        if (m_uiLabelPuton != null)
                        {
                            m_uiLabelPuton.text = GetPutonText();
                        }
                    }
                }

                if(m_uilabelMount !=null && m_aLogic.MountSysInfo !=null)
                {
                    // The grade label shows the player's mount system grade from MountSysInfo, not
                    // the grade_id of the previewed mount, and it is left unchanged if no config
                    // matches.
                    int nMountGrade = m_aLogic.MountSysInfo.nGrade;
                    MountGrateData aData = null;
                    MountGrateData.Dict.TryGetValue(nMountGrade,out aData);
                    if(aData != null)
                    {
                        m_uilabelMount.text = aData.name;
                    }
                }

            }

        }

        void LoadMountModel()
        {
            // This needs the attach point and an HD model name. Without either, m_aCarSpriteModel
            // stays null, so OnModelFinish never runs and ShowRoleInfo refuses to seat the player.
            if (m_trsAttach != null && m_aMountInfo.MountData.modHD!=null)
            {
                m_aCarSpriteModel = new CSpriteModel(null);
                m_aCarSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.ELongPersistPrefab;

                m_aCarSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aCarSpriteModel.Create("mount", m_aMountInfo.MountData.modHD, false, 20);

                // The UI manager attaches the model under m_trsAttach; the finish handler
                // subscribed above completes setup once loading ends.
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aCarSpriteModel, m_trsAttach, true);
            }
        }


        /// <summary>
        /// Picks the put-on label text: a not-open mount gets one string, an in-use mount another,
        /// and anything else a third. It returns empty when there is no logic object.
        /// </summary>
        string GetPutonText()
        {
            if (m_aLogic == null)
            {
                return string.Empty;
            }
            if (!m_aMountInfo.Open)
            {
                return CTools.GetTextByStrID(90092013);
            }
            if (m_aLogic.IsMountUse(m_aMountInfo.MountId))
            {
                return CTools.GetTextByStrID(90092012);
            }
            else
            {
                return CTools.GetTextByStrID(90092011);
            }
        }

        void OnModelFinish()
        {
            // The handler can fire after the model was released or replaced, so it does nothing
            // unless a host model exists.
            if (m_aCarSpriteModel == null || m_aCarSpriteModel.HostModel == null)
            {
                return;
            }
            //坐骑模型手动旋转

		if (m_uiTouchSpinNew != null) 
			{
				// The spinner is aimed at the transform of a MeshRenderer on the host model, and
				// AddMissingComponent adds one when absent. The rotation is read before
				// retargeting and written back afterwards.
				MeshRenderer aMesh = m_aCarSpriteModel.HostModel.GetComponent< MeshRenderer>();
				if(aMesh == null)
				{
					aMesh=m_aCarSpriteModel.HostModel.AddMissingComponent< MeshRenderer>();
				}
				if (aMesh != null) {
					Quaternion aRotation = aMesh.transform.localRotation;
					m_uiTouchSpinNew.target = aMesh.transform;
					m_uiTouchSpinNew.target.localRotation = aRotation;
				}
			}

            if (bIsShowRole)
            {
                //播放角色动画
                ShowRoleInfo();
            }
        }
        public override void Release()
        {
            _Release();
            base.Release();
        }
        public void _Release()
        {
            // Stops timers owned by this panel and by m_uiTimer, destroys both models, removes
            // their finish handlers and clears the show-role flag. Setup calls it before every new
            // mount, and Release calls it on close.
            TimeCallBack.StopAllSelf(this);
            if (m_aCarSpriteModel != null)
            {
                m_aCarSpriteModel.Destroy();
                m_aCarSpriteModel.EventOnModelFinish -= OnModelFinish;
                m_aCarSpriteModel = null;
            }
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                // 移除人物创建后的回调
                m_aRoleSpriteModel.EventOnModelFinish -= SetAnimator;
                m_aRoleSpriteModel = null;
            }
            TimeCallBack.StopAllSelf(m_uiTimer);
            m_bShowRole = false;
        }
    }
}
