using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Google.Protobuf;

namespace AlteTro.Networking.Protocol
{
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class RequestTrade : IMessage<RequestTrade>, IBufferMessage
    {
        private static readonly MessageParser<RequestTrade> _parser = new MessageParser<RequestTrade>(() => new RequestTrade());
        private Google.Protobuf.UnknownFieldSet? _unknownFields;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<RequestTrade> Parser => _parser;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
            => TradeReflection.Descriptor.MessageTypes[0];

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor
            => Descriptor;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RequestTrade() { }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RequestTrade(RequestTrade other) : this()
        {
            targetSerial_ = other.targetSerial_;
            _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RequestTrade Clone()
        {
            return new RequestTrade(this);
        }

        public const int TargetSerialFieldNumber = 1;
        private uint targetSerial_;
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public uint TargetSerial
        {
            get { return targetSerial_; }
            set
            {
                targetSerial_ = value;
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object? other)
        {
            return Equals(other as RequestTrade);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(RequestTrade? other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (TargetSerial != other.TargetSerial) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (TargetSerial != 0) hash ^= TargetSerial.GetHashCode();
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
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void Google.Protobuf.IBufferMessage.InternalWriteTo(ref Google.Protobuf.WriteContext output)
        {
            if (TargetSerial != 0)
            {
                output.WriteRawTag(8);
                output.WriteUInt32(TargetSerial);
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
            if (TargetSerial != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeUInt32Size(TargetSerial);
            }

            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }

            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(RequestTrade? other)
        {
            if (other == null)
            {
                return;
            }

            if (other.TargetSerial != 0)
            {
                TargetSerial = other.TargetSerial;
            }

            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void Google.Protobuf.IBufferMessage.InternalMergeFrom(ref Google.Protobuf.ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                if ((tag & 7) == 4)
                {
                    return;
                }

                switch (tag)
                {
                    default:
                        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;

                    case 8:
                        {
                            TargetSerial = input.ReadUInt32();
                            break;
                        }
                }
            }
        }
    }
}
