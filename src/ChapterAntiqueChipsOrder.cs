/*
 * Shows one antique-chip effect at a time and reports how long its animation lasts.
 * ShowActiveEffectIndex hides every chip, turns on the chip at the given index, and returns the
 * length read from the Animator at that same index, so the two arrays are matched slot by slot.
 */
using UnityEngine;

/// <summary>
/// 章节系统---古玩碎片----播放特效的顺序显示
/// </summary>
public class ChapterAntiqueChipsOrder : MonoBehaviour
{
    [Header("古董碎片特效")]
    public GameObject[] antiqueChips;

    [Header("古董碎片动画")]
    public Animator[] chipsEffectAnim;

    /// <summary>
    /// 只激活指定index碎片
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public float ShowActiveEffectIndex(int index)
    {
        HideAll();

        // An index past the end of the array or an empty slot leaves every chip hidden.
        if (index < antiqueChips.Length && antiqueChips[index] != null)
        {
            antiqueChips[index].SetActive(true);
        }

        return GetAnimationLenght(index);
    }

    private void HideAll()
    {
        for (int i = 0; i < antiqueChips.Length; i++)
        {
            if(antiqueChips[i] != null)
            {
                antiqueChips[i].SetActive(false);
            }
        }
    }

    private float GetAnimationLenght(int index)
    {
        float time = 0;
        // Returns 0 when the index has no animator slot; the larger of the current and next state
        // lengths on layer 0 also covers a transition that is in progress.
        if (index < chipsEffectAnim.Length && chipsEffectAnim[index] != null)
        {
            AnimatorStateInfo currentState = chipsEffectAnim[index].GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo nextState = chipsEffectAnim[index].GetNextAnimatorStateInfo(0);
            time = Mathf.Max( currentState.length, nextState.length);
        }
        return time;
    }
}
