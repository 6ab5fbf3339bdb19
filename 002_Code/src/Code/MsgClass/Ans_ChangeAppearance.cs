/*
 * Protobuf message with three optional ints, dockID, camouflage and flagID, as varint fields 1 to
 * 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_ChangeAppearance")]
	public partial class Ans_ChangeAppearance : global::ProtoBuf.IExtensible
	{
		private int _dockID = default(int);
		/// <summary>
		/// The tag number, not the Name argument, is what identifies the value in the binary
		/// encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		private int _camouflage = default(int);
		/// <summary>
		/// As with every int here, a camouflage of 0 matches DefaultValue, so it is skipped on
		/// write and reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"camouflage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int camouflage
		{
			get { return _camouflage; }
			set { _camouflage = value; }
		}
		private int _flagID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"flagID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int flagID
		{
			get { return _flagID; }
			set { _flagID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Lazily creates the unknown-field store only when createIfMissing is true. Otherwise it
		/// returns whatever is already stored.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
