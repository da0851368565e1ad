/*
 * Pairs a required int in field 1 with a repeated list of UnionBattleCreateInfo records in field
 * 2, each sent as a length-delimited sub-message.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SReponseUnionBattleCreateResultMsg1365")]
    public class SReponseUnionBattleCreateResultMsg1365 : IExtensible
    {
        private int _type;
        private IExtension extensionObject;
        /// <summary>
        /// Read-only and created up front; merging data into an instance that already holds entries
        /// adds to them and does not replace them.
        /// </summary>
        private readonly List<UnionBattleCreateInfo> _unionBattleList = new List<UnionBattleCreateInfo>();
        
        /// <summary>
        /// Always written; type 2 is written as 08 02, and a 0 is still sent.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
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
        
        [ProtoMember(2, Name="unionBattleList", DataFormat=DataFormat.Default)]
        public List<UnionBattleCreateInfo> unionBattleList
        {
            get
            {
                return this._unionBattleList;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
