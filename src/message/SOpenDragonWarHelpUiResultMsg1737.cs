/*
 * Protobuf-net contract with one required int, currState, at tag 1. It is the only field, so an
 * encoded instance is key byte 08 followed by the varint.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SOpenDragonWarHelpUiResultMsg1737")]
    public class SOpenDragonWarHelpUiResultMsg1737 : global::ProtoBuf.IExtensible
    {
        public SOpenDragonWarHelpUiResultMsg1737() { }

        private int _currState;

        /// <summary>
        /// IsRequired writes currState 0 as 08 00. No range is checked, so any int from a peer is
        /// stored.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currState
        {
            get { return _currState; }
            set { _currState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
