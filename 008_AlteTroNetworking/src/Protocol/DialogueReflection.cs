#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

  /// <summary>Holder for reflection information generated from dialogue.proto</summary>
  public static class DialogueReflection {

    #region Descriptor
    /// <summary>File descriptor for dialogue.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field filled in by the static constructor. The runtime runs that constructor
      // before this getter executes, so after a successful initialization the value is never null.
      // If initialization threw, every later read fails with a TypeInitializationException instead
      // of returning a partial descriptor.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, in the static constructor, and never reassigned afterwards, so all
    /// callers share one FileDescriptor instance. Keep it private and read it through Descriptor so
    /// that nothing can observe it before initialization completes.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this type initializer at most once, before the first access to any static
    /// member. If several threads touch Descriptor at the same time, the others wait until it
    /// finishes. All descriptor construction happens here, so the cost of decoding and linking is
    /// paid once per process, on first use rather than at startup.
    /// </summary>
    static DialogueReflection() {
      // The serialized descriptor is stored as base64 text split into string chunks, which are
      // concatenated and decoded into a single byte array. Convert.FromBase64String throws
      // FormatException on malformed input, and that would surface as a type initialization
      // failure. Editing any chunk by hand changes the decoded bytes. Parsing then either fails
      // outright or yields a descriptor whose messages and enums no longer line up with the type
      // lists passed below. The schema and this text have to change together.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5kaWFsb2d1ZS5wcm90bxINbGVnZW5kc3JlYm9ybiIiCgxPcGVuRGlhbG9n",
            "dWUSEgoKbnBjX3NlcmlhbBgBIAEoDSJHChNPcGVuVmlydHVhbERpYWxvZ3Vl",
            "EjAKBGtpbmQYASABKA4yIi5sZWdlbmRzcmVib3JuLlZpcnR1YWxEaWFsb2d1",
            "ZUtpbmQixgMKEERpYWxvZ3VlUmVzcG9uc2USFAoMc2NyZWVuX3Rva2VuGAEg",
            "ASgNEhIKCm5wY19zZXJpYWwYCiABKA0SFwoPY29udmVyc2F0aW9uX2lkGA4g",
            "ASgEEjQKDWNocm9tZV9hY3Rpb24YAiABKA4yGy5sZWdlbmRzcmVib3JuLkNo",
            "cm9tZUFjdGlvbkgAEhMKCW9wdGlvbl9pZBgDIAEoCUgAEhgKDmludmVudG9y",
            "eV9zbG90GAUgASgNSAASFQoLaW5zdGFuY2VfaWQYBiABKARIABIWCgxudW1i",
            "ZXJfdmFsdWUYByABKA1IABIUCgp0ZXh0X3ZhbHVlGAggASgJSAASHAoSc2Vs",
            "ZWN0ZWRfcGxheWVyX2lkGAkgASgNSAASFAoKYWJpbGl0eV9pZBgLIAEoDUgA",
            "EjcKDWl0ZW1fdGVtcGxhdGUYDCABKAsyHi5sZWdlbmRzcmVib3JuLkl0ZW1U",
            "ZW1wbGF0ZVJlZkgAEjgKCmFwcGVhcmFuY2UYDSABKAsyIi5sZWdlbmRzcmVi",
            "b3JuLkFwcGVhcmFuY2VTZWxlY3Rpb25IAEILCglzZWxlY3Rpb25KBAgEEAVS",
            "C3RlbXBsYXRlX2lkIj4KE0FwcGVhcmFuY2VTZWxlY3Rpb24SEAoIc3R5bGVf",
            "aWQYASABKA0SFQoNY29sb3Jfb3JkaW5hbBgCIAEoDSI7ChZEaWFsb2d1ZUlu",
            "dml0ZVJlc3BvbnNlEhEKCWludml0ZV9pZBgBIAEoBBIOCgZhY2NlcHQYAiAB",
            "KAgiYAoORGlhbG9ndWVJbnZpdGUSEQoJaW52aXRlX2lkGAEgASgEEhMKC2Zy",
            "b21fcGxheWVyGAIgASgJEg8KB3N1YmplY3QYAyABKAkSFQoNZXhwaXJlc19p",
            "bl9tcxgEIAEoDSIpChREaWFsb2d1ZUludml0ZUNsb3NlZBIRCglpbnZpdGVf",
            "aWQYASABKAQimAkKDkRpYWxvZ3VlU2NyZWVuEhQKDHNjcmVlbl90b2tlbhgB",
            "IAEoDRIiCgNucGMYAiABKAsyFS5sZWdlbmRzcmVib3JuLk5wY1JlZhIMCgRi",
            "b2R5GAMgASgJEisKBmNocm9tZRgEIAMoDjIbLmxlZ2VuZHNyZWJvcm4uQ2hy",
            "b21lQWN0aW9uEhcKD2NvbnZlcnNhdGlvbl9pZBgFIAEoBBI4CgxwYXJ0aWNp",
            "cGFudHMYBiADKAsyIi5sZWdlbmRzcmVib3JuLkRpYWxvZ3VlUGFydGljaXBh",
            "bnQSHQoVdHVybl9ob2xkZXJfcGxheWVyX2lkGAcgASgNEhgKEHZpZXdlcl9w",
            "bGF5ZXJfaWQYCCABKA0SMQoKdHJhbnNjcmlwdBgJIAMoCzIdLmxlZ2VuZHNy",
            "ZWJvcm4uVHJhbnNjcmlwdExpbmUSNwoLaW50ZXJhY3Rpb24YGCABKA4yIi5s",
            "ZWdlbmRzcmVib3JuLkRpYWxvZ3VlSW50ZXJhY3Rpb24SGgoSY29udmVyc2F0",
            "aW9uX3RpdGxlGBkgASgJEjcKC3RleHRfY2hvaWNlGAogASgLMiAubGVnZW5k",
            "c3JlYm9ybi5UZXh0Q2hvaWNlUGF5bG9hZEgAEigKA2J1eRgLIAEoCzIZLmxl",
            "Z2VuZHNyZWJvcm4uQnV5UGF5bG9hZEgAEioKBHNlbGwYDCABKAsyGi5sZWdl",
            "bmRzcmVib3JuLlNlbGxQYXlsb2FkSAASMgoId2l0aGRyYXcYDSABKAsyHi5s",
            "ZWdlbmRzcmVib3JuLldpdGhkcmF3UGF5bG9hZEgAEjAKB2RlcG9zaXQYDiAB",
            "KAsyHS5sZWdlbmRzcmVib3JuLkRlcG9zaXRQYXlsb2FkSAASLgoGcmVwYWly",
            "GA8gASgLMhwubGVnZW5kc3JlYm9ybi5SZXBhaXJQYXlsb2FkSAASNwoLbGVh",
            "cm5fc3BlbGwYECABKAsyIC5sZWdlbmRzcmVib3JuLkxlYXJuU3BlbGxQYXls",
            "b2FkSAASOQoMZm9yZ2V0X3NwZWxsGBEgASgLMiEubGVnZW5kc3JlYm9ybi5G",
            "b3JnZXRTcGVsbFBheWxvYWRIABI3CgtsZWFybl9za2lsbBgSIAEoCzIgLmxl",
            "Z2VuZHNyZWJvcm4uTGVhcm5Ta2lsbFBheWxvYWRIABI5Cgxmb3JnZXRfc2tp",
            "bGwYEyABKAsyIS5sZWdlbmRzcmVib3JuLkZvcmdldFNraWxsUGF5bG9hZEgA",
            "EjkKDG51bWJlcl9pbnB1dBgUIAEoCzIhLmxlZ2VuZHNyZWJvcm4uTnVtYmVy",
            "SW5wdXRQYXlsb2FkSAASNQoKdGV4dF9pbnB1dBgVIAEoCzIfLmxlZ2VuZHNy",
            "ZWJvcm4uVGV4dElucHV0UGF5bG9hZEgAEjsKDXBsYXllcl9waWNrZXIYFiAB",
            "KAsyIi5sZWdlbmRzcmVib3JuLlBsYXllclBpY2tlclBheWxvYWRIABI2Cgph",
            "cHBlYXJhbmNlGBcgASgLMiAubGVnZW5kc3JlYm9ybi5BcHBlYXJhbmNlUGF5",
            "bG9hZEgAQgkKB3BheWxvYWQiVAoNRGlhbG9ndWVDbG9zZRIqCgZyZWFzb24Y",
            "ASABKA4yGi5sZWdlbmRzcmVib3JuLkNsb3NlUmVhc29uEhcKD2NvbnZlcnNh",
            "dGlvbl9pZBgCIAEoBCJgChNEaWFsb2d1ZVBhcnRpY2lwYW50EhEKCXBsYXll",
            "cl9pZBgBIAEoDRIMCgRuYW1lGAIgASgJEgwKBHJvbGUYAyABKAlKBAgEEAVK",
            "BAgFEAZSBnNwcml0ZVIGc2VyaWFsIlQKDlRyYW5zY3JpcHRMaW5lEg8KB3Nw",
            "ZWFrZXIYASABKAkSDAoEbGluZRgCIAEoCRITCgtmcm9tX3BsYXllchgDIAEo",
            "CBIOCgZhbnN3ZXIYBCABKAgiTAoGTnBjUmVmEgoKAmlkGAEgASgNEgwKBG5h",
            "bWUYAiABKAkSKAoGc3ByaXRlGAMgASgLMhgubGVnZW5kc3JlYm9ybi5TcHJp",
            "dGVSZWYiTwoJU3ByaXRlUmVmEicKBGtpbmQYASABKA4yGS5sZWdlbmRzcmVi",
            "b3JuLlNwcml0ZUtpbmQSCgoCaWQYAiABKA0SDQoFY29sb3IYAyABKA0iRAoP",
            "SXRlbVRlbXBsYXRlUmVmEiUKBGtpbmQYASABKA4yFy5sZWdlbmRzcmVib3Ju",
            "Lkl0ZW1LaW5kEgoKAmlkGAIgASgNIjsKEVRleHRDaG9pY2VQYXlsb2FkEiYK",
            "B29wdGlvbnMYASADKAsyFS5sZWdlbmRzcmVib3JuLk9wdGlvbiIzCgZPcHRp",
            "b24SCgoCaWQYASABKAkSDQoFbGFiZWwYAiABKAkSDgoGaG90a2V5GAMgASgN",
            "ImEKCkJ1eVBheWxvYWQSLQoIY3VycmVuY3kYASABKA4yGy5sZWdlbmRzcmVi",
            "b3JuLkN1cnJlbmN5VHlwZRIkCgVpdGVtcxgCIAMoCzIVLmxlZ2VuZHNyZWJv",
            "cm4uQnV5Um93ItkBCgZCdXlSb3cSFAoMZGlzcGxheV9uYW1lGAIgASgJEigK",
            "BnNwcml0ZRgDIAEoCzIYLmxlZ2VuZHNyZWJvcm4uU3ByaXRlUmVmEhIKCnVu",
            "aXRfcHJpY2UYBCABKA0SEwoLc3RvY2tfbGltaXQYBSABKA0SFgoObGV2ZWxf",
            "cmVxdWlyZWQYBiABKA0SDQoFZ3JvdXAYByABKAkSLAoEaXRlbRgIIAEoCzIe",
            "LmxlZ2VuZHNyZWJvcm4uSXRlbVRlbXBsYXRlUmVmSgQIARACUgt0ZW1wbGF0",
            "ZV9pZCI0CgtTZWxsUGF5bG9hZBIlCgVpdGVtcxgBIAMoCzIWLmxlZ2VuZHNy",
            "ZWJvcm4uU2VsbFJvdyLFAQoHU2VsbFJvdxIWCg5pbnZlbnRvcnlfc2xvdBgB",
            "IAEoDRIUCgxkaXNwbGF5X25hbWUYAiABKAkSKAoGc3ByaXRlGAMgASgLMhgu",
            "bGVnZW5kc3JlYm9ybi5TcHJpdGVSZWYSEAoIcXVhbnRpdHkYBCABKA0SEgoK",
            "dW5pdF9wcmljZRgFIAEoDRItCghjdXJyZW5jeRgGIAEoDjIbLmxlZ2VuZHNy",
            "ZWJvcm4uQ3VycmVuY3lUeXBlEg0KBWdyb3VwGAcgASgJIjwKD1dpdGhkcmF3",
            "UGF5bG9hZBIpCgVpdGVtcxgBIAMoCzIaLmxlZ2VuZHNyZWJvcm4uV2l0aGRy",
            "YXdSb3cigwEKC1dpdGhkcmF3Um93EhMKC2luc3RhbmNlX2lkGAEgASgEEhQK",
            "DGRpc3BsYXlfbmFtZRgCIAEoCRIoCgZzcHJpdGUYAyABKAsyGC5sZWdlbmRz",
            "cmVib3JuLlNwcml0ZVJlZhIQCghxdWFudGl0eRgEIAEoDRINCgVncm91cBgF",
            "IAEoCSJ/Cg5EZXBvc2l0UGF5bG9hZBIoCgVpdGVtcxgBIAMoCzIZLmxlZ2Vu",
            "ZHNyZWJvcm4uRGVwb3NpdFJvdxIUCgxmZWVfcGVyX2l0ZW0YAiABKA0SLQoI",
            "Y3VycmVuY3kYAyABKA4yGy5sZWdlbmRzcmVib3JuLkN1cnJlbmN5VHlwZSKF",
            "AQoKRGVwb3NpdFJvdxIWCg5pbnZlbnRvcnlfc2xvdBgBIAEoDRIUCgxkaXNw",
            "bGF5X25hbWUYAiABKAkSKAoGc3ByaXRlGAMgASgLMhgubGVnZW5kc3JlYm9y",
            "bi5TcHJpdGVSZWYSEAoIcXVhbnRpdHkYBCABKA0SDQoFZ3JvdXAYBSABKAki",
            "OAoNUmVwYWlyUGF5bG9hZBInCgVpdGVtcxgBIAMoCzIYLmxlZ2VuZHNyZWJv",
            "cm4uUmVwYWlyUm93IssBCglSZXBhaXJSb3cSEwoLaW5zdGFuY2VfaWQYASAB",
            "KAQSFAoMZGlzcGxheV9uYW1lGAIgASgJEigKBnNwcml0ZRgDIAEoCzIYLmxl",
            "Z2VuZHNyZWJvcm4uU3ByaXRlUmVmEhYKDmR1cmFiaWxpdHlfcGN0GAQgASgN",
            "EhMKC3JlcGFpcl9jb3N0GAUgASgNEi0KCGN1cnJlbmN5GAYgASgOMhsubGVn",
            "ZW5kc3JlYm9ybi5DdXJyZW5jeVR5cGUSDQoFZ3JvdXAYByABKAkiPgoRTGVh",
            "cm5TcGVsbFBheWxvYWQSKQoGc3BlbGxzGAEgAygLMhkubGVnZW5kc3JlYm9y",
            "bi5BYmlsaXR5Um93Ij8KEkZvcmdldFNwZWxsUGF5bG9hZBIpCgZzcGVsbHMY",
            "ASADKAsyGS5sZWdlbmRzcmVib3JuLkFiaWxpdHlSb3ciPgoRTGVhcm5Ta2ls",
            "bFBheWxvYWQSKQoGc2tpbGxzGAEgAygLMhkubGVnZW5kc3JlYm9ybi5BYmls",
            "aXR5Um93Ij8KEkZvcmdldFNraWxsUGF5bG9hZBIpCgZza2lsbHMYASADKAsy",
            "GS5sZWdlbmRzcmVib3JuLkFiaWxpdHlSb3ci3QEKCkFiaWxpdHlSb3cSFAoM",
            "ZGlzcGxheV9uYW1lGAIgASgJEigKBnNwcml0ZRgDIAEoCzIYLmxlZ2VuZHNy",
            "ZWJvcm4uU3ByaXRlUmVmEgwKBGNvc3QYBCABKA0SLQoIY3VycmVuY3kYBSAB",
            "KA4yGy5sZWdlbmRzcmVib3JuLkN1cnJlbmN5VHlwZRITCgtkZXNjcmlwdGlv",
            "bhgGIAEoCRIWCg5sZXZlbF9yZXF1aXJlZBgHIAEoDRISCgphYmlsaXR5X2lk",
            "GAggASgNSgQIARACUgt0ZW1wbGF0ZV9pZCJRChJOdW1iZXJJbnB1dFBheWxv",
            "YWQSEQoJbWluX3ZhbHVlGAEgASgNEhEKCW1heF92YWx1ZRgCIAEoDRIVCg1k",
            "ZWZhdWx0X3ZhbHVlGAMgASgNIk4KEFRleHRJbnB1dFBheWxvYWQSEgoKbWF4",
            "X2xlbmd0aBgBIAEoDRITCgtwbGFjZWhvbGRlchgCIAEoCRIRCgltdWx0aWxp",
            "bmUYAyABKAgibwoTUGxheWVyUGlja2VyUGF5bG9hZBItCgVzY29wZRgBIAEo",
            "DjIeLmxlZ2VuZHNyZWJvcm4uUGxheWVyTGlzdFNjb3BlEikKB3BsYXllcnMY",
            "AiADKAsyGC5sZWdlbmRzcmVib3JuLlBsYXllclJvdyJ5CglQbGF5ZXJSb3cS",
            "EQoJcGxheWVyX2lkGAEgASgNEgwKBG5hbWUYAiABKAkSKAoGc3ByaXRlGAMg",
            "ASgLMhgubGVnZW5kc3JlYm9ybi5TcHJpdGVSZWYSDQoFbGV2ZWwYBCABKA0S",
            "EgoKY2xhc3NfbmFtZRgFIAEoCSLGAQoRQXBwZWFyYW5jZVBheWxvYWQSKwoE",
            "a2luZBgBIAEoDjIdLmxlZ2VuZHNyZWJvcm4uQXBwZWFyYW5jZUtpbmQSKgoG",
            "Y29sb3JzGAIgAygLMhoubGVnZW5kc3JlYm9ybi5Db2xvck9wdGlvbhIqCgZz",
            "dHlsZXMYAyADKAsyGi5sZWdlbmRzcmVib3JuLlN0eWxlT3B0aW9uEhUKDWN1",
            "cnJlbnRfY29sb3IYBCABKA0SFQoNY3VycmVudF9zdHlsZRgFIAEoDSJqCgtD",
            "b2xvck9wdGlvbhIPCgdvcmRpbmFsGAEgASgNEgwKBG5hbWUYAiABKAkSDQoF",
            "cHJpY2UYAyABKA0SLQoIY3VycmVuY3kYBCABKA4yGy5sZWdlbmRzcmVib3Ju",
            "LkN1cnJlbmN5VHlwZSJ6CgtTdHlsZU9wdGlvbhIQCghzdHlsZV9pZBgBIAEo",
            "DRIMCgRuYW1lGAIgASgJEg0KBXByaWNlGAMgASgNEi0KCGN1cnJlbmN5GAQg",
            "ASgOMhsubGVnZW5kc3JlYm9ybi5DdXJyZW5jeVR5cGUSDQoFZ3JvdXAYBSAB",
            "KAkqZAoTVmlydHVhbERpYWxvZ3VlS2luZBIlCiFWSVJUVUFMX0RJQUxPR1VF",
            "X0tJTkRfVU5TUEVDSUZJRUQQABImCiJWSVJUVUFMX0RJQUxPR1VFX0tJTkRf",
            "U1VQUE9SVF9ERVNLEAEqXQoTRGlhbG9ndWVJbnRlcmFjdGlvbhIkCiBESUFM",
            "T0dVRV9JTlRFUkFDVElPTl9VTlNQRUNJRklFRBAAEiAKHERJQUxPR1VFX0lO",
            "VEVSQUNUSU9OX1dBSVRJTkcQASriAQoKU3ByaXRlS2luZBIbChdTUFJJVEVf",
            "S0lORF9VTlNQRUNJRklFRBAAEhQKEFNQUklURV9LSU5EX0lURU0QARIZChVT",
            "UFJJVEVfS0lORF9FUVVJUE1FTlQQAhIaChZTUFJJVEVfS0lORF9TUEVMTF9J",
            "Q09OEAMSGgoWU1BSSVRFX0tJTkRfU0tJTExfSUNPThAEEhMKD1NQUklURV9L",
            "SU5EX05QQxAFEhwKGFNQUklURV9LSU5EX0FJU0xJTkdfQk9EWRAGEhsKF1NQ",
            "UklURV9LSU5EX0xFR0VORF9JQ09OEAcqNwoISXRlbUtpbmQSEgoOSVRFTV9L",
            "SU5EX0lURU0QABIXChNJVEVNX0tJTkRfRVFVSVBNRU5UEAEqgQEKDENocm9t",
            "ZUFjdGlvbhIdChlDSFJPTUVfQUNUSU9OX1VOU1BFQ0lGSUVEEAASHwobQ0hS",
            "T01FX0FDVElPTl9SRVRVUk5fVE9fVE9QEAESFwoTQ0hST01FX0FDVElPTl9D",
            "TE9TRRACEhgKFENIUk9NRV9BQ1RJT05fQ0FOQ0VMEAMquAIKDEN1cnJlbmN5",
            "VHlwZRIdChlDVVJSRU5DWV9UWVBFX1VOU1BFQ0lGSUVEEAASFgoSQ1VSUkVO",
            "Q1lfVFlQRV9HT0xEEAESIwofQ1VSUkVOQ1lfVFlQRV9FQVJUSF9SQUlEX1BP",
            "SU5UUxACEiIKHkNVUlJFTkNZX1RZUEVfV0lORF9SQUlEX1BPSU5UUxADEiIK",
            "HkNVUlJFTkNZX1RZUEVfRklSRV9SQUlEX1BPSU5UUxAEEiMKH0NVUlJFTkNZ",
            "X1RZUEVfV0FURVJfUkFJRF9QT0lOVFMQBRIkCiBDVVJSRU5DWV9UWVBFX1NQ",
            "SVJJVF9SQUlEX1BPSU5UUxAGEh0KGUNVUlJFTkNZX1RZUEVfR0FNRV9QT0lO",
            "VFMQBxIaChZDVVJSRU5DWV9UWVBFX0xBWlVMSVRFEAgqewoLQ2xvc2VSZWFz",
            "b24SHAoYQ0xPU0VfUkVBU09OX1VOU1BFQ0lGSUVEEAASGgoWQ0xPU0VfUkVB",
            "U09OX0NPTVBMRVRFRBABEhoKFkNMT1NFX1JFQVNPTl9DQU5DRUxMRUQQAhIW",
            "ChJDTE9TRV9SRUFTT05fRVJST1IQAypLCg5BcHBlYXJhbmNlS2luZBIfChtB",
            "UFBFQVJBTkNFX0tJTkRfVU5TUEVDSUZJRUQQABIYChRBUFBFQVJBTkNFX0tJ",
            "TkRfSEFJUhABKqoBCg9QbGF5ZXJMaXN0U2NvcGUSIQodUExBWUVSX0xJU1Rf",
            "U0NPUEVfVU5TUEVDSUZJRUQQABIcChhQTEFZRVJfTElTVF9TQ09QRV9ORUFS",
            "QlkQARIbChdQTEFZRVJfTElTVF9TQ09QRV9HUk9VUBACEhsKF1BMQVlFUl9M",
            "SVNUX1NDT1BFX0dVSUxEEAMSHAoYUExBWUVSX0xJU1RfU0NPUEVfR0xPQkFM",
            "EARCVFoubGVnZW5kc3JlYm9ybi5jb20vbmV0d29ya2luZy9wcm90b2NvbDtw",
            "cm90b2NvbKoCIUxlZ2VuZHNSZWJvcm4uTmV0d29ya2luZy5Qcm90b2NvbGIG",
            "cHJvdG8z"));
      // FromGeneratedCode parses the bytes and links them with the CLR types. The empty dependency
      // array means no other descriptor files are imported, so every cross-reference, such as
      // SpriteRef or CurrencyType fields, must resolve inside this one file. The null argument
      // means the file declares no extensions. The nine enum types and the message entries are
      // paired by position with the declarations in the descriptor, so reordering either list, or
      // the schema, would bind a descriptor to the wrong C# type.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::AlteTro.Networking.Protocol.VirtualDialogueKind), typeof(global::AlteTro.Networking.Protocol.DialogueInteraction), typeof(global::AlteTro.Networking.Protocol.SpriteKind), typeof(global::AlteTro.Networking.Protocol.ItemKind), typeof(global::AlteTro.Networking.Protocol.ChromeAction), typeof(global::AlteTro.Networking.Protocol.CurrencyType), typeof(global::AlteTro.Networking.Protocol.CloseReason), typeof(global::AlteTro.Networking.Protocol.AppearanceKind), typeof(global::AlteTro.Networking.Protocol.PlayerListScope), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.OpenDialogue), global::AlteTro.Networking.Protocol.OpenDialogue.Parser, new[]{ "NpcSerial" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.OpenVirtualDialogue), global::AlteTro.Networking.Protocol.OpenVirtualDialogue.Parser, new[]{ "Kind" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueResponse), global::AlteTro.Networking.Protocol.DialogueResponse.Parser, new[]{ "ScreenToken", "NpcSerial", "ConversationId", "ChromeAction", "OptionId", "InventorySlot", "InstanceId", "NumberValue", "TextValue", "SelectedPlayerId", "AbilityId", "ItemTemplate", "Appearance" }, new[]{ "Selection" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AppearanceSelection), global::AlteTro.Networking.Protocol.AppearanceSelection.Parser, new[]{ "StyleId", "ColorOrdinal" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueInviteResponse), global::AlteTro.Networking.Protocol.DialogueInviteResponse.Parser, new[]{ "InviteId", "Accept" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueInvite), global::AlteTro.Networking.Protocol.DialogueInvite.Parser, new[]{ "InviteId", "FromPlayer", "Subject", "ExpiresInMs" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueInviteClosed), global::AlteTro.Networking.Protocol.DialogueInviteClosed.Parser, new[]{ "InviteId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueScreen), global::AlteTro.Networking.Protocol.DialogueScreen.Parser, new[]{ "ScreenToken", "Npc", "Body", "Chrome", "ConversationId", "Participants", "TurnHolderPlayerId", "ViewerPlayerId", "Transcript", "Interaction", "ConversationTitle", "TextChoice", "Buy", "Sell", "Withdraw", "Deposit", "Repair", "LearnSpell", "ForgetSpell", "LearnSkill", "ForgetSkill", "NumberInput", "TextInput", "PlayerPicker", "Appearance" }, new[]{ "Payload" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueClose), global::AlteTro.Networking.Protocol.DialogueClose.Parser, new[]{ "Reason", "ConversationId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DialogueParticipant), global::AlteTro.Networking.Protocol.DialogueParticipant.Parser, new[]{ "PlayerId", "Name", "Role" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.TranscriptLine), global::AlteTro.Networking.Protocol.TranscriptLine.Parser, new[]{ "Speaker", "Line", "FromPlayer", "Answer" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.NpcRef), global::AlteTro.Networking.Protocol.NpcRef.Parser, new[]{ "Id", "Name", "Sprite" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SpriteRef), global::AlteTro.Networking.Protocol.SpriteRef.Parser, new[]{ "Kind", "Id", "Color" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ItemTemplateRef), global::AlteTro.Networking.Protocol.ItemTemplateRef.Parser, new[]{ "Kind", "Id" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.TextChoicePayload), global::AlteTro.Networking.Protocol.TextChoicePayload.Parser, new[]{ "Options" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.Option), global::AlteTro.Networking.Protocol.Option.Parser, new[]{ "Id", "Label", "Hotkey" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.BuyPayload), global::AlteTro.Networking.Protocol.BuyPayload.Parser, new[]{ "Currency", "Items" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.BuyRow), global::AlteTro.Networking.Protocol.BuyRow.Parser, new[]{ "DisplayName", "Sprite", "UnitPrice", "StockLimit", "LevelRequired", "Group", "Item" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SellPayload), global::AlteTro.Networking.Protocol.SellPayload.Parser, new[]{ "Items" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.SellRow), global::AlteTro.Networking.Protocol.SellRow.Parser, new[]{ "InventorySlot", "DisplayName", "Sprite", "Quantity", "UnitPrice", "Currency", "Group" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.WithdrawPayload), global::AlteTro.Networking.Protocol.WithdrawPayload.Parser, new[]{ "Items" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.WithdrawRow), global::AlteTro.Networking.Protocol.WithdrawRow.Parser, new[]{ "InstanceId", "DisplayName", "Sprite", "Quantity", "Group" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DepositPayload), global::AlteTro.Networking.Protocol.DepositPayload.Parser, new[]{ "Items", "FeePerItem", "Currency" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.DepositRow), global::AlteTro.Networking.Protocol.DepositRow.Parser, new[]{ "InventorySlot", "DisplayName", "Sprite", "Quantity", "Group" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RepairPayload), global::AlteTro.Networking.Protocol.RepairPayload.Parser, new[]{ "Items" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.RepairRow), global::AlteTro.Networking.Protocol.RepairRow.Parser, new[]{ "InstanceId", "DisplayName", "Sprite", "DurabilityPct", "RepairCost", "Currency", "Group" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.LearnSpellPayload), global::AlteTro.Networking.Protocol.LearnSpellPayload.Parser, new[]{ "Spells" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ForgetSpellPayload), global::AlteTro.Networking.Protocol.ForgetSpellPayload.Parser, new[]{ "Spells" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.LearnSkillPayload), global::AlteTro.Networking.Protocol.LearnSkillPayload.Parser, new[]{ "Skills" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ForgetSkillPayload), global::AlteTro.Networking.Protocol.ForgetSkillPayload.Parser, new[]{ "Skills" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AbilityRow), global::AlteTro.Networking.Protocol.AbilityRow.Parser, new[]{ "DisplayName", "Sprite", "Cost", "Currency", "Description", "LevelRequired", "AbilityId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.NumberInputPayload), global::AlteTro.Networking.Protocol.NumberInputPayload.Parser, new[]{ "MinValue", "MaxValue", "DefaultValue" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.TextInputPayload), global::AlteTro.Networking.Protocol.TextInputPayload.Parser, new[]{ "MaxLength", "Placeholder", "Multiline" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.PlayerPickerPayload), global::AlteTro.Networking.Protocol.PlayerPickerPayload.Parser, new[]{ "Scope", "Players" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.PlayerRow), global::AlteTro.Networking.Protocol.PlayerRow.Parser, new[]{ "PlayerId", "Name", "Sprite", "Level", "ClassName" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.AppearancePayload), global::AlteTro.Networking.Protocol.AppearancePayload.Parser, new[]{ "Kind", "Colors", "Styles", "CurrentColor", "CurrentStyle" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.ColorOption), global::AlteTro.Networking.Protocol.ColorOption.Parser, new[]{ "Ordinal", "Name", "Price", "Currency" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::AlteTro.Networking.Protocol.StyleOption), global::AlteTro.Networking.Protocol.StyleOption.Parser, new[]{ "StyleId", "Name", "Price", "Currency", "Group" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
