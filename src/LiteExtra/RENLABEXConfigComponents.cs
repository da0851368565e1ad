/// <summary>
/// Callback contract for creating, removing, sizing and placing list-item GameObjects, plus
/// LiteExtra contracts for named camera filters applied to a Material with a Vector4 and for
/// receivers of an effect Material.
/// </summary>
public interface RENLABEXListNumControlComponents
{
    UnityEngine.Vector2 GetObjUiWidget(UnityEngine.GameObject obj);

    int GetObjUiType(UnityEngine.GameObject obj);

    UnityEngine.GameObject SetupObj(int index);

    void RemoveObj(UnityEngine.GameObject panel);

    UnityEngine.Vector3 GetPos(UnityEngine.GameObject obj);

    void SetPos(UnityEngine.GameObject obj, UnityEngine.Vector3 pos);
}

namespace LiteExtra
{
    public interface ICameraFilter
    {
        string Name { get; }

        void ToFilter(UnityEngine.Material _Material, UnityEngine.Vector4 _Coord);

    }

    public interface IEffectMaterial
    {
        void Set(UnityEngine.Material _EffectMaterial);
    }

}
