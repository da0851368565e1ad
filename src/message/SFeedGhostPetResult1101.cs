/*
 * Declares a protobuf-net message with required resultCode and petId and two optional fields,
 * finalExpNum and a nested GhostPetSpecificInfo. protobuf-net skips the optional fields on write
 * when they hold their DefaultValueAttribute value. A reader therefore cannot tell a finalExpNum
 * of 0 from one that was never sent.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SFeedGhostPetResult1101")]
            public class SFeedGhostPetResult1101 : IExtensible
            {
                  private int _resultCode;
                [ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = DataFormat.TwosComplement)]
                  public int resultCode
                  {
                      get { return _resultCode; }
                      set { _resultCode = value; }
                  }
                  private string _petId;
                [ProtoMember(2, IsRequired = true, Name=@"petId", DataFormat = DataFormat.Default)]
                  public string petId
                  {
                      get { return _petId; }
                      set { _petId = value; }
                  }
                  private int _finalExpNum;
                /// <summary>
                /// With IsRequired false and a default of 0, a finalExpNum of 0 is left off the
                /// wire, and an absent field reads back as 0.
                /// </summary>
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"finalExpNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int finalExpNum
                  {
                      get { return _finalExpNum; }
                      set { _finalExpNum = value; }
                  }
                  private GhostPetSpecificInfo _specInfo;
                /// <summary>
                /// A null specInfo is omitted. When present, it is written as a length-prefixed
                /// sub-message using the GhostPetSpecificInfo contract declared with
                /// SGhostPetSpecificInfo1097.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"specInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(null)]
                  public GhostPetSpecificInfo specInfo
                  {
                      get { return _specInfo; }
                      set { _specInfo = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
