/*
 * Protobuf-net contract that pairs a required bool under tag 1 with a repeated list of
 * ExplorePointInfo entries under tag 2. Unknown tags land in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"BGetExploreAreaResultMsg405")]
  [Serializable]
  public class BGetExploreAreaResultMsg405 : IExtensible
  {
    private bool _result;
    private readonly List<ExplorePointInfo> _pointInfo = new List<ExplorePointInfo>();
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// The list is get-only and created with the object, so it is never null. Deserialization adds
    /// entries to this same instance, and an empty list writes nothing for tag 2.
    /// </summary>
    [ProtoMember(2, Name = @"pointInfo", DataFormat = DataFormat.Default)]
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
