/*
 * Defines a protobuf-net message with a required integer bossId and a required string bossName;
 * SUpdateMirrorInstanceProgressMsg965 has fields of the same names as optional tags 4 and 5.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SMirrorInstanceBossBornMsg966")]
    public class SMirrorInstanceBossBornMsg966 : global::ProtoBuf.IExtensible {
        private int _bossId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bossId {
            get { return _bossId; }
            set { _bossId = value; }
        }

        private string _bossName;

        /// <summary>
        /// bossName has no initializer here, so it stays null until it is assigned or read, unlike
        /// the empty-string default in the progress message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"bossName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string bossName {
            get { return _bossName; }
            set { _bossName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
