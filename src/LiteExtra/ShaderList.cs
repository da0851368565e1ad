/*
 * A component that only holds an inspector-assigned array of Shader references.
 */
using UnityEngine;

namespace LiteExtra
{
    [UnConfuseAll]
    public class ShaderList : MonoBehaviour
    {
        
        public Shader[] Shaders;
    }
}
