/*
 * Protobuf contract pairing a required integer id (field 1) with a required boolean result (field
 * 2). Both are always written, so a zero id and a false result still go on the wire.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SBuyVIPPackageResultMsg1180")]
    public class SBuyVIPPackageResultMsg1180 : IExtensible
    {
        private int _id;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// DataFormat.Default encodes a bool as a one-byte varint holding 0 or 1, so this field
        /// costs two bytes including its tag.
        /// </summary>
        private bool _result;

        [ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
