/*
 * Declares a protobuf-net contract with three required fields: a string petId at tag 1 and two
 * ints at tags 2 and 3. The tag numbers, not the property names, define the wire format.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"CFeedGhostPetExpItem1100")]
            public class CFeedGhostPetExpItem1100 : IExtensible
            {
                  private string _petId;
                [ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = DataFormat.Default)]
                  public string petId
                  {
                      get { return _petId; }
                      set { _petId = value; }
                  }
                  private int _feedItemId;
                /// <summary>
                /// TwosComplement writes the int as a plain varint, so 5 takes one byte but any
                /// negative value takes ten.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name=@"feedItemId", DataFormat = DataFormat.TwosComplement)]
                  public int feedItemId
                  {
                      get { return _feedItemId; }
                      set { _feedItemId = value; }
                  }
                  private int _feedNum;
                [ProtoMember(3, IsRequired = true, Name=@"feedNum", DataFormat = DataFormat.TwosComplement)]
                  public int feedNum
                  {
                      get { return _feedNum; }
                      set { _feedNum = value; }
                  }
            private IExtension extensionObject;
            /// <summary>
            /// protobuf-net calls this to store fields with unknown tags, creating the store only
            /// when createIfMissing is true, so those fields survive a read and rewrite.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
