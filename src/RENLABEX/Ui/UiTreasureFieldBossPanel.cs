/*
 * Fills one cell of the boss list from a BossData: icon, name, a level text derived from nLevel, a
 * health or locked state and the name of the boss's scene. Clicking the cell writes its boss into
 * LogicFieldBoss.SelectedBoss. Each cell subscribes to EventUpDataSelectedID so that its highlight
 * follows the current selection. Init must run before SetData, because SetData reads
 * m_aFieldBossLogic; Release removes the subscription.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 藏宝阁-挑战boss界面面板
	/// </summary>
	public class UiTreasureFieldBossPanel : NGUIPanelBase
	{
		/// <summary>
		/// 头像
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("头像")]
		private UISprite m_uiBossIcon;
		/// <summary>
		/// 名字
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("名字")]
		private UILabel m_uiBossName;
		/// <summary>
		/// 等级
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("等级")]
		private UILabel m_uiBossLV;
		/// <summary>
		/// 血量
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("血量")]
		private UILabel m_uiBossBlood;
		/// <summary>
		/// 刷新地区
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("刷新地区")]
		private UILabel m_uiBossArea;
		/// <summary>
		/// 点击显示
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("点击显示")]
		private GameObject m_uiButtonDownSprite;
		/// <summary>
		/// 推荐
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("推荐")]
		private GameObject m_uiRecommend;
		/// <summary>
		/// 点击挂点
		/// </summary>
		[SerializeField]
		[UnityEngine.Header("点击挂点")]
		private GameObject m_uiButton;
		private BossData m_aBossData;
		private UiTreasureFieldBossLogic m_aFieldBossLogic;
		public override void Init()
		{
			base.Init();
			m_aFieldBossLogic = (UiTreasureFieldBossLogic)base.UiLogic;
			if (m_uiButton != null)
			{
				UIEventListener.Get(m_uiButton).onClick = ButtonDown;
			}
		}
		/// <summary>
		/// Writes this cell's boss into SelectedBoss; the window and the other cells react through
		/// their EventUpDataSelectedID handlers.
		/// </summary>
		private void ButtonDown(GameObject go)
		{
			if (m_aBossData != null && m_aFieldBossLogic != null)
			{
				m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss = m_aBossData;
			}
		}
		/// <summary>
		/// Dataindex only toggles the recommend marker. A null boss or null aFieldBossData leaves
		/// the cell unchanged.
		/// </summary>
		public void SetData(BossData aBossData, bool Dataindex)
		{
			if (aBossData == null || aBossData.aFieldBossData == null)
			{
				return;
			}
			if (m_uiRecommend != null)
			{
				m_uiRecommend.SetActive(Dataindex);
			}
			m_aBossData = aBossData;
			if (m_uiBossIcon != null)
			{
				SetIcon(m_uiBossIcon, aBossData.aFieldBossData.boss_icon, null, false);
			}
			MonsterData bossMonster = aBossData.aFieldBossData.bossMonster;
			if (bossMonster != null)
			{
				if (m_uiBossName != null)
				{
					m_uiBossName.text = bossMonster.name;
				}
				if (m_uiBossLV != null)
				{
					// Level text traced: nLevel 25 gives 25 * 2 = 50, and nLevel 40 gives (40 -
					// 30) * 7 = 70.
					if (bossMonster.nLevel <= 30)
					{
						m_uiBossLV.text = CTools.GetTextByStrID(90098421, (bossMonster.nLevel * 2).ToString());
					}
					else
					{
						m_uiBossLV.text = CTools.GetTextByStrID(90098422, ((bossMonster.nLevel - 30) * 7).ToString());
					}
				}
				// Uses the same lock test as the window's SetDownItem; a locked boss shows a fixed
				// text instead of its health.
				if (bossMonster.nLevel - GameConfigData.Get().fieldboss_level > m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_SeverLevel)
				{
					m_uiBossBlood.text = CTools.GetTextByStrID(90160972);
				}
				else if (m_uiBossBlood != null)
				{
					m_uiBossBlood.text = string.Empty;
					if (aBossData.BossBlood != 0)
					{
						// Example: 300 / 1000 = 0.3 is below 0.4 and takes the first color tag,
						// and the text ends in "30%". Both branches give the same prefix, because
						// the text was emptied above.
						float num = (float)aBossData.BossBlood / (float)aBossData.BossMaxBlood;
						if (num < 0.4f)
						{
							m_uiBossBlood.text = CTools.GetTextByStrID(90098420) + "[fe4366]";
						}
						else
						{
							UILabel obj = m_uiBossBlood;
							obj.text = obj.text + CTools.GetTextByStrID(90098420) + "[62bbff]";
						}
						UILabel obj2 = m_uiBossBlood;
						obj2.text = obj2.text + (num * 100f).ToString("#0") + "%";
					}
					else
					{
						// A BossBlood of zero shows a fixed text after a color tag instead of a
						// percentage.
						m_uiBossBlood.text = "[fe4366]" + CTools.GetTextByStrID(90098418);
					}
				}
			}
			if (m_uiBossArea != null)
			{
				WorldData val = null;
				// The ContainsKey check means a scene id missing from WorldData leaves the area
				// label as it was.
				if (AData<WorldData>.Dict.ContainsKey(aBossData.aFieldBossData.boss_scene))
				{
					val = AData<WorldData>.Dict[aBossData.aFieldBossData.boss_scene];
				}
				if (val != null)
				{
					m_uiBossArea.text = val.name;
				}
			}
			// Cells can be reused from the list's queue, so the handler is removed before it is
			// added, which prevents double subscription. The direct call sets the highlight at
			// once.
			m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= UpDataSelectedID;
			m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID += UpDataSelectedID;
			UpDataSelectedID();
		}
		/// <summary>
		/// The highlight is on only while this cell's boss id equals SelectedBoss's id.
		/// </summary>
		private void UpDataSelectedID()
		{
			if (m_uiButtonDownSprite == null)
			{
				return;
			}
			if (m_aFieldBossLogic != null && m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss.ID == m_aBossData.ID)
			{
				m_uiButtonDownSprite.SetActive(true);
			}
			else
			{
				m_uiButtonDownSprite.SetActive(false);
			}
		}
		public override void Release()
		{
			m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= UpDataSelectedID;
			base.Release();
		}
	}
}
