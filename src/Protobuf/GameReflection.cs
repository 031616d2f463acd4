#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {

  /// <summary>Holder for reflection information generated from game.proto</summary>
  public static partial class GameReflection {

    #region Descriptor
    /// <summary>
    /// Holds the single FileDescriptor for this message set. It is written only by the static
    /// constructor and read only through Descriptor. Because the CLR finishes the type initializer
    /// before any static member is used, readers never see it unassigned after a successful
    /// initialization. If the initializer throws, every later use of this class raises
    /// TypeInitializationException instead of returning a partly built descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Public entry point to the descriptor. The first read from anywhere triggers the static
    /// constructor, so callers need no separate setup call. Callers use it to list message types,
    /// look up fields by name or number, or pass it as a dependency when building another
    /// FileDescriptor.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached field without locking. The CLR runs the type initializer once and
      // blocks other threads until it finishes, so every caller receives the same instance and no
      // rebuild occurs.
      get { return descriptor; }
    }

    /// <summary>
    /// Static constructor that runs the whole build exactly once per application domain, before the
    /// first access to Descriptor. The order matters: the bytes must be decoded first, the
    /// dependency descriptor must be available, and only then can FromGeneratedCode link message
    /// descriptors to their CLR types. Any exception here, whether from decoding or from descriptor
    /// validation, leaves the class permanently unusable for the rest of the process.
    /// </summary>
    static GameReflection() {
      // String.Concat joins the literal chunks in their listed order before a single Base64
      // decode. Where a chunk boundary falls therefore does not matter, but reordering, dropping
      // or editing any chunk changes the decoded bytes. That makes the descriptor unparseable or
      // inconsistent with the type table below, and a malformed string makes
      // Convert.FromBase64String throw FormatException during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgpnYW1lLnByb3RvEghwcm90b2J1ZhoMY29tbW9uLnByb3RvIkIKCUxvZ2lu",
            "X0MyUxIQCgh1c2VybmFtZRgBIAEoCRIPCgdjaGFubmVsGAIgASgFEhIKCnNl",
            "c3Npb25LZXkYAyABKAkiRwoJTG9naW5fUzJDEhEKCWVycm9yY29kZRgBIAEo",
            "BRInCgh1c2VyZGF0YRgCIAEoCzIVLnByb3RvYnVmLlVzZXJEYXRhTXNnIiIK",
            "EFNldEdlbURlY2tJZF9DMlMSDgoGZGVja2lkGAEgASgFIjUKEFNldEdlbURl",
            "Y2tJZF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEg4KBmRlY2tpZBgCIAEoBSJA",
            "Cg9Nb3ZlR2VtRGVja19DMlMSDgoGZGVja2lkGAEgASgFEg4KBnNsb3RpZBgC",
            "IAEoBRINCgVnZW1pZBgDIAEoBSIkCg9Nb3ZlR2VtRGVja19TMkMSEQoJZXJy",
            "b3Jjb2RlGAEgASgFIjsKDUdNQ29tbWFuZF9DMlMSDAoEdHlwZRgBIAEoCRIN",
            "CgVjZmdpZBgCIAEoBRINCgVjb3VudBgDIAEoBSJeCg1HTUNvbW1hbmRfUzJD",
            "EhEKCWVycm9yY29kZRgBIAEoBRIMCgR0eXBlGAIgASgJEg0KBWNmZ2lkGAMg",
            "ASgFEg0KBWNvdW50GAQgASgFEg4KBnBhcmFtMRgFIAEoBSIuCg5MZXZlbHVw",
            "R2VtX0MyUxINCgVnZW1pZBgBIAEoBRINCgVsZXZlbBgCIAEoBSJfCg5MZXZl",
            "bHVwR2VtX1MyQxIRCgllcnJvcmNvZGUYASABKAUSDQoFZ2VtaWQYAiABKAUS",
            "DQoFbGV2ZWwYAyABKAUSDQoFY291bnQYBCABKAUSDQoFbW9uZXkYBSABKAUi",
            "MQoRR2V0RnJpZW5kTGlzdF9DMlMSDQoFc3RhcnQYASABKAUSDQoFbGltaXQY",
            "AiABKAUiWwoRR2V0RnJpZW5kTGlzdF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgF",
            "EiQKB2ZyaWVuZHMYAiADKAsyEy5wcm90b2J1Zi5GcmllbmRNc2cSDQoFdG90",
            "YWwYAyABKAUiMAoQR2V0QmxvY2tMaXN0X0MyUxINCgVzdGFydBgBIAEoBRIN",
            "CgVsaW1pdBgCIAEoBSJZChBHZXRCbG9ja0xpc3RfUzJDEhEKCWVycm9yY29k",
            "ZRgBIAEoBRIjCgZibG9ja3MYAiADKAsyEy5wcm90b2J1Zi5GcmllbmRNc2cS",
            "DQoFdG90YWwYAyABKAUiIgoORmluZEZyaWVuZF9DMlMSEAoIdXNlcm5hbWUY",
            "ASABKAkiSAoORmluZEZyaWVuZF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEiMK",
            "BmZyaWVuZBgCIAEoCzITLnByb3RvYnVmLkZyaWVuZE1zZyI4ChhHZXRGcmll",
            "bmRSZXF1ZXN0TGlzdF9DMlMSDQoFc3RhcnQYASABKAUSDQoFbGltaXQYAiAB",
            "KAUiYgoYR2V0RnJpZW5kUmVxdWVzdExpc3RfUzJDEhEKCWVycm9yY29kZRgB",
            "IAEoBRIkCgdmcmllbmRzGAIgAygLMhMucHJvdG9idWYuRnJpZW5kTXNnEg0K",
            "BXRvdGFsGAMgASgFIiUKEUZyaWVuZFJlcXVlc3RfQzJTEhAKCHVzZXJuYW1l",
            "GAEgASgJIiYKEUZyaWVuZFJlcXVlc3RfUzJDEhEKCWVycm9yY29kZRgBIAEo",
            "BSIkChBGcmllbmREZWxldGVfQzJTEhAKCHVzZXJuYW1lGAEgASgJIjcKEEZy",
            "aWVuZERlbGV0ZV9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEhAKCHVzZXJuYW1l",
            "GAIgASgJIiMKD0ZyaWVuZEJsb2NrX0MyUxIQCgh1c2VybmFtZRgBIAEoCSI2",
            "Cg9GcmllbmRCbG9ja19TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEhAKCHVzZXJu",
            "YW1lGAIgASgJIjEKDUZyaWVuZEFkZF9DMlMSEAoIdXNlcm5hbWUYASABKAkS",
            "DgoGYWNjZXB0GAIgASgIIkQKDUZyaWVuZEFkZF9TMkMSEQoJZXJyb3Jjb2Rl",
            "GAEgASgFEhAKCHVzZXJuYW1lGAIgASgJEg4KBmFjY2VwdBgDIAEoCCIpChdG",
            "cmllbmRBY2NlcHRSZXF1ZXN0X0MyUxIOCgZhY2NlcHQYASABKAgiPAoXRnJp",
            "ZW5kQWNjZXB0UmVxdWVzdF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEg4KBmFj",
            "Y2VwdBgCIAEoCCIYChZHZXRSZWNvbW1lbmRGcmllbmRfQzJTIlEKFkdldFJl",
            "Y29tbWVuZEZyaWVuZF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEiQKB2ZyaWVu",
            "ZHMYAiADKAsyEy5wcm90b2J1Zi5GcmllbmRNc2ciIwoPU2V0Tmlja05hbWVf",
            "QzJTEhAKCG5pY2tuYW1lGAEgASgJIkQKD1NldE5pY2tOYW1lX1MyQxIRCgll",
            "cnJvcmNvZGUYASABKAUSEAoIbmlja25hbWUYAiABKAkSDAoEZ29sZBgDIAEo",
            "BSIXChVQdXNoRnJpZW5kUmVxdWVzdF9TMkMiFgoUR2V0U3RvcmVJdGVtTGlz",
            "dF9DMlMiUAoUR2V0U3RvcmVJdGVtTGlzdF9TMkMSEQoJZXJyb3Jjb2RlGAEg",
            "ASgFEiUKBWFyZWFzGAIgAygLMhYucHJvdG9idWYuU3RvcmVBcmVhTXNnIiMK",
            "EEJ1eVN0b3JlSXRlbV9DMlMSDwoHc3RvcmVpZBgBIAEoBSLJAQoQQnV5U3Rv",
            "cmVJdGVtX1MyQxIRCgllcnJvcmNvZGUYASABKAUSEwoLZ2FtZW9yZGVyaWQY",
            "AiABKAkSKQoIY3VyaXRlbXMYAyADKAsyFy5wcm90b2J1Zi5SZXdhcmRJdGVt",
            "TXNnEg8KB3N0b3JlaWQYBCABKAUSEwoLcmVmcmVzaFRpbWUYBSABKAUSEAoI",
            "YnV5Q291bnQYBiABKAUSKgoJYm94cmV3YXJkGAcgAygLMhcucHJvdG9idWYu",
            "UmV3YXJkSXRlbU1zZyITChFHZXRCYXR0bGVQYXNzX0MyUyKbAQoRR2V0QmF0",
            "dGxlUGFzc19TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEg0KBWxldmVsGAIgASgF",
            "EgsKA2V4cBgDIAEoBRISCgpleHBpcmV0aW1lGAQgASgFEhIKCnBhc3N0aW1l",
            "aWQYBSABKAUSCwoDdmlwGAYgASgIEg4KBmlzb3BlbhgHIAEoCBISCgp0YWtl",
            "bml0ZW1zGAggAygFIiEKEUJ1eUJhdHRsZVBhc3NfQzJTEgwKBHR5cGUYASAB",
            "KAUiZQoRQnV5QmF0dGxlUGFzc19TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEhMK",
            "C2dhbWVvcmRlcmlkGAIgASgJEgwKBHR5cGUYAyABKAUSDQoFbGV2ZWwYBCAB",
            "KAUSCwoDZXhwGAUgASgFIigKFlRha2VCYXR0bGVQYXNzSXRlbV9DMlMSDgoG",
            "aXRlbWlkGAEgASgFIpIBChZUYWtlQmF0dGxlUGFzc0l0ZW1fUzJDEhEKCWVy",
            "cm9yY29kZRgBIAEoBRIOCgZpdGVtaWQYAiABKAUSKQoIY3VyaXRlbXMYAyAD",
            "KAsyFy5wcm90b2J1Zi5SZXdhcmRJdGVtTXNnEioKCWJveHJld2FyZBgEIAMo",
            "CzIXLnByb3RvYnVmLlJld2FyZEl0ZW1Nc2ciJwoWQnV5QmF0dGxlUGFzc0xl",
            "dmVsX0MyUxINCgVsZXZlbBgBIAEoBSJVChZCdXlCYXR0bGVQYXNzTGV2ZWxf",
            "UzJDEhEKCWVycm9yY29kZRgBIAEoBRINCgVsZXZlbBgCIAEoBRILCgNleHAY",
            "AyABKAUSDAoEZ29sZBgEIAEoBSIhChJVbkxvY2tBcmVuYUJveF9DMlMSCwoD",
            "cG9zGAEgASgFIk8KElVuTG9ja0FyZW5hQm94X1MyQxIRCgllcnJvcmNvZGUY",
            "ASABKAUSJgoHYXJlYWJveBgCIAEoCzIVLnByb3RvYnVmLkFyZW5hQm94TXNn",
            "Ii0KEFRha2VBcmVuYUJveF9DMlMSCwoDcG9zGAEgASgFEgwKBGZyZWUYAiAB",
            "KAgimAEKEFRha2VBcmVuYUJveF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEgsK",
            "A3BvcxgCIAEoBRINCgVib3hpZBgDIAEoBRIpCghjdXJpdGVtcxgEIAMoCzIX",
            "LnByb3RvYnVmLlJld2FyZEl0ZW1Nc2cSKgoJYm94cmV3YXJkGAUgAygLMhcu",
            "cHJvdG9idWYuUmV3YXJkSXRlbU1zZyI1Cg5GYW1pbHlJbmZvX1MyQxIjCgZm",
            "YW1pbHkYASABKAsyEy5wcm90b2J1Zi5GYW1pbHlNc2ciLwoQRmFtaWx5U2Vh",
            "cmNoX0MyUxIMCgRuYW1lGAEgASgJEg0KBWxpbWl0GAIgASgFIlgKEEZhbWls",
            "eVNlYXJjaF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEjEKCmZhbWlseWxpc3QY",
            "AiADKAsyHS5wcm90b2J1Zi5GYW1pbHlTZWFyY2hJdGVtTXNnIjoKFkZhbWls",
            "eVBsYXllck9ubGluZV9TMkMSEAoIdXNlcm5hbWUYASABKAUSDgoGb25saW5l",
            "GAIgASgIImIKEEZhbWlseUNyZWF0ZV9DMlMSDAoEbmFtZRgBIAEoCRIMCgRk",
            "ZXNjGAIgASgJEg0KBWljb25zGAMgAygFEhAKCGZyZWVKb2luGAQgASgFEhEK",
            "CW5lZWRTY29yZRgFIAEoBSJKChBGYW1pbHlDcmVhdGVfUzJDEhEKCWVycm9y",
            "Y29kZRgBIAEoBRIjCgZmYW1pbHkYAiABKAsyEy5wcm90b2J1Zi5GYW1pbHlN",
            "c2ciHQoORmFtaWx5RmluZF9DMlMSCwoDdWlkGAEgASgJIkgKDkZhbWlseUZp",
            "bmRfUzJDEhEKCWVycm9yY29kZRgBIAEoBRIjCgZmYW1pbHkYAiABKAsyEy5w",
            "cm90b2J1Zi5GYW1pbHlNc2ciHQoORmFtaWx5Sm9pbl9DMlMSCwoDdWlkGAEg",
            "ASgJIjAKDkZhbWlseUpvaW5fUzJDEhEKCWVycm9yY29kZRgBIAEoBRILCgN1",
            "aWQYAiABKAkiMQoRRmFtaWx5R2V0Q2hhdF9DMlMSDQoFc3RhcnQYASABKAUS",
            "DQoFbGltaXQYAiABKAUidQoRRmFtaWx5R2V0Q2hhdF9TMkMSEQoJZXJyb3Jj",
            "b2RlGAEgASgFEikKCG1lc3NhZ2VzGAIgAygLMhcucHJvdG9idWYuRmFtaWx5",
            "Q2hhdE1zZxINCgV0b3RhbBgDIAEoBRITCgtvbmxpbmVDb3VudBgEIAEoBSJb",
            "ChNGYW1pbHlTdGFydENoYXRfQzJTEiQKCGNoYXRUeXBlGAEgASgOMhIucHJv",
            "dG9idWYuQ2hhdFR5cGUSDwoHY29udGVudBgCIAEoCRINCgVnZW1JZBgDIAEo",
            "BSJSChNGYW1pbHlTdGFydENoYXRfUzJDEhEKCWVycm9yY29kZRgBIAEoBRIo",
            "CgdtZXNzYWdlGAIgASgLMhcucHJvdG9idWYuRmFtaWx5Q2hhdE1zZyIqChVG",
            "YW1pbHlTdGFydERvbmF0ZV9DMlMSEQoJbWVzc2FnZUlkGAEgASgFIlQKFUZh",
            "bWlseVN0YXJ0RG9uYXRlX1MyQxIRCgllcnJvcmNvZGUYASABKAUSKAoHbWVz",
            "c2FnZRgCIAEoCzIXLnByb3RvYnVmLkZhbWlseUNoYXRNc2ciEAoORmFtaWx5",
            "UXVpdF9DMlMiIwoORmFtaWx5UXVpdF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgF",
            "IigKE0ZhbWlseUFncmVlSm9pbl9DMlMSEQoJbWVzc2FnZUlkGAEgASgFIlYK",
            "E0ZhbWlseUFncmVlSm9pbl9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEiwKCW5l",
            "d01lbWJlchgCIAEoCzIZLnByb3RvYnVmLkZhbWlseU1lbWJlck1zZyImChJG",
            "YW1pbHlLaWNrVXNlcl9DMlMSEAoIdXNlcm5hbWUYASABKAkiJwoSRmFtaWx5",
            "S2lja1VzZXJfUzJDEhEKCWVycm9yY29kZRgBIAEoBSIpChVGYW1pbHlUcmFu",
            "c0xlYWRlcl9DMlMSEAoIdXNlcm5hbWUYASABKAkiKgoVRmFtaWx5VHJhbnNM",
            "ZWFkZXJfUzJDEhEKCWVycm9yY29kZRgBIAEoBSIZChdGYW1pbHlHZXREb25h",
            "dGVTaG9wX0MyUyJnChdGYW1pbHlHZXREb25hdGVTaG9wX1MyQxIRCgllcnJv",
            "cmNvZGUYASABKAUSJQoFaXRlbXMYAiADKAsyFi5wcm90b2J1Zi5TdG9yZUl0",
            "ZW1Nc2cSEgoKZXhwaXJlVGltZRgDIAEoBSIvChdGYW1pbHlCdXlEb25hdGVT",
            "aG9wX0MyUxIUCgxkb25hdGVzaG9wSWQYASABKAUifwoXRmFtaWx5QnV5RG9u",
            "YXRlU2hvcF9TMkMSEQoJZXJyb3Jjb2RlGAEgASgFEhQKDGRvbmF0ZXNob3BJ",
            "ZBgCIAEoBRIpCghjdXJpdGVtcxgDIAMoCzIXLnByb3RvYnVmLlJld2FyZEl0",
            "ZW1Nc2cSEAoIYnV5Q291bnQYBCABKAUiGAoWRmFtaWx5R2V0U2NvcmVTaG9w",
            "X0MyUyJmChZGYW1pbHlHZXRTY29yZVNob3BfUzJDEhEKCWVycm9yY29kZRgB",
            "IAEoBRIlCgVpdGVtcxgCIAMoCzIWLnByb3RvYnVmLlN0b3JlSXRlbU1zZxIS",
            "CgpleHBpcmVUaW1lGAMgASgFIi0KFkZhbWlseUJ1eVNjb3JlU2hvcF9DMlMS",
            "EwoLc2NvcmVzaG9wSWQYASABKAUigQEKFkZhbWlseUJ1eVNjb3JlU2hvcF9T",
            "MkMSEQoJZXJyb3Jjb2RlGAEgASgFEhMKC3Njb3Jlc2hvcElkGAIgASgFEhgK",
            "EHNjb3Jlc2hvcEV4cGlyZWQYAyABKAUSEwoLZmFtaWx5U2NvcmUYBCABKAUS",
            "EAoIYnV5Q291bnQYBSABKAViBnByb3RvMw=="));
      // Parses the decoded bytes into a FileDescriptor. The dependency array supplies
      // CommonReflection.Descriptor, and reading it runs that class's static constructor first, so
      // message types defined there can be resolved when this file's fields refer to them. In the
      // outer GeneratedClrTypeInfo, the leading null means no top-level enums are bound. Each
      // inner entry is matched by position to a message in the descriptor: its CLR type, its
      // MessageParser, and its property names in field order. The three trailing nulls mean no
      // oneofs, nested enums or nested messages. A null property-name array marks a message with
      // no fields. Moving, adding or removing an entry without the matching change to the encoded
      // descriptor misaligns the types and breaks reflection-based field access.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Protobuf.CommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.Login_C2S), global::Protobuf.Login_C2S.Parser, new[]{ "Username", "Channel", "SessionKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.Login_S2C), global::Protobuf.Login_S2C.Parser, new[]{ "Errorcode", "Userdata" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.SetGemDeckId_C2S), global::Protobuf.SetGemDeckId_C2S.Parser, new[]{ "Deckid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.SetGemDeckId_S2C), global::Protobuf.SetGemDeckId_S2C.Parser, new[]{ "Errorcode", "Deckid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.MoveGemDeck_C2S), global::Protobuf.MoveGemDeck_C2S.Parser, new[]{ "Deckid", "Slotid", "Gemid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.MoveGemDeck_S2C), global::Protobuf.MoveGemDeck_S2C.Parser, new[]{ "Errorcode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GMCommand_C2S), global::Protobuf.GMCommand_C2S.Parser, new[]{ "Type", "Cfgid", "Count" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GMCommand_S2C), global::Protobuf.GMCommand_S2C.Parser, new[]{ "Errorcode", "Type", "Cfgid", "Count", "Param1" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.LevelupGem_C2S), global::Protobuf.LevelupGem_C2S.Parser, new[]{ "Gemid", "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.LevelupGem_S2C), global::Protobuf.LevelupGem_S2C.Parser, new[]{ "Errorcode", "Gemid", "Level", "Count", "Money" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetFriendList_C2S), global::Protobuf.GetFriendList_C2S.Parser, new[]{ "Start", "Limit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetFriendList_S2C), global::Protobuf.GetFriendList_S2C.Parser, new[]{ "Errorcode", "Friends", "Total" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetBlockList_C2S), global::Protobuf.GetBlockList_C2S.Parser, new[]{ "Start", "Limit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetBlockList_S2C), global::Protobuf.GetBlockList_S2C.Parser, new[]{ "Errorcode", "Blocks", "Total" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FindFriend_C2S), global::Protobuf.FindFriend_C2S.Parser, new[]{ "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FindFriend_S2C), global::Protobuf.FindFriend_S2C.Parser, new[]{ "Errorcode", "Friend" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetFriendRequestList_C2S), global::Protobuf.GetFriendRequestList_C2S.Parser, new[]{ "Start", "Limit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetFriendRequestList_S2C), global::Protobuf.GetFriendRequestList_S2C.Parser, new[]{ "Errorcode", "Friends", "Total" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendRequest_C2S), global::Protobuf.FriendRequest_C2S.Parser, new[]{ "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendRequest_S2C), global::Protobuf.FriendRequest_S2C.Parser, new[]{ "Errorcode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendDelete_C2S), global::Protobuf.FriendDelete_C2S.Parser, new[]{ "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendDelete_S2C), global::Protobuf.FriendDelete_S2C.Parser, new[]{ "Errorcode", "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendBlock_C2S), global::Protobuf.FriendBlock_C2S.Parser, new[]{ "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendBlock_S2C), global::Protobuf.FriendBlock_S2C.Parser, new[]{ "Errorcode", "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendAdd_C2S), global::Protobuf.FriendAdd_C2S.Parser, new[]{ "Username", "Accept" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendAdd_S2C), global::Protobuf.FriendAdd_S2C.Parser, new[]{ "Errorcode", "Username", "Accept" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendAcceptRequest_C2S), global::Protobuf.FriendAcceptRequest_C2S.Parser, new[]{ "Accept" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FriendAcceptRequest_S2C), global::Protobuf.FriendAcceptRequest_S2C.Parser, new[]{ "Errorcode", "Accept" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetRecommendFriend_C2S), global::Protobuf.GetRecommendFriend_C2S.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetRecommendFriend_S2C), global::Protobuf.GetRecommendFriend_S2C.Parser, new[]{ "Errorcode", "Friends" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.SetNickName_C2S), global::Protobuf.SetNickName_C2S.Parser, new[]{ "Nickname" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.SetNickName_S2C), global::Protobuf.SetNickName_S2C.Parser, new[]{ "Errorcode", "Nickname", "Gold" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.PushFriendRequest_S2C), global::Protobuf.PushFriendRequest_S2C.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetStoreItemList_C2S), global::Protobuf.GetStoreItemList_C2S.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetStoreItemList_S2C), global::Protobuf.GetStoreItemList_S2C.Parser, new[]{ "Errorcode", "Areas" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.BuyStoreItem_C2S), global::Protobuf.BuyStoreItem_C2S.Parser, new[]{ "Storeid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.BuyStoreItem_S2C), global::Protobuf.BuyStoreItem_S2C.Parser, new[]{ "Errorcode", "Gameorderid", "Curitems", "Storeid", "RefreshTime", "BuyCount", "Boxreward" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetBattlePass_C2S), global::Protobuf.GetBattlePass_C2S.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.GetBattlePass_S2C), global::Protobuf.GetBattlePass_S2C.Parser, new[]{ "Errorcode", "Level", "Exp", "Expiretime", "Passtimeid", "Vip", "Isopen", "Takenitems" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.BuyBattlePass_C2S), global::Protobuf.BuyBattlePass_C2S.Parser, new[]{ "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.BuyBattlePass_S2C), global::Protobuf.BuyBattlePass_S2C.Parser, new[]{ "Errorcode", "Gameorderid", "Type", "Level", "Exp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.TakeBattlePassItem_C2S), global::Protobuf.TakeBattlePassItem_C2S.Parser, new[]{ "Itemid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.TakeBattlePassItem_S2C), global::Protobuf.TakeBattlePassItem_S2C.Parser, new[]{ "Errorcode", "Itemid", "Curitems", "Boxreward" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.BuyBattlePassLevel_C2S), global::Protobuf.BuyBattlePassLevel_C2S.Parser, new[]{ "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.BuyBattlePassLevel_S2C), global::Protobuf.BuyBattlePassLevel_S2C.Parser, new[]{ "Errorcode", "Level", "Exp", "Gold" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.UnLockArenaBox_C2S), global::Protobuf.UnLockArenaBox_C2S.Parser, new[]{ "Pos" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.UnLockArenaBox_S2C), global::Protobuf.UnLockArenaBox_S2C.Parser, new[]{ "Errorcode", "Areabox" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.TakeArenaBox_C2S), global::Protobuf.TakeArenaBox_C2S.Parser, new[]{ "Pos", "Free" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.TakeArenaBox_S2C), global::Protobuf.TakeArenaBox_S2C.Parser, new[]{ "Errorcode", "Pos", "Boxid", "Curitems", "Boxreward" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyInfo_S2C), global::Protobuf.FamilyInfo_S2C.Parser, new[]{ "Family" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilySearch_C2S), global::Protobuf.FamilySearch_C2S.Parser, new[]{ "Name", "Limit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilySearch_S2C), global::Protobuf.FamilySearch_S2C.Parser, new[]{ "Errorcode", "Familylist" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyPlayerOnline_S2C), global::Protobuf.FamilyPlayerOnline_S2C.Parser, new[]{ "Username", "Online" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyCreate_C2S), global::Protobuf.FamilyCreate_C2S.Parser, new[]{ "Name", "Desc", "Icons", "FreeJoin", "NeedScore" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyCreate_S2C), global::Protobuf.FamilyCreate_S2C.Parser, new[]{ "Errorcode", "Family" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyFind_C2S), global::Protobuf.FamilyFind_C2S.Parser, new[]{ "Uid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyFind_S2C), global::Protobuf.FamilyFind_S2C.Parser, new[]{ "Errorcode", "Family" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyJoin_C2S), global::Protobuf.FamilyJoin_C2S.Parser, new[]{ "Uid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyJoin_S2C), global::Protobuf.FamilyJoin_S2C.Parser, new[]{ "Errorcode", "Uid" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyGetChat_C2S), global::Protobuf.FamilyGetChat_C2S.Parser, new[]{ "Start", "Limit" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyGetChat_S2C), global::Protobuf.FamilyGetChat_S2C.Parser, new[]{ "Errorcode", "Messages", "Total", "OnlineCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyStartChat_C2S), global::Protobuf.FamilyStartChat_C2S.Parser, new[]{ "ChatType", "Content", "GemId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyStartChat_S2C), global::Protobuf.FamilyStartChat_S2C.Parser, new[]{ "Errorcode", "Message" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyStartDonate_C2S), global::Protobuf.FamilyStartDonate_C2S.Parser, new[]{ "MessageId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyStartDonate_S2C), global::Protobuf.FamilyStartDonate_S2C.Parser, new[]{ "Errorcode", "Message" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyQuit_C2S), global::Protobuf.FamilyQuit_C2S.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyQuit_S2C), global::Protobuf.FamilyQuit_S2C.Parser, new[]{ "Errorcode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyAgreeJoin_C2S), global::Protobuf.FamilyAgreeJoin_C2S.Parser, new[]{ "MessageId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyAgreeJoin_S2C), global::Protobuf.FamilyAgreeJoin_S2C.Parser, new[]{ "Errorcode", "NewMember" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyKickUser_C2S), global::Protobuf.FamilyKickUser_C2S.Parser, new[]{ "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyKickUser_S2C), global::Protobuf.FamilyKickUser_S2C.Parser, new[]{ "Errorcode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyTransLeader_C2S), global::Protobuf.FamilyTransLeader_C2S.Parser, new[]{ "Username" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyTransLeader_S2C), global::Protobuf.FamilyTransLeader_S2C.Parser, new[]{ "Errorcode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyGetDonateShop_C2S), global::Protobuf.FamilyGetDonateShop_C2S.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyGetDonateShop_S2C), global::Protobuf.FamilyGetDonateShop_S2C.Parser, new[]{ "Errorcode", "Items", "ExpireTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyBuyDonateShop_C2S), global::Protobuf.FamilyBuyDonateShop_C2S.Parser, new[]{ "DonateshopId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyBuyDonateShop_S2C), global::Protobuf.FamilyBuyDonateShop_S2C.Parser, new[]{ "Errorcode", "DonateshopId", "Curitems", "BuyCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyGetScoreShop_C2S), global::Protobuf.FamilyGetScoreShop_C2S.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyGetScoreShop_S2C), global::Protobuf.FamilyGetScoreShop_S2C.Parser, new[]{ "Errorcode", "Items", "ExpireTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyBuyScoreShop_C2S), global::Protobuf.FamilyBuyScoreShop_C2S.Parser, new[]{ "ScoreshopId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protobuf.FamilyBuyScoreShop_S2C), global::Protobuf.FamilyBuyScoreShop_S2C.Parser, new[]{ "Errorcode", "ScoreshopId", "ScoreshopExpired", "FamilyScore", "BuyCount" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
