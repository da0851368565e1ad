/*
 * A notice area that shows one line of text, keeps it for m_fResidenceTime, then fades it to zero
 * alpha over m_fOutTime and hides itself. Init restarts the cycle by stopping the previous fade
 * and this object's pending callbacks before setting the text, so a new notice replaces the old
 * one. Setup shows text without starting any timer. Release stops pending callbacks.
 */
using RENLABEX.Ui;
using LiteCommon;
using System.Collections.Generic;
using UnityEngine;

public class UiCommonNoticeAAreaPanel : NGUIPanelBase
{	
	public UITable m_uiTable;
	public UILabel m_ulableTxt;

	public float m_fResidenceTime = 3.0f;
	public float m_fOutTime = 2.0f;

	TweenAlpha m_tweenAlpha;

	List<string> ltStrNotice = new List<string>();
	public void Init(string str)
	{
		if (str == null)
		{
			return;
		}

		gameObject.SetActive(true);
        
		if (m_tweenAlpha)
		{
			m_tweenAlpha.enabled = false;
			// Disabling and resetting the tween stops a fade in progress and restores its starting
			// alpha before the new text appears.
			m_tweenAlpha.ResetToBeginning();
		}

		TimeCallBack.StopAllSelf(this);

		if (m_ulableTxt != null)
		{
			m_ulableTxt.text = str;
		}

		if (m_uiTable != null)
		{
			try
			{
				m_uiTable.Reposition();	
			}
			catch (System.Exception e)
			{
				BLog.E(e.StackTrace);
				// The stack trace is logged and the exception is rethrown, so the callback below
				// is not started.
				throw;
			}
		}

		TimeCallBack.BeginForNormalCallBack(this, m_fResidenceTime, StartExecute);
	}

	public override void Release()
	{
		TimeCallBack.StopAllSelf(this);
		base.Release();
	}

	void StartExecute(object iTarget)
	{
		m_tweenAlpha = TweenAlpha.Begin(gameObject, m_fOutTime, 0.0f);
		// When the fade finishes, OnFinished hides the whole notice object.
		EventDelegate.Add(m_tweenAlpha.onFinished, OnFinished);
	}

	public void ShowLastNotice()
	{
		gameObject.SetActive(false);
	}

	public void OnFinished()
	{
		gameObject.SetActive(false);		
	}


	public void Setup(string str)
	{
        if (str == null)
		{
			return;
		}
	   
		gameObject.SetActive(true);

		if (m_ulableTxt != null)
		{
			m_ulableTxt.text = str;

			if (m_uiTable != null)
			{
				m_uiTable.Reposition();
			}
		}
	}
}
