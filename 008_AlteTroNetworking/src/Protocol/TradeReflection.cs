using System;
using System.IO;
using System.CodeDom.Compiler;
using Google.Protobuf.Reflection;
using Google.Protobuf;

namespace AlteTro.Networking.Protocol;

#region Designer generated code
/// <summary>Holder for reflection information generated from trade.proto</summary>
public static class TradeReflection
{
    #region Descriptor
    /// <summary>File descriptor for trade.proto</summary>
    public static FileDescriptor Descriptor { get; } = FileDescriptor.FromGeneratedCode(
        Convert.FromBase64String(
            string.Concat(
                "Cgt0cmFkZS5wcm90bxINbGVnZW5kc3JlYm9ybiIlCgxSZXF1ZXN0VHJhZGUS",
                "FQoNdGFyZ2V0X3NlcmlhbBgBIAEoDSI6Cg5UcmFkZU9mZmVyU2xvdBIWCg5p",
                "bnZlbnRvcnlfc2xvdBgBIAEoDRIQCghxdWFudGl0eRgCIAEoDSJgChBVcGRh",
                "dGVUcmFkZU9mZmVyEhAKCHRyYWRlX2lkGAEgASgNEiwKBWl0ZW1zGAIgAygL",
                "Mh0ubGVnZW5kc3JlYm9ybi5UcmFkZU9mZmVyU2xvdBIMCgRnb2xkGAMgASgN",
                "IkgKEFNldFRyYWRlQWNjZXB0ZWQSEAoIdHJhZGVfaWQYASABKA0SEAoIcmV2",
                "aXNpb24YAiABKA0SEAoIYWNjZXB0ZWQYAyABKAgiHwoLQ2FuY2VsVHJhZGUS",
                "EAoIdHJhZGVfaWQYASABKA0iCgoIVHJhZGVBY2siTwoOVHJhZGVPZmZlckl0",
                "ZW0SDAoEbmFtZRgBIAEoCRIOCgZzcHJpdGUYAiABKA0SEAoIcXVhbnRpdHkY",
                "AyABKA0SDQoFY29sb3IYBCABKA0ikwEKEFRyYWRlUGFydGljaXBhbnQSDgoG",
                "c2VyaWFsGAEgASgNEgwKBG5hbWUYAiABKAkSLAoFaXRlbXMYAyADKAsyHS5s",
                "ZWdlbmRzcmVib3JuLlRyYWRlT2ZmZXJJdGVtEgwKBGdvbGQYBCABKA0SEAoI",
                "YWNjZXB0ZWQYBSABKAgSEwoLb3V0X29mX3Jvb20YBiABKAgiugEKDVRyYWRl",
                "U25hcHNob3QSEAoIdHJhZGVfaWQYASABKA0SEAoIcmV2aXNpb24YAiABKA0S",
                "LAoDeW91GAMgASgLMh8ubGVnZW5kc3JlYm9ybi5UcmFkZVBhcnRpY2lwYW50",
                "Ei0KBHRoZW0YBCABKAsyHy5sZWdlbmRzcmVib3JuLlRyYWRlUGFydGljaXBh",
                "bnQSKAoFc3RhZ2UYBSABKA4yGS5sZWdlbmRzcmVib3JuLlRyYWRlU3RhZ2Ui",
                "YAoLVHJhZGVDbG9zZWQSEAoIdHJhZGVfaWQYASABKA0SLwoGcmVhc29uGAIg",
                "ASgOMh8ubGVnZW5kc3JlYm9ybi5UcmFkZUNsb3NlUmVhc29uEg4KBmRldGFp",
                "bBgDIAEoCSphCgpUcmFkZVN0YWdlEhsKF1RSQURFX1NUQUdFX1VOU1BFQ0lG",
                "SUVEEAASFwoTVFJBREVfU1RBR0VfUEVORElORxABEh0KGVRSQURFX1NUQUdF",
                "X0JPVEhfQUNDRVBURUQQAiryAQoQVHJhZGVDbG9zZVJlYXNvbhIiCh5UUkFE",
                "RV9DTE9TRV9SRUFTT05fVU5TUEVDSUZJRUQQABIgChxUUkFERV9DTE9TRV9S",
                "RUFTT05fQ09NUExFVEVEEAESJwojVFJBREVfQ0xPU0VfUkVBU09OX0NBTkNF",
                "TExFRF9CWV9ZT1UQAhIrCidUUkFERV9DTE9TRV9SRUFTT05fQ0FOQ0VMTEVE",
                "X0JZX1BBUlRORVIQAxIjCh9UUkFERV9DTE9TRV9SRUFTT05fUEFSVE5FUl9M",
                "RUZUEAQSHQoZVFJBREVfQ0xPU0VfUkVBU09OX0ZBSUxFRBAFQlRaLmxlZ2Vu",
                "ZHNyZWJvcm4uY29tL25ldHdvcmtpbmcvcHJvdG9jb2w7cHJvdG9jb2yqAiFM",
                "ZWdlbmRzUmVib3JuLk5ldHdvcmtpbmcuUHJvdG9jb2xiBnByb3RvMw==")),
        new FileDescriptor[] { },
        new GeneratedClrTypeInfo(
            new Type[] { typeof(TradeStage), typeof(TradeCloseReason) },
            null,
            new GeneratedClrTypeInfo[] {
                new GeneratedClrTypeInfo(typeof(RequestTrade), RequestTrade.Parser, new[] { "TargetSerial" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(TradeOfferSlot), TradeOfferSlot.Parser, new[] { "InventorySlot", "Quantity" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(UpdateTradeOffer), UpdateTradeOffer.Parser, new[] { "TradeId", "Items", "Gold" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(SetTradeAccepted), SetTradeAccepted.Parser, new[] { "TradeId", "Revision", "Accepted" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(CancelTrade), CancelTrade.Parser, new[] { "TradeId" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(TradeAck), TradeAck.Parser, null, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(TradeOfferItem), TradeOfferItem.Parser, new[] { "Name", "Sprite", "Quantity", "Color" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(TradeParticipant), TradeParticipant.Parser, new[] { "Serial", "Name", "Items", "Gold", "Accepted", "OutOfRoom" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(TradeSnapshot), TradeSnapshot.Parser, new[] { "TradeId", "Revision", "You", "Them", "Stage" }, null, null, null, null),
                new GeneratedClrTypeInfo(typeof(TradeClosed), TradeClosed.Parser, new[] { "TradeId", "Reason", "Detail" }, null, null, null, null)
            }));
    #endregion
}
#endregion
