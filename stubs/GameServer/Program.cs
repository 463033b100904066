// Stand-in for the game's server, which is not in this repository. It listens on 127.0.0.1 and answers
// the client core's requests from its own in-memory state (accounts, characters, one small village map
// with an NPC, chat, group, mail, community lists, trade, settings, panels), for local runs of the client.
using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
using AlteTro.Networking.Codec;
using AlteTro.Networking.Protocol;
using Google.Protobuf;

var port = args.Length > 0 ? int.Parse(args[0]) : 7777;
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"Stand-in game server (the game's server is not in this repository) listening on 127.0.0.1:{port}");
var world = new World();
while (true)
{
    var tcp = await listener.AcceptTcpClientAsync();
    tcp.NoDelay = true;
    _ = new Link(world, tcp).RunAsync();
}

record Item(string Name, uint Count, uint Sprite);

record Ground(uint Serial, uint MapId, int X, int Y, Item Item, uint Gold);

sealed record MailItem(ulong Id, MailFolder Folder, string Other, string Subject, string Body);

record MapInfo(uint Id, string Name, int Size);

sealed class Character
{
    public required string Name, Password, Account;
    public Gender Gender;
    public uint HairStyle, HairColor, Serial, MapId = 1, Level = 1, Hp = 100, MaxHp = 100, Mp = 60, MaxMp = 60;
    public uint Str = 3, Dex = 3, Int = 3, Wis = 3, Con = 3, Points = 2, Gold = 100;
    public int X = 8, Y = 8;
    public Direction Facing = Direction.South;
    public string Profile = "";
    public bool GroupOpen = true, FriendsAccount, IgnoreAccount, GotApple;
    public bool[] Settings = [false, true, true];
    public long CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), LastPlayed;
    public Dictionary<uint, Item> Inventory = new() { [1] = new("Apple", 3, 72) };
    public Dictionary<uint, Item> Equipment = new() { [1] = new("Stick", 1, 3), [2] = new("Shirt", 1, 1) };
    public HashSet<(AbilityKind, uint)> Known = [(AbilityKind.Skill, 1), (AbilityKind.Spell, 1)];
    public Dictionary<(PanelKind Pane, uint Slot), PanelRef> Panels = [];
    public List<string> Friends = [], Ignored = [];
    public List<MailItem> Mail = [];
}

sealed class Group
{
    public List<Player> Members = [];
    public bool Synced;
}

sealed class Trade
{
    public uint Id, Revision = 1;
    public required Player A, B;
    public Dictionary<Player, (List<TradeOfferSlot> Items, uint Gold, bool Accepted)> Offers = [];
}

/// <summary>Everything the stand-in knows; every request is handled under a lock on this object.</summary>
sealed class World
{
    public static readonly MapInfo[] Maps = [new(1, "Town One", 16), new(2, "Harbour", 12), new(3, "Hill Town", 12)];
    public const uint NpcSerial = 0x100;
    public const int NpcX = 5, NpcY = 5;
    // Cost is mana for a spell and cooldown milliseconds for a skill.
    public static readonly (AbilityKind Kind, uint Id, string Name, uint Level, uint Cost, uint Heal)[] Abilities =
        [(AbilityKind.Spell, 1, "small mend", 1, 10, 20), (AbilityKind.Spell, 2, "mend", 10, 30, 60), (AbilityKind.Skill, 1, "Kick", 1, 3000, 0), (AbilityKind.Skill, 2, "Two Jabs", 5, 6000, 0)];

    public readonly Dictionary<string, Character> Characters = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<string> Accounts = [];
    public readonly List<Player> Players = [];
    public readonly List<Ground> Ground = [];
    public readonly Dictionary<ulong, (Player From, Player To, DateTime At)> Invites = [];
    public uint NextSerial = 0x1000, NextTrade;
    public ulong NextMail, NextInvite;

    public World() => Ground.Add(new(NextSerial++, 1, 9, 8, new("Flower", 1, 120), 0));

    public IEnumerable<Player> Online => Players.Where(p => p.Me is not null && p.Link is not null);

    public Player? BySerial(uint serial) => Online.FirstOrDefault(p => p.Me!.Serial == serial);

    public static MapInfo Map(uint id) => Maps.First(m => m.Id == id);

    public uint AccountId(string account)
    {
        if (!Accounts.Contains(account)) Accounts.Add(account);
        return (uint)Accounts.IndexOf(account) + 1;
    }

    public bool Blocked(uint map, int x, int y) =>
        x <= 0 || y <= 0 || x >= Map(map).Size - 1 || y >= Map(map).Size - 1
        || (map == 1 && x == NpcX && y == NpcY)
        || Online.Any(p => p.Me!.MapId == map && p.Me.X == x && p.Me.Y == y);
}

/// <summary>One TCP connection: frames in, frames out. The player it serves can change on Resume.</summary>
sealed class Link(World world, TcpClient tcp)
{
    public readonly Channel<ServerEvent> Out = Channel.CreateUnbounded<ServerEvent>();
    public Player Player = null!;

    public async Task RunAsync()
    {
        var stream = tcp.GetStream();
        lock (world) { Player = new Player(world) { Link = this }; world.Players.Add(Player); }
        var writing = WriteAsync(stream);
        try
        {
            var reader = new FrameReader(stream, FrameCodec.DefaultMaxFrameBytes);
            while (!Out.Reader.Completion.IsCompleted && await reader.ReadAsync(default) is { } frame)
            {
                var msg = ClientMessage.Parser.ParseFrom(frame);
                lock (world) Player.Handle(msg);
            }
        }
        catch (Exception ex) when (ex is IOException or InvalidDataException or InvalidProtocolBufferException or ObjectDisposedException)
        {
        }
        lock (world) Player.Dropped(this);
        Out.Writer.TryComplete();
        await writing;
    }

    private async Task WriteAsync(NetworkStream stream)
    {
        var writer = new FrameWriter(stream);
        try
        {
            await foreach (var evt in Out.Reader.ReadAllAsync())
                await writer.WriteAsync(evt.ToByteArray(), default);
        }
        catch (IOException)
        {
        }
        tcp.Dispose();
    }
}
