/*
 * Sends one of three panel-slot edits (place a reference, move between slots, clear a slot) and
 * maps the reply into a PanelSlotActionResult. Each public method builds its own payload, a label
 * and the payload case that acknowledges it, then passes all three to Run, which hands the waiting
 * to VerbRunner.RunAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// An acknowledgement sets only Applied and GameState; a rejection leaves Applied false and fills
/// the reject fields instead.
/// </summary>
public sealed class PanelSlotActionResult
{
    public bool Applied {get;set;}

    public CommandRejected.Types.Reason? RejectReason {get;set;}

    public string? RejectDetail {get;set;}

    public GameState GameState {get;set;} = default!;
}

public static class PanelSlotAction
{
    public static Task<PanelSlotActionResult> PlaceAsync(
        Session       session,
        PanelKind     pane,
        uint          slot,
        PanelRefKind  refKind,
        uint          refId,
        CancellationToken ct)
    {
        return Run(session, new ClientMessage{PlacePanelSlot = new PlacePanelSlot{Pane = pane, Slot = slot, Reference = new PanelRef{Kind = refKind, Id = refId}}}, "panel-place", ServerEvent.PayloadOneofCase.PlacePanelSlotResult, ct);
    }

    public static Task<PanelSlotActionResult> MoveAsync(
        Session   session,
        PanelKind pane,
        uint      slotSrc,
        uint      slotDest,
        CancellationToken ct)
    {
        return Run(session, new ClientMessage{MoveSlot = new MoveSlot{Pane = pane, SlotSrc = slotSrc, SlotDest = slotDest}}, "move-slot", ServerEvent.PayloadOneofCase.MoveSlotResult, ct);
    }

    public static Task<PanelSlotActionResult> ClearAsync(
        Session   session,
        PanelKind pane,
        uint      slot,
        CancellationToken ct)
    {
        return Run(session, new ClientMessage{ClearPanelSlot = new ClearPanelSlot{Pane = pane, Slot = slot}}, "panel-clear", ServerEvent.PayloadOneofCase.ClearPanelSlotResult, ct);
    }

    private static Task<PanelSlotActionResult> Run(
        Session session, ClientMessage message, string     label,
        ServerEvent.PayloadOneofCase      ack,   CancellationToken    ct)
    {
        // Only the payload case is checked, so the acknowledgement's own fields are never read,
        // and any other event yields null. The CommandRejected argument is nullable, so
        // RejectReason can be null even when Applied is false.
        return VerbRunner.RunAsync(session,message,label,
            (evt, s) => evt.PayloadCase != ack ? null : new PanelSlotActionResult{Applied = true, GameState = s.Snapshot()},
            (s, cr) => new PanelSlotActionResult{Applied = false, RejectReason = cr?.Reason, RejectDetail = VerbRunner.RejectDetail(cr), GameState = s.Snapshot()},ct);
    }
}
