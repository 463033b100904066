/*
 * Holds a set of game stats as a protobuf message and converts it to and from the protobuf wire
 * format with Google.Protobuf. Writing runs WriteTo, then WriteRawMessage, then InternalWriteTo,
 * which emits every non-zero scalar, every true bool and every non-null submessage in ascending
 * field-number order, with unknown fields last. CalculateSize has to predict exactly the bytes
 * InternalWriteTo produces. Parsing runs MergeFrom(CodedInputStream), then ReadRawMessage, then
 * InternalMergeFrom, which dispatches on each tag and keeps unrecognised fields in _unknownFields
 * so they are written back unchanged. The copy constructor, Equals, GetHashCode and both merge
 * paths each walk the same fields, so a new field has to be added to every one of them.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace AlteTro.Networking.Protocol
{
    /// <summary>
    /// The debugger shows the JSON text from ToString; nq drops the surrounding quotes.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class Attributes : IMessage<Attributes>, IMessage, IEquatable<Attributes>, IDeepCloneable<Attributes>, IBufferMessage
    {
        /// <summary>
        /// One shared parser whose factory creates an empty Attributes for each parse, which
        /// InternalMergeFrom then fills.
        /// </summary>
        private static readonly MessageParser<Attributes> _parser = new MessageParser<Attributes>(() => new Attributes());
        /// <summary>
        /// Stays null until a parse meets an unrecognised tag, or a merge or copy brings unknown
        /// fields in; every method checks it for null before use.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        /// <summary>
        /// Wire field numbers, each matched by a tag literal in InternalWriteTo and
        /// InternalMergeFrom. Numbers 10 to 15 fit a one-byte tag and 16 and above need two bytes,
        /// which is why CalculateSize adds 1 for some fields and 2 for others. Changing a number
        /// here alone does not change the encoding.
        /// </summary>
        public const int LevelFieldNumber = 10;
        public const int CurrentHpFieldNumber = 11;
        public const int MaxHpFieldNumber = 12;
        public const int CurrentMpFieldNumber = 13;
        public const int MaxMpFieldNumber = 14;
        public const int CurrentBarrierFieldNumber = 15;
        public const int OffenseElementFieldNumber = 16;
        public const int DefenseElementFieldNumber = 17;
        public const int SpecializationResourceFieldNumber = 18;
        /// <summary>
        /// Field 19 is not used; a field 19 arriving on the wire ends up in _unknownFields.
        /// </summary>
        public const int StrFieldNumber = 20;
        public const int DexFieldNumber = 21;
        public const int ConFieldNumber = 22;
        public const int WisFieldNumber = 23;
        public const int IntelligenceFieldNumber = 24;
        public const int UnspentStatPointsFieldNumber = 25;
        /// <summary>
        /// Numbers 26 to 29 are skipped, as are 36 to 39, 47 to 49 and 53 to 59; tags with these
        /// numbers are kept as unknown fields.
        /// </summary>
        public const int ArmorClassFieldNumber = 30;
        public const int DamageFieldNumber = 31;
        public const int HitFieldNumber = 32;
        public const int MagicResistanceFieldNumber = 33;
        public const int CurrentWeightFieldNumber = 34;
        public const int MaxWeightFieldNumber = 35;
        public const int GoldFieldNumber = 40;
        public const int GamePointsFieldNumber = 41;
        public const int TotalExpFieldNumber = 42;
        public const int ToNextLevelFieldNumber = 43;
        public const int BankedGoldFieldNumber = 44;
        public const int LazuliteFieldNumber = 45;
        public const int SessionMonsterExpFieldNumber = 46;
        /// <summary>
        /// The three flags use varint wire type 0. Each takes a two-byte tag plus a one-byte value
        /// when true and is left out entirely when false.
        /// </summary>
        public const int IsAdminFieldNumber = 50;
        public const int HasUnreadMailFieldNumber = 51;
        public const int WideOverlayMapFieldNumber = 52;
        /// <summary>
        /// These three fields are nested messages with wire type 2, meaning a length prefix
        /// followed by the submessage bytes.
        /// </summary>
        public const int GameSettingsFieldNumber = 60;
        public const int StatDetailsFieldNumber = 61;
        public const int RaidTokensFieldNumber = 62;

        public static MessageParser<Attributes> Parser => _parser;
        /// <summary>
        /// Takes the first message type of the file descriptor held by StatsReflection, so this
        /// index has to match this message's position in that descriptor.
        /// </summary>
        public static MessageDescriptor Descriptor => StatsReflection.Descriptor.MessageTypes[0];
        MessageDescriptor IMessage.Descriptor => Descriptor;

        public Attributes()
        {
        }

        /// <summary>
        /// Builds a deep copy. Scalars and bools are copied by value, while each non-null
        /// submessage and the unknown-field set go through Clone, so the copy does not share those
        /// objects with other.
        /// </summary>
        public Attributes(Attributes other) : this()
        {
            Level = other.Level;
            CurrentHp = other.CurrentHp;
            MaxHp = other.MaxHp;
            CurrentMp = other.CurrentMp;
            MaxMp = other.MaxMp;
            CurrentBarrier = other.CurrentBarrier;
            OffenseElement = other.OffenseElement;
            DefenseElement = other.DefenseElement;
            // A null submessage stays null and is not replaced by an empty one, so the copy writes
            // and compares exactly like the source.
            SpecializationResource = other.SpecializationResource != null ? other.SpecializationResource.Clone() : null;
            Str = other.Str;
            Dex = other.Dex;
            Con = other.Con;
            Wis = other.Wis;
            Intelligence = other.Intelligence;
            UnspentStatPoints = other.UnspentStatPoints;
            ArmorClass = other.ArmorClass;
            Damage = other.Damage;
            Hit = other.Hit;
            MagicResistance = other.MagicResistance;
            CurrentWeight = other.CurrentWeight;
            MaxWeight = other.MaxWeight;
            Gold = other.Gold;
            GamePoints = other.GamePoints;
            TotalExp = other.TotalExp;
            ToNextLevel = other.ToNextLevel;
            BankedGold = other.BankedGold;
            Lazulite = other.Lazulite;
            SessionMonsterExp = other.SessionMonsterExp;
            IsAdmin = other.IsAdmin;
            HasUnreadMail = other.HasUnreadMail;
            WideOverlayMap = other.WideOverlayMap;
            GameSettings = other.GameSettings != null ? other.GameSettings.Clone() : null;
            StatDetails = other.StatDetails != null ? other.StatDetails.Clone() : null;
            RaidTokens = other.RaidTokens != null ? other.RaidTokens.Clone() : null;
            // UnknownFieldSet.Clone returns null for a null set, which keeps the copy's
            // unknown-field state matching the source's.
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Used by IDeepCloneable; it only forwards to the copy constructor.
        /// </summary>
        public Attributes Clone() => new Attributes(this);

        public uint Level { get; set; }
        public uint CurrentHp { get; set; }
        public uint MaxHp { get; set; }
        public uint CurrentMp { get; set; }
        public uint MaxMp { get; set; }
        public uint CurrentBarrier { get; set; }
        public uint OffenseElement { get; set; }
        public uint DefenseElement { get; set; }
        /// <summary>
        /// A null value means absent: nothing is written for it, and it counts as different from an
        /// empty submessage in Equals.
        /// </summary>
        public SpecializationResource SpecializationResource { get; set; }

        public uint Str { get; set; }
        public uint Dex { get; set; }
        public uint Con { get; set; }
        public uint Wis { get; set; }
        public uint Intelligence { get; set; }
        public uint UnspentStatPoints { get; set; }

        /// <summary>
        /// The only signed field. A negative value is written as a ten-byte varint because
        /// WriteInt32 sign-extends it to 64 bits.
        /// </summary>
        public int ArmorClass { get; set; }
        public uint Damage { get; set; }
        public uint Hit { get; set; }
        public uint MagicResistance { get; set; }
        public uint CurrentWeight { get; set; }
        public uint MaxWeight { get; set; }

        public uint Gold { get; set; }
        public uint GamePoints { get; set; }
        /// <summary>
        /// The four ulong fields use 64-bit varints and may take up to ten bytes each, against at
        /// most five for a uint.
        /// </summary>
        public ulong TotalExp { get; set; }
        public ulong ToNextLevel { get; set; }
        public ulong BankedGold { get; set; }
        public uint Lazulite { get; set; }
        public ulong SessionMonsterExp { get; set; }

        public bool IsAdmin { get; set; }
        public bool HasUnreadMail { get; set; }
        public bool WideOverlayMap { get; set; }
        public GameSettingsState GameSettings { get; set; }
        public StatDetails StatDetails { get; set; }
        public RaidTokens RaidTokens { get; set; }

        /// <summary>
        /// A non-Attributes argument becomes null through as, and Equals(Attributes) returns false
        /// for it.
        /// </summary>
        public override bool Equals(object other) => Equals(other as Attributes);

        /// <summary>
        /// Field-by-field value equality that stops at the first mismatch and then compares the
        /// unknown fields too, so two messages with the same known values but different
        /// unrecognised wire data are not equal.
        /// </summary>
        public bool Equals(Attributes other)
        {
            if (other == null) return false;
            // Shortcut for comparing an instance with itself; the result is the same as the full
            // walk.
            if (ReferenceEquals(other, this)) return true;
            if (Level != other.Level) return false;
            if (CurrentHp != other.CurrentHp) return false;
            if (MaxHp != other.MaxHp) return false;
            if (CurrentMp != other.CurrentMp) return false;
            if (MaxMp != other.MaxMp) return false;
            if (CurrentBarrier != other.CurrentBarrier) return false;
            if (OffenseElement != other.OffenseElement) return false;
            if (DefenseElement != other.DefenseElement) return false;
            // The static object.Equals treats two nulls as equal and null against non-null as
            // unequal before calling the submessage's own Equals.
            if (!Equals(SpecializationResource, other.SpecializationResource)) return false;
            if (Str != other.Str) return false;
            if (Dex != other.Dex) return false;
            if (Con != other.Con) return false;
            if (Wis != other.Wis) return false;
            if (Intelligence != other.Intelligence) return false;
            if (UnspentStatPoints != other.UnspentStatPoints) return false;
            if (ArmorClass != other.ArmorClass) return false;
            if (Damage != other.Damage) return false;
            if (Hit != other.Hit) return false;
            if (MagicResistance != other.MagicResistance) return false;
            if (CurrentWeight != other.CurrentWeight) return false;
            if (MaxWeight != other.MaxWeight) return false;
            if (Gold != other.Gold) return false;
            if (GamePoints != other.GamePoints) return false;
            if (TotalExp != other.TotalExp) return false;
            if (ToNextLevel != other.ToNextLevel) return false;
            if (BankedGold != other.BankedGold) return false;
            if (Lazulite != other.Lazulite) return false;
            if (SessionMonsterExp != other.SessionMonsterExp) return false;
            if (IsAdmin != other.IsAdmin) return false;
            if (HasUnreadMail != other.HasUnreadMail) return false;
            if (WideOverlayMap != other.WideOverlayMap) return false;
            if (!Equals(GameSettings, other.GameSettings)) return false;
            if (!Equals(StatDetails, other.StatDetails)) return false;
            if (!Equals(RaidTokens, other.RaidTokens)) return false;
            // Compares the preserved unknown fields as well; with both null the static Equals
            // returns true.
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Combines the hashes of non-default fields with XOR, so equal messages always hash alike.
        /// A zero scalar is skipped, and skipping it changes nothing because a zero uint hashes to
        /// 0 under XOR.
        /// </summary>
        public override int GetHashCode()
        {
            // The seed 1 means a message with every field at its default hashes to 1, not 0.
            int hash = 1;
            if (Level != 0) hash ^= Level.GetHashCode();
            if (CurrentHp != 0) hash ^= CurrentHp.GetHashCode();
            if (MaxHp != 0) hash ^= MaxHp.GetHashCode();
            if (CurrentMp != 0) hash ^= CurrentMp.GetHashCode();
            if (MaxMp != 0) hash ^= MaxMp.GetHashCode();
            if (CurrentBarrier != 0) hash ^= CurrentBarrier.GetHashCode();
            if (OffenseElement != 0) hash ^= OffenseElement.GetHashCode();
            if (DefenseElement != 0) hash ^= DefenseElement.GetHashCode();
            if (SpecializationResource != null) hash ^= SpecializationResource.GetHashCode();
            if (Str != 0) hash ^= Str.GetHashCode();
            if (Dex != 0) hash ^= Dex.GetHashCode();
            if (Con != 0) hash ^= Con.GetHashCode();
            if (Wis != 0) hash ^= Wis.GetHashCode();
            if (Intelligence != 0) hash ^= Intelligence.GetHashCode();
            if (UnspentStatPoints != 0) hash ^= UnspentStatPoints.GetHashCode();
            // XOR lets identical field hashes cancel: with CurrentHp and MaxHp both 100 the two
            // terms give 0, the same as both fields being 0.
            if (ArmorClass != 0) hash ^= ArmorClass.GetHashCode();
            if (Damage != 0) hash ^= Damage.GetHashCode();
            if (Hit != 0) hash ^= Hit.GetHashCode();
            if (MagicResistance != 0) hash ^= MagicResistance.GetHashCode();
            if (CurrentWeight != 0) hash ^= CurrentWeight.GetHashCode();
            if (MaxWeight != 0) hash ^= MaxWeight.GetHashCode();
            if (Gold != 0) hash ^= Gold.GetHashCode();
            if (GamePoints != 0) hash ^= GamePoints.GetHashCode();
            if (TotalExp != 0) hash ^= TotalExp.GetHashCode();
            if (ToNextLevel != 0) hash ^= ToNextLevel.GetHashCode();
            if (BankedGold != 0) hash ^= BankedGold.GetHashCode();
            if (Lazulite != 0) hash ^= Lazulite.GetHashCode();
            if (SessionMonsterExp != 0) hash ^= SessionMonsterExp.GetHashCode();
            // Reached only when the flag is true, so the term XORed in is always
            // true.GetHashCode(), which is 1.
            if (IsAdmin) hash ^= IsAdmin.GetHashCode();
            if (HasUnreadMail) hash ^= HasUnreadMail.GetHashCode();
            if (WideOverlayMap) hash ^= WideOverlayMap.GetHashCode();
            if (GameSettings != null) hash ^= GameSettings.GetHashCode();
            if (StatDetails != null) hash ^= StatDetails.GetHashCode();
            if (RaidTokens != null) hash ^= RaidTokens.GetHashCode();
            // Unknown fields count toward the hash, in line with Equals comparing them.
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        /// <summary>
        /// JsonFormatter.ToDiagnosticString produces JSON text for logging and the debugger, not
        /// for a wire format.
        /// </summary>
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        /// <summary>
        /// WriteRawMessage uses the buffer-based IBufferMessage path, so the actual encoding lives
        /// in InternalWriteTo.
        /// </summary>
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes each present field as a tag, field number shifted left by 3 and ORed with the
        /// wire type, followed by its value. Default values are skipped, so a freshly built message
        /// encodes to zero bytes. Fields go out in ascending number order.
        /// </summary>
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            // Example: Level 5 gives tag 10 << 3 = 80, one byte, then value 5, one byte, for two
            // bytes in all, matching the 1 + 1 that CalculateSize adds.
            if (Level != 0) { output.WriteTag((10u << 3) | 0); output.WriteUInt32(Level); }
            if (CurrentHp != 0) { output.WriteTag((11u << 3) | 0); output.WriteUInt32(CurrentHp); }
            if (MaxHp != 0) { output.WriteTag((12u << 3) | 0); output.WriteUInt32(MaxHp); }
            if (CurrentMp != 0) { output.WriteTag((13u << 3) | 0); output.WriteUInt32(CurrentMp); }
            if (MaxMp != 0) { output.WriteTag((14u << 3) | 0); output.WriteUInt32(MaxMp); }
            if (CurrentBarrier != 0) { output.WriteTag((15u << 3) | 0); output.WriteUInt32(CurrentBarrier); }
            if (OffenseElement != 0) { output.WriteTag((16u << 3) | 0); output.WriteUInt32(OffenseElement); }
            if (DefenseElement != 0) { output.WriteTag((17u << 3) | 0); output.WriteUInt32(DefenseElement); }
            // Wire type 2 makes WriteMessage emit the submessage's length as a varint before its
            // bytes; tag (18 << 3) | 2 = 146 takes two bytes.
            if (SpecializationResource != null) { output.WriteTag((18u << 3) | 2); output.WriteMessage(SpecializationResource); }

            if (Str != 0) { output.WriteTag((20u << 3) | 0); output.WriteUInt32(Str); }
            if (Dex != 0) { output.WriteTag((21u << 3) | 0); output.WriteUInt32(Dex); }
            if (Con != 0) { output.WriteTag((22u << 3) | 0); output.WriteUInt32(Con); }
            if (Wis != 0) { output.WriteTag((23u << 3) | 0); output.WriteUInt32(Wis); }
            if (Intelligence != 0) { output.WriteTag((24u << 3) | 0); output.WriteUInt32(Intelligence); }
            if (UnspentStatPoints != 0) { output.WriteTag((25u << 3) | 0); output.WriteUInt32(UnspentStatPoints); }

            // WriteInt32 rather than WriteUInt32, so ArmorClass -1 costs two tag bytes plus ten
            // value bytes.
            if (ArmorClass != 0) { output.WriteTag((30u << 3) | 0); output.WriteInt32(ArmorClass); }
            if (Damage != 0) { output.WriteTag((31u << 3) | 0); output.WriteUInt32(Damage); }
            if (Hit != 0) { output.WriteTag((32u << 3) | 0); output.WriteUInt32(Hit); }
            if (MagicResistance != 0) { output.WriteTag((33u << 3) | 0); output.WriteUInt32(MagicResistance); }
            if (CurrentWeight != 0) { output.WriteTag((34u << 3) | 0); output.WriteUInt32(CurrentWeight); }
            if (MaxWeight != 0) { output.WriteTag((35u << 3) | 0); output.WriteUInt32(MaxWeight); }

            if (Gold != 0) { output.WriteTag((40u << 3) | 0); output.WriteUInt32(Gold); }
            if (GamePoints != 0) { output.WriteTag((41u << 3) | 0); output.WriteUInt32(GamePoints); }
            // Example: TotalExp 300 gives tag 42 << 3 = 336, two varint bytes, and value 300, two
            // bytes, four bytes in total.
            if (TotalExp != 0) { output.WriteTag((42u << 3) | 0); output.WriteUInt64(TotalExp); }
            if (ToNextLevel != 0) { output.WriteTag((43u << 3) | 0); output.WriteUInt64(ToNextLevel); }
            if (BankedGold != 0) { output.WriteTag((44u << 3) | 0); output.WriteUInt64(BankedGold); }
            if (Lazulite != 0) { output.WriteTag((45u << 3) | 0); output.WriteUInt32(Lazulite); }
            if (SessionMonsterExp != 0) { output.WriteTag((46u << 3) | 0); output.WriteUInt64(SessionMonsterExp); }

            // The value written here is always true, one byte, because false skips the whole
            // field.
            if (IsAdmin) { output.WriteTag((50u << 3) | 0); output.WriteBool(IsAdmin); }
            if (HasUnreadMail) { output.WriteTag((51u << 3) | 0); output.WriteBool(HasUnreadMail); }
            if (WideOverlayMap) { output.WriteTag((52u << 3) | 0); output.WriteBool(WideOverlayMap); }
            if (GameSettings != null) { output.WriteTag((60u << 3) | 2); output.WriteMessage(GameSettings); }
            if (StatDetails != null) { output.WriteTag((61u << 3) | 2); output.WriteMessage(StatDetails); }
            if (RaidTokens != null) { output.WriteTag((62u << 3) | 2); output.WriteMessage(RaidTokens); }
            // Unknown fields go last, so data this class cannot interpret passes through a parse
            // and re-serialise unchanged.
            if (_unknownFields != null) _unknownFields.WriteTo(ref output);
        }

        /// <summary>
        /// Returns the exact byte count InternalWriteTo will write, each field counted as tag bytes
        /// plus value bytes. It must stay in step with that method: adding, renumbering or retyping
        /// a field in one without the other gives a wrong size for the message and for any parent
        /// that length-prefixes it.
        /// </summary>
        public int CalculateSize()
        {
            int size = 0;
            // Fields 10 to 15 have tags below 128, such as 15 << 3 = 120, and so count one tag
            // byte.
            if (Level != 0) size += 1 + CodedOutputStream.ComputeUInt32Size(Level);
            if (CurrentHp != 0) size += 1 + CodedOutputStream.ComputeUInt32Size(CurrentHp);
            if (MaxHp != 0) size += 1 + CodedOutputStream.ComputeUInt32Size(MaxHp);
            if (CurrentMp != 0) size += 1 + CodedOutputStream.ComputeUInt32Size(CurrentMp);
            if (MaxMp != 0) size += 1 + CodedOutputStream.ComputeUInt32Size(MaxMp);
            if (CurrentBarrier != 0) size += 1 + CodedOutputStream.ComputeUInt32Size(CurrentBarrier);
            // From field 16 on, the tag is at least 16 << 3 = 128 and needs two varint bytes, so
            // the constant becomes 2.
            if (OffenseElement != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(OffenseElement);
            if (DefenseElement != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(DefenseElement);
            // ComputeMessageSize already includes the length prefix, so only the two tag bytes are
            // added here.
            if (SpecializationResource != null) size += 2 + CodedOutputStream.ComputeMessageSize(SpecializationResource);

            if (Str != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Str);
            if (Dex != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Dex);
            if (Con != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Con);
            if (Wis != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Wis);
            if (Intelligence != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Intelligence);
            if (UnspentStatPoints != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(UnspentStatPoints);

            // ComputeInt32Size returns 10 for any negative value, matching the sign-extended
            // encoding written by WriteInt32.
            if (ArmorClass != 0) size += 2 + CodedOutputStream.ComputeInt32Size(ArmorClass);
            if (Damage != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Damage);
            if (Hit != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Hit);
            if (MagicResistance != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(MagicResistance);
            if (CurrentWeight != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(CurrentWeight);
            if (MaxWeight != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(MaxWeight);

            if (Gold != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Gold);
            if (GamePoints != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(GamePoints);
            if (TotalExp != 0) size += 2 + CodedOutputStream.ComputeUInt64Size(TotalExp);
            if (ToNextLevel != 0) size += 2 + CodedOutputStream.ComputeUInt64Size(ToNextLevel);
            if (BankedGold != 0) size += 2 + CodedOutputStream.ComputeUInt64Size(BankedGold);
            if (Lazulite != 0) size += 2 + CodedOutputStream.ComputeUInt32Size(Lazulite);
            if (SessionMonsterExp != 0) size += 2 + CodedOutputStream.ComputeUInt64Size(SessionMonsterExp);

            // Two tag bytes, since 50 << 3 = 400, plus one byte for the value true.
            if (IsAdmin) size += 3;
            if (HasUnreadMail) size += 3;
            if (WideOverlayMap) size += 3;
            if (GameSettings != null) size += 2 + CodedOutputStream.ComputeMessageSize(GameSettings);
            if (StatDetails != null) size += 2 + CodedOutputStream.ComputeMessageSize(StatDetails);
            if (RaidTokens != null) size += 2 + CodedOutputStream.ComputeMessageSize(RaidTokens);
            // Adds the serialised size of the preserved unrecognised fields, which InternalWriteTo
            // also writes.
            if (_unknownFields != null) size += _unknownFields.CalculateSize();

            return size;
        }

        /// <summary>
        /// Overlays other onto this instance. Only non-default values in other are copied, so a
        /// zero or false in other never clears a value already set here. Submessages are merged
        /// field by field and not replaced, and unknown fields are combined.
        /// </summary>
        public void MergeFrom(Attributes other)
        {
            // A null source leaves this instance as it is.
            if (other == null) return;
            // Example: with Level 7 here and 0 in other, Level stays 7; with 9 in other it becomes
            // 9.
            if (other.Level != 0) Level = other.Level;
            if (other.CurrentHp != 0) CurrentHp = other.CurrentHp;
            if (other.MaxHp != 0) MaxHp = other.MaxHp;
            if (other.CurrentMp != 0) CurrentMp = other.CurrentMp;
            if (other.MaxMp != 0) MaxMp = other.MaxMp;
            if (other.CurrentBarrier != 0) CurrentBarrier = other.CurrentBarrier;
            if (other.OffenseElement != 0) OffenseElement = other.OffenseElement;
            if (other.DefenseElement != 0) DefenseElement = other.DefenseElement;
            // Creates an empty target first when needed so the nested merge always has an instance
            // to write into, and never takes other's submessage object itself.
            if (other.SpecializationResource != null)
            {
                if (SpecializationResource == null) SpecializationResource = new SpecializationResource();
                SpecializationResource.MergeFrom(other.SpecializationResource);
            }
            if (other.Str != 0) Str = other.Str;
            if (other.Dex != 0) Dex = other.Dex;
            if (other.Con != 0) Con = other.Con;
            if (other.Wis != 0) Wis = other.Wis;
            if (other.Intelligence != 0) Intelligence = other.Intelligence;
            if (other.UnspentStatPoints != 0) UnspentStatPoints = other.UnspentStatPoints;
            // A negative ArmorClass counts as set here, since only exactly 0 is skipped.
            if (other.ArmorClass != 0) ArmorClass = other.ArmorClass;
            if (other.Damage != 0) Damage = other.Damage;
            if (other.Hit != 0) Hit = other.Hit;
            if (other.MagicResistance != 0) MagicResistance = other.MagicResistance;
            if (other.CurrentWeight != 0) CurrentWeight = other.CurrentWeight;
            if (other.MaxWeight != 0) MaxWeight = other.MaxWeight;
            if (other.Gold != 0) Gold = other.Gold;
            if (other.GamePoints != 0) GamePoints = other.GamePoints;
            if (other.TotalExp != 0) TotalExp = other.TotalExp;
            if (other.ToNextLevel != 0) ToNextLevel = other.ToNextLevel;
            if (other.BankedGold != 0) BankedGold = other.BankedGold;
            if (other.Lazulite != 0) Lazulite = other.Lazulite;
            if (other.SessionMonsterExp != 0) SessionMonsterExp = other.SessionMonsterExp;
            // Can only set a flag to true; a false in other leaves the current value in place.
            if (other.IsAdmin) IsAdmin = other.IsAdmin;
            if (other.HasUnreadMail) HasUnreadMail = other.HasUnreadMail;
            if (other.WideOverlayMap) WideOverlayMap = other.WideOverlayMap;
            if (other.GameSettings != null)
            {
                if (GameSettings == null) GameSettings = new GameSettingsState();
                GameSettings.MergeFrom(other.GameSettings);
            }
            if (other.StatDetails != null)
            {
                if (StatDetails == null) StatDetails = new StatDetails();
                StatDetails.MergeFrom(other.StatDetails);
            }
            if (other.RaidTokens != null)
            {
                if (RaidTokens == null) RaidTokens = new RaidTokens();
                RaidTokens.MergeFrom(other.RaidTokens);
            }
            // UnknownFieldSet.MergeFrom returns the combined set, which may be a new object, so
            // the result is stored back.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// ReadRawMessage goes through the IBufferMessage path, so the parsing itself is done by
        /// InternalMergeFrom.
        /// </summary>
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        /// <summary>
        /// Reads tags until the input is used up and assigns each known one to its property. It
        /// merges into the existing state and does not reset it: fields absent from the input keep
        /// their values, a repeated scalar field keeps its last occurrence, and a repeated
        /// submessage field merges all occurrences into one object.
        /// </summary>
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                // Wire type 4 is an end-group tag. Returning here stops this message's parsing at
                // the group boundary and leaves the rest to the enclosing reader.
                if ((tag & 7) == 4) return;
                // Cases match the full tag, field number and wire type together, so a known field
                // number with an unexpected wire type falls to default and is stored as unknown,
                // not read as this field.
                switch (tag)
                {
                    // Example: the byte 80 decodes as field 10, wire type 0, and the varint after
                    // it becomes Level.
                    case (10u << 3) | 0: Level = input.ReadUInt32(); break;
                    case (11u << 3) | 0: CurrentHp = input.ReadUInt32(); break;
                    case (12u << 3) | 0: MaxHp = input.ReadUInt32(); break;
                    case (13u << 3) | 0: CurrentMp = input.ReadUInt32(); break;
                    case (14u << 3) | 0: MaxMp = input.ReadUInt32(); break;
                    case (15u << 3) | 0: CurrentBarrier = input.ReadUInt32(); break;
                    case (16u << 3) | 0: OffenseElement = input.ReadUInt32(); break;
                    case (17u << 3) | 0: DefenseElement = input.ReadUInt32(); break;
                    // Reads into the existing submessage, creating one only if it is null, so a
                    // second occurrence of field 18 merges into the first.
                    case (18u << 3) | 2:
                        if (SpecializationResource == null) SpecializationResource = new SpecializationResource();
                        input.ReadMessage(SpecializationResource);
                        break;
                    case (20u << 3) | 0: Str = input.ReadUInt32(); break;
                    case (21u << 3) | 0: Dex = input.ReadUInt32(); break;
                    case (22u << 3) | 0: Con = input.ReadUInt32(); break;
                    case (23u << 3) | 0: Wis = input.ReadUInt32(); break;
                    case (24u << 3) | 0: Intelligence = input.ReadUInt32(); break;
                    case (25u << 3) | 0: UnspentStatPoints = input.ReadUInt32(); break;
                    // ReadInt32 reads back the ten-byte sign-extended form, so a negative
                    // ArmorClass round-trips.
                    case (30u << 3) | 0: ArmorClass = input.ReadInt32(); break;
                    case (31u << 3) | 0: Damage = input.ReadUInt32(); break;
                    case (32u << 3) | 0: Hit = input.ReadUInt32(); break;
                    case (33u << 3) | 0: MagicResistance = input.ReadUInt32(); break;
                    case (34u << 3) | 0: CurrentWeight = input.ReadUInt32(); break;
                    case (35u << 3) | 0: MaxWeight = input.ReadUInt32(); break;
                    case (40u << 3) | 0: Gold = input.ReadUInt32(); break;
                    case (41u << 3) | 0: GamePoints = input.ReadUInt32(); break;
                    case (42u << 3) | 0: TotalExp = input.ReadUInt64(); break;
                    case (43u << 3) | 0: ToNextLevel = input.ReadUInt64(); break;
                    case (44u << 3) | 0: BankedGold = input.ReadUInt64(); break;
                    case (45u << 3) | 0: Lazulite = input.ReadUInt32(); break;
                    case (46u << 3) | 0: SessionMonsterExp = input.ReadUInt64(); break;
                    case (50u << 3) | 0: IsAdmin = input.ReadBool(); break;
                    case (51u << 3) | 0: HasUnreadMail = input.ReadBool(); break;
                    case (52u << 3) | 0: WideOverlayMap = input.ReadBool(); break;
                    case (60u << 3) | 2:
                        if (GameSettings == null) GameSettings = new GameSettingsState();
                        input.ReadMessage(GameSettings);
                        break;
                    case (61u << 3) | 2:
                        if (StatDetails == null) StatDetails = new StatDetails();
                        input.ReadMessage(StatDetails);
                        break;
                    case (62u << 3) | 2:
                        if (RaidTokens == null) RaidTokens = new RaidTokens();
                        input.ReadMessage(RaidTokens);
                        break;
                    // Every other tag, unused field numbers included, is kept in _unknownFields so
                    // that InternalWriteTo and CalculateSize can reproduce it.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
