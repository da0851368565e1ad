/*
 * Sets up the screen once at startup and dims the display after a period without touch input.
 * Awake registers the static instance, clears the asset cache, caps the resolution at a fixed
 * landscape height and sets the frame rate. Each frame, Update runs the idle check. After more
 * than 60 seconds without touches it lowers the brightness and forces other players' models, skill
 * effects and chat to hidden. The next touch restores both the brightness and the user's saved
 * choices.
 */
using UnityEngine;
using System.Runtime.InteropServices; //注意添加这个名字空间
using RENLABEX.Game;

public class Config:MonoBehaviour
{
	/// <summary>
	/// Holds the Config whose Awake ran last; Instance() returns it, and returns null before any
	/// Awake.
	/// </summary>
	private static Config instance = null;
	
	private const int L1FixedHeight = 720;

    /// <summary>
    /// Seconds of continuous no-touch time, summed from Time.deltaTime, before the screen dims.
    /// </summary>
    private const float MAX_NO_OPERATION_TIME = 60.0f;   //60f

    /// <summary>
    /// bDarkness is true while dimmed; fNoOperationTime only grows while not dimmed and drops to
    /// zero on any touch.
    /// </summary>
    bool bDarkness = false;
    float fNoOperationTime = 0f;


    /// <summary>
    /// Copies of the user's shielding settings taken when the screen dims, so waking restores their
    /// own choices instead of leaving everything hidden.
    /// </summary>
    private bool m_bShieldOtherPlayerModel = false;
    private bool m_bShieldOtherPlayerSkillEffects = false;
    private bool m_bShieldChatDialog = false;
    

    public static Config Instance()
    {
        return instance;
    }

    private void SetResolution( int _width, int _height )
    {
        try
        {
            // Only the height is tested: above 720, both sides scale by 720/height, which keeps
            // the aspect ratio. For example, 1920x1080 gives a factor of 0.667 and becomes
            // 1280x720. Smaller screens pass through unchanged.
            if ( _height > L1FixedHeight )
            {
                float factor = (float)L1FixedHeight / _height;
                _width = (int)( factor * _width );
                _height = (int)( factor * _height );
            }
            // Always fullscreen; an exception is logged rather than escaping Awake.
            Screen.SetResolution( _width, _height, true );
        }
        catch ( System.Exception )
        {
            LiteCommon.BLog.E( this, "设置分辨率时异常" );
        }
    }
	
	// Use this for initialization
	void Awake ()
	{
        // 清除资源缓存
        Caching.CleanCache();

		if( instance != null )
		{
            // A second Config replaces the first; the older instance is destroyed and an error is
            // logged.
            GameObject.Destroy( instance );
            LiteCommon.BLog.E( "Config is AddCompoent is Much More!" );
		}
		instance = this;
		/**setup resolution */
		if(Screen.width < Screen.height)
		{
			// The larger dimension is passed as the width, so a portrait 1080x1920 report becomes
			// 1920x1080 before scaling.
			SetResolution(Screen.height,Screen.width);
		}
		else
		{
			SetResolution(Screen.width,Screen.height);
		}
		
		//people think 30FPS was enough ,and 60FPS was more ,but game difference,but game show players the fight must be smooth,for comfortable
        Application.targetFrameRate = 30;
    }

    void UpdateScreenAutoDarkness()
    {
        Config configLocal = this;

        // The flag is cleared before ResetOtherPlayerConfig runs, because that method returns
        // early while bDarkness is true.
        if ( configLocal.bDarkness )
        {
            if ( Input.touchCount > 0 )
            {
                configLocal.bDarkness = false;
                configLocal.fNoOperationTime = 0;

                // -1 is Android's "no override" brightness, which hands control back to the system
                // setting.
                SetApplicationBrightnessTo(-1.0f);
                ResetOtherPlayerConfig();
            }
        }
        else
        {
            if ( Input.touchCount <= 0 )
            {
                configLocal.fNoOperationTime += Time.deltaTime;
                if ( configLocal.fNoOperationTime > MAX_NO_OPERATION_TIME )
                {
                    // The flag is set first because ShieldOtherPlayerConfig does nothing unless
                    // bDarkness is true.
                    configLocal.bDarkness = true;

                    SetApplicationBrightnessTo(0.1f);
                    ShieldOtherPlayerConfig();
                }
            }
            else
            {
                configLocal.fNoOperationTime = 0;
            }
        }
    }


    void ShieldOtherPlayerConfig()
    {
        if (!bDarkness)
        {
            return;
        }

        if (null == CGameMaster.Instance.LogicSetting.AudioConfigSetter)
        {
            return;
        }

        // Saves the current choices before forcing all three to hidden.
        m_bShieldOtherPlayerModel = CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldOtherPlayerModel;
        m_bShieldOtherPlayerSkillEffects = CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldOtherPlayerSkillEffects;
        m_bShieldChatDialog = CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldChatDialog;

        CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldOtherPlayerModel = true;
        CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldOtherPlayerSkillEffects = true;
        CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldChatDialog = true;
    }

    void ResetOtherPlayerConfig()
    {
        if ( bDarkness )
        {
            return;
        }

        if (null == CGameMaster.Instance.LogicSetting.AudioConfigSetter)
        {
            return;
        }

        CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldOtherPlayerModel = m_bShieldOtherPlayerModel;
        CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldOtherPlayerSkillEffects = m_bShieldOtherPlayerSkillEffects;
        CGameMaster.Instance.LogicSetting.AudioConfigSetter.ShieldChatDialog = m_bShieldChatDialog;
    }

	void Update ()
	{
	    UpdateScreenAutoDarkness();
	}
	
    /// <summary>
    /// Gets the current Android activity through UnityPlayer and posts the change to the UI thread,
    /// because Android window attributes are changed there. Brightness is a 0-1 fraction, or
    /// negative for the system default.
    /// </summary>
    void SetApplicationBrightnessTo(float Brightness)
    {
        AndroidJavaObject Activity = null;
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        cls_UnityPlayer.Dispose();
        Activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject window = null;
                AndroidJavaObject layoutParams = null;

                window = Activity.Call<AndroidJavaObject>("getWindow");
                layoutParams = window.Call<AndroidJavaObject>("getAttributes");
                layoutParams.Set<float>("screenBrightness", Brightness);
                // Changing the field alone does not update the window; setAttributes applies it.
                window.Call("setAttributes", layoutParams);
                layoutParams.Dispose();
                window.Dispose();
                // Activity is disposed inside the runnable, after its last use there.
                Activity.Dispose();
            }));
    }
}
