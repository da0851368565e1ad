/*
 * Protobuf-net contract with a required bool under tag 1, two required ints under tags 2 and 3,
 * and an optional planId under tag 4. The required fields are written even at their defaults,
 * while planId is dropped when 0. Unknown tags are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SSkillHexagramsUseResultMsg387")]
  [Serializable]
  public class SSkillHexagramsUseResultMsg387 : IExtensible
  {
    private bool _result;
    private int _skillId;
    private int _hexagramId;
    private int _planId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"skillId", DataFormat = DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }

    [ProtoMember(3, IsRequired = true, Name = @"hexagramId", DataFormat = DataFormat.TwosComplement)]
    public int hexagramId
    {
      get { return _hexagramId; }
      set { _hexagramId = value; }
    }

    /// <summary>
    /// With DefaultValue 0 and IsRequired false, planId 0 never reaches the wire. A receiver that
    /// reads no tag 4 sees 0, the same as an explicit 0.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name = @"planId", DataFormat = DataFormat.TwosComplement)]
    public int planId
    {
      get { return _planId; }
      set { _planId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
