#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

  /// <summary>Holder for reflection information generated from entities.proto</summary>
  public static class EntitiesReflection {

    #region Descriptor
    /// <summary>File descriptor for entities.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The CLR runs the static constructor before this getter first executes, so callers never
      // see the field before it is assigned. If that constructor throws, for example on bad base64
      // or a dependency mismatch, every later access throws TypeInitializationException instead of
      // returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor and never reassigned afterwards, so all readers
    /// share one descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once, and the CLR serializes it across threads. Evaluating
    /// CommonReflection.Descriptor and OverlaysReflection.Descriptor inside it forces those classes
    /// to initialize first, so the dependency descriptors are built before this one. Each message's
    /// static Parser is also read here when the type table is built.
    /// </summary>
    static EntitiesReflection() {
      // string.Concat joins the chunks with no separators, so the chunk boundaries carry no
      // meaning and the text decodes as one base64 string. Convert.FromBase64String throws
      // FormatException if the joined text is not valid base64. The resulting bytes are a
      // serialized protobuf file descriptor and are only handed on, never read directly here.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5lbnRpdGllcy5wcm90bxINbGVnZW5kc3JlYm9ybhoMY29tbW9uLnByb3Rv",
            "Gg5vdmVybGF5cy5wcm90byIuCgpEeWVkU3ByaXRlEhEKCXNwcml0ZV9pZBgB",
            "IAEoDRINCgVjb2xvchgCIAEoDSLtBAoOQWlzbGluZ0Rpc3BsYXkSJQoGZ2Vu",
            "ZGVyGAEgASgOMhUubGVnZW5kc3JlYm9ybi5HZW5kZXISKgoJYm9keV9mb3Jt",
            "GAIgASgOMhcubGVnZW5kc3JlYm9ybi5Cb2R5Rm9ybRISCgpib2R5X2NvbG9y",
            "GAMgASgNEhYKDmZhY2Vfc3ByaXRlX2lkGAQgASgNEhMKC3BhbnRzX2NvbG9y",
            "GAUgASgNEhgKEHdlYXBvbl9zcHJpdGVfaWQYBiABKA0SGAoQc2hpZWxkX3Nw",
            "cml0ZV9pZBgHIAEoDRInCgRoZWFkGAggASgLMhkubGVnZW5kc3JlYm9ybi5E",
            "eWVkU3ByaXRlEigKBWFybW9yGAkgASgLMhkubGVnZW5kc3JlYm9ybi5EeWVk",
            "U3ByaXRlEisKCG92ZXJjb2F0GAogASgLMhkubGVnZW5kc3JlYm9ybi5EeWVk",
            "U3ByaXRlEigKBWJvb3RzGAsgASgLMhkubGVnZW5kc3JlYm9ybi5EeWVkU3By",
            "aXRlEi0KCmFjY2Vzc29yeTEYDCABKAsyGS5sZWdlbmRzcmVib3JuLkR5ZWRT",
            "cHJpdGUSLQoKYWNjZXNzb3J5MhgNIAEoCzIZLmxlZ2VuZHNyZWJvcm4uRHll",
            "ZFNwcml0ZRItCgphY2Nlc3NvcnkzGA4gASgLMhkubGVnZW5kc3JlYm9ybi5E",
            "eWVkU3ByaXRlEhYKDmlzX3RyYW5zcGFyZW50GA8gASgIEhQKDGxhbnRlcm5f",
            "c2l6ZRgQIAEoDRIVCg1yZXN0X3Bvc2l0aW9uGBEgASgNEhcKD2F3YWl0aW5n",
            "X3Jlc3VtZRgSIAEoCCKIAwoORW50aXR5QXBwZWFyZWQSDgoGc2VyaWFsGAEg",
            "ASgNEgwKBG5hbWUYAiABKAkSKQoIcG9zaXRpb24YAyABKAsyFy5sZWdlbmRz",
            "cmVib3JuLlBvc2l0aW9uEigKBmZhY2luZxgEIAEoDjIYLmxlZ2VuZHNyZWJv",
            "cm4uRGlyZWN0aW9uEicKBHR5cGUYBSABKA4yGS5sZWdlbmRzcmVib3JuLkVu",
            "dGl0eVR5cGUSEQoJc3ByaXRlX2lkGAYgASgNEi4KB2Fpc2xpbmcYByABKAsy",
            "HS5sZWdlbmRzcmVib3JuLkFpc2xpbmdEaXNwbGF5Eg0KBWNvbG9yGAggASgN",
            "EhIKCmN1cnJlbnRfaHAYCyABKA0SDgoGbWF4X2hwGAwgASgNEiwKCmN1cnNl",
            "X3RpZXIYCSABKA4yGC5sZWdlbmRzcmVib3JuLkN1cnNlVGllchI2Cg9lbGVt",
            "ZW50X292ZXJsYXkYCiABKA4yHS5sZWdlbmRzcmVib3JuLkRlZmVuc2VFbGVt",
            "ZW50IjEKEUVudGl0eURpc2FwcGVhcmVkEg4KBnNlcmlhbBgBIAEoDRIMCgRk",
            "aWVkGAIgASgIIj8KCUhlYWx0aEJhchIOCgZzZXJpYWwYASABKA0SEgoKY3Vy",
            "cmVudF9ocBgCIAEoDRIOCgZtYXhfaHAYAyABKA0iVAoMRGFtYWdlTnVtYmVy",
            "Eg4KBnNlcmlhbBgBIAEoDRIOCgZhbW91bnQYAiABKBESEwoLaXNfY3JpdGlj",
            "YWwYAyABKAgSDwoHcGFzc2l2ZRgEIAEoCCKhAQoJQW5pbWF0aW9uEhUKDXRh",
            "cmdldF9lZmZlY3QYASABKA0SKQoIcG9zaXRpb24YAiABKAsyFy5sZWdlbmRz",
            "cmVib3JuLlBvc2l0aW9uEhUKDXRhcmdldF9zZXJpYWwYAyABKA0SDQoFc3Bl",
            "ZWQYBCABKA0SFQoNY2FzdGVyX2VmZmVjdBgFIAEoDRIVCg1jYXN0ZXJfc2Vy",
            "aWFsGAYgASgNImkKE0VudGl0eUJvZHlBbmltYXRpb24SDgoGc2VyaWFsGAEg",
            "ASgNEjMKCWFuaW1hdGlvbhgCIAEoDjIgLmxlZ2VuZHNyZWJvcm4uQm9keUFu",
            "aW1hdGlvblR5cGUSDQoFc3BlZWQYAyABKA0ilAEKBkVmZmVjdBINCgVjb2xv",
            "chgBIAEoDRIMCgRpY29uGAIgASgNEgwKBG5hbWUYAyABKAkSFQoNZHVyYXRp",
            "b25fc2VjcxgEIAEoDRIWCg5sb2Nrc19tb3ZlbWVudBgGIAEoCBIaChJleHBp",
            "cmVzX2F0X3VuaXhfbXMYByABKARKBAgFEAZSDnJlbWFpbmluZ19zZWNzIhIK",
            "EENhc3RpbmdDYW5jZWxsZWQiQgoPVmlzaWJsZUVudGl0aWVzEi8KCGVudGl0",
            "aWVzGAEgAygLMh0ubGVnZW5kc3JlYm9ybi5FbnRpdHlBcHBlYXJlZCr/AQoK",
            "RW50aXR5VHlwZRIbChdFTlRJVFlfVFlQRV9VTlNQRUNJRklFRBAAEhcKE0VO",
            "VElUWV9UWVBFX0FJU0xJTkcQARIXChNFTlRJVFlfVFlQRV9NT05TVEVSEAIS",
            "FwoTRU5USVRZX1RZUEVfTVVOREFORRADEhQKEEVOVElUWV9UWVBFX0lURU0Q",
            "BBIVChFFTlRJVFlfVFlQRV9NT05FWRAFEh0KGUVOVElUWV9UWVBFX0RPV05F",
            "RF9QTEFZRVIQBhIaChZFTlRJVFlfVFlQRV9ERUFUSF9QSUxFEAcSIQodRU5U",
            "SVRZX1RZUEVfU1VNTU9ORURfQ1JFQVRVUkUQCCpECgZHZW5kZXISFgoSR0VO",
            "REVSX1VOU1BFQ0lGSUVEEAASDwoLR0VOREVSX01BTEUQARIRCg1HRU5ERVJf",
            "RkVNQUxFEAIqNQoIQm9keUZvcm0SFAoQQk9EWV9GT1JNX05PUk1BTBAAEhMK",
            "D0JPRFlfRk9STV9HSE9TVBABKq0OChFCb2R5QW5pbWF0aW9uVHlwZRIcChhC",
            "T0RZX0FOSU1BVElPTl9UWVBFX05PTkUQABIeChpCT0RZX0FOSU1BVElPTl9U",
            "WVBFX0FTU0FJTBABEiAKHEJPRFlfQU5JTUFUSU9OX1RZUEVfSEFORFNfVVAQ",
            "BhIdChlCT0RZX0FOSU1BVElPTl9UWVBFX1NNSUxFEAkSGwoXQk9EWV9BTklN",
            "QVRJT05fVFlQRV9DUlkQChIdChlCT0RZX0FOSU1BVElPTl9UWVBFX0ZST1dO",
            "EAsSHAoYQk9EWV9BTklNQVRJT05fVFlQRV9XSU5LEAwSIAocQk9EWV9BTklN",
            "QVRJT05fVFlQRV9TVVJQUklTRRANEh4KGkJPRFlfQU5JTUFUSU9OX1RZUEVf",
            "VE9OR1VFEA4SIAocQk9EWV9BTklNQVRJT05fVFlQRV9QTEVBU0FOVBAPEh0K",
            "GUJPRFlfQU5JTUFUSU9OX1RZUEVfU05PUkUQEBIdChlCT0RZX0FOSU1BVElP",
            "Tl9UWVBFX01PVVRIEBESIQodQk9EWV9BTklNQVRJT05fVFlQRV9CTE9XX0tJ",
            "U1MQFRIcChhCT0RZX0FOSU1BVElPTl9UWVBFX1dBVkUQFhIfChtCT0RZX0FO",
            "SU1BVElPTl9UWVBFX1JPQ0tfT04QFxIdChlCT0RZX0FOSU1BVElPTl9UWVBF",
            "X1BFQUNFEBgSHAoYQk9EWV9BTklNQVRJT05fVFlQRV9TVE9QEBkSHAoYQk9E",
            "WV9BTklNQVRJT05fVFlQRV9PVUNIEBoSIQodQk9EWV9BTklNQVRJT05fVFlQ",
            "RV9JTVBBVElFTlQQGxIdChlCT0RZX0FOSU1BVElPTl9UWVBFX1NIT0NLEBwS",
            "IAocQk9EWV9BTklNQVRJT05fVFlQRV9QTEVBU1VSRRAdEhwKGEJPRFlfQU5J",
            "TUFUSU9OX1RZUEVfTE9WRRAeEiIKHkJPRFlfQU5JTUFUSU9OX1RZUEVfU1dF",
            "QVRfRFJPUBAfEh8KG0JPRFlfQU5JTUFUSU9OX1RZUEVfV0hJU1RMRRAgEiIK",
            "HkJPRFlfQU5JTUFUSU9OX1RZUEVfSVJSSVRBVElPThAhEh0KGUJPRFlfQU5J",
            "TUFUSU9OX1RZUEVfU0lMTFkQIhIcChhCT0RZX0FOSU1BVElPTl9UWVBFX0NV",
            "VEUQIxIfChtCT0RZX0FOSU1BVElPTl9UWVBFX1lFTExJTkcQJBIjCh9CT0RZ",
            "X0FOSU1BVElPTl9UWVBFX01JU0NISUVWT1VTECUSHAoYQk9EWV9BTklNQVRJ",
            "T05fVFlQRV9FVklMECYSHgoaQk9EWV9BTklNQVRJT05fVFlQRV9IT1JST1IQ",
            "JxIhCh1CT0RZX0FOSU1BVElPTl9UWVBFX1BVUFBZX0RPRxAoEiMKH0JPRFlf",
            "QU5JTUFUSU9OX1RZUEVfU1RPTkVfRkFDRUQQKRIdChlCT0RZX0FOSU1BVElP",
            "Tl9UWVBFX1RFQVJTECoSIAocQk9EWV9BTklNQVRJT05fVFlQRV9GSVJFRF9V",
            "UBArEiAKHEJPRFlfQU5JTUFUSU9OX1RZUEVfQ09ORlVTRUQQLBIkCh9CT0RZ",
            "X0FOSU1BVElPTl9UWVBFX1BSSUVTVF9DQVNUEIABEiUKIEJPRFlfQU5JTUFU",
            "SU9OX1RZUEVfVFdPX0hBTkRfQVRLEIEBEh0KGEJPRFlfQU5JTUFUSU9OX1RZ",
            "UEVfSlVNUBCCARIdChhCT0RZX0FOSU1BVElPTl9UWVBFX0tJQ0sQgwESHgoZ",
            "Qk9EWV9BTklNQVRJT05fVFlQRV9QVU5DSBCEARIpCiRCT0RZX0FOSU1BVElP",
            "Tl9UWVBFX1JPVU5EX0hPVVNFX0tJQ0sQhQESHQoYQk9EWV9BTklNQVRJT05f",
            "VFlQRV9TVEFCEIYBEiQKH0JPRFlfQU5JTUFUSU9OX1RZUEVfRE9VQkxFX1NU",
            "QUIQhwESJAofQk9EWV9BTklNQVRJT05fVFlQRV9XSVpBUkRfQ0FTVBCIARIj",
            "Ch5CT0RZX0FOSU1BVElPTl9UWVBFX1BMQVlfTk9URVMQiQESIgodQk9EWV9B",
            "TklNQVRJT05fVFlQRV9IQU5EU19VUDIQigESHgoZQk9EWV9BTklNQVRJT05f",
            "VFlQRV9TV0lQRRCLARIkCh9CT0RZX0FOSU1BVElPTl9UWVBFX0hFQVZZX1NX",
            "SVBFEIwBEiQKH0JPRFlfQU5JTUFUSU9OX1RZUEVfSlVNUF9BVFRBQ0sQjQES",
            "IQocQk9EWV9BTklNQVRJT05fVFlQRV9CT1dfU0hPVBCOARInCiJCT0RZX0FO",
            "SU1BVElPTl9UWVBFX0hFQVZZX0JPV19TSE9UEI8BEiYKIUJPRFlfQU5JTUFU",
            "SU9OX1RZUEVfTE9OR19CT1dfU0hPVBCQARIfChpCT0RZX0FOSU1BVElPTl9U",
            "WVBFX1NVTU1PThCRAUJUWi5sZWdlbmRzcmVib3JuLmNvbS9uZXR3b3JraW5n",
            "L3Byb3RvY29sO3Byb3RvY29sqgIhTGVnZW5kc1JlYm9ybi5OZXR3b3JraW5n",
            "LlByb3RvY29sYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::AlteTro.Networking.Protocol.CommonReflection.Descriptor, global::AlteTro.Networking.Protocol.OverlaysReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::AlteTro.Networking.Protocol.EntityType), typeof(global::AlteTro.Networking.Protocol.Gender), typeof(global::AlteTro.Networking.Protocol.BodyForm), typeof(global::AlteTro.Networking.Protocol.BodyAnimationType), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DyedSprite), global::AlteTro.Networking.Protocol.DyedSprite.Parser, new[]{ "SpriteId", "Color" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AislingDisplay), global::AlteTro.Networking.Protocol.AislingDisplay.Parser, new[]{ "Gender", "BodyForm", "BodyColor", "FaceSpriteId", "PantsColor", "WeaponSpriteId", "ShieldSpriteId", "Head", "Armor", "Overcoat", "Boots", "Accessory1", "Accessory2", "Accessory3", "IsTransparent", "LanternSize", "RestPosition", "AwaitingResume" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.EntityAppeared), global::AlteTro.Networking.Protocol.EntityAppeared.Parser, new[]{ "Serial", "Name", "Position", "Facing", "Type", "SpriteId", "Aisling", "Color", "CurrentHp", "MaxHp", "CurseTier", "ElementOverlay" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.EntityDisappeared), global::AlteTro.Networking.Protocol.EntityDisappeared.Parser, new[]{ "Serial", "Died" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.HealthBar), global::AlteTro.Networking.Protocol.HealthBar.Parser, new[]{ "Serial", "CurrentHp", "MaxHp" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DamageNumber), global::AlteTro.Networking.Protocol.DamageNumber.Parser, new[]{ "Serial", "Amount", "IsCritical", "Passive" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Animation), global::AlteTro.Networking.Protocol.Animation.Parser, new[]{ "TargetEffect", "Position", "TargetSerial", "Speed", "CasterEffect", "CasterSerial" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.EntityBodyAnimation), global::AlteTro.Networking.Protocol.EntityBodyAnimation.Parser, new[]{ "Serial", "Animation", "Speed" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Effect), global::AlteTro.Networking.Protocol.Effect.Parser, new[]{ "Color", "Icon", "Name", "DurationSecs", "LocksMovement", "ExpiresAtUnixMs" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.CastingCancelled), global::AlteTro.Networking.Protocol.CastingCancelled.Parser, null, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.VisibleEntities), global::AlteTro.Networking.Protocol.VisibleEntities.Parser, new[]{ "Entities" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
