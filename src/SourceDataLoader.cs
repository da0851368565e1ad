/*
 * Looks up a SourceData entry by id, loads its asset and instantiates it as a child at local zero
 * position with unit scale. With LoadWhenAwaked set, it loads on Awake and then removes only this
 * component.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX;
using RENLABEX.Data;

public class SourceDataLoader : MonoBehaviour
{
    public int SourceDataId;
	
	public bool LoadWhenAwaked = false;

    // Use this for initialization
	void Awake()
	{
		if(LoadWhenAwaked)
		{
			Load();
			// Destroy(this) removes the component, not the GameObject; the load callback uses the
			// captured aParent, not this component's transform.
			Destroy(this);
		}
	}

    public void Load()
    {
		SourceData aSourceData = null;
		Transform aParent = transform;

        if(AData<SourceData>.Dict.TryGetValue(SourceDataId, out aSourceData) && aSourceData != null)
        {
			aSourceData.LoadPrivate((UnityEngine.Object _Obj) => 
			    {
				if (_Obj == null)
				    return;

				// If the asset is not a GameObject, the cast yields null and the instantiated copy
				// is left unparented.
				GameObject aGO = Instantiate(_Obj) as GameObject;

				if (aGO != null)
				{
					aGO.transform.parent        = aParent;
					aGO.transform.localPosition = Vector3.zero;
					aGO.transform.localScale    = Vector3.one;
				}
			});
        }

    }
}
