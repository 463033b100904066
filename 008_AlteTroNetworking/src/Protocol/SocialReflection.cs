#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

  /// <summary>Holder for reflection information generated from social.proto</summary>
  public static class SocialReflection {
    #region Descriptor
    /// <summary>File descriptor for social.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field filled by the static constructor. C# runs that constructor before the
      // first member access, so callers never see the field unset. If construction threw, this
      // getter throws TypeInitializationException instead, as does every other member of the
      // class.
      get { return descriptor; }
    }
    /// <summary>
    /// Within this class it is written only once, inside the static constructor, and only read
    /// after that. Everything that needs the schema shares this one instance rather than building
    /// its own.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once per application domain, on first use of the
    /// class, and blocks other threads until it finishes. Any exception thrown here, from decoding
    /// or from building the descriptor, leaves the class unusable for the rest of that domain's
    /// lifetime.
    /// </summary>
    static SocialReflection() {
      // The string pieces are joined first and then decoded as one Base64 text, so the points
      // where it is split carry no meaning. The characters themselves must stay exactly as they
      // are, because changing one makes FromBase64String throw or yields bytes that no longer
      // match the type list passed below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgxzb2NpYWwucHJvdG8SDWxlZ2VuZHNyZWJvcm4iLAoNUHVibGljTWVzc2Fn",
            "ZRIMCgR0ZXh0GAEgASgJEg0KBXNob3V0GAIgASgIIrgCCgxDaGF0UmVjZWl2",
            "ZWQSEwoLZnJvbV9zZXJpYWwYASABKA0SFgoOZnJvbV9jaGFyYWN0ZXIYAiAB",
            "KAkSOAoHY2hhbm5lbBgDIAEoDjInLmxlZ2VuZHNyZWJvcm4uQ2hhdFJlY2Vp",
            "dmVkLkNoYXRDaGFubmVsEgwKBHRleHQYBCABKAkSFAoMdG9fY2hhcmFjdGVy",
            "GAUgASgJEg0KBXNob3V0GAYgASgIIo0BCgtDaGF0Q2hhbm5lbBIPCgtVbnNw",
            "ZWNpZmllZBAAEgoKBlB1YmxpYxABEgsKB1doaXNwZXIQAhIJCgVQYXJ0eRAD",
            "EgkKBUd1aWxkEAQSCAoEVGVhbRAFEgoKBlN5c3RlbRAGEgkKBUNoYW50EAcS",
            "DQoJVHJhbnNpZW50EAgSDgoKV29ybGRTaG91dBAJIh8KBUVtb3RlEhYKDmJv",
            "ZHlfYW5pbWF0aW9uGAEgASgNIiUKC0Vtb3RlUGxheWVkEhYKDmJvZHlfYW5p",
            "bWF0aW9uGAEgASgNIjEKB1doaXNwZXISGAoQdGFyZ2V0X2NoYXJhY3RlchgB",
            "IAEoCRIMCgR0ZXh0GAIgASgJIlgKDkNoYW5uZWxNZXNzYWdlEjgKB2NoYW5u",
            "ZWwYASABKA4yJy5sZWdlbmRzcmVib3JuLkNoYXRSZWNlaXZlZC5DaGF0Q2hh",
            "bm5lbBIMCgR0ZXh0GAIgASgJIokBChFHcm91cE1lbWJlckVmZmVjdBIMCgRp",
            "Y29uGAEgASgNEgwKBG5hbWUYAiABKAkSEQoJaXNfZGVidWZmGAMgASgIEhUK",
            "DWR1cmF0aW9uX3NlY3MYBCABKA0SGgoSZXhwaXJlc19hdF91bml4X21zGAUg",
            "ASgEEhIKCmlzX3NrdWxsZWQYBiABKAgiiAMKC0dyb3VwTWVtYmVyEg4KBnNl",
            "cmlhbBgBIAEoDRIMCgRuYW1lGAIgASgJEiwKBWNsYXNzGAMgASgOMh0ubGVn",
            "ZW5kc3JlYm9ybi5DaGFyYWN0ZXJDbGFzcxI1Cg5zcGVjaWFsaXphdGlvbhgE",
            "IAEoDjIdLmxlZ2VuZHNyZWJvcm4uU3BlY2lhbGl6YXRpb24SDQoFbGV2ZWwY",
            "BSABKA0SEgoKY3VycmVudF9ocBgGIAEoDRIOCgZtYXhfaHAYByABKA0SEgoK",
            "Y3VycmVudF9tcBgIIAEoDRIOCgZtYXhfbXAYCSABKA0SEQoJaXNfbGVhZGVy",
            "GAogASgIEg8KB2lzX3NlbGYYCyABKAgSEAoIaXNfZ2hvc3QYDCABKAgSEQoJ",
            "YXJlYV9uYW1lGA0gASgJEg8KB2JhcnJpZXIYDiABKA0SMQoHZWZmZWN0cxgP",
            "IAMoCzIgLmxlZ2VuZHNyZWJvcm4uR3JvdXBNZW1iZXJFZmZlY3QSEgoKYmFz",
            "ZV9sZXZlbBgQIAEoDSKhAQoKR3JvdXBTdGF0ZRIrCgdtZW1iZXJzGAEgAygL",
            "MhoubGVnZW5kc3JlYm9ybi5Hcm91cE1lbWJlchIMCgRvcGVuGAIgASgIEg4K",
            "BnN5bmNlZBgDIAEoCBISCgpzeW5jX2xldmVsGAQgASgNEhwKFHN5bmNfZGVz",
            "aWduZWVfc2VyaWFsGAUgASgNEhYKDmRlc3luY19wZW5kaW5nGAYgASgIIiMK",
            "CkFkZFRvR3JvdXASFQoNdGFyZ2V0X3NlcmlhbBgBIAEoDSISChBBZGRUb0dy",
            "b3VwUmVzdWx0IigKD1JlbW92ZUZyb21Hcm91cBIVCg10YXJnZXRfc2VyaWFs",
            "GAEgASgNIhcKFVJlbW92ZUZyb21Hcm91cFJlc3VsdCIcCgxTZXRHcm91cE9w",
            "ZW4SDAoEb3BlbhgBIAEoCCIiChJTZXRHcm91cE9wZW5SZXN1bHQSDAoEb3Bl",
            "bhgBIAEoCCIeCgxTZXRMZXZlbFN5bmMSDgoGc3luY2VkGAEgASgIIiQKElNl",
            "dExldmVsU3luY1Jlc3VsdBIOCgZzeW5jZWQYASABKAgiEwoRUmVxdWVzdE9u",
            "bGluZUxpc3QihQIKDE9ubGluZVBsYXllchIOCgZzZXJpYWwYASABKA0SDAoE",
            "bmFtZRgCIAEoCRIsCgVjbGFzcxgDIAEoDjIdLmxlZ2VuZHNyZWJvcm4uQ2hh",
            "cmFjdGVyQ2xhc3MSDQoFbGV2ZWwYBCABKA0SDwoHaXNfc2VsZhgFIAEoCBIW",
            "Cg5pc19nYW1lX21hc3RlchgGIAEoCBI6CgxyZWxhdGlvbnNoaXAYByABKA4y",
            "JC5sZWdlbmRzcmVib3JuLkNvbW11bml0eVJlbGF0aW9uc2hpcBI1Cg5zcGVj",
            "aWFsaXphdGlvbhgIIAEoDjIdLmxlZ2VuZHNyZWJvcm4uU3BlY2lhbGl6YXRp",
            "b24ibwoSQ29tbXVuaXR5TGlzdEVudHJ5Eg4KBnNlcmlhbBgBIAEoDRIMCgRu",
            "YW1lGAIgASgJEiwKBWNsYXNzGAMgASgOMh0ubGVnZW5kc3JlYm9ybi5DaGFy",
            "YWN0ZXJDbGFzcxINCgVsZXZlbBgEIAEoDSK6AQoTQ29tbXVuaXR5TGlzdHNT",
            "dGF0ZRIyCgdmcmllbmRzGAEgAygLMiEubGVnZW5kc3JlYm9ybi5Db21tdW5p",
            "dHlMaXN0RW50cnkSMgoHaWdub3JlZBgCIAMoCzIhLmxlZ2VuZHNyZWJvcm4u",
            "Q29tbXVuaXR5TGlzdEVudHJ5Eh0KFWZyaWVuZHNfYWNjb3VudF9sZXZlbBgD",
            "IAEoCBIcChRpZ25vcmVfYWNjb3VudF9sZXZlbBgEIAEoCCIXChVSZXF1ZXN0",
            "Q29tbXVuaXR5TGlzdHMiWgoSQWRkVG9Db21tdW5pdHlMaXN0EioKBGxpc3QY",
            "ASABKA4yHC5sZWdlbmRzcmVib3JuLkNvbW11bml0eUxpc3QSGAoQdGFyZ2V0",
            "X2NoYXJhY3RlchgCIAEoCSJcChdSZW1vdmVGcm9tQ29tbXVuaXR5TGlzdBIq",
            "CgRsaXN0GAEgASgOMhwubGVnZW5kc3JlYm9ybi5Db21tdW5pdHlMaXN0EhUK",
            "DXRhcmdldF9zZXJpYWwYAiABKA0iWQoUU2V0Q29tbXVuaXR5TGlzdE1vZGUS",
            "KgoEbGlzdBgBIAEoDjIcLmxlZ2VuZHNyZWJvcm4uQ29tbXVuaXR5TGlzdBIV",
            "Cg1hY2NvdW50X2xldmVsGAIgASgIIkEKEU9ubGluZVBsYXllcnNMaXN0EiwK",
            "B3BsYXllcnMYASADKAsyGy5sZWdlbmRzcmVib3JuLk9ubGluZVBsYXllcip4",
            "Cg5DaGFyYWN0ZXJDbGFzcxIfChtDSEFSQUNURVJfQ0xBU1NfVU5TUEVDSUZJ",
            "RUQQABILCgdQRUFTQU5UEAESCwoHV0FSUklPUhACEgkKBVJPR1VFEAMSCgoG",
            "V0laQVJEEAQSCgoGUFJJRVNUEAUSCAoETU9OSxAGKsUBCg5TcGVjaWFsaXph",
            "dGlvbhIXChNTUEVDSUFMSVpBVElPTl9OT05FEAASDQoJQkVSU0VSS0VSEAES",
            "EQoNRElWSU5FX0tOSUdIVBACEgwKCEFTU0FTU0lOEAMSDQoJVFJJQ0tTVEVS",
            "EAQSDwoLUlVORV9XRUFWRVIQBRIOCgpNQVJUSUFMSVNUEAYSCgoGU0hBTUFO",
            "EAcSCAoEU0VFUhAIEgkKBVdJVENIEAkSDQoJR0VPTUFOQ0VSEAoSCgoGQ0xF",
            "UklDEAsqhgEKFUNvbW11bml0eVJlbGF0aW9uc2hpcBImCiJDT01NVU5JVFlf",
            "UkVMQVRJT05TSElQX1VOU1BFQ0lGSUVEEAASIQodQ09NTVVOSVRZX1JFTEFU",
            "SU9OU0hJUF9GUklFTkQQARIiCh5DT01NVU5JVFlfUkVMQVRJT05TSElQX0lH",
            "Tk9SRUQQAipmCg1Db21tdW5pdHlMaXN0Eh4KGkNPTU1VTklUWV9MSVNUX1VO",
            "U1BFQ0lGSUVEEAASGgoWQ09NTVVOSVRZX0xJU1RfRlJJRU5EUxABEhkKFUNP",
            "TU1VTklUWV9MSVNUX0lHTk9SRRACQlRaLmxlZ2VuZHNyZWJvcm4uY29tL25l",
            "dHdvcmtpbmcvcHJvdG9jb2w7cHJvdG9jb2yqAiFMZWdlbmRzUmVib3JuLk5l",
            "dHdvcmtpbmcuUHJvdG9jb2xiBnByb3RvMw=="));
      // The empty dependency array means this schema imports no other file descriptor, so every
      // enum and message it references must be described in these same bytes. The outer
      // GeneratedClrTypeInfo lists the four top-level enums and passes null for extensions. Its
      // nested array gives the 26 messages, each with its CLR type, its parser and its property
      // names in field declaration order. The library pairs these entries with the descriptor's
      // declarations by position, so reordering, adding or dropping one without matching bytes
      // breaks the mapping. The four field-less messages, such as RequestOnlineList, pass null for
      // property names, and ChatReceived alone also supplies a nested enum.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::AlteTro.Networking.Protocol.CharacterClass), typeof(global::AlteTro.Networking.Protocol.Specialization), typeof(global::AlteTro.Networking.Protocol.CommunityRelationship), typeof(global::AlteTro.Networking.Protocol.CommunityList), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.PublicMessage), global::AlteTro.Networking.Protocol.PublicMessage.Parser, new[]{ "Text", "Shout" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ChatReceived), global::AlteTro.Networking.Protocol.ChatReceived.Parser, new[]{ "FromSerial", "FromCharacter", "Channel", "Text", "ToCharacter", "Shout" }, null, new[]{ typeof(global::AlteTro.Networking.Protocol.ChatReceived.Types.ChatChannel) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Emote), global::AlteTro.Networking.Protocol.Emote.Parser, new[]{ "BodyAnimation" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.EmotePlayed), global::AlteTro.Networking.Protocol.EmotePlayed.Parser, new[]{ "BodyAnimation" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Whisper), global::AlteTro.Networking.Protocol.Whisper.Parser, new[]{ "TargetCharacter", "Text" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ChannelMessage), global::AlteTro.Networking.Protocol.ChannelMessage.Parser, new[]{ "Channel", "Text" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.GroupMemberEffect), global::AlteTro.Networking.Protocol.GroupMemberEffect.Parser, new[]{ "Icon", "Name", "IsDebuff", "DurationSecs", "ExpiresAtUnixMs", "IsSkulled" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.GroupMember), global::AlteTro.Networking.Protocol.GroupMember.Parser, new[]{ "Serial", "Name", "Class", "Specialization", "Level", "CurrentHp", "MaxHp", "CurrentMp", "MaxMp", "IsLeader", "IsSelf", "IsGhost", "AreaName", "Barrier", "Effects", "BaseLevel" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.GroupState), global::AlteTro.Networking.Protocol.GroupState.Parser, new[]{ "Members", "Open", "Synced", "SyncLevel", "SyncDesigneeSerial", "DesyncPending" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AddToGroup), global::AlteTro.Networking.Protocol.AddToGroup.Parser, new[]{ "TargetSerial" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AddToGroupResult), global::AlteTro.Networking.Protocol.AddToGroupResult.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RemoveFromGroup), global::AlteTro.Networking.Protocol.RemoveFromGroup.Parser, new[]{ "TargetSerial" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RemoveFromGroupResult), global::AlteTro.Networking.Protocol.RemoveFromGroupResult.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SetGroupOpen), global::AlteTro.Networking.Protocol.SetGroupOpen.Parser, new[]{ "Open" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SetGroupOpenResult), global::AlteTro.Networking.Protocol.SetGroupOpenResult.Parser, new[]{ "Open" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SetLevelSync), global::AlteTro.Networking.Protocol.SetLevelSync.Parser, new[]{ "Synced" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SetLevelSyncResult), global::AlteTro.Networking.Protocol.SetLevelSyncResult.Parser, new[]{ "Synced" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RequestOnlineList), global::AlteTro.Networking.Protocol.RequestOnlineList.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.OnlinePlayer), global::AlteTro.Networking.Protocol.OnlinePlayer.Parser, new[]{ "Serial", "Name", "Class", "Level", "IsSelf", "IsGameMaster", "Relationship", "Specialization" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.CommunityListEntry), global::AlteTro.Networking.Protocol.CommunityListEntry.Parser, new[]{ "Serial", "Name", "Class", "Level" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.CommunityListsState), global::AlteTro.Networking.Protocol.CommunityListsState.Parser, new[]{ "Friends", "Ignored", "FriendsAccountLevel", "IgnoreAccountLevel" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RequestCommunityLists), global::AlteTro.Networking.Protocol.RequestCommunityLists.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AddToCommunityList), global::AlteTro.Networking.Protocol.AddToCommunityList.Parser, new[]{ "List", "TargetCharacter" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RemoveFromCommunityList), global::AlteTro.Networking.Protocol.RemoveFromCommunityList.Parser, new[]{ "List", "TargetSerial" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SetCommunityListMode), global::AlteTro.Networking.Protocol.SetCommunityListMode.Parser, new[]{ "List", "AccountLevel" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.OnlinePlayersList), global::AlteTro.Networking.Protocol.OnlinePlayersList.Parser, new[]{ "Players" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
