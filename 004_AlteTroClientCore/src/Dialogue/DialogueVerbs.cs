using System;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Builders for the dialogue screenplay's client→server verbs (OpenDialogue /
/// DialogueResponse), so the packet shapes stay exactly in one place whether a
/// click, a harness loader or the player's own keyboard produces them.
/// </summary>
public static class DialogueVerbs
{
    /// <summary>Opens the dialogue of the NPC with the given sprite serial.</summary>
    public static ClientMessage Open(uint npcSerial)
        => new() { OpenDialogue = new OpenDialogue { NpcSerial = npcSerial } };

    /// <summary>Opens one NAMED virtual dialogue — the panel-dispatched kinds:
    /// no sprite exchange at all.</summary>
    public static ClientMessage OpenVirtual(VirtualDialogueKind kind)
        => new() { OpenVirtualDialogue = new OpenVirtualDialogue { Kind = kind } };

    /// <summary>Answers a live invite: <paramref name="accept"/> true is the modal "Yes"
    /// reply, false the modal "No".</summary>
    public static ClientMessage InviteResponse(ulong inviteId, bool accept)
        => new() { DialogueInviteResponse = new DialogueInviteResponse { InviteId = inviteId, Accept = accept } };

    /// <summary>The current screen's chrome action.</summary>
    public static ClientMessage Chrome(uint screenToken, uint npcSerial, ulong conversationId, ChromeAction action)
        => Response(screenToken, npcSerial, conversationId, r => r.ChromeAction = action);

    /// <summary>A selectable option by stable id — the screenplay link.</summary>
    public static ClientMessage Option(uint screenToken, uint npcSerial, ulong conversationId, string optionId)
        => Response(screenToken, npcSerial, conversationId, r => r.OptionId = optionId);

    /// <summary>A template-item pick by identity.</summary>
    public static ClientMessage ItemTemplate(uint screenToken, uint npcSerial, ulong conversationId, ItemKind kind, uint id)
        => Response(screenToken, npcSerial, conversationId, r => r.ItemTemplate = new ItemTemplateRef { Kind = kind, Id = id });

    /// <summary>An ability (skill or spell) pick by abilityId.</summary>
    public static ClientMessage Ability(uint screenToken, uint npcSerial, ulong conversationId, uint abilityId)
        => Response(screenToken, npcSerial, conversationId, r => r.AbilityId = abilityId);

    /// <summary>An inventory-slot pick.</summary>
    public static ClientMessage Slot(uint screenToken, uint npcSerial, ulong conversationId, uint inventorySlot)
        => Response(screenToken, npcSerial, conversationId, r => r.InventorySlot = inventorySlot);

    /// <summary>A bank-claim pick by instanceId.</summary>
    public static ClientMessage Instance(uint screenToken, uint npcSerial, ulong conversationId, ulong instanceId)
        => Response(screenToken, npcSerial, conversationId, r => r.InstanceId = instanceId);

    /// <summary>Submitted text value.</summary>
    public static ClientMessage Text(uint screenToken, uint npcSerial, ulong conversationId, string text)
        => Response(screenToken, npcSerial, conversationId, r => r.TextValue = text ?? string.Empty);

    /// <summary>A selected player-list entry.</summary>
    public static ClientMessage Player(uint screenToken, uint npcSerial, ulong conversationId, uint playerId)
        => Response(screenToken, npcSerial, conversationId, r => r.SelectedPlayerId = playerId);

    /// <summary>A submitted number value.</summary>
    public static ClientMessage Number(uint screenToken, uint npcSerial, ulong conversationId, uint value)
        => Response(screenToken, npcSerial, conversationId, r => r.NumberValue = value);

    /// <summary>A chosen appearance (hair) — a PAIR of catalog ordinals.</summary>
    public static ClientMessage Appearance(uint screenToken, uint npcSerial, ulong conversationId, uint styleId, uint colorOrdinal)
        => Response(screenToken, npcSerial, conversationId, r => r.Appearance = new AppearanceSelection { StyleId = styleId, ColorOrdinal = colorOrdinal });

    /// <summary>
    /// Every response verb goes through here, so the screen token, NPC serial and conversation id
    /// are always set the same way. The payload callback sets exactly one oneof field.
    /// </summary>
    private static ClientMessage Response(uint screenToken, uint npcSerial, ulong conversationId, Action<DialogueResponse> setPayload)
    {
        // The routing fields are set before the payload, so the setPayload callback cannot leave
        // them out.
        var response = new DialogueResponse { ScreenToken = screenToken, NpcSerial = npcSerial, ConversationId = conversationId };
        // Each verb's callback assigns one member of the DialogueResponse oneof. Assigning a
        // second member would clear the first.
        setPayload(response);
        // The response is wrapped in the ClientMessage envelope only after its payload is set.
        return new ClientMessage { DialogueResponse = response };
    }
}
