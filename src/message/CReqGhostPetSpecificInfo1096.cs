/*
 * Declares a protobuf-net message holding one required string id at tag 1, plus a lazily created
 * store for unrecognized wire fields.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"CReqGhostPetSpecificInfo1096")]
            public class CReqGhostPetSpecificInfo1096 : IExtensible
            {
                  private string _id;
                /// <summary>
                /// With no initializer, id is null until assigned or deserialized.
                /// </summary>
                [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.Default)]
                  public string id
                  {
                      get { return _id; }
                      set { _id = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
