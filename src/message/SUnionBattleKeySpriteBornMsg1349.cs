/*
 * Sends three required fields: two ints and a Vector2Msg position nested as a length-delimited
 * sub-message in field 3.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SUnionBattleKeySpriteBornMsg1349")]
    public class SUnionBattleKeySpriteBornMsg1349 : IExtensible
    {
        private int _spriteId;
        private int _type;
        /// <summary>
        /// Null until it is set or decoded; unlike the two ints, it has no zero value of its own.
        /// </summary>
        private Vector2Msg _pos;
        private IExtension extensionObject;
        
        /// <summary>
        /// Always written; spriteId 7 becomes 08 07.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="spriteId", DataFormat=DataFormat.TwosComplement)]
        public int spriteId
        {
            get
            {
                return this._spriteId;
            }
            set
            {
                this._spriteId = value;
            }
        }
        
        /// <summary>
        /// Always written under key 10; type 1 becomes 10 01.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        
        /// <summary>
        /// Written under key 1A, with the nested message's length ahead of its bytes.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="pos", DataFormat=DataFormat.Default)]
        public Vector2Msg pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
