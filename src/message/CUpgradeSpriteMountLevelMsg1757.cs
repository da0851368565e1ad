/*
 * Protobuf-net contract carrying one optional bool, isAutoBuy, at tag 1, which is false unless
 * set.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CUpgradeSpriteMountLevelMsg1757")]
    public class CUpgradeSpriteMountLevelMsg1757 : global::ProtoBuf.IExtensible
    {
        public CUpgradeSpriteMountLevelMsg1757() { }

        private bool _isAutoBuy;

        /// <summary>
        /// DefaultValue(false) with IsRequired false means false is not written at all. A false
        /// message is therefore empty, true encodes as 08 01, and readers missing tag 1 see false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"isAutoBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool isAutoBuy
        {
            get { return _isAutoBuy; }
            set { _isAutoBuy = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
