/*
 * Protobuf contract pairing a required txtDataId at field 1 with a repeated list of strings at
 * field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SWorldBossMsg1189")]
    public class SWorldBossMsg1189 : IExtensible
    {
        private int _txtDataId;

        [ProtoMember(1, IsRequired = true, Name = @"txtDataId", DataFormat = DataFormat.TwosComplement)]
        public int txtDataId
        {
            get { return _txtDataId; }
            set { _txtDataId = value; }
        }

        /// <summary>
        /// Each string is written as its own field-2 record, UTF-8 encoded with a length prefix, in
        /// list order. The receiver gets them back in that same order, and an empty list sends
        /// nothing.
        /// </summary>
        private readonly List<string> _mParams = new List<string>();

        [ProtoMember(2, Name = @"mParams", DataFormat = DataFormat.Default)]
        public List<string> mParams
        {
            get { return _mParams; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
