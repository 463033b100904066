using Google.Protobuf;
using Google.Protobuf.Reflection;
using System.Diagnostics;
using System.CodeDom.Compiler;
namespace AlteTro.Networking.Protocol;

#region Designer generated code
#region Messages
[DebuggerDisplay("{ToString(),nq}")]
public sealed class AchievementUnlocked : IMessage<AchievementUnlocked>, IBufferMessage
{
    private static readonly MessageParser<AchievementUnlocked> _parser = new MessageParser<AchievementUnlocked>(() => new AchievementUnlocked());
    private UnknownFieldSet _unknownFields;

    #region Static Methods
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageParser<AchievementUnlocked> Parser => _parser;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor => AchievementReflection.Descriptor.MessageTypes[0];

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor => Descriptor;

    #endregion

    #region Constructors

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public AchievementUnlocked() {}

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public AchievementUnlocked(AchievementUnlocked other) : this()
    {
        achievement_ = other.achievement_;
        detail_ = other.detail_;
        ttlMs_ = other.ttlMs_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public AchievementUnlocked Clone()
    {
        return new AchievementUnlocked(this);
    }

    #endregion

    /// <summary>Field number for the "achievement" field.</summary>
    public const int AchievementFieldNumber = 1;
    private string achievement_ = "";
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public string Achievement
    {
        get { return achievement_; }
        set
        {
            achievement_ = ProtoPreconditions.CheckNotNull(value, nameof(value));
        }
    }

    /// <summary>Field number for the "detail" field.</summary>
    public const int DetailFieldNumber = 2;
    private string detail_ = "";
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public string Detail
    {
        get { return detail_; }
        set
        {
            detail_ = ProtoPreconditions.CheckNotNull(value, nameof(value));
        }
    }

    /// <summary>Field number for the "ttl_ms" field.</summary>
    public const int TtlMsFieldNumber = 3;
    private uint ttlMs_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public uint TtlMs
    {
        get { return ttlMs_; }
        set
        {
            ttlMs_ = value;
        }
    }
    #region Equality

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object? other)
    {
        return Equals(other as AchievementUnlocked);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(AchievementUnlocked? other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (Achievement != other.Achievement) return false;
        if (Detail != other.Detail) return false;
        if (TtlMs != other.TtlMs) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;
        if (Achievement.Length != 0) hash ^= Achievement.GetHashCode();
        if (Detail.Length != 0) hash ^= Detail.GetHashCode();
        if (TtlMs != 0) hash ^= TtlMs.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString()
    {
        return JsonFormatter.ToDiagnosticString(this);
    }
    #endregion

    #region Serialization
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output)
    {
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output)
    {
        if (Achievement.Length != 0)
        {
            output.WriteRawTag(10);
            output.WriteString(Achievement);
        }
        if (Detail.Length != 0)
        {
            output.WriteRawTag(18);
            output.WriteString(Detail);
        }
        if (TtlMs != 0)
        {
            output.WriteRawTag(24);
            output.WriteUInt32(TtlMs);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(ref output);
        }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int CalculateSize()
    {
        int size = 0;
        if (Achievement.Length != 0)
        {
            size += 1 + CodedOutputStream.ComputeStringSize(Achievement);
        }
        if (Detail.Length != 0)
        {
            size += 1 + CodedOutputStream.ComputeStringSize(Detail);
        }
        if (TtlMs != 0)
        {
            size += 1 + CodedOutputStream.ComputeUInt32Size(TtlMs);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(AchievementUnlocked? other)
    {
        if (other == null)
        {
            return;
        }
        if (other.Achievement.Length != 0)
        {
            Achievement = other.Achievement;
        }
        if (other.Detail.Length != 0)
        {
            Detail = other.Detail;
        }
        if (other.TtlMs != 0)
        {
            TtlMs = other.TtlMs;
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            if ((tag & 7) == 4)
            {
                // Abort on any end group tag.
                return;
            }
            switch (tag)
            {
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 10:
                    {
                        Achievement = input.ReadString();
                        break;
                    }
                case 18:
                    {
                        Detail = input.ReadString();
                        break;
                    }
                case 24:
                    {
                        TtlMs = input.ReadUInt32();
                        break;
                    }
            }
        }
    }

    #endregion
}
#endregion
#endregion Designer generated code
