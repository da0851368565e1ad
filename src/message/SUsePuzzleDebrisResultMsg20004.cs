/*
 * Carries two repeated int lists, allDebrisList and currDebrisList, at tags 1 and 2. Neither is
 * packed, so each element is written as its own tag-plus-varint pair.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUsePuzzleDebrisResultMsg20004")]
  public partial class SUsePuzzleDebrisResultMsg20004 : global::ProtoBuf.IExtensible
  {
    public SUsePuzzleDebrisResultMsg20004() {}
    
    /// <summary>
    /// Read-only list filled in place on deserialization, and duplicates are kept as sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _allDebrisList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allDebrisList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> allDebrisList
    {
      get { return _allDebrisList; }
    }
  
    /// <summary>
    /// Independent of allDebrisList; nothing checks that its entries also appear there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _currDebrisList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"currDebrisList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> currDebrisList
    {
      get { return _currDebrisList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
