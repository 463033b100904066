/*
 * Builds, once per process, the Protocol Buffers file descriptor for the ClientMessage and
 * ServerEvent envelope types, and exposes it through the static Descriptor property. The first
 * time the class is used, the static constructor decodes a Base64 text into serialized descriptor
 * bytes. It passes those bytes to FileDescriptor.FromGeneratedCode, together with the descriptors
 * of 28 other protocol files and a table that ties each envelope's CLR type, parser, property
 * names and single oneof, Payload, to its described message. Reading each dependency's Descriptor
 * in that call runs those classes' own static setup first, so the descriptor graph is built on
 * demand.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

  /// <summary>Holder for reflection information generated from altetro.proto</summary>
  public static class AltetroReflection {

    #region Descriptor
    /// <summary>File descriptor for altetro.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property is the usual trigger for the static constructor, because the runtime
      // runs it before the first access to any static member of the class. The getter therefore
      // never sees the field before it is assigned. If construction threw, for example on
      // malformed Base64 text or on dependencies that do not match the bytes, this access and
      // every later one raise TypeInitializationException instead of returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned in exactly one place, the static constructor; no other member writes it. The
    /// runtime runs a static constructor once and makes concurrent first callers wait for it.
    /// Threads that touch the class at the same moment all see the same fully built instance, so no
    /// lock or volatile access is needed around this field.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The class declares an explicit static constructor, so initialization runs lazily on the
    /// first access to a static member, not at an earlier moment the runtime might pick. The steps
    /// depend on their order. The bytes must exist before FromGeneratedCode can parse them. The
    /// dependency descriptors are read while the argument list is built, which forces those classes
    /// to finish initializing before this descriptor is created.
    /// </summary>
    static AltetroReflection() {
      // string.Concat joins the literals with no separator, so the points where the text is split
      // into chunks carry no meaning, and only the last chunk ends in padding. FromBase64String
      // throws FormatException if a character outside the Base64 alphabet appears or the total
      // length stops being valid. That exception aborts the whole type initialization. Any edit to
      // a chunk changes the serialized descriptor that the next call parses.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNsZWdlbmRzcmVib3JuLnByb3RvEg1sZWdlbmRzcmVib3JuGg90cmFuc3Bv",
            "cnQucHJvdG8aD2xpZmVjeWNsZS5wcm90bxoObW92ZW1lbnQucHJvdG8aDHNv",
            "Y2lhbC5wcm90bxoLc3RhdHMucHJvdG8aDmVudGl0aWVzLnByb3RvGgltYXAu",
            "cHJvdG8aD2ludmVudG9yeS5wcm90bxoPYWJpbGl0aWVzLnByb3RvGg9lcXVp",
            "cG1lbnQucHJvdG8aC2F1ZGlvLnByb3RvGg1wcm9maWxlLnByb3RvGgxsZWdl",
            "bmQucHJvdG8aDmRpYWxvZ3VlLnByb3RvGg53b3JsZG1hcC5wcm90bxoMcmVz",
            "eW5jLnByb3RvGgxzdGF0dXMucHJvdG8aCm1haWwucHJvdG8aDm92ZXJsYXlz",
            "LnByb3RvGhJzZXJ2ZXJ3aW5kb3cucHJvdG8aFmhlbHBub3RpZmljYXRpb24u",
            "cHJvdG8aE3F1ZXN0cHJvZ3Jlc3MucHJvdG8aEWFjaGlldmVtZW50LnByb3Rv",
            "Ggt0cmFkZS5wcm90bxoOc2V0dGluZ3MucHJvdG8aEWRpYWdub3N0aWNzLnBy",
            "b3RvGgxwYW5lbHMucHJvdG8aDHF1ZXN0cy5wcm90byLOGQoNQ2xpZW50TWVz",
            "c2FnZRIYChBwcm90b2NvbF92ZXJzaW9uGAEgASgNEhIKCmNsaWVudF9zZXEY",
            "AiABKA0SEgoKcmVxdWVzdF9pZBgDIAEoDRIjCgRwaW5nGAogASgLMhMubGVn",
            "ZW5kc3JlYm9ybi5QaW5nSAASJQoFaGVsbG8YCyABKAsyFC5sZWdlbmRzcmVi",
            "b3JuLkhlbGxvSAASLgoFbG9naW4YZCABKAsyHS5sZWdlbmRzcmVib3JuLkNo",
            "YXJhY3RlckxvZ2luSAASJwoGbG9nb3V0GGUgASgLMhUubGVnZW5kc3JlYm9y",
            "bi5Mb2dvdXRIABIjCgR3YWxrGGYgASgLMhMubGVnZW5kc3JlYm9ybi5XYWxr",
            "SAASNgoOcHVibGljX21lc3NhZ2UYZyABKAsyHC5sZWdlbmRzcmVib3JuLlB1",
            "YmxpY01lc3NhZ2VIABIjCgR0dXJuGGggASgLMhMubGVnZW5kc3JlYm9ybi5U",
            "dXJuSAASJwoGcGlja3VwGGkgASgLMhUubGVnZW5kc3JlYm9ybi5QaWNrdXBI",
            "ABIsCglkcm9wX2l0ZW0YaiABKAsyFy5sZWdlbmRzcmVib3JuLkRyb3BJdGVt",
            "SAASKgoIdXNlX2l0ZW0YayABKAsyFi5sZWdlbmRzcmVib3JuLlVzZUl0ZW1I",
            "ABIlCgVlbW90ZRhsIAEoCzIULmxlZ2VuZHNyZWJvcm4uRW1vdGVIABIpCgd3",
            "aGlzcGVyGG0gASgLMhYubGVnZW5kc3JlYm9ybi5XaGlzcGVySAASOAoPY2hh",
            "bm5lbF9tZXNzYWdlGG4gASgLMh0ubGVnZW5kc3JlYm9ybi5DaGFubmVsTWVz",
            "c2FnZUgAEiwKCXVzZV9za2lsbBhvIAEoCzIXLmxlZ2VuZHNyZWJvcm4uVXNl",
            "U2tpbGxIABIwCgtiZWdpbl9jaGFudBhwIAEoCzIZLmxlZ2VuZHNyZWJvcm4u",
            "QmVnaW5DaGFudEgAEiUKBWNoYW50GHEgASgLMhQubGVnZW5kc3JlYm9ybi5D",
            "aGFudEgAEiwKCXVzZV9zcGVsbBhyIAEoCzIXLmxlZ2VuZHNyZWJvcm4uVXNl",
            "U3BlbGxIABI4Cg9yZXF1ZXN0X3Byb2ZpbGUYcyABKAsyHS5sZWdlbmRzcmVi",
            "b3JuLlJlcXVlc3RQcm9maWxlSAASJwoGcmVzdW1lGHQgASgLMhUubGVnZW5k",
            "c3JlYm9ybi5SZXN1bWVIABI6ChByZXF1ZXN0X3NuYXBzaG90GHUgASgLMh4u",
            "bGVnZW5kc3JlYm9ybi5SZXF1ZXN0U25hcHNob3RIABInCgZhc3NhaWwYdiAB",
            "KAsyFS5sZWdlbmRzcmVib3JuLkFzc2FpbEgAEjQKDW9wZW5fZGlhbG9ndWUY",
            "dyABKAsyGy5sZWdlbmRzcmVib3JuLk9wZW5EaWFsb2d1ZUgAEjwKEWRpYWxv",
            "Z3VlX3Jlc3BvbnNlGHggASgLMh8ubGVnZW5kc3JlYm9ybi5EaWFsb2d1ZVJl",
            "c3BvbnNlSAASSgoYZGlhbG9ndWVfaW52aXRlX3Jlc3BvbnNlGJwBIAEoCzIl",
            "LmxlZ2VuZHNyZWJvcm4uRGlhbG9ndWVJbnZpdGVSZXNwb25zZUgAEikKB3Vu",
            "ZXF1aXAYeiABKAsyFi5sZWdlbmRzcmVib3JuLlVuZXF1aXBIABI2Cg5yZXF1",
            "ZXN0X2xlZ2VuZBh7IAEoCzIcLmxlZ2VuZHNyZWJvcm4uUmVxdWVzdExlZ2Vu",
            "ZEgAEi4KCnJhaXNlX3N0YXQYfCABKAsyGC5sZWdlbmRzcmVib3JuLlJhaXNl",
            "U3RhdEgAEjEKDGFkZF90b19ncm91cBh9IAEoCzIZLmxlZ2VuZHNyZWJvcm4u",
            "QWRkVG9Hcm91cEgAEjsKEXJlbW92ZV9mcm9tX2dyb3VwGH4gASgLMh4ubGVn",
            "ZW5kc3JlYm9ybi5SZW1vdmVGcm9tR3JvdXBIABI1Cg5zZXRfZ3JvdXBfb3Bl",
            "bhh/IAEoCzIbLmxlZ2VuZHNyZWJvcm4uU2V0R3JvdXBPcGVuSAASNgoOc2V0",
            "X2xldmVsX3N5bmMYnQEgASgLMhsubGVnZW5kc3JlYm9ybi5TZXRMZXZlbFN5",
            "bmNIABI6ChB0cmF2ZWxfd29ybGRfbWFwGIABIAEoCzIdLmxlZ2VuZHNyZWJv",
            "cm4uVHJhdmVsV29ybGRNYXBIABI5Cg9jaGFuZ2VfcGFzc3dvcmQYgQEgASgL",
            "Mh0ubGVnZW5kc3JlYm9ybi5DaGFuZ2VQYXNzd29yZEgAEjsKEGNyZWF0ZV9j",
            "aGFyYWN0ZXIYggEgASgLMh4ubGVnZW5kc3JlYm9ybi5DcmVhdGVDaGFyYWN0",
            "ZXJIABI5Cg9saXN0X2NoYXJhY3RlcnMYkAEgASgLMh0ubGVnZW5kc3JlYm9y",
            "bi5MaXN0Q2hhcmFjdGVyc0gAEjsKEGRlbGV0ZV9jaGFyYWN0ZXIYmAEgASgL",
            "Mh4ubGVnZW5kc3JlYm9ybi5EZWxldGVDaGFyYWN0ZXJIABJAChNyZXF1ZXN0",
            "X29ubGluZV9saXN0GIMBIAEoCzIgLmxlZ2VuZHNyZWJvcm4uUmVxdWVzdE9u",
            "bGluZUxpc3RIABJQChtyZXF1ZXN0X2xlYXJuYWJsZV9hYmlsaXRpZXMYhAEg",
            "ASgLMigubGVnZW5kc3JlYm9ybi5SZXF1ZXN0TGVhcm5hYmxlQWJpbGl0aWVz",
            "SAASOQoPcmVxdWVzdF9tYWlsYm94GIUBIAEoCzIdLmxlZ2VuZHNyZWJvcm4u",
            "UmVxdWVzdE1haWxib3hIABItCglyZWFkX21haWwYhgEgASgLMhcubGVnZW5k",
            "c3JlYm9ybi5SZWFkTWFpbEgAEi0KCXNlbmRfbWFpbBiHASABKAsyFy5sZWdl",
            "bmRzcmVib3JuLlNlbmRNYWlsSAASMQoLZGVsZXRlX21haWwYiAEgASgLMhku",
            "bGVnZW5kc3JlYm9ybi5EZWxldGVNYWlsSAASLQoJZHJvcF9nb2xkGIkBIAEo",
            "CzIXLmxlZ2VuZHNyZWJvcm4uRHJvcEdvbGRIABI1Cg1yZXF1ZXN0X3RyYWRl",
            "GIoBIAEoCzIbLmxlZ2VuZHNyZWJvcm4uUmVxdWVzdFRyYWRlSAASPgoSdXBk",
            "YXRlX3RyYWRlX29mZmVyGIsBIAEoCzIfLmxlZ2VuZHNyZWJvcm4uVXBkYXRl",
            "VHJhZGVPZmZlckgAEj4KEnNldF90cmFkZV9hY2NlcHRlZBiMASABKAsyHy5s",
            "ZWdlbmRzcmVib3JuLlNldFRyYWRlQWNjZXB0ZWRIABIzCgxjYW5jZWxfdHJh",
            "ZGUYjQEgASgLMhoubGVnZW5kc3JlYm9ybi5DYW5jZWxUcmFkZUgAEjoKEHNl",
            "dF9nYW1lX3NldHRpbmcYjgEgASgLMh0ubGVnZW5kc3JlYm9ybi5TZXRHYW1l",
            "U2V0dGluZ0gAEkAKE3NldF9wcm9maWxlX21lc3NhZ2UYjwEgASgLMiAubGVn",
            "ZW5kc3JlYm9ybi5TZXRQcm9maWxlTWVzc2FnZUgAEkgKF3JlcXVlc3RfY29t",
            "bXVuaXR5X2xpc3RzGJEBIAEoCzIkLmxlZ2VuZHNyZWJvcm4uUmVxdWVzdENv",
            "bW11bml0eUxpc3RzSAASQwoVYWRkX3RvX2NvbW11bml0eV9saXN0GJIBIAEo",
            "CzIhLmxlZ2VuZHNyZWJvcm4uQWRkVG9Db21tdW5pdHlMaXN0SAASTQoacmVt",
            "b3ZlX2Zyb21fY29tbXVuaXR5X2xpc3QYkwEgASgLMiYubGVnZW5kc3JlYm9y",
            "bi5SZW1vdmVGcm9tQ29tbXVuaXR5TGlzdEgAEkcKF3NldF9jb21tdW5pdHlf",
            "bGlzdF9tb2RlGJQBIAEoCzIjLmxlZ2VuZHNyZWJvcm4uU2V0Q29tbXVuaXR5",
            "TGlzdE1vZGVIABJEChVvcGVuX3ZpcnR1YWxfZGlhbG9ndWUYlQEgASgLMiIu",
            "bGVnZW5kc3JlYm9ybi5PcGVuVmlydHVhbERpYWxvZ3VlSAASJAoEc3luYxiW",
            "ASABKAsyEy5sZWdlbmRzcmVib3JuLlN5bmNIABImCgVzd2VlcBiXASABKAsy",
            "FC5sZWdlbmRzcmVib3JuLlN3ZWVwSAASOgoQcGxhY2VfcGFuZWxfc2xvdBiZ",
            "ASABKAsyHS5sZWdlbmRzcmVib3JuLlBsYWNlUGFuZWxTbG90SAASLQoJbW92",
            "ZV9zbG90GJoBIAEoCzIXLmxlZ2VuZHNyZWJvcm4uTW92ZVNsb3RIABI6ChBj",
            "bGVhcl9wYW5lbF9zbG90GJsBIAEoCzIdLmxlZ2VuZHNyZWJvcm4uQ2xlYXJQ",
            "YW5lbFNsb3RIAEIJCgdwYXlsb2FkSgQIeRB6Ir4vCgtTZXJ2ZXJFdmVudBIY",
            "ChBwcm90b2NvbF92ZXJzaW9uGAEgASgNEhIKCnNlcnZlcl9zZXEYAiABKAQS",
            "EwoLaW5fcmVwbHlfdG8YAyABKA0SKgoJdmlld19raW5kGAQgASgOMhcubGVn",
            "ZW5kc3JlYm9ybi5WaWV3S2luZBIQCgh2aWV3X3NlcRgFIAEoBBIjCgRwb25n",
            "GAogASgLMhMubGVnZW5kc3JlYm9ybi5Qb25nSAASNgoOaGVsbG9fYWNjZXB0",
            "ZWQYCyABKAsyHC5sZWdlbmRzcmVib3JuLkhlbGxvQWNjZXB0ZWRIABI6ChBj",
            "b21tYW5kX3JlamVjdGVkGAwgASgLMh4ubGVnZW5kc3JlYm9ybi5Db21tYW5k",
            "UmVqZWN0ZWRIABI0Cg1zZXJ2ZXJfbm90aWNlGA0gASgLMhsubGVnZW5kc3Jl",
            "Ym9ybi5TZXJ2ZXJOb3RpY2VIABIzCgxkaXNjb25uZWN0ZWQYDiABKAsyGy5s",
            "ZWdlbmRzcmVib3JuLkRpc2Nvbm5lY3RlZEgAEkMKFW91dGRhdGVkX2NsaWVu",
            "dF9lcnJvchgPIAEoCzIiLmxlZ2VuZHNyZWJvcm4uT3V0ZGF0ZWRDbGllbnRF",
            "cnJvckgAEjIKDGxvZ2luX3Jlc3VsdBhkIAEoCzIaLmxlZ2VuZHNyZWJvcm4u",
            "TG9naW5SZXN1bHRIABIwCgt3b3JsZF9zdGF0ZRhlIAEoCzIZLmxlZ2VuZHNy",
            "ZWJvcm4uV29ybGRTdGF0ZUgAEjIKDGVudGl0eV9tb3ZlZBhmIAEoCzIaLmxl",
            "Z2VuZHNyZWJvcm4uRW50aXR5TW92ZWRIABI0Cg1jaGF0X3JlY2VpdmVkGGcg",
            "ASgLMhsubGVnZW5kc3JlYm9ybi5DaGF0UmVjZWl2ZWRIABIvCgphdHRyaWJ1",
            "dGVzGGggASgLMhkubGVnZW5kc3JlYm9ybi5BdHRyaWJ1dGVzSAASNAoNZW50",
            "aXR5X3R1cm5lZBhpIAEoCzIbLmxlZ2VuZHNyZWJvcm4uRW50aXR5VHVybmVk",
            "SAASLgoKaGVhbHRoX2JhchhqIAEoCzIYLmxlZ2VuZHNyZWJvcm4uSGVhbHRo",
            "QmFySAASOAoPZW50aXR5X2FwcGVhcmVkGGsgASgLMh0ubGVnZW5kc3JlYm9y",
            "bi5FbnRpdHlBcHBlYXJlZEgAEj4KEmVudGl0eV9kaXNhcHBlYXJlZBhsIAEo",
            "CzIgLmxlZ2VuZHNyZWJvcm4uRW50aXR5RGlzYXBwZWFyZWRIABItCglhbmlt",
            "YXRpb24YbSABKAsyGC5sZWdlbmRzcmVib3JuLkFuaW1hdGlvbkgAEkMKFWVu",
            "dGl0eV9ib2R5X2FuaW1hdGlvbhhuIAEoCzIiLmxlZ2VuZHNyZWJvcm4uRW50",
            "aXR5Qm9keUFuaW1hdGlvbkgAEicKBmVmZmVjdBhvIAEoCzIVLmxlZ2VuZHNy",
            "ZWJvcm4uRWZmZWN0SAASPAoRY2FzdGluZ19jYW5jZWxsZWQYcCABKAsyHy5s",
            "ZWdlbmRzcmVib3JuLkNhc3RpbmdDYW5jZWxsZWRIABIwCgttYXBfY2hhbmdl",
            "ZBhxIAEoCzIZLmxlZ2VuZHNyZWJvcm4uTWFwQ2hhbmdlZEgAEkEKFGludmVu",
            "dG9yeV9zbG90X2FkZGVkGHIgASgLMiEubGVnZW5kc3JlYm9ybi5JbnZlbnRv",
            "cnlTbG90QWRkZWRIABJFChZpbnZlbnRvcnlfc2xvdF9yZW1vdmVkGHMgASgL",
            "MiMubGVnZW5kc3JlYm9ybi5JbnZlbnRvcnlTbG90UmVtb3ZlZEgAEjAKC3Nr",
            "aWxsX2FkZGVkGHQgASgLMhkubGVnZW5kc3JlYm9ybi5Ta2lsbEFkZGVkSAAS",
            "NAoNc2tpbGxfcmVtb3ZlZBh1IAEoCzIbLmxlZ2VuZHNyZWJvcm4uU2tpbGxS",
            "ZW1vdmVkSAASMAoLc3BlbGxfYWRkZWQYdiABKAsyGS5sZWdlbmRzcmVib3Ju",
            "LlNwZWxsQWRkZWRIABI0Cg1zcGVsbF9yZW1vdmVkGHcgASgLMhsubGVnZW5k",
            "c3JlYm9ybi5TcGVsbFJlbW92ZWRIABI8ChFlcXVpcG1lbnRfY2hhbmdlZBh4",
            "IAEoCzIfLmxlZ2VuZHNyZWJvcm4uRXF1aXBtZW50Q2hhbmdlZEgAEjYKDnNr",
            "aWxsX2Nvb2xkb3duGHkgASgLMhwubGVnZW5kc3JlYm9ybi5Ta2lsbENvb2xk",
            "b3duSAASNgoOc3BlbGxfY29vbGRvd24YeiABKAsyHC5sZWdlbmRzcmVib3Ju",
            "LlNwZWxsQ29vbGRvd25IABI0Cg1waWNrdXBfcmVzdWx0GHsgASgLMhsubGVn",
            "ZW5kc3JlYm9ybi5QaWNrdXBSZXN1bHRIABI5ChBkcm9wX2l0ZW1fcmVzdWx0",
            "GHwgASgLMh0ubGVnZW5kc3JlYm9ybi5Ecm9wSXRlbVJlc3VsdEgAEjcKD3Vz",
            "ZV9pdGVtX3Jlc3VsdBh9IAEoCzIcLmxlZ2VuZHNyZWJvcm4uVXNlSXRlbVJl",
            "c3VsdEgAEjIKDGVtb3RlX3BsYXllZBh+IAEoCzIaLmxlZ2VuZHNyZWJvcm4u",
            "RW1vdGVQbGF5ZWRIABI6ChB2aXNpYmxlX2VudGl0aWVzGH8gASgLMh4ubGVn",
            "ZW5kc3JlYm9ybi5WaXNpYmxlRW50aXRpZXNIABIzCgxzb3VuZF9lZmZlY3QY",
            "gAEgASgLMhoubGVnZW5kc3JlYm9ybi5Tb3VuZEVmZmVjdEgAEjsKEGJhY2tn",
            "cm91bmRfbXVzaWMYgQEgASgLMh4ubGVnZW5kc3JlYm9ybi5CYWNrZ3JvdW5k",
            "TXVzaWNIABI6ChB1c2Vfc2tpbGxfcmVzdWx0GIIBIAEoCzIdLmxlZ2VuZHNy",
            "ZWJvcm4uVXNlU2tpbGxSZXN1bHRIABI+ChJiZWdpbl9jaGFudF9yZXN1bHQY",
            "gwEgASgLMh8ubGVnZW5kc3JlYm9ybi5CZWdpbkNoYW50UmVzdWx0SAASOgoQ",
            "dXNlX3NwZWxsX3Jlc3VsdBiEASABKAsyHS5sZWdlbmRzcmVib3JuLlVzZVNw",
            "ZWxsUmVzdWx0SAASOwoQcHJvZmlsZV9yZXNwb25zZRiFASABKAsyHi5sZWdl",
            "bmRzcmVib3JuLlByb2ZpbGVSZXNwb25zZUgAEjkKD3Jlc3VtZV9hY2NlcHRl",
            "ZBiGASABKAsyHS5sZWdlbmRzcmVib3JuLlJlc3VtZUFjY2VwdGVkSAASOQoP",
            "cmVzdW1lX3JlamVjdGVkGIcBIAEoCzIdLmxlZ2VuZHNyZWJvcm4uUmVzdW1l",
            "UmVqZWN0ZWRIABI1Cg1hc3NhaWxfcmVzdWx0GIgBIAEoCzIbLmxlZ2VuZHNy",
            "ZWJvcm4uQXNzYWlsUmVzdWx0SAASOQoPZGlhbG9ndWVfc2NyZWVuGIkBIAEo",
            "CzIdLmxlZ2VuZHNyZWJvcm4uRGlhbG9ndWVTY3JlZW5IABI3Cg5kaWFsb2d1",
            "ZV9jbG9zZRiKASABKAsyHC5sZWdlbmRzcmVib3JuLkRpYWxvZ3VlQ2xvc2VI",
            "ABI5Cg9kaWFsb2d1ZV9pbnZpdGUYwwEgASgLMh0ubGVnZW5kc3JlYm9ybi5E",
            "aWFsb2d1ZUludml0ZUgAEkYKFmRpYWxvZ3VlX2ludml0ZV9jbG9zZWQYxAEg",
            "ASgLMiMubGVnZW5kc3JlYm9ybi5EaWFsb2d1ZUludml0ZUNsb3NlZEgAEj8K",
            "EmNoYXJhY3Rlcl9zbmFwc2hvdBiMASABKAsyIC5sZWdlbmRzcmVib3JuLkNo",
            "YXJhY3RlclNuYXBzaG90SAASNwoOc3RhdHNfc25hcHNob3QYjQEgASgLMhwu",
            "bGVnZW5kc3JlYm9ybi5TdGF0c1NuYXBzaG90SAASPwoSaW52ZW50b3J5X3Nu",
            "YXBzaG90GI4BIAEoCzIgLmxlZ2VuZHNyZWJvcm4uSW52ZW50b3J5U25hcHNo",
            "b3RIABI/ChJlcXVpcG1lbnRfc25hcHNob3QYjwEgASgLMiAubGVnZW5kc3Jl",
            "Ym9ybi5FcXVpcG1lbnRTbmFwc2hvdEgAEjkKD3NraWxsc19zbmFwc2hvdBiQ",
            "ASABKAsyHS5sZWdlbmRzcmVib3JuLlNraWxsc1NuYXBzaG90SAASOQoPc3Bl",
            "bGxzX3NuYXBzaG90GJEBIAEoCzIdLmxlZ2VuZHNyZWJvcm4uU3BlbGxzU25h",
            "cHNob3RIABI9ChF2aWV3cG9ydF9zbmFwc2hvdBiSASABKAsyHy5sZWdlbmRz",
            "cmVib3JuLlZpZXdwb3J0U25hcHNob3RIABI7ChBlZmZlY3RzX3NuYXBzaG90",
            "GJMBIAEoCzIeLmxlZ2VuZHNyZWJvcm4uRWZmZWN0c1NuYXBzaG90SAASOwoQ",
            "Y2FzdGluZ19zbmFwc2hvdBiUASABKAsyHi5sZWdlbmRzcmVib3JuLkNhc3Rp",
            "bmdTbmFwc2hvdEgAEjcKDnVuZXF1aXBfcmVzdWx0GJgBIAEoCzIcLmxlZ2Vu",
            "ZHNyZWJvcm4uVW5lcXVpcFJlc3VsdEgAEjkKD2xlZ2VuZF9yZXNwb25zZRiZ",
            "ASABKAsyHS5sZWdlbmRzcmVib3JuLkxlZ2VuZFJlc3BvbnNlSAASPAoRcmFp",
            "c2Vfc3RhdF9yZXN1bHQYmgEgASgLMh4ubGVnZW5kc3JlYm9ybi5SYWlzZVN0",
            "YXRSZXN1bHRIABIxCgtncm91cF9zdGF0ZRibASABKAsyGS5sZWdlbmRzcmVi",
            "b3JuLkdyb3VwU3RhdGVIABI/ChNhZGRfdG9fZ3JvdXBfcmVzdWx0GJwBIAEo",
            "CzIfLmxlZ2VuZHNyZWJvcm4uQWRkVG9Hcm91cFJlc3VsdEgAEkkKGHJlbW92",
            "ZV9mcm9tX2dyb3VwX3Jlc3VsdBidASABKAsyJC5sZWdlbmRzcmVib3JuLlJl",
            "bW92ZUZyb21Hcm91cFJlc3VsdEgAEkMKFXNldF9ncm91cF9vcGVuX3Jlc3Vs",
            "dBieASABKAsyIS5sZWdlbmRzcmVib3JuLlNldEdyb3VwT3BlblJlc3VsdEgA",
            "EkMKFXNldF9sZXZlbF9zeW5jX3Jlc3VsdBjFASABKAsyIS5sZWdlbmRzcmVi",
            "b3JuLlNldExldmVsU3luY1Jlc3VsdEgAEjoKEHdvcmxkX21hcF9vcGVuZWQY",
            "nwEgASgLMh0ubGVnZW5kc3JlYm9ybi5Xb3JsZE1hcE9wZW5lZEgAEkcKF3dv",
            "cmxkX21hcF90cmF2ZWxfcmVzdWx0GKABIAEoCzIjLmxlZ2VuZHNyZWJvcm4u",
            "V29ybGRNYXBUcmF2ZWxSZXN1bHRIABJGChZjaGFuZ2VfcGFzc3dvcmRfcmVz",
            "dWx0GKEBIAEoCzIjLmxlZ2VuZHNyZWJvcm4uQ2hhbmdlUGFzc3dvcmRSZXN1",
            "bHRIABJIChdjcmVhdGVfY2hhcmFjdGVyX3Jlc3VsdBiiASABKAsyJC5sZWdl",
            "bmRzcmVib3JuLkNyZWF0ZUNoYXJhY3RlclJlc3VsdEgAEkYKFmxpc3RfY2hh",
            "cmFjdGVyc19yZXN1bHQYtgEgASgLMiMubGVnZW5kc3JlYm9ybi5MaXN0Q2hh",
            "cmFjdGVyc1Jlc3VsdEgAEkgKF2RlbGV0ZV9jaGFyYWN0ZXJfcmVzdWx0GLsB",
            "IAEoCzIkLmxlZ2VuZHNyZWJvcm4uRGVsZXRlQ2hhcmFjdGVyUmVzdWx0SAAS",
            "QAoTb25saW5lX3BsYXllcnNfbGlzdBijASABKAsyIC5sZWdlbmRzcmVib3Ju",
            "Lk9ubGluZVBsYXllcnNMaXN0SAASPQoRc3RhdHVzX2luZGljYXRvcnMYpAEg",
            "ASgLMh8ubGVnZW5kc3JlYm9ybi5TdGF0dXNJbmRpY2F0b3JzSAASUgocbGVh",
            "cm5hYmxlX2FiaWxpdGllc19yZXNwb25zZRilASABKAsyKS5sZWdlbmRzcmVi",
            "b3JuLkxlYXJuYWJsZUFiaWxpdGllc1Jlc3BvbnNlSAASOwoQbWFpbGJveF9y",
            "ZXNwb25zZRimASABKAsyHi5sZWdlbmRzcmVib3JuLk1haWxib3hSZXNwb25z",
            "ZUgAEj4KEnJlYWRfbWFpbF9yZXNwb25zZRinASABKAsyHy5sZWdlbmRzcmVi",
            "b3JuLlJlYWRNYWlsUmVzcG9uc2VIABI6ChBzZW5kX21haWxfcmVzdWx0GKgB",
            "IAEoCzIdLmxlZ2VuZHNyZWJvcm4uU2VuZE1haWxSZXN1bHRIABI+ChJkZWxl",
            "dGVfbWFpbF9yZXN1bHQYqQEgASgLMh8ubGVnZW5kc3JlYm9ybi5EZWxldGVN",
            "YWlsUmVzdWx0SAASNQoNY3Vyc2VfZW5hYmxlZBiqASABKAsyGy5sZWdlbmRz",
            "cmVib3JuLkN1cnNlRW5hYmxlZEgAEjcKDmN1cnNlX2Rpc2FibGVkGKsBIAEo",
            "CzIcLmxlZ2VuZHNyZWJvcm4uQ3Vyc2VEaXNhYmxlZEgAEj8KEmVsZW1lbnRf",
            "aWRlbnRpZmllZBisASABKAsyIC5sZWdlbmRzcmVib3JuLkVsZW1lbnRJZGVu",
            "dGlmaWVkSAASOQoPZWxlbWVudF9jbGVhcmVkGK0BIAEoCzIdLmxlZ2VuZHNy",
            "ZWJvcm4uRWxlbWVudENsZWFyZWRIABI1Cg1zZXJ2ZXJfd2luZG93GK4BIAEo",
            "CzIbLmxlZ2VuZHNyZWJvcm4uU2VydmVyV2luZG93SAASOgoQZHJvcF9nb2xk",
            "X3Jlc3VsdBivASABKAsyHS5sZWdlbmRzcmVib3JuLkRyb3BHb2xkUmVzdWx0",
            "SAASNQoNZGFtYWdlX251bWJlchiwASABKAsyGy5sZWdlbmRzcmVib3JuLkRh",
            "bWFnZU51bWJlckgAEi0KCXRyYWRlX2FjaxiyASABKAsyFy5sZWdlbmRzcmVi",
            "b3JuLlRyYWRlQWNrSAASNwoOdHJhZGVfc25hcHNob3QYswEgASgLMhwubGVn",
            "ZW5kc3JlYm9ybi5UcmFkZVNuYXBzaG90SAASMwoMdHJhZGVfY2xvc2VkGLQB",
            "IAEoCzIaLmxlZ2VuZHNyZWJvcm4uVHJhZGVDbG9zZWRIABJAChNnYW1lX3Nl",
            "dHRpbmdzX3N0YXRlGLUBIAEoCzIgLmxlZ2VuZHNyZWJvcm4uR2FtZVNldHRp",
            "bmdzU3RhdGVIABJEChVjb21tdW5pdHlfbGlzdHNfc3RhdGUYtwEgASgLMiIu",
            "bGVnZW5kc3JlYm9ybi5Db21tdW5pdHlMaXN0c1N0YXRlSAASKwoIc3luY19h",
            "Y2sYuAEgASgLMhYubGVnZW5kc3JlYm9ybi5TeW5jQWNrSAASLQoJc3dlZXBf",
            "YWNrGLkBIAEoCzIXLmxlZ2VuZHNyZWJvcm4uU3dlZXBBY2tIABI9ChFoZWxw",
            "X25vdGlmaWNhdGlvbhi6ASABKAsyHy5sZWdlbmRzcmVib3JuLkhlbHBOb3Rp",
            "ZmljYXRpb25IABI5Cg9wYW5lbHNfc25hcHNob3QYvAEgASgLMh0ubGVnZW5k",
            "c3JlYm9ybi5QYW5lbHNTbmFwc2hvdEgAEkcKF3BsYWNlX3BhbmVsX3Nsb3Rf",
            "cmVzdWx0GL0BIAEoCzIjLmxlZ2VuZHNyZWJvcm4uUGxhY2VQYW5lbFNsb3RS",
            "ZXN1bHRIABI6ChBtb3ZlX3Nsb3RfcmVzdWx0GL4BIAEoCzIdLmxlZ2VuZHNy",
            "ZWJvcm4uTW92ZVNsb3RSZXN1bHRIABJHChdjbGVhcl9wYW5lbF9zbG90X3Jl",
            "c3VsdBi/ASABKAsyIy5sZWdlbmRzcmVib3JuLkNsZWFyUGFuZWxTbG90UmVz",
            "dWx0SAASLQoJcXVlc3RfbG9nGMABIAEoCzIXLmxlZ2VuZHNyZWJvcm4uUXVl",
            "c3RMb2dIABI3Cg5xdWVzdF9wcm9ncmVzcxjBASABKAsyHC5sZWdlbmRzcmVi",
            "b3JuLlF1ZXN0UHJvZ3Jlc3NIABJDChRhY2hpZXZlbWVudF91bmxvY2tlZBjC",
            "ASABKAsyIi5sZWdlbmRzcmVib3JuLkFjaGlldmVtZW50VW5sb2NrZWRIAEIJ",
            "CgdwYXlsb2FkSgYIlgEQlwFKBgixARCyAUoGCJcBEJgBQlRaLmxlZ2VuZHNy",
            "ZWJvcm4uY29tL25ldHdvcmtpbmcvcHJvdG9jb2w7cHJvdG9jb2yqAiFMZWdl",
            "bmRzUmVib3JuLk5ldHdvcmtpbmcuUHJvdG9jb2xiBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes as a serialized FileDescriptorProto, links it to the
      // dependency array and then binds the CLR metadata. The dependency list is checked against
      // the imports recorded in the bytes by position, so its count and order must match them. The
      // outer GeneratedClrTypeInfo passes null for file-level enums and extensions, and lists the
      // two message types in the order they are declared. In each inner entry, property names map
      // to fields by index and "Payload" names the one oneof. The trailing nulls mean no nested
      // enums, extensions or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::AlteTro.Networking.Protocol.TransportReflection.Descriptor, global::AlteTro.Networking.Protocol.LifecycleReflection.Descriptor, global::AlteTro.Networking.Protocol.MovementReflection.Descriptor, global::AlteTro.Networking.Protocol.SocialReflection.Descriptor, global::AlteTro.Networking.Protocol.StatsReflection.Descriptor, global::AlteTro.Networking.Protocol.EntitiesReflection.Descriptor, global::AlteTro.Networking.Protocol.MapReflection.Descriptor, global::AlteTro.Networking.Protocol.InventoryReflection.Descriptor, global::AlteTro.Networking.Protocol.AbilitiesReflection.Descriptor, global::AlteTro.Networking.Protocol.EquipmentReflection.Descriptor, global::AlteTro.Networking.Protocol.AudioReflection.Descriptor, global::AlteTro.Networking.Protocol.ProfileReflection.Descriptor, global::AlteTro.Networking.Protocol.LegendReflection.Descriptor, global::AlteTro.Networking.Protocol.DialogueReflection.Descriptor, global::AlteTro.Networking.Protocol.WorldmapReflection.Descriptor, global::AlteTro.Networking.Protocol.ResyncReflection.Descriptor, global::AlteTro.Networking.Protocol.StatusReflection.Descriptor, global::AlteTro.Networking.Protocol.MailReflection.Descriptor, global::AlteTro.Networking.Protocol.OverlaysReflection.Descriptor, global::AlteTro.Networking.Protocol.ServerwindowReflection.Descriptor, global::AlteTro.Networking.Protocol.HelpnotificationReflection.Descriptor, global::AlteTro.Networking.Protocol.QuestprogressReflection.Descriptor, global::AlteTro.Networking.Protocol.AchievementReflection.Descriptor, global::AlteTro.Networking.Protocol.TradeReflection.Descriptor, global::AlteTro.Networking.Protocol.SettingsReflection.Descriptor, global::AlteTro.Networking.Protocol.DiagnosticsReflection.Descriptor, global::AlteTro.Networking.Protocol.PanelsReflection.Descriptor, global::AlteTro.Networking.Protocol.QuestsReflection.Descriptor },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ClientMessage), global::AlteTro.Networking.Protocol.ClientMessage.Parser, new[]{ "ProtocolVersion", "ClientSeq", "RequestId", "Ping", "Hello", "Login", "Logout", "Walk", "PublicMessage", "Turn", "Pickup", "DropItem", "UseItem", "Emote", "Whisper", "ChannelMessage", "UseSkill", "BeginChant", "Chant", "UseSpell", "RequestProfile", "Resume", "RequestSnapshot", "Assail", "OpenDialogue", "DialogueResponse", "DialogueInviteResponse", "Unequip", "RequestLegend", "RaiseStat", "AddToGroup", "RemoveFromGroup", "SetGroupOpen", "SetLevelSync", "TravelWorldMap", "ChangePassword", "CreateCharacter", "ListCharacters", "DeleteCharacter", "RequestOnlineList", "RequestLearnableAbilities", "RequestMailbox", "ReadMail", "SendMail", "DeleteMail", "DropGold", "RequestTrade", "UpdateTradeOffer", "SetTradeAccepted", "CancelTrade", "SetGameSetting", "SetProfileMessage", "RequestCommunityLists", "AddToCommunityList", "RemoveFromCommunityList", "SetCommunityListMode", "OpenVirtualDialogue", "Sync", "Sweep", "PlacePanelSlot", "MoveSlot", "ClearPanelSlot" }, new[]{ "Payload" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ServerEvent), global::AlteTro.Networking.Protocol.ServerEvent.Parser, new[]{ "ProtocolVersion", "ServerSeq", "InReplyTo", "ViewKind", "ViewSeq", "Pong", "HelloAccepted", "CommandRejected", "ServerNotice", "Disconnected", "OutdatedClientError", "LoginResult", "WorldState", "EntityMoved", "ChatReceived", "Attributes", "EntityTurned", "HealthBar", "EntityAppeared", "EntityDisappeared", "Animation", "EntityBodyAnimation", "Effect", "CastingCancelled", "MapChanged", "InventorySlotAdded", "InventorySlotRemoved", "SkillAdded", "SkillRemoved", "SpellAdded", "SpellRemoved", "EquipmentChanged", "SkillCooldown", "SpellCooldown", "PickupResult", "DropItemResult", "UseItemResult", "EmotePlayed", "VisibleEntities", "SoundEffect", "BackgroundMusic", "UseSkillResult", "BeginChantResult", "UseSpellResult", "ProfileResponse", "ResumeAccepted", "ResumeRejected", "AssailResult", "DialogueScreen", "DialogueClose", "DialogueInvite", "DialogueInviteClosed", "CharacterSnapshot", "StatsSnapshot", "InventorySnapshot", "EquipmentSnapshot", "SkillsSnapshot", "SpellsSnapshot", "ViewportSnapshot", "EffectsSnapshot", "CastingSnapshot", "UnequipResult", "LegendResponse", "RaiseStatResult", "GroupState", "AddToGroupResult", "RemoveFromGroupResult", "SetGroupOpenResult", "SetLevelSyncResult", "WorldMapOpened", "WorldMapTravelResult", "ChangePasswordResult", "CreateCharacterResult", "ListCharactersResult", "DeleteCharacterResult", "OnlinePlayersList", "StatusIndicators", "LearnableAbilitiesResponse", "MailboxResponse", "ReadMailResponse", "SendMailResult", "DeleteMailResult", "CurseEnabled", "CurseDisabled", "ElementIdentified", "ElementCleared", "ServerWindow", "DropGoldResult", "DamageNumber", "TradeAck", "TradeSnapshot", "TradeClosed", "GameSettingsState", "CommunityListsState", "SyncAck", "SweepAck", "HelpNotification", "PanelsSnapshot", "PlacePanelSlotResult", "MoveSlotResult", "ClearPanelSlotResult", "QuestLog", "QuestProgress", "AchievementUnlocked" }, new[]{ "Payload" }, null, null, null)
          }));
    }
    #endregion

  }
}
#endregion Designer generated code
