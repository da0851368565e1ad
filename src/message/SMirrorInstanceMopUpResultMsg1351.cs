/*
 * Sends three protobuf-net fields: a required bool, a repeated ItemPair list and an optional int
 * that is left off the wire when it is 0.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SMirrorInstanceMopUpResultMsg1351")]
    public class SMirrorInstanceMopUpResultMsg1351 : IExtensible
    {
        /// <summary>
        /// A required bool, written as 08 01 for true and 08 00 for false.
        /// </summary>
        private bool _result;
        private int _lastInstanceId;
        private IExtension extensionObject;
        /// <summary>
        /// Never null; decoded ItemPair records are added to it in wire order, and zero items write
        /// nothing, so a reader cannot tell an empty list from one that was never sent.
        /// </summary>
        private readonly List<ItemPair> _items = new List<ItemPair>();
        
        [ProtoMember(1, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }
        
        [ProtoMember(2, Name="items", DataFormat=DataFormat.Default)]
        public List<ItemPair> items
        {
            get
            {
                return this._items;
            }
        }
        
        /// <summary>
        /// With DefaultValue(0), a 0 is skipped on write and stays 0 on read, so 0 and absent look
        /// the same; the value 12 is written as 18 0C.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="lastInstanceId", DataFormat=DataFormat.TwosComplement)]
        public int lastInstanceId
        {
            get
            {
                return this._lastInstanceId;
            }
            set
            {
                this._lastInstanceId = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
