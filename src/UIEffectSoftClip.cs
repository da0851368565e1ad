/*
 * Each update, unless paused or lacking a root, converts the panel's clip region into world-space
 * min/max corners and writes them as "_Area" onto the shared material of each child renderer in
 * the render queue.
 */
using UnityEngine;

public class UIEffectSoftClip : UIWidget
{
    private bool mPauseEffectSoftClip = false;
    private Renderer mPreRender = null;

    protected override void OnInit()
    {
        base.OnInit();
        this.width = 2;
        this.height = 2;
    }

    public bool PauseEffectSoftClip
    {
        get { return this.mPauseEffectSoftClip; }
        set { this.mPauseEffectSoftClip = value; }
    }

    /// <summary>
    /// Turns the centre/size region into corners, e.g. centre (0,0) and size (200,100) give
    /// (-100,-50,100,50), then scales them by 2/activeHeight and offsets them by the panel
    /// position.
    /// </summary>
    private Vector4 CalcClipArea()
    {
        Vector4 region = this.panel.finalClipRegion;
        var bounds = new Vector4(
           region.x - region.z / 2.0f,
           region.y - region.w / 2.0f,
           region.x + region.z / 2.0f,
           region.y + region.w / 2.0f);

        Vector3 uiPos = this.panel.transform.position;
        float uiWidth = 2.0f;
        float coef = uiWidth / this.root.activeHeight;

        return new Vector4(
           uiPos.x + bounds.x * coef,
           uiPos.y + bounds.y * coef,
           uiPos.x + bounds.z * coef,
           uiPos.y + bounds.w * coef);
    }
    private void Clip()
    {
        if (this.rendererQueueChildren == null)
        {
            return;
        }
        var v = CalcClipArea();
        for (int i= 0; i < this.rendererQueueChildren.Length; i++ )
        {
            // Skips a renderer identical to the one just handled, so adjacent duplicate entries
            // are set only once.
            if (this.mPreRender == this.rendererQueueChildren[i])
            {
                continue;
            }
            if(this.rendererQueueChildren[i] == null)
            {
                continue;
            }

            this.mPreRender = this.rendererQueueChildren[i];
            Material mat = this.rendererQueueChildren[i].sharedMaterial;
            if (mat != null)
            {        
                // Writing to sharedMaterial changes every renderer that uses this material.
                mat.SetVector("_Area", v);
            }
        }
        // Cleared so the next pass starts with no previous renderer.
        this.mPreRender = null;
    }
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (this.mPauseEffectSoftClip)
        {
            return;
        }
        if (this.root == null)
        {
            return;
        }
        this.Clip();
    }
}
