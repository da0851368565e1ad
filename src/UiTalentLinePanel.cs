/*
 * Draws one connector line of the talent tree and keeps the TalentInfo it belongs to. SetData
 * leaves the line hidden, so callers show it with SetContentActive and size it with SetLineHeight.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiTalentLinePanel : NGUIPanelBase
{
	/// <summary>
	/// 显示连接线
	/// </summary>
	public UISprite	m_uiSpriteLine;
	
	private TalentInfo m_talentInfo = null;
	
	public void SetData (TalentInfo info)
	{
		SetContentActive (false);
		m_talentInfo = info;
	}
	
	/// <summary>
	/// 设置线条长度
	/// </summary>
	public void SetLineHeight (int nHeight)
	{
		// Heights below 30 are raised to 30, so a request of 12 still draws a 30-unit line.
		if(nHeight < 30)
		{
			nHeight = 30;
		}
		
		if(m_uiSpriteLine != null)
		{
			m_uiSpriteLine.height = nHeight;
		}
	}
	
	/// <summary>
	/// 设置显示隐藏
	/// </summary>
	public void SetContentActive (bool bActive)
	{
		if(m_uiSpriteLine != null)
		{
			m_uiSpriteLine.gameObject.SetActive(bActive);
		}
	}
	
	/// <summary>
	/// 获取设置此类中保存的天赋信息
	/// </summary>
	public TalentInfo TalentInfo
	{
		get
		{
			return m_talentInfo;
		}
		set
		{
			m_talentInfo = value;
		}
	}

	#region Release
	//释放
	public override void Release ()
	{
		m_talentInfo = null;
		
		base.Release ();
	}
	#endregion
}
