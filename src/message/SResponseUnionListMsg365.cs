/*
 * Returns a list of UnionInfo entries as repeated field 1, along with an optional limitDayNum int
 * at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"SResponseUnionListMsg365")]
    public partial class SResponseUnionListMsg365 : IExtensible
    {
        public SResponseUnionListMsg365() {}
        
        private readonly List<UnionInfo> _unionInfo = new List<UnionInfo>();
        [ProtoMember(1, Name=@"unionInfo", DataFormat = DataFormat.Default)]
        public List<UnionInfo> unionInfo
        {
            get { return _unionInfo; }
        }
  
        /// <summary>
        /// Omitted on write when it is 0, and left at 0 when a reader sees no tag 2. A limit of 0
        /// and no limit sent therefore decode the same way.
        /// </summary>
        private int _limitDayNum = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"limitDayNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int limitDayNum
        {
            get { return _limitDayNum; }
            set { _limitDayNum = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
