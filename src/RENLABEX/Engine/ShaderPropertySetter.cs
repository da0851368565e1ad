/*
 * Animates one float shader property on every child renderer from a start value to an end value
 * over a set time, starting when Setup is called.
 */
using RENLABEX;
using UnityEngine;
using UnityEngine.UI;

namespace RENLABEX.Engine
{
    public class ShaderPropertySetter : MonoBehaviour
    {

        Renderer[] _rs = null;
        int _propertyName;
        float _time;
        float _from = 0;
        float _to = 1;
        bool _start = false;
        float _timeRuning;

        void SetupMat()
        {
            _rs = GetComponentsInChildren<Renderer>();
        }

        public void Setup(string propertyName, float time, float from, float to)
        {        
            SetupMat();
            
            _propertyName = Shader.PropertyToID(propertyName);
            _time = time;
            _from = from;
            _to = to;
            _start = true;
            _timeRuning = 0;
        }


        // Update is called once per frame
        void Update()
        {
            if (!_start)
                return;

            _timeRuning += Time.deltaTime;

            // Lerp clamps the ratio to 0..1, so the last frame writes exactly _to. Example: time 2
            // going from 0 to 1 gives 0.25 after 0.5 s.
            float currentVal = Mathf.Lerp(_from, _to, _timeRuning / _time);

            if (_rs != null)
            {
                for (int i = 0; i < _rs.Length; i++)
                {
                    // Accessing material gives each renderer its own material instance. Renderers
                    // are collected only in Setup.
                    _rs[i].material.SetFloat(_propertyName, currentVal);
                }
            }
            if (_timeRuning >= _time)
            {
                _start = false;
            }
        }
    }
}
