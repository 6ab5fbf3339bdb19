/*
 * Holds fourteen integer fields and a list of OfficerSettleInfo messages as one protobuf-net
 * message, at tags 1 to 15 in declaration order. Each integer is written as a plain varint and
 * left out when it is 0. So a message whose integers are all 0 and whose list is empty serializes
 * to no bytes. Fields with tags the class does not know are kept in the extension object. They are
 * written back when the same instance is serialized again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SettleInfo")]
	public partial class SettleInfo : global::ProtoBuf.IExtensible
	{
		private int _playerLevel = default(int);
		/// <summary>
		/// A field's key byte is tag × 8 + wire type, so tag 1 as a varint gives 8. Every tag here,
		/// up to 15 (15 × 8 + 2 = 122), fits in one key byte; a tag of 16 or more would need two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerLevel
		{
			// The attribute sits on the property, so the serializer goes through this getter and
			// setter. Any logic added to the setter also runs on deserialize.
			get { return _playerLevel; }
			set { _playerLevel = value; }
		}
		private int _playerExp = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerExp
		{
			get { return _playerExp; }
			set { _playerExp = value; }
		}
		private int _chgPlayerExp = default(int);
		/// <summary>
		/// TwosComplement sign-extends a negative int to 64 bits, so -1 takes ten bytes on the wire
		/// while 1 takes one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chgPlayerExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgPlayerExp
		{
			get { return _chgPlayerExp; }
			set { _chgPlayerExp = value; }
		}
		private int _nationLevel = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nationLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int nationLevel
		{
			get { return _nationLevel; }
			set { _nationLevel = value; }
		}
		private int _nationExp = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nationExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int nationExp
		{
			get { return _nationExp; }
			set { _nationExp = value; }
		}
		private int _chgNationExp = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"chgNationExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgNationExp
		{
			get { return _chgNationExp; }
			set { _chgNationExp = value; }
		}
		private int _chgNormalMoney = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"chgNormalMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgNormalMoney
		{
			get { return _chgNormalMoney; }
			set { _chgNormalMoney = value; }
		}
		private int _chgGoldMoney = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"chgGoldMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgGoldMoney
		{
			get { return _chgGoldMoney; }
			set { _chgGoldMoney = value; }
		}
		private int _chgMedal = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"chgMedal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgMedal
		{
			get { return _chgMedal; }
			set { _chgMedal = value; }
		}
		private int _chgRexp = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"chgRexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgRexp
		{
			get { return _chgRexp; }
			set { _chgRexp = value; }
		}
		private int _chgTechExp = default(int);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"chgTechExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgTechExp
		{
			get { return _chgTechExp; }
			set { _chgTechExp = value; }
		}
		private int _chgActiveDocks = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"chgActiveDocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgActiveDocks
		{
			get { return _chgActiveDocks; }
			set { _chgActiveDocks = value; }
		}
		private int _chgOfficerExp = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"chgOfficerExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgOfficerExp
		{
			get { return _chgOfficerExp; }
			set { _chgOfficerExp = value; }
		}
		private int _chgOfficerSkilful = default(int);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"chgOfficerSkilful", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int chgOfficerSkilful
		{
			get { return _chgOfficerSkilful; }
			set { _chgOfficerSkilful = value; }
		}
		/// <summary>
		/// Readonly and without a setter, so deserializing adds each received element to this same
		/// list instead of replacing it. Merging into an instance already in use keeps its old
		/// entries unless the list is cleared first.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgClass.OfficerSettleInfo> _officers = new global::System.Collections.Generic.List<MsgClass.OfficerSettleInfo>();
		/// <summary>
		/// No DefaultValue applies to a list. Each element is written as its own length-delimited
		/// tag-15 entry. An empty list writes nothing and reads back as empty, not null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, Name=@"officers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgClass.OfficerSettleInfo> officers
		{
			get { return _officers; }
		}
		/// <summary>
		/// Null until an unknown tag is read or GetExtensionObject asks to create it. It keeps
		/// fields this class has no property for.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Implemented explicitly, so it is reached only through IExtensible.
		/// Extensible.GetExtensionObject fills the field by ref when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
