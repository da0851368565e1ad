/*
 * A protobuf-net contract with one optional string in field 1 and a store for unknown fields;
 * protobuf-net reads and writes it through the attributes alone.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="BVoiceUnionMemberInvitation1345")]
    public class BVoiceUnionMemberInvitation1345 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an empty name is left off the wire, and a
        /// read that finds no field 1 still leaves "".
        /// </summary>
        private string _inviterName = "";
        
        [ProtoMember(1, IsRequired=false, Name="inviterName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string inviterName
        {
            get
            {
                return this._inviterName;
            }
            set
            {
                this._inviterName = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
