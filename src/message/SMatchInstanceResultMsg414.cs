/*
 * Protobuf-net contract with required matchType and instanceId under tags 1 and 2, an optional num
 * under tag 3, and a repeated list of MatchResultMemberInfo under tag 4. The code does not tie num
 * to the length of members, so each must be read on its own. Unknown tags go to the extension
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SMatchInstanceResultMsg414")]
  [Serializable]
  public class SMatchInstanceResultMsg414 : IExtensible
  {
    private int _matchType;
    private int _instanceId;
    private int _num;
    private readonly List<MatchResultMemberInfo> _members = new List<MatchResultMemberInfo>();
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"matchType", DataFormat = DataFormat.TwosComplement)]
    public int matchType
    {
      get { return _matchType; }
      set { _matchType = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }

    /// <summary>
    /// Optional with default 0, so num 0 is not written and a reader without tag 3 gets 0.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(3, IsRequired = false, Name = @"num", DataFormat = DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    /// <summary>
    /// Get-only list created with the object, so it is never null. Each tag 4 entry read from the
    /// wire is appended, and with zero members the tag does not appear at all.
    /// </summary>
    [ProtoMember(4, Name = @"members", DataFormat = DataFormat.Default)]
    public List<MatchResultMemberInfo> members
    {
      get { return _members; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
