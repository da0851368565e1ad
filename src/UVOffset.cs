/*
 * Exposes a renderer material's tiling and offset for one named texture property; setting either
 * property writes straight to the material. On enable it picks the material and reads the current
 * values back.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class UVOffset : MonoBehaviour
{
  [LiteExtra.ReadOnlyInInspector] public Material material;

  public string textureName = "_MainTex";

  private Vector2 _tiling = Vector2.zero;
  [SerializeField] public Vector2 tiling
  {
    set
    {
      _tiling = value;
      material.SetTextureScale (textureName, _tiling);
    }
    get { return _tiling; }
  }
  private Vector2 _offset = Vector2.zero;
  [SerializeField] public Vector2 offset
  {
    set
    {
      _offset = value;
      material.SetTextureOffset (textureName, _offset);
    }
    get { return _offset; }
  }
  private void OnEnable()
  {
    var _renderer = (Renderer)GetComponent (typeof(Renderer));
    // In the editor the shared material is edited, so changes reach every renderer that uses it;
    // at runtime renderer.material gives this renderer its own instance.
    if (Application.isEditor)
      material = _renderer.sharedMaterial;
    else
      material = _renderer.material;
    if (material != null)
    {
      // Goes through the setters, so the values just read are written back to the material.
      offset = material.GetTextureOffset (textureName);
      tiling = material.GetTextureScale (textureName);
      _offset = offset;
      _tiling = tiling;
    }
  }
}
