/*
 * Declares a protobuf-net contract describing one organ entry. Its model id, position, state,
 * subtype, two ownership fields and sprite id are always written. The fight, belongName and
 * pointValue fields are optional and are skipped while they hold their defaults. Field numbers run
 * from 1 to 10 and are the only thing that identifies a value on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WorldOrganPosInfoMsg")]
    public class WorldOrganPosInfoMsg : pb::IExtensible {
        private int _organModelId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"organModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organModelId {
            get { return _organModelId; }
            set { _organModelId = value; }
        }

        private Vector2Msg _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg pos {
            get { return _pos; }
            set { _pos = value; }
        }

        private int _state;
        /// <summary>
        /// state is a raw int with no enum behind it in this code, so its values are not checked
        /// here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state {
            get { return _state; }
            set { _state = value; }
        }

        private int _subType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int subType {
            get { return _subType; }
            set { _subType = value; }
        }

        private int _belongType;
        /// <summary>
        /// belongType, belongValue and the optional belongName travel as separate fields, so
        /// nothing in this class keeps them consistent with each other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"belongType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int belongType {
            get { return _belongType; }
            set { _belongType = value; }
        }

        private int _belongValue;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"belongValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int belongValue {
            get { return _belongValue; }
            set { _belongValue = value; }
        }

        private int _spriteId;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId {
            get { return _spriteId; }
            set { _spriteId = value; }
        }

        private bool _fight;
        /// <summary>
        /// DefaultValue(false) means false is never written. Only true puts field 8 on the wire,
        /// and a reader sees false when it is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"fight", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
        public bool fight {
            get { return _fight; }
            set { _fight = value; }
        }

        /// <summary>
        /// Initialized to the same empty string named in DefaultValue. An unset name is therefore
        /// not written, and a decoded message without field 9 still holds an empty string, not
        /// null.
        /// </summary>
        private string _belongName = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"belongName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string belongName {
            get { return _belongName; }
            set { _belongName = value; }
        }

        private int _pointValue;
        /// <summary>
        /// Skipped when 0, like the other optional fields, so a reader cannot tell 0 from absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"pointValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int pointValue {
            get { return _pointValue; }
            set { _pointValue = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
