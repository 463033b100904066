// The game client's part against a server (e.g. stubs/GameServer): account screen, login, a walk,
// a chat line, one verb, logout; with LR_ARCHIVE_PATH set it also composes the character's figure.
using AlteTro.AssetArchive.Reader;
using AlteTro.Client.Core;
using AlteTro.Client.Core.Actions;
using AlteTro.Client.Core.Assets;
using AlteTro.Client.Core.Rendering;
using AlteTro.Networking.Protocol;
using AlteTro.TextStyling;

var host = args.Length > 0 ? args[0] : "127.0.0.1";
var port = args.Length > 1 ? int.Parse(args[1]) : 7777;
// This single 60-second token is passed to every network call below, so the whole run is cut off
// once the deadline passes.
using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60));
var ct = cts.Token;
// TLS is chosen once from the host alone. Every Connect call reuses that choice, along with the
// same host and port.
var useTls = ConnectionPolicy.ShouldUseTls(host);
Console.WriteLine($"server {host}:{port}, TLS {(useTls ? "on" : "off")}");
// Connect takes its token as a parameter so that LoginCoordinator can supply its own token when it
// opens the session.
Task<Session> Connect(CancellationToken c) => Session.ConnectAsync(host, port, ct: c, useTls: useTls);

// Account screen: list, then create a character with a fresh name.
var name = "Ex" + new string(Enumerable.Range(0, 6).Select(_ => (char)('a' + Random.Shared.Next(26))).ToArray());
const string password = "example-pass";
// This stays null if the created name is missing from the second listing. In that case the figure
// step at the end is skipped.
RosterEntry? mine;
// The account-screen session is disposed when this block ends, before login opens a separate
// session.
await using (var account = await Connect(ct))
{
    var list = await ListCharactersAction.RunAsync(account, ct);
    Console.WriteLine($"list characters: success={list.Success}, {list.Characters.Count} on this account");
    var created = await CreateCharacterAction.RunAsync(account, name, password, Gender.Female, hairStyle: 3, hairColor: 2, ct);
    Console.WriteLine($"create {name}: success={created.Success}");
    // The list is fetched again after creating so that the new entry can be found by name, with
    // the level, map and position the server assigned.
    list = await ListCharactersAction.RunAsync(account, ct);
    mine = list.Characters.FirstOrDefault(c => c.Name == name);
    Console.WriteLine($"list characters: {string.Join(", ", list.Characters.Select(c => $"{c.Name} (level {c.Level}, {c.MapName} {c.X},{c.Y})"))}");
}

// Connect and log in as one owner: a failed login leaves no session behind.
Session? session = null;
// The connect callback stores the session in the outer variable. The cleanup callback disposes it
// and sets it back to null. After a failed login, session is therefore null and the program
// returns 1.
var login = await LoginCoordinator.RunAsync(
    async c => session = await Connect(c),
    (s, c) => LoginAction.RunAsync(s, name, password, c),
    async () => { if (session is not null) await session.DisposeAsync(); session = null; },
    ct);
Show($"login success={login.Success}", login.GameState);
if (!login.Success || session is null) return 1;
// From here on, the logged-in session is disposed when the program ends, including on the return
// at the end.
await using var _ = session;

// Walk one tile east, predicted, and wait for the server's answer to that request.
var before = session.Snapshot();
// The reply wait and the predicted move are both registered under rid before the Walk is sent, so
// the server's answer can be matched to this step. For example, from 5,5 the prediction places
// self at 6,5 facing east.
var rid = session.NextRequestId();
var reply = session.AwaitReplyAsync(rid, ct);
session.ApplyPredictedSelfMove(rid, before.X, before.Y, before.X + 1, before.Y, Direction.East);
await session.SendAsync(new ClientMessage { RequestId = rid, Walk = new Walk { Direction = Direction.East } }, ct);
var walked = await reply;
Show($"walk east: server answered {walked.PayloadCase}", session.Snapshot());

var chat = await ChatAction.RunAsync(session, "Hello from the example client!", ct);
Show($"chat: echoed={chat.Echoed}", session.Snapshot());

var turn = await TurnAction.RunAsync(session, Direction.North, ct);
// RejectDetail is printed only when the turn was refused.
Show($"turn north (VerbRunner): turned={turn.Turned}{(turn.Turned ? "" : $", refused: {turn.RejectDetail}")}", turn.GameState);

var logout = await LogoutAction.RunAsync(session, ct);
Show($"logout: acknowledged={logout.Acknowledged}, reason \"{logout.Reason}\"", logout.GameState);

// The figure is composed only when LR_ARCHIVE_PATH is non-empty and the created character was
// found in the roster.
if (Environment.GetEnvironmentVariable("LR_ARCHIVE_PATH") is { Length: > 0 } archive && mine is not null)
    await ComposeFigureAsync(archive, mine.Display, ct);
return 0;

static void Show(string step, GameState s)
{
    Console.WriteLine($"- {step}");
    Console.WriteLine($"  logged in={s.LoggedIn} {s.CharacterName}#{s.CharacterId} on {s.MapName} at {s.X},{s.Y} facing {s.Facing}, "
        + $"hp {s.CurrentHp}/{s.MaxHp}, {s.VisibleEntities.Count} in view, {s.Inventory.Count} items{(s.DisconnectReason is { } r ? $", disconnect \"{r}\"" : "")}");
    if (s.ChatLog.LastOrDefault() is { } line)
        Console.WriteLine($"  chat> {Text.Name(line.FromCharacter)}: {line.Text}");
}

// Layers from AislingCompositor, each looked up in the archive stack and drawn over the last at its anchor.
static async Task ComposeFigureAsync(string archive, AislingDisplay display, CancellationToken ct)
{
    // The overlay path, when set, is listed ahead of the main archive. Unset or empty entries are
    // dropped.
    var paths = new[] { Environment.GetEnvironmentVariable("LR_OVERLAY_ARCHIVE_PATH"), archive }.Where(p => !string.IsNullOrEmpty(p)).ToList();
    var assets = StackedAssetProvider.Open(paths!);
    try
    {
        var layers = AislingCompositor.ComposeLayers(display, Direction.South);
        var sprites = new List<SpriteData>();
        foreach (var l in layers)
        {
            SpriteData? sprite = null;
            try
            {
                // Every layer is fetched facing south at frame 0. A layer missing from the
                // archives is reported and skipped instead of ending the run.
                sprite = l.Kind == AislingLayerKind.Body
                    ? await assets.GetAislingBodyAsync(l.SpriteId, display.Gender, Direction.South, 0, ct)
                    : await assets.GetEquipmentSpriteAsync(l.Layer, l.SpriteId, display.Gender, l.DyeColor, Direction.South, 0, ct);
            }
            catch (AssetNotFoundException) { }
            Console.WriteLine($"  layer {l.Kind}/{l.Layer} sprite {l.SpriteId} dye {l.DyeColor}: {(sprite is null ? "not in archive" : $"{sprite.Width}x{sprite.Height}")}");
            if (sprite is not null) sprites.Add(sprite);
        }
        if (sprites.Count == 0) { Console.WriteLine("- figure: no layer found in the archive"); return; }
        // Each sprite's top-left corner sits at minus its anchor, so the canvas spans all sprites.
        // Example: a 20x40 sprite anchored at 10,20 and a 10x10 sprite anchored at 5,5 give left
        // -10 and top -20, width max(10,5)+10 = 20 and height max(20,5)+20 = 40.
        int left = sprites.Min(s => -s.AnchorX), top = sprites.Min(s => -s.AnchorY);
        int width = sprites.Max(s => s.Width - s.AnchorX) - left, height = sprites.Max(s => s.Height - s.AnchorY) - top;
        var canvas = new byte[width * height * 4];
        foreach (var s in sprites)
            for (var y = 0; y < s.Height; y++)
                for (var x = 0; x < s.Width; x++)
                {
                    var src = (y * s.Width + x) * 4;
                    // Pixels with zero alpha are skipped so lower layers show through. Any other
                    // alpha overwrites the canvas pixel, with no blending.
                    if (s.RgbaPixels[src + 3] == 0) continue;
                    // This shifts the pixel by its anchor and the canvas origin. For the first
                    // sprite above, pixel 0,0 lands at row 0-20+20 = 0 and column 0-10+10 = 0.
                    var dst = ((y - s.AnchorY - top) * width + x - s.AnchorX - left) * 4;
                    Array.Copy(s.RgbaPixels, src, canvas, dst, 4);
                }
        // Only pixels that some layer left with nonzero alpha are counted.
        var opaque = Enumerable.Range(0, width * height).Count(i => canvas[i * 4 + 3] != 0);
        Console.WriteLine($"- figure: {sprites.Count} of {layers.Count} layers composed into {width}x{height}, {opaque} pixels drawn");
    }
    finally { (assets as IDisposable)?.Dispose(); }
}
