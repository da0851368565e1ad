/*
 * Scales an effect hierarchy by one factor. The factor applies to the root's local scale, each
 * particle system's start size, start speed and gravity, any legacy emitter's local velocity, and
 * each light's range. Start records the base values once, as ';'-joined strings in filelist and as
 * floats in lightlist. Update writes fScale to Scale every frame, and the setter recomputes from
 * those bases only when the factor changes, so repeated scaling never compounds. fScale is stored
 * in XML as effscale.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace TT {
    public class ScaleParticle : TEffectBase {
        /// <summary>
        /// Base local scale captured in Start; the setter multiplies this base rather than the
        /// current scale.
        /// </summary>
        public Vector3 oldscale = new Vector3();
        #region _Scale
        // Scale 值
        private float _scale;
        // Scale get set 方法
        public float Scale {
            get { return _scale; }
            set {
                // _scale starts at 0, so the first Update with any non-zero fScale applies.
                // Example: a recorded start size of 0.5 with scale 2 becomes 1.0.
                if (value != _scale)
                {
                    _scale = value;

                    this.transform.localScale = oldscale * value;

                    foreach (KeyValuePair<Transform, string> kv in filelist)
                    {
                        // A string has six parts only for objects that had a ParticleEmitter when
                        // recorded, and only then does the emitter branch read parts 3 to 5.
                        string[] strs = kv.Value.Split(';');
                        // float.Parse uses the current culture, the same one ToString used when
                        // recording, so the round trip holds within a run.
                        kv.Key.GetComponent<ParticleSystem>().startSize = float.Parse(strs[0]) * value;
                        kv.Key.GetComponent<ParticleSystem>().startSpeed = float.Parse(strs[1]) * value;
                        kv.Key.GetComponent<ParticleSystem>().gravityModifier = float.Parse(strs[2]) * value;
                        if (kv.Key.GetComponent<ParticleSystem>().GetComponent<ParticleEmitter>() != null)
                        {

                            kv.Key.GetComponent<ParticleSystem>().GetComponent<ParticleEmitter>().localVelocity = new Vector3(float.Parse(strs[3]) * value, float.Parse(strs[4]) * value, float.Parse(strs[5]) * value);

                            Debug.LogError("wwwwxxxxx");
                        }

                    }
                    foreach (KeyValuePair<Transform, float> kv in lightlist)
                    {
                        kv.Key.GetComponent<Light>().range = kv.Value * value;

                    }

                }
            }
        }
        #endregion

        void Awake() {
            // Tags this component's effect type before any Start runs.
            mEffectType = TEffectScriptType.TEffectScriptType_ScaleEffect;

        }

        public float fScale =1;
        Dictionary<Transform, string> filelist = new Dictionary<Transform, string>();
        Dictionary<Transform, float> lightlist = new Dictionary<Transform, float>();


        // 加载配置
        public override void GetValue(XmlElement ele) {
            fScale = float.Parse(ele.GetAttribute("effscale"), System.Globalization.CultureInfo.InvariantCulture);
            base.GetValue (ele);
        }



        void RecordScale(Transform ts)
        {


            if(ts.GetComponent<Light>()){
                
                // Dictionary.Add throws for a transform already present, so RecordScale must run
                // only once per hierarchy, as Start does.
                lightlist.Add(ts, ts.GetComponent<Light>().range);

            }

            if (ts.GetComponent<ParticleSystem>() != null)
            {

                if (ts.GetComponent<ParticleSystem>().GetComponent<ParticleEmitter>() != null)
                {


                    filelist.Add(ts, (ts.GetComponent<ParticleSystem>().startSize.ToString() + ";" + 
                        ts.GetComponent<ParticleSystem>().startSpeed.ToString() + ";" +
                        ts.GetComponent<ParticleSystem>().gravityModifier.ToString() + ";" +
                        ts.GetComponent<ParticleSystem>().GetComponent<ParticleEmitter>().localVelocity.x.ToString()+ ";" +
                        ts.GetComponent<ParticleSystem>().GetComponent<ParticleEmitter>().localVelocity.y.ToString()+ ";" +
                        ts.GetComponent<ParticleSystem>().GetComponent<ParticleEmitter>().localVelocity.z.ToString()));

                }
                else
                {
                    filelist.Add(ts, (ts.GetComponent<ParticleSystem>().startSize.ToString() + ";" +
                        ts.GetComponent<ParticleSystem>().startSpeed.ToString() + ";" +
                        ts.GetComponent<ParticleSystem>().gravityModifier.ToString() ));

                }

            }


            // Recurses through all descendants, so nested particle systems and lights are scaled
            // too.
            foreach (Transform tc in ts)
            {
                RecordScale(tc);
            }
        }


        // 保存配置
        public override void SaveValue(XmlElement ele) {
            // Invariant culture keeps the saved number readable whatever the machine's locale,
            // matching the parse in GetValue.
            ele.SetAttribute("effscale", fScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
            base.SaveValue (ele);
        }

        // Use this for initialization
        void Start() {
            oldscale = this.transform.localScale;
            RecordScale(this.transform);
        }

        // Update is called once per frame
        void Update() {
            Scale = fScale;
        }
    }
}
