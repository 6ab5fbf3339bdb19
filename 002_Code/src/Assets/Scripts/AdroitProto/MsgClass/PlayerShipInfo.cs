/*
 * Describes one ship as a protobuf message in which dock and class are required fields 1 and 2 and
 * fields 3 to 19 are optional. Each optional field has an initializer that matches its
 * DefaultValue attribute, so a value equal to that default is not written and a missing field
 * reads back as the same default. Most optional ints default to 0, but camouflage and flagID
 * default to -1. Instances are listed in the ship-info reply.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerShipInfo")]
    public class PlayerShipInfo : global::ProtoBuf.IExtensible
    {
        public PlayerShipInfo() {}
        
		/// <summary>
		/// Required fields 1 and 2 are always written, a dock of 0 included.
		/// </summary>
		private int _dock;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dock
        {
            get { return _dock; }
            set { _dock = value; }
        }
		private int _shipClass;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shipClass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shipClass
        {
            get { return _shipClass; }
            set { _shipClass = value; }
        }
		/// <summary>
		/// Empty string by default, so a ship with no name sends no field 3 and reads back as
		/// empty, never null.
		/// </summary>
		private string _shipName = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shipName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string shipName
        {
            get { return _shipName; }
            set { _shipName = value; }
        }
		/// <summary>
		/// The belt armor values R, M and F take fields 4 to 6, and each is omitted when 0; a ship
		/// with all three at 0 sends none of them.
		/// </summary>
		private int _beltArmorR = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"beltArmorR", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int beltArmorR
        {
            get { return _beltArmorR; }
            set { _beltArmorR = value; }
        }
		private int _beltArmorM = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"beltArmorM", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int beltArmorM
        {
            get { return _beltArmorM; }
            set { _beltArmorM = value; }
        }
		private int _beltArmorF = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"beltArmorF", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int beltArmorF
        {
            get { return _beltArmorF; }
            set { _beltArmorF = value; }
        }
		/// <summary>
		/// The deck armor values take fields 7 to 9, in the same R, M, F order as the belt fields.
		/// </summary>
		private int _deckArmorR = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"deckArmorR", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int deckArmorR
        {
            get { return _deckArmorR; }
            set { _deckArmorR = value; }
        }
		private int _deckArmorM = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"deckArmorM", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int deckArmorM
        {
            get { return _deckArmorM; }
            set { _deckArmorM = value; }
        }
		private int _deckArmorF = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"deckArmorF", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int deckArmorF
        {
            get { return _deckArmorF; }
            set { _deckArmorF = value; }
        }
		/// <summary>
		/// Uses -1 as its default: a value of -1 is not sent and an absent field 10 reads back as
		/// -1, while 0 is a real value and is written. Keep the initializer and the attribute
		/// equal, or a skipped -1 would read back as whatever the initializer holds.
		/// </summary>
		private int _camouflage = -1;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"camouflage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(-1)]
        public int camouflage
        {
            get { return _camouflage; }
            set { _camouflage = value; }
        }
		/// <summary>
		/// A plain int with a default of 0; a value of 0 is left off the wire.
		/// </summary>
		private int _repairTime = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"repairTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int repairTime
        {
            get { return _repairTime; }
            set { _repairTime = value; }
        }
		/// <summary>
		/// An optional int32 varint; for example, 0 sends nothing, while a value such as 5000 costs
		/// one tag byte plus two varint bytes.
		/// </summary>
		private int _displacement = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"displacement", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int displacement
        {
            get { return _displacement; }
            set { _displacement = value; }
        }
		/// <summary>
		/// Like the other default-0 fields, status reads back as 0 when the sender left it out, so
		/// a reader cannot tell 0 apart from absent.
		/// </summary>
		private int _status = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
		/// <summary>
		/// An int32 varint: values from 0 up to int.MaxValue fit in at most five bytes, and a
		/// negative value takes ten.
		/// </summary>
		private int _buildDate = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"buildDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildDate
        {
            get { return _buildDate; }
            set { _buildDate = value; }
        }
		/// <summary>
		/// Fields 15 to 18 follow the same optional, default-0 pattern, each skipped when its value
		/// is 0.
		/// </summary>
		private int _weapon = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"weapon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int weapon
        {
            get { return _weapon; }
            set { _weapon = value; }
        }
		private int _protect = default(int);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"protect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int protect
        {
            get { return _protect; }
            set { _protect = value; }
        }
		private int _performance = default(int);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"performance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int performance
        {
            get { return _performance; }
            set { _performance = value; }
        }
		private int _search = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"search", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int search
        {
            get { return _search; }
            set { _search = value; }
        }
		/// <summary>
		/// The second field with a -1 default: a flagID of -1 is skipped, 0 is written, and an
		/// absent field 19 reads back as -1.
		/// </summary>
		private int _flagID = -1;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"flagID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(-1)]
        public int flagID
        {
            get { return _flagID; }
            set { _flagID = value; }
        }
        /// <summary>
        /// Keeps unknown fields read from the wire so they are written out again on
        /// re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
