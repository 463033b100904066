/*
 * Holds one character-select row as a Protocol Buffers message and moves it between object form,
 * bytes and merged copies. Property setters guard the string fields against null, and
 * InternalWriteTo emits only fields that differ from their zero or empty default. CalculateSize
 * must predict exactly the bytes that method writes, so both use the same skip conditions in the
 * same field order. Parsing enters through Parser or MergeFrom(CodedInputStream), which hand
 * control to InternalMergeFrom; it reads tag by tag, overwrites scalars and merges the nested
 * Display message. Tags it does not know are kept in _unknownFields, so they survive a
 * parse-and-write round trip and count in equality and hashing.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

#pragma warning disable 1591, 0612, 3021, 8981
namespace AlteTro.Networking.Protocol {

  /// <summary>
  /// Compact character row shown on the character-select screen. Extended
  /// fields (HP/MP/stats/position/visual appearance) lets the client
  /// preview without needing a follow-up fetch. All scalars keep their
  /// native proto types — Protobuf decodes missing fields to 0/false/empty,
  /// so adding new fields is wire-safe across server versions.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class CharacterSummary : pb::IMessage<CharacterSummary>, pb::IBufferMessage {
    /// <summary>
    /// One parser is shared by all callers, but its factory builds a fresh empty instance for each
    /// parse, so parsed messages never share state through it.
    /// </summary>
    private static readonly pb::MessageParser<CharacterSummary> _parser = new pb::MessageParser<CharacterSummary>(() => new CharacterSummary());
    /// <summary>
    /// Stays null until an unrecognised tag is read or a merge brings unknown data in; every method
    /// that touches it checks for null or goes through UnknownFieldSet helpers that accept null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<CharacterSummary> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message by its position in the message list of LifecycleReflection's
      // descriptor, so the index must match where the message sits in that schema's message order.
      get { return global::AlteTro.Networking.Protocol.LifecycleReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CharacterSummary() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CharacterSummary(CharacterSummary other) : this() {
      name_ = other.name_;
      className_ = other.className_;
      level_ = other.level_;
      // Display is cloned rather than shared, so editing the copy's Display never changes the
      // source; a null Display stays null.
      display_ = other.display_ != null ? other.display_.Clone() : null;
      currentHp_ = other.currentHp_;
      maxHp_ = other.maxHp_;
      currentMp_ = other.currentMp_;
      maxMp_ = other.maxMp_;
      statStr_ = other.statStr_;
      statInt_ = other.statInt_;
      statWis_ = other.statWis_;
      statCon_ = other.statCon_;
      statDex_ = other.statDex_;
      mapName_ = other.mapName_;
      x_ = other.x_;
      y_ = other.y_;
      specialization_ = other.specialization_;
      isDead_ = other.isDead_;
      createdAtUnix_ = other.createdAtUnix_;
      lastPlayedAtUnix_ = other.lastPlayedAtUnix_;
      hairStyle_ = other.hairStyle_;
      hairColor_ = other.hairColor_;
      isSkulled_ = other.isSkulled_;
      // Copies any preserved unrecognised fields too, so a clone writes the same bytes as its
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CharacterSummary Clone() {
      // Returns a deep copy: later changes to either object, including changes inside Display, do
      // not show in the other.
      return new CharacterSummary(this);
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        // Assigning null throws instead of storing it; the empty string is the "not set" value and
        // is what the writer skips. ClassName, MapName and Specialization follow the same rule.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "class_name" field.</summary>
    public const int ClassNameFieldNumber = 2;
    private string className_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ClassName {
      get { return className_; }
      set {
        className_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 3;
    private uint level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "display" field.</summary>
    public const int DisplayFieldNumber = 4;
    private global::AlteTro.Networking.Protocol.AislingDisplay display_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.AislingDisplay Display {
      get { return display_; }
      set {
        // Unlike the string setters, this accepts null, which clears the nested message so it is
        // neither written nor hashed.
        display_ = value;
      }
    }

    /// <summary>Field number for the "current_hp" field.</summary>
    public const int CurrentHpFieldNumber = 5;
    private uint currentHp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint CurrentHp {
      get { return currentHp_; }
      set {
        currentHp_ = value;
      }
    }

    /// <summary>Field number for the "max_hp" field.</summary>
    public const int MaxHpFieldNumber = 6;
    private uint maxHp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint MaxHp {
      get { return maxHp_; }
      set {
        maxHp_ = value;
      }
    }

    /// <summary>Field number for the "current_mp" field.</summary>
    public const int CurrentMpFieldNumber = 7;
    private uint currentMp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint CurrentMp {
      get { return currentMp_; }
      set {
        currentMp_ = value;
      }
    }

    /// <summary>Field number for the "max_mp" field.</summary>
    public const int MaxMpFieldNumber = 8;
    private uint maxMp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint MaxMp {
      get { return maxMp_; }
      set {
        maxMp_ = value;
      }
    }

    /// <summary>Field number for the "stat_str" field.</summary>
    public const int StatStrFieldNumber = 9;
    private uint statStr_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint StatStr {
      get { return statStr_; }
      set {
        statStr_ = value;
      }
    }

    /// <summary>Field number for the "stat_int" field.</summary>
    public const int StatIntFieldNumber = 10;
    private uint statInt_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint StatInt {
      get { return statInt_; }
      set {
        statInt_ = value;
      }
    }

    /// <summary>Field number for the "stat_wis" field.</summary>
    public const int StatWisFieldNumber = 11;
    private uint statWis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint StatWis {
      get { return statWis_; }
      set {
        statWis_ = value;
      }
    }

    /// <summary>Field number for the "stat_con" field.</summary>
    public const int StatConFieldNumber = 12;
    private uint statCon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint StatCon {
      get { return statCon_; }
      set {
        statCon_ = value;
      }
    }

    /// <summary>Field number for the "stat_dex" field.</summary>
    public const int StatDexFieldNumber = 13;
    private uint statDex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint StatDex {
      get { return statDex_; }
      set {
        statDex_ = value;
      }
    }

    /// <summary>Field number for the "map_name" field.</summary>
    public const int MapNameFieldNumber = 14;
    private string mapName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MapName {
      get { return mapName_; }
      set {
        mapName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "x" field.</summary>
    public const int XFieldNumber = 15;
    private uint x_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint X {
      get { return x_; }
      set {
        x_ = value;
      }
    }

    /// <summary>Field number for the "y" field.</summary>
    public const int YFieldNumber = 16;
    private uint y_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }

    /// <summary>Field number for the "specialization" field.</summary>
    public const int SpecializationFieldNumber = 17;
    private string specialization_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Specialization {
      get { return specialization_; }
      set {
        specialization_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_dead" field.</summary>
    public const int IsDeadFieldNumber = 18;
    private bool isDead_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsDead {
      get { return isDead_; }
      set {
        isDead_ = value;
      }
    }

    /// <summary>Field number for the "created_at_unix" field.</summary>
    public const int CreatedAtUnixFieldNumber = 19;
    private long createdAtUnix_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long CreatedAtUnix {
      get { return createdAtUnix_; }
      set {
        createdAtUnix_ = value;
      }
    }

    /// <summary>Field number for the "last_played_at_unix" field.</summary>
    public const int LastPlayedAtUnixFieldNumber = 20;
    private long lastPlayedAtUnix_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long LastPlayedAtUnix {
      get { return lastPlayedAtUnix_; }
      set {
        lastPlayedAtUnix_ = value;
      }
    }

    /// <summary>Field number for the "hair_style" field.</summary>
    public const int HairStyleFieldNumber = 21;
    private uint hairStyle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint HairStyle {
      get { return hairStyle_; }
      set {
        hairStyle_ = value;
      }
    }

    /// <summary>Field number for the "hair_color" field.</summary>
    public const int HairColorFieldNumber = 22;
    private uint hairColor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint HairColor {
      get { return hairColor_; }
      set {
        hairColor_ = value;
      }
    }

    /// <summary>Field number for the "is_skulled" field.</summary>
    public const int IsSkulledFieldNumber = 23;
    private bool isSkulled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsSkulled {
      get { return isSkulled_; }
      set {
        isSkulled_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any argument that is not a CharacterSummary, including null, becomes null through the cast
      // and so compares unequal.
      return Equals(other as CharacterSummary);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(CharacterSummary other) {
      // Null check first, then the same-reference shortcut, so x.Equals(x) is true without
      // comparing any fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared one by one and the first difference returns false; since unset scalars
      // read as 0, false or "", a message with a field set to its default equals one where it is
      // absent.
      if (Name != other.Name) return false;
      if (ClassName != other.ClassName) return false;
      if (Level != other.Level) return false;
      // object.Equals handles null on either side and otherwise uses AislingDisplay's own Equals,
      // so two separately built Display values with the same content count as equal.
      if (!object.Equals(Display, other.Display)) return false;
      if (CurrentHp != other.CurrentHp) return false;
      if (MaxHp != other.MaxHp) return false;
      if (CurrentMp != other.CurrentMp) return false;
      if (MaxMp != other.MaxMp) return false;
      if (StatStr != other.StatStr) return false;
      if (StatInt != other.StatInt) return false;
      if (StatWis != other.StatWis) return false;
      if (StatCon != other.StatCon) return false;
      if (StatDex != other.StatDex) return false;
      if (MapName != other.MapName) return false;
      if (X != other.X) return false;
      if (Y != other.Y) return false;
      if (Specialization != other.Specialization) return false;
      if (IsDead != other.IsDead) return false;
      if (CreatedAtUnix != other.CreatedAtUnix) return false;
      if (LastPlayedAtUnix != other.LastPlayedAtUnix) return false;
      if (HairStyle != other.HairStyle) return false;
      if (HairColor != other.HairColor) return false;
      if (IsSkulled != other.IsSkulled) return false;
      // Unknown fields count too: two messages with identical known fields but different
      // unrecognised data from the wire are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, matching Equals: a field at 0, false or
      // "" adds nothing, so set-to-default and absent hash alike.
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (ClassName.Length != 0) hash ^= ClassName.GetHashCode();
      if (Level != 0) hash ^= Level.GetHashCode();
      // Tests the backing field rather than the property, so a null Display contributes nothing.
      if (display_ != null) hash ^= Display.GetHashCode();
      if (CurrentHp != 0) hash ^= CurrentHp.GetHashCode();
      if (MaxHp != 0) hash ^= MaxHp.GetHashCode();
      if (CurrentMp != 0) hash ^= CurrentMp.GetHashCode();
      if (MaxMp != 0) hash ^= MaxMp.GetHashCode();
      if (StatStr != 0) hash ^= StatStr.GetHashCode();
      if (StatInt != 0) hash ^= StatInt.GetHashCode();
      if (StatWis != 0) hash ^= StatWis.GetHashCode();
      if (StatCon != 0) hash ^= StatCon.GetHashCode();
      if (StatDex != 0) hash ^= StatDex.GetHashCode();
      if (MapName.Length != 0) hash ^= MapName.GetHashCode();
      if (X != 0) hash ^= X.GetHashCode();
      if (Y != 0) hash ^= Y.GetHashCode();
      if (Specialization.Length != 0) hash ^= Specialization.GetHashCode();
      if (IsDead != false) hash ^= IsDead.GetHashCode();
      if (CreatedAtUnix != 0L) hash ^= CreatedAtUnix.GetHashCode();
      if (LastPlayedAtUnix != 0L) hash ^= LastPlayedAtUnix.GetHashCode();
      if (HairStyle != 0) hash ^= HairStyle.GetHashCode();
      if (HairColor != 0) hash ^= HairColor.GetHashCode();
      if (IsSkulled != false) hash ^= IsSkulled.GetHashCode();
      // Included so the hash agrees with Equals, which also compares unknown fields.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as diagnostic JSON; the DebuggerDisplay attribute on the class shows
      // this text in the debugger.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to InternalWriteTo through IBufferMessage; that method holds the actual
      // field-by-field encoding.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each field is written only when non-default. The raw tag is the field number shifted left
      // three bits plus the wire type: Name is field 1 with length-delimited type 2, so 1*8+2 =
      // 10.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (ClassName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ClassName);
      }
      if (Level != 0) {
        // Level is field 3 with varint type 0, giving 3*8+0 = 24. The other uint fields up to 15
        // follow the same pattern, e.g. MaxMp at 8*8 = 64.
        output.WriteRawTag(24);
        output.WriteUInt32(Level);
      }
      if (display_ != null) {
        // Field 4, length-delimited: 4*8+2 = 34. WriteMessage puts the nested message's length in
        // front of its bytes.
        output.WriteRawTag(34);
        output.WriteMessage(Display);
      }
      if (CurrentHp != 0) {
        output.WriteRawTag(40);
        output.WriteUInt32(CurrentHp);
      }
      if (MaxHp != 0) {
        output.WriteRawTag(48);
        output.WriteUInt32(MaxHp);
      }
      if (CurrentMp != 0) {
        output.WriteRawTag(56);
        output.WriteUInt32(CurrentMp);
      }
      if (MaxMp != 0) {
        output.WriteRawTag(64);
        output.WriteUInt32(MaxMp);
      }
      if (StatStr != 0) {
        output.WriteRawTag(72);
        output.WriteUInt32(StatStr);
      }
      if (StatInt != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(StatInt);
      }
      if (StatWis != 0) {
        output.WriteRawTag(88);
        output.WriteUInt32(StatWis);
      }
      if (StatCon != 0) {
        output.WriteRawTag(96);
        output.WriteUInt32(StatCon);
      }
      if (StatDex != 0) {
        output.WriteRawTag(104);
        output.WriteUInt32(StatDex);
      }
      if (MapName.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(MapName);
      }
      if (X != 0) {
        output.WriteRawTag(120);
        output.WriteUInt32(X);
      }
      if (Y != 0) {
        // Field 16 gives tag 16*8 = 128, which no longer fits in one varint byte, so it is written
        // as the two bytes 128, 1. Fields 16 through 23 all take two tag bytes for this reason.
        output.WriteRawTag(128, 1);
        output.WriteUInt32(Y);
      }
      if (Specialization.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(Specialization);
      }
      if (IsDead != false) {
        // Field 18 as varint: 18*8 = 144, written as 144, 1.
        output.WriteRawTag(144, 1);
        output.WriteBool(IsDead);
      }
      if (CreatedAtUnix != 0L) {
        output.WriteRawTag(152, 1);
        // A signed 64-bit value is written as a plain varint: a negative value takes the full ten
        // bytes, while a small positive one takes only a few.
        output.WriteInt64(CreatedAtUnix);
      }
      if (LastPlayedAtUnix != 0L) {
        output.WriteRawTag(160, 1);
        output.WriteInt64(LastPlayedAtUnix);
      }
      if (HairStyle != 0) {
        output.WriteRawTag(168, 1);
        output.WriteUInt32(HairStyle);
      }
      if (HairColor != 0) {
        output.WriteRawTag(176, 1);
        output.WriteUInt32(HairColor);
      }
      if (IsSkulled != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(IsSkulled);
      }
      // Written last, after all known fields, so unrecognised data read from the input is passed
      // on unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must agree byte for byte with InternalWriteTo: the same skip conditions, plus a tag cost
      // of 1 byte for fields 1 to 15 and 2 bytes for fields 16 to 23.
      int size = 0;
      if (Name.Length != 0) {
        // Example: Name "Ana" costs 1 tag byte plus ComputeStringSize, which is 1 length byte and
        // 3 UTF-8 bytes, giving 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (ClassName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClassName);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Level);
      }
      if (display_ != null) {
        // ComputeMessageSize includes the length prefix that WriteMessage emits ahead of the
        // nested bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Display);
      }
      if (CurrentHp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CurrentHp);
      }
      if (MaxHp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaxHp);
      }
      if (CurrentMp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CurrentMp);
      }
      if (MaxMp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaxMp);
      }
      if (StatStr != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StatStr);
      }
      if (StatInt != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StatInt);
      }
      if (StatWis != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StatWis);
      }
      if (StatCon != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StatCon);
      }
      if (StatDex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(StatDex);
      }
      if (MapName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapName);
      }
      if (X != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(X);
      }
      if (Y != 0) {
        // Example: Y = 300 needs a two-byte varint, so together with the two-byte tag this adds 4.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(Y);
      }
      if (Specialization.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Specialization);
      }
      if (IsDead != false) {
        // A true bool is a single varint byte, so the cost is fixed at 2 tag bytes plus 1.
        size += 2 + 1;
      }
      if (CreatedAtUnix != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(CreatedAtUnix);
      }
      if (LastPlayedAtUnix != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LastPlayedAtUnix);
      }
      if (HairStyle != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(HairStyle);
      }
      if (HairColor != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(HairColor);
      }
      if (IsSkulled != false) {
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CharacterSummary other) {
      // Merging in null changes nothing.
      if (other == null) {
        return;
      }
      // Only non-default values from other overwrite this one, so a merge cannot clear a field. If
      // this.Level is 5 and other.Level is 0, Level stays 5; if other.Level is 7, it becomes 7.
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.ClassName.Length != 0) {
        ClassName = other.ClassName;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      // Display is merged field by field rather than replaced. An empty instance is created first
      // when this side has none, so other's Display object is never shared into this one.
      if (other.display_ != null) {
        if (display_ == null) {
          Display = new global::AlteTro.Networking.Protocol.AislingDisplay();
        }
        Display.MergeFrom(other.Display);
      }
      if (other.CurrentHp != 0) {
        CurrentHp = other.CurrentHp;
      }
      if (other.MaxHp != 0) {
        MaxHp = other.MaxHp;
      }
      if (other.CurrentMp != 0) {
        CurrentMp = other.CurrentMp;
      }
      if (other.MaxMp != 0) {
        MaxMp = other.MaxMp;
      }
      if (other.StatStr != 0) {
        StatStr = other.StatStr;
      }
      if (other.StatInt != 0) {
        StatInt = other.StatInt;
      }
      if (other.StatWis != 0) {
        StatWis = other.StatWis;
      }
      if (other.StatCon != 0) {
        StatCon = other.StatCon;
      }
      if (other.StatDex != 0) {
        StatDex = other.StatDex;
      }
      if (other.MapName.Length != 0) {
        MapName = other.MapName;
      }
      if (other.X != 0) {
        X = other.X;
      }
      if (other.Y != 0) {
        Y = other.Y;
      }
      if (other.Specialization.Length != 0) {
        Specialization = other.Specialization;
      }
      if (other.IsDead != false) {
        IsDead = other.IsDead;
      }
      if (other.CreatedAtUnix != 0L) {
        CreatedAtUnix = other.CreatedAtUnix;
      }
      if (other.LastPlayedAtUnix != 0L) {
        LastPlayedAtUnix = other.LastPlayedAtUnix;
      }
      if (other.HairStyle != 0) {
        HairStyle = other.HairStyle;
      }
      if (other.HairColor != 0) {
        HairColor = other.HairColor;
      }
      if (other.IsSkulled != false) {
        IsSkulled = other.IsSkulled;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to InternalMergeFrom via ReadRawMessage. Parsing into an existing instance
      // merges with its current values instead of resetting them.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      // Each case label is a full tag (field number and wire type), so a known field number
      // arriving with an unexpected wire type falls to default and is kept as an unknown field
      // rather than misread.
      switch(tag) {
          default:
            // Unrecognised tags are stored rather than dropped, so WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // When the same field appears more than once in the input, the later value wins for
            // scalars and strings.
            Name = input.ReadString();
            break;
          }
          case 18: {
            ClassName = input.ReadString();
            break;
          }
          case 24: {
            Level = input.ReadUInt32();
            break;
          }
          case 34: {
            // A repeated Display entry merges into the instance already present instead of
            // replacing it, the same as MergeFrom(CharacterSummary).
            if (display_ == null) {
              Display = new global::AlteTro.Networking.Protocol.AislingDisplay();
            }
            input.ReadMessage(Display);
            break;
          }
          case 40: {
            CurrentHp = input.ReadUInt32();
            break;
          }
          case 48: {
            MaxHp = input.ReadUInt32();
            break;
          }
          case 56: {
            CurrentMp = input.ReadUInt32();
            break;
          }
          case 64: {
            MaxMp = input.ReadUInt32();
            break;
          }
          case 72: {
            StatStr = input.ReadUInt32();
            break;
          }
          case 80: {
            StatInt = input.ReadUInt32();
            break;
          }
          case 88: {
            StatWis = input.ReadUInt32();
            break;
          }
          case 96: {
            StatCon = input.ReadUInt32();
            break;
          }
          case 104: {
            StatDex = input.ReadUInt32();
            break;
          }
          case 114: {
            MapName = input.ReadString();
            break;
          }
          case 120: {
            X = input.ReadUInt32();
            break;
          }
          // The two-byte encoding 128, 1 arrives here as the single value 128, because ReadTag has
          // already decoded the varint.
          case 128: {
            Y = input.ReadUInt32();
            break;
          }
          case 138: {
            Specialization = input.ReadString();
            break;
          }
          case 144: {
            // ReadBool treats any non-zero varint as true.
            IsDead = input.ReadBool();
            break;
          }
          case 152: {
            CreatedAtUnix = input.ReadInt64();
            break;
          }
          case 160: {
            LastPlayedAtUnix = input.ReadInt64();
            break;
          }
          case 168: {
            HairStyle = input.ReadUInt32();
            break;
          }
          case 176: {
            HairColor = input.ReadUInt32();
            break;
          }
          case 184: {
            IsSkulled = input.ReadBool();
            break;
          }
        }
      }
    }
  }
}

#endregion
