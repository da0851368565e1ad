/*
 * Protobuf-net contract that carries a required bool, a required organSpriteId and a repeated list
 * of ExplorePointInfo entries, under tags 1 to 3. Unknown tags are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"BSelectExploreAreaResultMsg407")]
  [Serializable]
  public class BSelectExploreAreaResultMsg407 : IExtensible
  {
    private bool _result;
    private int _organSpriteId;
    private readonly List<ExplorePointInfo> _pointInfo = new List<ExplorePointInfo>();
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// Written even when 0, because it is required. For example, organSpriteId 0 still puts a tag 2
    /// varint on the wire.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"organSpriteId", DataFormat = DataFormat.TwosComplement)]
    public int organSpriteId
    {
      get { return _organSpriteId; }
      set { _organSpriteId = value; }
    }

    /// <summary>
    /// The list is get-only and never null. Reading a message adds entries to the existing list
    /// instead of replacing it.
    /// </summary>
    [ProtoMember(3, Name = @"pointInfo", DataFormat = DataFormat.Default)]
    public List<ExplorePointInfo> pointInfo
    {
      get { return _pointInfo; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
