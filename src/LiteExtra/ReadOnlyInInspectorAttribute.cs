/*
 * A Unity PropertyAttribute with no members or data; it only marks what it is placed on.
 */
using UnityEditor;
using UnityEngine;

namespace LiteExtra
{
    public class ReadOnlyInInspectorAttribute : PropertyAttribute
    {
        public ReadOnlyInInspectorAttribute()
        {
        }
    }
}
