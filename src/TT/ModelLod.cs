/*
 * Shows one of several level-of-detail models based on distance to the main camera. At intervals
 * gated by timer_lod, LateUpdate maps the distance to an index into lodmodels and writes it to
 * mCurLod. The setter calls SetLod only when the index changes, and SetLod activates that entry
 * and deactivates the rest. Start sets the interval from fLodCheckTime.
 */
using UnityEngine;

namespace TT
{
    public class ModelLod : TEffectBase
    {
        int _curlod;
        public int mCurLod
        {
            get
            {
                return _curlod;
            }
            set
            {
                // Because _curlod starts at 0, a first level of 0 triggers nothing, and the models
                // keep their scene activation until the level first changes.
                if (_curlod != value)
                {
                    _curlod = value;
                    SetLod(_curlod);
                }

            }
        }

        public GameObject[] lodmodels;
        public float fLodCheckTime = 1;
        public float fMaxDis = 100;
        public float fGrade = 1;
        TTimer timer_lod = new TTimer(1);

        void LateUpdate()
        {
            if (Camera.main == null)
            {
                return;
            }
            timer_lod.Update(Time.deltaTime);
            if (timer_lod.isReady() == false)
            {
                return;
            }
            timer_lod.Reset();
            float fDis = Vector3.Distance(Camera.main.transform.position, transform.position);
            // Lerp clamps its fraction to [0,1], so lvl runs from 0 to lodmodels.Length. Example:
            // with 3 models and fMaxDis 100, a distance of 50 gives 1.5, which is index 1. At 100
            // or beyond the index is 3, which matches no entry, so SetLod hides every model.
            float lvl = Mathf.Lerp(0, lodmodels.Length, Mathf.Max(0, fDis / fMaxDis));
            mCurLod = (int)lvl;
        }
        void SetLod(int c)
        {
            for (int i = 0; i < lodmodels.Length; ++i)
            {
                // mCurLod already equals c here, because the setter stores the value before
                // calling SetLod.
                if (i == mCurLod)
                {
                    if (lodmodels[i] != null)
                    {
                        lodmodels[i].SetActive(true);
                    }
                    else
                    {
                        Debug.LogError(this.transform.name + "LOD" + i.ToString() + "为空");
                    }

                }
                else
                {
                    if (lodmodels[i] != null)
                    {
                        lodmodels[i].SetActive(false);
                    }
                    else
                    {
                        Debug.LogError(this.transform.name + "LOD" + i.ToString() + "为空");
                    }
                }
            }
        }
        // Use this for initialization
        void Start()
        {
            timer_lod.SetTime(fLodCheckTime);
        }

        // Update is called once per frame
        void Update()
        {

        }


    }

}
