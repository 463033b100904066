/*
 * Sends a world-map travel request through VerbRunner and builds a TravelWorldMapActionResult from
 * the reply, with a fresh session snapshot attached. A WorldMapTravelResult sets Traveled from its
 * success flag. The rejection callback sets Traveled to false and copies the reason and detail,
 * both of which stay null when cr is null.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// World-map travel: send <c>TravelWorldMap { destination_area_id }</c> and
/// wait for the terminal <c>WorldMapTravelResult</c>.
/// </summary>
public static class TravelWorldMapAction
{
    /// <summary>Run the action.</summary>
    public static Task<TravelWorldMapActionResult> RunAsync(Session session, uint destinationAreaId, CancellationToken ct) =>
        VerbRunner.RunAsync<TravelWorldMapActionResult>(
            session,
            new ClientMessage { TravelWorldMap = new AlteTro.Networking.Protocol.TravelWorldMap { DestinationAreaId = destinationAreaId } },
            "WorldMapTravelResult",
            (evt, s) =>
            {
                // Any payload other than WorldMapTravelResult maps to null rather than to a
                // result.
                if (evt.PayloadCase != ServerEvent.PayloadOneofCase.WorldMapTravelResult)
                {
                    return null;
                }

                // Traveled mirrors the server's success flag, so a travel that was answered but
                // failed gives Traveled false with no reject reason.
                return new TravelWorldMapActionResult { Traveled = evt.WorldMapTravelResult.Success, GameState = s.Snapshot() };
            },
            (s, cr) => new TravelWorldMapActionResult { Traveled = false, RejectReason = cr?.Reason, RejectDetail = VerbRunner.RejectDetail(cr), GameState = s.Snapshot() },
            ct);
}
