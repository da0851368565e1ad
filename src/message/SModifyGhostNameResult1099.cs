/*
 * Declares a protobuf-net message with a required int resultCode and two optional strings, petId
 * and petName. In CModifyGhostPetName1098 the same two names are required; here they are optional
 * and start as "". A message carrying only resultCode therefore deserializes with both strings
 * empty rather than null.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SModifyGhostNameResult1099")]
            public class SModifyGhostNameResult1099 : IExtensible
            {
                  private int _resultCode;
                [ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = DataFormat.TwosComplement)]
                  public int resultCode
                  {
                      get { return _resultCode; }
                      set { _resultCode = value; }
                  }
                  /// <summary>
                  /// The initializer and DefaultValueAttribute agree on "", so an empty petId is
                  /// skipped on write and reads back unchanged.
                  /// </summary>
                  private string _petId = "";
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute("")]
                  public string petId
                  {
                      get { return _petId; }
                      set { _petId = value; }
                  }
                  private string _petName = "";
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"petName", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute("")]
                  public string petName
                  {
                      get { return _petName; }
                      set { _petName = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
