/*
 * Fills an NGUI label with text looked up by id with a parameter list, on Awake and again at end
 * of frame after each enable, and copies the result into an optional input's default text.
 */
using System.Collections;
using UnityEngine;
using LiteCommon.Coroutine;
using LiteExtra;

public class TxtDataBinder : MonoBehaviour {

	public UILabel bindLabel;

    public UIInput input;

    public int txtId;

    public string[] paramList = new string[] { };

	void Awake()
	{
        ReplaceNow();
	}

	void OnEnable()
	{
        ReplaceCoroutine();
	}

    public void ReplaceNow()
    {
        // An id of zero or less or a missing label leaves the text unchanged.
        if (bindLabel != null && txtId > 0)
        {
            bindLabel.text = CTools.GetTextByStrID(txtId, paramList);

            if (input != null)
            {
                input.defaultText = bindLabel.text;
            }
        }
    }

    public void ReplaceCoroutine()
    {
        CoroutineManager.Instance.StartCoroutine(DoReplace());
    }

    /// <summary>
    /// Repeats ReplaceNow's body after the frame wait instead of calling it.
    /// </summary>
    IEnumerator DoReplace()
    {
        yield return new WaitForEndOfFrame();

        if (bindLabel != null && txtId > 0)
        {
            bindLabel.text = CTools.GetTextByStrID(txtId, paramList);

            if (input != null)
            {
                input.defaultText = bindLabel.text;
            }
        }
    }
}
