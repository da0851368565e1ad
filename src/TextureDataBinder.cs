/*
 * Binds an NGUI texture to a SourceData entry by id, on Awake and again after end of frame on each
 * enable. It finds the UITexture and the nearest parent panel, logs unknown ids, and passes the
 * texture and entry to the panel's SetTexture. Without a panel nothing is set.
 */
using System.Collections;
using UnityEngine;
using LiteCommon.Coroutine;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;

public class TextureDataBinder : MonoBehaviour {

    public NGUIPanelBase spriteDesignerPanel;

	public UITexture bindTexture;

    public int dataID;

	void Awake()
	{
        ReplaceNow();
	}

	void OnEnable()
	{
        ReplaceCorotine();
	}

    public void ReplaceNow()
    {
		bindTexture = GetComponent<UITexture>();

		if (spriteDesignerPanel == null)
		{
			spriteDesignerPanel = GetComponentInParent<NGUIPanelBase>();
		}

        // This error is logged in builds as well, not only in the editor.
        if (!AData<SourceData>.Dict.ContainsKey(dataID))
        {
            string aParentName = spriteDesignerPanel == null ? "没有panel" : spriteDesignerPanel.name;
            LiteCommon.BLog.E("Source表中不包含此id  id：" + dataID + "      panel:" + aParentName + "     gameobject:" + this.gameObject.name);
            return;
        }

        // A dataID of zero or less, a missing UITexture or a missing panel leaves the texture
        // unchanged.
        if (bindTexture != null && dataID > 0 && spriteDesignerPanel != null)
        {
            SourceData aSourceData = null;

            if(!AData<SourceData>.Dict.TryGetValue(dataID, out aSourceData))
            {
				LiteCommon.BLog.E("Source表中不包含此id  id：" + dataID);
				return;
            }

			spriteDesignerPanel.SetTexture(bindTexture, aSourceData);
        }
    }


    public void ReplaceCorotine()
    {
        CoroutineManager.Instance.StartCoroutine(DoReplace());
    }

    IEnumerator DoReplace()
    {
        yield return new WaitForEndOfFrame();
        ReplaceNow();
    }
}
