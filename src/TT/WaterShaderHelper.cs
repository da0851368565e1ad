/*
 * Drives a water material each frame. It turns on the main camera's depth texture, scrolls three
 * texture offsets over time and passes a light direction to the shader. The light is a Transform
 * found by the name in sunname, which GetValue reads from XML and SaveValue writes back. ReInit,
 * run at Start, looks that name up, and when no light is set a fixed direction is used instead.
 */
using System.Xml;
using UnityEngine;

namespace TT
{
    public class WaterShaderHelper : TEffectBase
    {
        public float scrollSpeed = 0.01f;
        public Transform lightDir;
        public string sunname;

        public override void GetValue(XmlElement ele)
        {
            sunname = ele.GetAttribute("sunname");
            base.GetValue(ele);
        }

        public override void ReInit()
        {
            base.ReInit();
            // When no object has that name, lightDir keeps its earlier value and only an error is
            // logged.
            if (GameObject.Find(sunname)!=null)
            {
                lightDir = GameObject.Find(sunname).transform;
            }
            else
            {
                Debug.LogError("找不到名字为" + sunname + "的方向光");
            }           
        }

        public override void SaveValue(XmlElement ele)
        {
            ele.SetAttribute("sunname", sunname);
            base.SaveValue(ele);
        }

        void Start()
        {
            ReInit();
        }

        void Update()
        {
            UpdateDepthTexture();
            UpdateUV();

            Material m = GetComponent<Renderer>().material;
            m.shader.maximumLOD = 600;
            if (lightDir)
            {
                // Keeps sunname matching the assigned light, so a Transform set directly is saved
                // under its current name.
                sunname = lightDir.name;
                m.SetVector("_WorldLightDir", lightDir.forward);
            }
            else
            {
                m.SetVector("_WorldLightDir", new Vector3(0.7f, 0.7f, 0));
            }
        }

        public void UpdateDepthTexture()
        {
            if (GetComponent<Renderer>() != null
                && GetComponent<Renderer>().material != null
                && GetComponent<Renderer>().material.shader != null
                && GetComponent<Renderer>().material.shader.isSupported
                && Camera.main != null)
            {
                Camera main = Camera.main;
                main.depthTextureMode |= DepthTextureMode.Depth;
            }
        }

        void UpdateUV()
        {
            // Example: at Time.time 100 with speed 0.01 the offset is 1, so _HeightTex moves to
            // (-1, 1), _HeightTex1 to (1, -1) and _MainTex to (1, 1).
            float offset = Time.time*scrollSpeed;
            GetComponent<Renderer>().material.SetTextureOffset("_HeightTex", new Vector2(offset/-1.0f, offset));
            GetComponent<Renderer>().material.SetTextureOffset("_HeightTex1", new Vector2(offset/1.0f, -offset));
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
        }
    }
}
