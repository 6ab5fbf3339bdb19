/*
 * Describes one officer as a protobuf message with six required integers in fields 1 to 6 and four
 * optional ones in fields 7 to 10. Required values are written on every serialization. Optional
 * ones are skipped when they equal their DefaultValue, and on read a missing field keeps the value
 * set by its field initializer. Instances appear in both the officer-list reply and the
 * ship-detail reply.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerOfficerInfo")]
    public class PlayerOfficerInfo : global::ProtoBuf.IExtensible
    {
        public PlayerOfficerInfo() {}
        
		/// <summary>
		/// Fields 1 through 6 are required and are written even when they are 0.
		/// </summary>
		private int _dock;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dock
        {
            get { return _dock; }
            set { _dock = value; }
        }
		private int _setsID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"setsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setsID
        {
            get { return _setsID; }
            set { _setsID = value; }
        }
		private int _dataID;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dataID
        {
            get { return _dataID; }
            set { _dataID = value; }
        }
		private int _officerID;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"officerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int officerID
        {
            get { return _officerID; }
            set { _officerID = value; }
        }
		private int _level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
		private int _exp;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
		/// <summary>
		/// Optional with a default of 0: a value of 0 is not sent, and an absent field 7 reads back
		/// as 0.
		/// </summary>
		private int _skilful = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"skilful", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skilful
        {
            get { return _skilful; }
            set { _skilful = value; }
        }
		/// <summary>
		/// The default is -1, not 0, and the initializer and the DefaultValue attribute must agree.
		/// With both at -1, a value of -1 is omitted and an absent field reads back as -1; if only
		/// one of them changed, a -1 could be skipped on write and come back as 0. Skipping -1 also
		/// avoids the ten-byte varint that a negative int32 takes on the wire.
		/// </summary>
		private int _lastShipClass = -1;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"lastShipClass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(-1)]
        public int lastShipClass
        {
            get { return _lastShipClass; }
            set { _lastShipClass = value; }
        }
		/// <summary>
		/// Stored as a 32-bit int in TwosComplement varint form; 0 is the default and is not
		/// written.
		/// </summary>
		private int _createTime = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int createTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
		/// <summary>
		/// Optional with a default of 0, so only nonzero values reach the wire.
		/// </summary>
		private int _status = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// A lazily created store for unknown field numbers, which keeps them across a read and a
        /// re-write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
