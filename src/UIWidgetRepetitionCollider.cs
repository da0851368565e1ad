/*
 * 用这个来响应UIWidget的多重碰撞体的切换
 * */

using UnityEngine;

[AddComponentMenu("NGUI/UI/Repetition Collider")]
public class UIWidgetRepetitionCollider : UIWidget
{  

    /// <summary>
    /// Linked object whose clicks this widget forwards as its own onClick.
    /// </summary>
    private GameObject objParCollider = null;


    /// <summary>
    /// Handle the specified go with its par collider
    /// </summary>
    public void SetUpColiider(GameObject ParCollider)
    {
        // Removing the old handler first means that calling this twice with the same object still
        // leaves one subscription; null just unlinks.
        if (objParCollider != null)
        {
            UIEventListener.Get(objParCollider).onClick -= OnClickObj;
            
        }
        objParCollider = ParCollider;
        if (objParCollider != null)
        {
            UIEventListener.Get(objParCollider).onClick += OnClickObj;
           
        }
    }

    /// <summary>
    /// Raises the click obj event.
    /// </summary>
    /// <param name='go'>
    /// Object.
    /// </param>
    private void OnClickObj(GameObject go)
    {
        if (objParCollider == null)
            return;

        // The handler removes itself before forwarding, so another forward needs SetUpColiider
        // again; the linked object is passed as the click argument.
        UIEventListener.Get(objParCollider).onClick -= OnClickObj;
        
        // 只允许触发一次
        if (UIEventListener.Get(gameObject).onClick != null)
            UIEventListener.Get(gameObject).onClick(objParCollider);

    }





    protected override void OnDisable()
    {
        base.OnDisable();


        // The link is kept but unsubscribed, so re-enabling does not restore forwarding without
        // another SetUpColiider call.
        if (objParCollider != null)
        {
            UIEventListener.Get(objParCollider).onClick -= OnClickObj;
           
        }


    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (objParCollider != null)
        {
            UIEventListener.Get(objParCollider).onClick -= OnClickObj;

        }
    }



   
}
