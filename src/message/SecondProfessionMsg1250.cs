/*
 * Declares protobuf-net data contracts that hold only state, read and written by the field numbers
 * in their ProtoMember attributes. SSecondProfessionListMsg1259 holds a repeated list of
 * SecondProfessionInfo beside two required scalars. SSecondProfessionInfoMsg1252 uses the same
 * numbers as SecondProfessionInfo for the fields they share. In the pairs 1255 with 1256 and 1257
 * with 1258, the second repeats the first's leading fields at the same numbers and adds a bool
 * result at number 4, and 1254 likewise repeats numbers 1 and 2 of 1253. Every class keeps fields
 * with undeclared numbers in an extension object so they survive a round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace message
{
	/// <summary>
	/// Every scalar here is required, so all five are written even at 0. Only formulaId may be
	/// empty, in which case nothing is written for field 4.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SecondProfessionInfo")]
	public class SecondProfessionInfo : IExtensible
	{
		public SecondProfessionInfo() {}
		
		private int _secondProfessionId;
		[ProtoMember(1, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _status;
		[ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Not packed, so each id gets its own key and varint: formulaId [5, 7] writes 0x20 0x05
		/// 0x20 0x07, where 0x20 is (4 &lt;&lt; 3) | 0. The list is get-only and never null, and
		/// callers add to it.
		/// </summary>
		private readonly List<int> _formulaId = new List<int>();
		[ProtoMember(4, Name=@"formulaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> formulaId
		{
			get { return _formulaId; }
		}
		/// <summary>
		/// canUseCount uses number 5, which SSecondProfessionInfoMsg1252 does not declare.
		/// </summary>
		private int _canUseCount;
		[ProtoMember(5, IsRequired = true, Name=@"canUseCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int canUseCount
		{
			get { return _canUseCount; }
			set { _canUseCount = value; }
		}
		private int _currExp;
		[ProtoMember(6, IsRequired = true, Name=@"currExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currExp
		{
			get { return _currExp; }
			set { _currExp = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Declares numbers 1 to 4 and 6 like SecondProfessionInfo, but not 5. SecondProfessionInfo
	/// bytes read as this type therefore put canUseCount into the extension object rather than into
	/// any property.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SSecondProfessionInfoMsg1252")]
	public class SSecondProfessionInfoMsg1252 : IExtensible
	{
		public SSecondProfessionInfoMsg1252() {}
		
		private int _secondProfessionId;
		[ProtoMember(1, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _status;
		[ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private readonly List<int> _formulaId = new List<int>();
		[ProtoMember(4, Name=@"formulaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> formulaId
		{
			get { return _formulaId; }
		}
  
		/// <summary>
		/// Number 6 matches currExp in SecondProfessionInfo, which keeps the two layouts aligned
		/// for every shared field.
		/// </summary>
		private int _currExp;
		[ProtoMember(6, IsRequired = true, Name=@"currExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currExp
		{
			get { return _currExp; }
			set { _currExp = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Two required integers, type at 1 and secondProfessionId at 2, both written even when 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CSecondProfessionStudyOrForgetMsg1253")]
	public class CSecondProfessionStudyOrForgetMsg1253 : IExtensible
	{
		public CSecondProfessionStudyOrForgetMsg1253() {}

		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _secondProfessionId;
		[ProtoMember(2, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Uses numbers 1 and 2 for the same fields as CSecondProfessionStudyOrForgetMsg1253, then adds
	/// an optional forgetTime at 3 and a required result at 4.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SSecondProfessionForgetNumMsg1254")]
	public class SSecondProfessionForgetNumMsg1254 : IExtensible
	{
		public SSecondProfessionForgetNumMsg1254() {}
		
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _secondProfessionId;
		[ProtoMember(2, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
	
		/// <summary>
		/// A long varint written only when nonzero. A reader that sees no field 3 gets 0 and cannot
		/// tell it from an explicit 0.
		/// </summary>
		private long _forgetTime;
		[ProtoMember(3, IsRequired = false, Name=@"forgetTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long forgetTime
		{
			get { return _forgetTime; }
			set { _forgetTime = value; }
		}
		/// <summary>
		/// Required at number 4, so false is still written: the key 0x20 followed by the byte 0x00.
		/// </summary>
		private bool _result;
		[ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Both fields are required. formulaId here is a single int at number 2, unlike the repeated
	/// formulaId at number 4 in SecondProfessionInfo.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CSecondProfessionManufactureMsg1255")]
	public class CSecondProfessionManufactureMsg1255 : IExtensible
	{
		public CSecondProfessionManufactureMsg1255() {}
		
		private int _secondProfessionId;
		[ProtoMember(1, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private int _formulaId;
		[ProtoMember(2, IsRequired = true, Name=@"formulaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int formulaId
		{
			get { return _formulaId; }
			set { _formulaId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Repeats numbers 1 and 2 of CSecondProfessionManufactureMsg1255, then adds result at 4,
	/// itemList at 5 and indexDropItem at 6. No field here uses number 3.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SSecondProfessionManufactureMsg1256")]
	public class SSecondProfessionManufactureMsg1256 : IExtensible
	{
		public SSecondProfessionManufactureMsg1256() {}
		
		private int _secondProfessionId;
		[ProtoMember(1, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private int _formulaId;
		[ProtoMember(2, IsRequired = true, Name=@"formulaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int formulaId
		{
			get { return _formulaId; }
			set { _formulaId = value; }
		}
		private bool _result;
		[ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// The list is get-only and empty when no items arrive.
		/// </summary>
		private readonly List<global::message.openBoxItem> _itemList = new List<global::message.openBoxItem>();
		/// <summary>
		/// Each entry is written as its own field 5 message in list order, and reading into an
		/// existing instance appends after any entries already there.
		/// </summary>
		[ProtoMember(5, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<global::message.openBoxItem> itemList
		{
			get { return _itemList; }
		}
  
		/// <summary>
		/// Optional with default 0: written only when nonzero, and 0 is what a reader sees when it
		/// is absent.
		/// </summary>
		private int _indexDropItem;
		[ProtoMember(6, IsRequired = false, Name=@"indexDropItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int indexDropItem
		{
			get { return _indexDropItem; }
			set { _indexDropItem = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// All three integers are required and always written, even when 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CSecondProfessionUpLevelMsg1257")]
	public class CSecondProfessionUpLevelMsg1257 : IExtensible
	{
		public CSecondProfessionUpLevelMsg1257() {}
		
		private int _secondProfessionId;
		[ProtoMember(1, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private int _itemId;
		[ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		private int _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Repeats the three numbers of CSecondProfessionUpLevelMsg1257 for the same fields and adds a
	/// required result at 4.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SSecondProfessionUpLevelMsg1258")]
	public class SSecondProfessionUpLevelMsg1258 : IExtensible
	{
		public SSecondProfessionUpLevelMsg1258() {}
		
		private int _secondProfessionId;
		[ProtoMember(1, IsRequired = true, Name=@"secondProfessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int secondProfessionId
		{
			get { return _secondProfessionId; }
			set { _secondProfessionId = value; }
		}
		private int _itemId;
		[ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		private int _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private bool _result;
		[ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	[Serializable, ProtoContract(Name=@"SSecondProfessionListMsg1259")]
	public class SSecondProfessionListMsg1259 : IExtensible
	{
		public SSecondProfessionListMsg1259() {}
		
		/// <summary>
		/// Get-only and never null. Each SecondProfessionInfo is a nested field 1 message, so an
		/// empty list writes nothing here, while forgetNum and cdTime are still written because
		/// they are required.
		/// </summary>
		private readonly List<SecondProfessionInfo> _info = new List<SecondProfessionInfo>();
		[ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<SecondProfessionInfo> info
		{
			get { return _info; }
		}
		private int _forgetNum;
		[ProtoMember(2, IsRequired = true, Name=@"forgetNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int forgetNum
		{
			get { return _forgetNum; }
			set { _forgetNum = value; }
		}
		/// <summary>
		/// A required long, written as a varint even when 0. A negative value takes ten bytes.
		/// </summary>
		private long _cdTime;
		[ProtoMember(3, IsRequired = true, Name=@"cdTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long cdTime
		{
			get { return _cdTime; }
			set { _cdTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Declares no fields, so an instance with an empty extension object serializes to zero bytes.
	/// Only fields with undeclared numbers kept in the extension object would add any.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CSecondProfessionListMsg1260")]
	public class CSecondProfessionListMsg1260 : IExtensible
	{
		public CSecondProfessionListMsg1260() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
