/*
 * Builds the protobuf reflection descriptor for abilities.proto and exposes it through a static
 * property. The static constructor decodes an embedded serialized descriptor, links it to the
 * descriptor of common.proto, and binds each enum and message to its C# type, parser and property
 * names. The work happens once, the first time the class is touched, so every later read of the
 * property returns the same descriptor. Code that uses reflection over these messages (JSON
 * formatting, type registries, descriptor lookups) goes through this property. Nothing here is
 * meant to be edited by hand, because the bytes and the type tables must stay in step.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

  /// <summary>Holder for reflection information generated from abilities.proto</summary>
  public static class AbilitiesReflection {

    #region Descriptor
    /// <summary>File descriptor for abilities.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The CLR runs the static constructor to completion before this getter can run. Callers
      // therefore see the built descriptor. If construction failed, they get a
      // TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, in the static constructor, and read only through the Descriptor
    /// property.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this at most once per application domain and makes other threads wait for
    /// it. If any step throws, the class stays unusable, and every later access rethrows as a
    /// TypeInitializationException.
    /// </summary>
    static AbilitiesReflection() {
      // The fragments are joined into one base64 string and decoded into the bytes of a serialized
      // file descriptor. An invalid character or a broken fragment makes FromBase64String throw a
      // FormatException, which then surfaces as the type-initialization failure described above.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg9hYmlsaXRpZXMucHJvdG8SDWxlZ2VuZHNyZWJvcm4aDGNvbW1vbi5wcm90",
            "byLNAQoKU2tpbGxBZGRlZBIMCgRuYW1lGAIgASgJEg4KBnNwcml0ZRgDIAEo",
            "DRITCgtkZXNjcmlwdGlvbhgEIAEoCRITCgtjb29sZG93bl9tcxgFIAEoDRIS",
            "CgphYmlsaXR5X2lkGAYgASgNEi8KC2xvY2tfcmVhc29uGAcgASgOMhoubGVn",
            "ZW5kc3JlYm9ybi5BYmlsaXR5TG9jaxIWCg5yZXF1aXJlZF9sZXZlbBgIIAEo",
            "DRIUCgxzdGFuZF9pbl9mb3IYCSABKAlKBAgBEAIiKAoMU2tpbGxSZW1vdmVk",
            "EhIKCmFiaWxpdHlfaWQYAiABKA1KBAgBEAIiyQIKClNwZWxsQWRkZWQSDAoE",
            "bmFtZRgCIAEoCRIOCgZzcHJpdGUYAyABKA0SEwoLZGVzY3JpcHRpb24YBCAB",
            "KAkSEgoKY2FzdF9saW5lcxgFIAEoDRIRCgltYW5hX2Nvc3QYBiABKA0SMwoL",
            "dGFyZ2V0X3R5cGUYByABKA4yHi5sZWdlbmRzcmVib3JuLlNwZWxsVGFyZ2V0",
            "VHlwZRISCgphYmlsaXR5X2lkGAggASgNEi8KC2xvY2tfcmVhc29uGAkgASgO",
            "MhoubGVnZW5kc3JlYm9ybi5BYmlsaXR5TG9jaxIWCg5yZXF1aXJlZF9sZXZl",
            "bBgKIAEoDRIzCgtwcm9tcHRfa2luZBgLIAEoDjIeLmxlZ2VuZHNyZWJvcm4u",
            "U3BlbGxQcm9tcHRLaW5kEhQKDHN0YW5kX2luX2ZvchgMIAEoCUoECAEQAiIo",
            "CgxTcGVsbFJlbW92ZWQSEgoKYWJpbGl0eV9pZBgCIAEoDUoECAEQAiI+Cg1T",
            "a2lsbENvb2xkb3duEhMKC2Nvb2xkb3duX21zGAIgASgNEhIKCmFiaWxpdHlf",
            "aWQYAyABKA1KBAgBEAIiPgoNU3BlbGxDb29sZG93bhITCgtjb29sZG93bl9t",
            "cxgCIAEoDRISCgphYmlsaXR5X2lkGAMgASgNSgQIARACIiQKCFVzZVNraWxs",
            "EhIKCmFiaWxpdHlfaWQYAiABKA1KBAgBEAIiEAoOVXNlU2tpbGxSZXN1bHQi",
            "IAoKQmVnaW5DaGFudBISCgpsaW5lX2NvdW50GAEgASgNIhIKEEJlZ2luQ2hh",
            "bnRSZXN1bHQiFQoFQ2hhbnQSDAoEdGV4dBgBIAEoCSKCAQoIVXNlU3BlbGwS",
            "FQoNdGFyZ2V0X3NlcmlhbBgCIAEoDRIwCg90YXJnZXRfcG9zaXRpb24YAyAB",
            "KAsyFy5sZWdlbmRzcmVib3JuLlBvc2l0aW9uEhMKC3Byb21wdF9kYXRhGAQg",
            "ASgJEhIKCmFiaWxpdHlfaWQYBSABKA1KBAgBEAIiEAoOVXNlU3BlbGxSZXN1",
            "bHQiCAoGQXNzYWlsIg4KDEFzc2FpbFJlc3VsdCIbChlSZXF1ZXN0TGVhcm5h",
            "YmxlQWJpbGl0aWVzIs0CChBMZWFybmFibGVBYmlsaXR5EigKBGtpbmQYASAB",
            "KA4yGi5sZWdlbmRzcmVib3JuLkFiaWxpdHlLaW5kEgwKBG5hbWUYAiABKAkS",
            "DAoEaWNvbhgDIAEoDRIPCgdsZWFybmVkGAQgASgIEhYKDnJlcXVpcmVkX2xl",
            "dmVsGAUgASgNEhQKDHJlcXVpcmVkX3N0chgGIAEoDRIUCgxyZXF1aXJlZF9p",
            "bnQYByABKA0SFAoMcmVxdWlyZWRfd2lzGAggASgNEhQKDHJlcXVpcmVkX2Nv",
            "bhgJIAEoDRIUCgxyZXF1aXJlZF9kZXgYCiABKA0SFwoPcmVxdWlyZWRfc2tp",
            "bGxzGAsgAygJEhcKD3JlcXVpcmVkX3NwZWxscxgMIAMoCRIqCgVzdGFnZRgN",
            "IAEoDjIbLmxlZ2VuZHNyZWJvcm4uQWJpbGl0eVN0YWdlIlAKGkxlYXJuYWJs",
            "ZUFiaWxpdGllc1Jlc3BvbnNlEjIKCWFiaWxpdGllcxgBIAMoCzIfLmxlZ2Vu",
            "ZHNyZWJvcm4uTGVhcm5hYmxlQWJpbGl0eSp6CgtBYmlsaXR5TG9jaxIVChFB",
            "QklMSVRZX0xPQ0tfTk9ORRAAEhYKEkFCSUxJVFlfTE9DS19MRVZFTBABEh8K",
            "G0FCSUxJVFlfTE9DS19TUEVDSUFMSVpBVElPThACEhsKF0FCSUxJVFlfTE9D",
            "S19TVVBFUlNFREVEEAMqnwIKD1NwZWxsVGFyZ2V0VHlwZRIhCh1TUEVMTF9U",
            "QVJHRVRfVFlQRV9VTlNQRUNJRklFRBAAEhwKGFNQRUxMX1RBUkdFVF9UWVBF",
            "X1BST01QVBABEiMKH1NQRUxMX1RBUkdFVF9UWVBFX0NIT09TRV9UQVJHRVQQ",
            "AhIgChxTUEVMTF9UQVJHRVRfVFlQRV9GT1VSX0RJR0lUEAMSIQodU1BFTExf",
            "VEFSR0VUX1RZUEVfVEhSRUVfRElHSVQQBBIfChtTUEVMTF9UQVJHRVRfVFlQ",
            "RV9OT19UQVJHRVQQBRIfChtTUEVMTF9UQVJHRVRfVFlQRV9UV09fRElHSVQQ",
            "BhIfChtTUEVMTF9UQVJHRVRfVFlQRV9PTkVfRElHSVQQBypvCg9TcGVsbFBy",
            "b21wdEtpbmQSIQodU1BFTExfUFJPTVBUX0tJTkRfVU5TUEVDSUZJRUQQABIa",
            "ChZTUEVMTF9QUk9NUFRfS0lORF9OQU1FEAESHQoZU1BFTExfUFJPTVBUX0tJ",
            "TkRfTUVTU0FHRRACKlsKC0FiaWxpdHlLaW5kEhwKGEFCSUxJVFlfS0lORF9V",
            "TlNQRUNJRklFRBAAEhYKEkFCSUxJVFlfS0lORF9TS0lMTBABEhYKEkFCSUxJ",
            "VFlfS0lORF9TUEVMTBACKmUKDEFiaWxpdHlTdGFnZRIbChdBQklMSVRZX1NU",
            "QUdFX1BSRU1BU1RFUhAAEhgKFEFCSUxJVFlfU1RBR0VfTUFTVEVSEAESHgoa",
            "QUJJTElUWV9TVEFHRV9HUkFORF9NQVNURVIQAkJUWi5sZWdlbmRzcmVib3Ju",
            "LmNvbS9uZXR3b3JraW5nL3Byb3RvY29sO3Byb3RvY29sqgIhTGVnZW5kc1Jl",
            "Ym9ybi5OZXR3b3JraW5nLlByb3RvY29sYgZwcm90bzM="));
      // FromGeneratedCode parses the bytes and resolves imports against the dependency array.
      // Reading CommonReflection.Descriptor here runs that class's static constructor first, so
      // the imported types exist before this file is linked. The first type list gives the five
      // enums, and the outer null means the file declares no extensions. The message list must
      // follow the order in which messages appear in the descriptor bytes, because entries are
      // paired by position. In each entry, the string array names the C# property for each field
      // in field order. For example, the single name "AbilityId" is bound to the one field of
      // SkillRemoved. A null array marks a message with no fields, as for UseSkillResult or
      // Assail. The four trailing nulls say the message has no oneofs, nested enums, extensions or
      // nested messages. Reordering or dropping an entry would attach parsers and accessors to the
      // wrong message, or make descriptor building throw.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::AlteTro.Networking.Protocol.CommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::AlteTro.Networking.Protocol.AbilityLock), typeof(global::AlteTro.Networking.Protocol.SpellTargetType), typeof(global::AlteTro.Networking.Protocol.SpellPromptKind), typeof(global::AlteTro.Networking.Protocol.AbilityKind), typeof(global::AlteTro.Networking.Protocol.AbilityStage), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SkillAdded), global::AlteTro.Networking.Protocol.SkillAdded.Parser, new[]{ "Name", "Sprite", "Description", "CooldownMs", "AbilityId", "LockReason", "RequiredLevel", "StandInFor" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SkillRemoved), global::AlteTro.Networking.Protocol.SkillRemoved.Parser, new[]{ "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SpellAdded), global::AlteTro.Networking.Protocol.SpellAdded.Parser, new[]{ "Name", "Sprite", "Description", "CastLines", "ManaCost", "TargetType", "AbilityId", "LockReason", "RequiredLevel", "PromptKind", "StandInFor" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SpellRemoved), global::AlteTro.Networking.Protocol.SpellRemoved.Parser, new[]{ "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SkillCooldown), global::AlteTro.Networking.Protocol.SkillCooldown.Parser, new[]{ "CooldownMs", "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SpellCooldown), global::AlteTro.Networking.Protocol.SpellCooldown.Parser, new[]{ "CooldownMs", "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.UseSkill), global::AlteTro.Networking.Protocol.UseSkill.Parser, new[]{ "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.UseSkillResult), global::AlteTro.Networking.Protocol.UseSkillResult.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.BeginChant), global::AlteTro.Networking.Protocol.BeginChant.Parser, new[]{ "LineCount" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.BeginChantResult), global::AlteTro.Networking.Protocol.BeginChantResult.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Chant), global::AlteTro.Networking.Protocol.Chant.Parser, new[]{ "Text" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.UseSpell), global::AlteTro.Networking.Protocol.UseSpell.Parser, new[]{ "TargetSerial", "TargetPosition", "PromptData", "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.UseSpellResult), global::AlteTro.Networking.Protocol.UseSpellResult.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Assail), global::AlteTro.Networking.Protocol.Assail.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AssailResult), global::AlteTro.Networking.Protocol.AssailResult.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RequestLearnableAbilities), global::AlteTro.Networking.Protocol.RequestLearnableAbilities.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.LearnableAbility), global::AlteTro.Networking.Protocol.LearnableAbility.Parser, new[]{ "Kind", "Name", "Icon", "Learned", "RequiredLevel", "RequiredStr", "RequiredInt", "RequiredWis", "RequiredCon", "RequiredDex", "RequiredSkills", "RequiredSpells", "Stage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse), global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse.Parser, new[]{ "Abilities" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
