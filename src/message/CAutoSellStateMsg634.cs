/*
 * Declares a protobuf-net message carrying two lists of ints, equipStates and dropStates, under
 * field numbers 1 and 2. Both lists are created with the object and exposed without setters, so
 * callers fill them with Add rather than replacing them. protobuf-net likewise adds decoded items
 * into the existing list.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CAutoSellStateMsg634")]
    public class CAutoSellStateMsg634 : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<int> _equipStates = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Not packed, so each element is written with its own tag and varint, and an empty list
        /// writes nothing. Deserializing into an instance that already holds items appends to them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"equipStates", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> equipStates
        {
            get { return _equipStates; }
        }

        private readonly global::System.Collections.Generic.List<int> _dropStates = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"dropStates", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> dropStates
        {
            get { return _dropStates; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
