/*
 * Pairs two required ints as one element of the enter-count update list; both are written even
 * when 0, so each record takes at least four bytes.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="UnionBattleEnterNumInfo")]
    public class UnionBattleEnterNumInfo : IExtensible
    {
        private int _unionId;
        private int _unionEnterNum;
        private IExtension extensionObject;
        
        [ProtoMember(1, IsRequired=true, Name="unionId", DataFormat=DataFormat.TwosComplement)]
        public int unionId
        {
            get
            {
                return this._unionId;
            }
            set
            {
                this._unionId = value;
            }
        }
        
        /// <summary>
        /// A negative count would cost ten varint bytes under TwosComplement; 25 is written as 10
        /// 19.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="unionEnterNum", DataFormat=DataFormat.TwosComplement)]
        public int unionEnterNum
        {
            get
            {
                return this._unionEnterNum;
            }
            set
            {
                this._unionEnterNum = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
