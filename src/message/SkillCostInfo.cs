/*
 * Declares a protobuf-net contract for a skill cost: a type code, an optional value type, and the
 * value itself kept as a string.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillCostInfo")]
    public class SkillCostInfo : pb::IExtensible {
        private int _costType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"costType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int costType {
            get { return _costType; }
            set { _costType = value; }
        }

        private int _valueType;
        /// <summary>
        /// Optional with DefaultValue(0): a value type of 0 is never written, and a missing field
        /// reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"valueType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int valueType {
            get { return _valueType; }
            set { _valueType = value; }
        }

        private string _value;
        /// <summary>
        /// Stored as a string, so any numeric reading of it is left to the code that consumes the
        /// message. It starts as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value {
            get { return _value; }
            // Inside the setter, value is the implicit setter parameter, not this property, so the
            // assignment stores the incoming string.
            set { _value = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
