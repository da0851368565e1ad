/*
 * Defines a protobuf message with one required antiqueId string, two optional ints and a repeated
 * list of strings. protobuf-net binds each member to the wire by its ProtoMember tag, not by its
 * place in the source, so tags 1 to 4 fix the layout that peers must share. Tags this class does
 * not declare are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAuthenticateAntiqueMsg467")]
  public class CAuthenticateAntiqueMsg467 : global::ProtoBuf.IExtensible
  {
    public CAuthenticateAntiqueMsg467() {}
    
    private string _antiqueId;
    /// <summary>
    /// Required, so protobuf-net writes this field on every serialization whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private int _bagType = default(int);
    /// <summary>
    /// Optional with DefaultValue 0, so 0 is never written, and a reader that finds no tag 2 leaves
    /// the field at 0; an explicit 0 and a missing value decode the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Getter-only and created once, so protobuf-net fills this same list on deserialization by
    /// appending each tag-4 entry. Reading into an already populated object therefore adds ids
    /// rather than replacing them, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _antiqueIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(4, Name=@"antiqueIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> antiqueIds
    {
      get { return _antiqueIds; }
    }
  
    /// <summary>
    /// Created only when GetExtensionObject is called with createIfMissing true; it holds
    /// undeclared tags so a read-then-write round trip keeps them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
