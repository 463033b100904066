using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>cast-spell</c>: the chant-then-cast sequence in one command. The action
/// plans the cast with <see cref="SpellCastPlanner"/>; when the spell needs chant
/// lines it sends <c>BeginChant</c> with that line count, then speaks the spell's
/// name as the <c>Chant</c> line, and finally casts via <see cref="UseSpellAction"/>.
/// </summary>
public static class CastSpellAction
{
    /// <summary>
    /// Runs one owned-spell cast against <paramref name="session"/>. A spell the
    /// planner refuses returns the refusal without sending anything; a refused
    /// <c>BeginChant</c> stops the cast with the gateway's reason.
    /// </summary>
    public static async Task<UseSpellActionResult> RunAsync(
        Session session,
        uint abilityId,
        uint targetSerial = 0,
        int? targetX = null,
        int? targetY = null,
        string? promptData = null,
        CancellationToken ct = default)
    {
        // Plan against one snapshot, and return that same snapshot on a planner refusal so the
        // reported state matches what the planner saw.
        var snapshot = session.Snapshot();
        var plan = SpellCastPlanner.Plan(snapshot, abilityId);
        switch (plan.Refusal)
        {
            // Both planner refusals return before anything is sent, so no chant opens for a spell
            // that cannot be cast. Any other refusal value falls through and the cast proceeds.
            case SpellCastRefusal.MemberOwnedSpell:
            case SpellCastRefusal.UnknownSpell:
                return new UseSpellActionResult
                {
                    Cast = false,
                    RejectReason = plan.RejectReason,
                    RejectDetail = plan.RejectDetail,
                    GameState = snapshot,
                };
        }

        var castLines = plan.CastLines;
        var chantText = plan.Name;

        // A spell with chant lines opens the chant beat first, then speaks its
        // name as the chant line before the cast itself goes out.
        if (castLines > 0)
        {
            // A refused BeginChant ends the whole cast here; no chant line or cast goes out after
            // it.
            var chant = await BeginChantAction.RunAsync(session, castLines, ct);
            if (!chant.Began)
            {
                return new UseSpellActionResult
                {
                    Cast = false,
                    RejectReason = chant.RejectReason,
                    RejectDetail = chant.RejectDetail,
                    GameState = chant.GameState,
                };
            }
            // With a null or empty name, the chant beat still opens but no line is spoken.
            if (!string.IsNullOrEmpty(chantText))
            {
                // The chant result is not checked. A refused chant line does not stop the cast
                // that follows.
                await ChantAction.RunAsync(session, chantText, ct);
            }
        }
        return await UseSpellAction.RunAsync(session, abilityId, targetSerial, targetX, targetY, promptData, ct);
    }
}
