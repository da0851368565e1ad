/*
 * Declares a protobuf-net message with two required strings, petId at tag 1 and petName at tag 2,
 * each written as length-prefixed UTF-8.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"CModifyGhostPetName1098")]
            public class CModifyGhostPetName1098 : IExtensible
            {
                  private string _petId;
                [ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = DataFormat.Default)]
                  public string petId
                  {
                      get { return _petId; }
                      set { _petId = value; }
                  }
                  private string _petName;
                /// <summary>
                /// Because the field is required, it is written even when the string is empty;
                /// renumbering tag 2 would leave older peers' values unread.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name=@"petName", DataFormat = DataFormat.Default)]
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
