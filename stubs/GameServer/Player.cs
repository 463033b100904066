// Stand-in for the game's server, which is not in this repository: one client's session on it, answered from the
// in-memory World in Program.cs, for local runs of the client.
using AlteTro.Networking.Protocol;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Case = AlteTro.Networking.Protocol.ClientMessage.PayloadOneofCase;
using Channel = AlteTro.Networking.Protocol.ChatReceived.Types.ChatChannel;
using Reason = AlteTro.Networking.Protocol.CommandRejected.Types.Reason;
using Verb = AlteTro.Networking.Protocol.CommandRejected.Types.VerbTag;

/// <summary>One client's session on the stand-in: its character once logged in, its event sequence, dialogue and trade.</summary>
sealed class Player(World w)
{
    private static readonly TimeSpan Window = TimeSpan.FromSeconds(60);
    public Link? Link;
    public Character? Me;
    public DateTime DetachedAt;
    public Group? Group;
    public Trade? Trade;
    private string _token = "";
    private string? _node;
    private bool _outdated;
    private ulong _seq, _talk;
    private uint _chant, _screen, _replyTo;
    private readonly ulong[] _viewSeq = new ulong[16];
    private readonly Queue<ServerEvent> _sent = new();
    private readonly Dictionary<uint, DateTime> _cooldown = [];

    private static ulong NowMs => (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    private static readonly Dictionary<Type, FieldDescriptor> Payloads = ServerEvent.Descriptor.Oneofs[0].Fields.ToDictionary(f => f.MessageType.ClrType);

    /// <summary>Wraps the payload in a ServerEvent with a rising server_seq and in_reply_to, keeps it for Resume, and queues it.</summary>
    public void Send(IMessage payload, uint? reply = null, ViewKind view = 0)
    {
        var e = new ServerEvent { ProtocolVersion = 1 };
        Payloads[payload.GetType()].Accessor.SetValue(e, payload);
        e.ServerSeq = ++_seq;
        e.InReplyTo = reply ?? _replyTo;
        if (view != ViewKind.Unspecified) { e.ViewKind = view; e.ViewSeq = ++_viewSeq[(int)view]; }
        if (e.PayloadCase != ServerEvent.PayloadOneofCase.Pong) { _sent.Enqueue(e); if (_sent.Count > 512) _sent.Dequeue(); }
        Link?.Out.Writer.TryWrite(e);
    }

    /// <summary>Sends a CommandRejected when <paramref name="refused"/> holds, and returns it.</summary>
    private bool Fail(bool refused, string detail, Verb verb = 0, Reason reason = Reason.InvalidRequest, uint retryMs = 0)
    {
        if (refused) Send(new CommandRejected { Reason = reason, Detail = detail, Verb = verb, RetryAfterMs = retryMs });
        return refused;
    }

    private List<Player> Near => w.Online.Where(p => p != this && p.Me!.MapId == Me!.MapId).ToList();

    private void ToOthers(Func<IMessage> make) { foreach (var p in Near) p.Send(make()); }

    private void ToAll(Func<IMessage> make) { Send(make()); ToOthers(make); }

    private static bool InReach(Character c, int x, int y, int reach) => Math.Abs(c.X - x) + Math.Abs(c.Y - y) <= reach;

    /// <summary>Everything sent to this player while handling its request answers that request.</summary>
    public void Handle(ClientMessage m)
    {
        _replyTo = m.RequestId;
        try { Answer(m); }
        catch (Exception ex) { Console.Error.WriteLine(ex); Fail(true, $"stand-in fault: {ex.Message}"); }
        finally { _replyTo = 0; }
    }

    private void Answer(ClientMessage m)
    {
        foreach (var p in w.Players.Where(p => p.Link is null && DateTime.UtcNow - p.DetachedAt > Window).ToList()) p.Leave();
        if (m.Hello is { } hello)
        {
            _outdated = hello.ProtocolVersion != 1;
            Send(new HelloAccepted { ServerName = "stand-in", ProtocolVersion = 1, ServerTimeUnixMs = NowMs });
            return;
        }
        if (m.Ping is { } ping)
        {
            Send(new Pong { Nonce = ping.Nonce, ClientTimeUnixMs = ping.ClientTimeUnixMs, ServerTimeUnixMs = NowMs });
            return;
        }
        if (_outdated || m.ProtocolVersion != 1)
        {
            Send(new OutdatedClientError { ClientVersion = $"protocol {m.ProtocolVersion}", ExpectedVersion = "protocol 1", Message = "Update the client." });
            Link?.Out.Writer.TryComplete();
            return;
        }
        if (Fail(Me is null && m.PayloadCase is not (Case.ListCharacters or Case.CreateCharacter or Case.DeleteCharacter or Case.ChangePassword
            or Case.Login or Case.Resume or Case.Logout or Case.Sync or Case.Sweep), "not logged in", reason: Reason.NotLoggedIn)) return;
        var c = Me!;
        switch (m.PayloadCase)
        {
            case Case.ListCharacters:
                var roster = new ListCharactersResult { Success = true };
                roster.Characters.AddRange(w.Characters.Values.Where(x => x.Account == (m.ListCharacters.AccountToken?.Token ?? "")).Select(Summary));
                Send(roster);
                break;
            case Case.CreateCharacter:
                var cc = m.CreateCharacter;
                var made = cc.CharacterName.Length is >= 3 and <= 12 && cc.CharacterName.All(char.IsAsciiLetter) && !w.Characters.ContainsKey(cc.CharacterName)
                    && cc.Password?.Password.Length >= 4 && cc.Gender != Gender.Unspecified;
                if (made)
                    w.Characters[cc.CharacterName] = new() { Name = cc.CharacterName, Password = cc.Password!.Password, Account = cc.AccountToken?.Token ?? "",
                        Gender = cc.Gender, HairStyle = cc.HairStyle, HairColor = cc.HairColor, Serial = w.NextSerial++ };
                Send(new CreateCharacterResult { Success = made });
                break;
            case Case.DeleteCharacter:
                var gone = w.Characters.GetValueOrDefault(m.DeleteCharacter.CharacterName);
                var deleted = gone?.Account == (m.DeleteCharacter.AccountToken?.Token ?? "") && w.Players.All(p => p.Me != gone) && w.Characters.Remove(gone!.Name);
                Send(new DeleteCharacterResult { Success = deleted });
                break;
            case Case.ChangePassword:
                var cp = m.ChangePassword;
                var pc = w.Characters.GetValueOrDefault(cp.CharacterName);
                var changed = pc?.Password == cp.CurrentPassword && cp.NewPassword.Length >= 4;
                if (changed) pc!.Password = cp.NewPassword;
                Send(new ChangePasswordResult { Success = changed });
                break;
            case Case.Login: Login(m.Login); break;
            case Case.Resume: Resume(m.Resume); break;
            case Case.Logout:
                Leave();
                Send(new Disconnected { Reason = "logout requested" });
                Link?.Out.Writer.TryComplete();
                break;
            case Case.Sync: Send(new SyncAck { ClientsDrained = (uint)w.Online.Count() }); break;
            case Case.Sweep: Send(new SweepAck { Available = false }); break;
            case Case.RequestSnapshot:
                var snap = Snapshot(m.RequestSnapshot.Kind);
                if (!Fail(snap is null, "unknown view")) Send(snap!, null, m.RequestSnapshot.Kind);
                break;
            case Case.Walk:
                var d = m.Walk.Direction;
                var (x, y) = (c.X + (d == Direction.East ? 1 : d == Direction.West ? -1 : 0), c.Y + (d == Direction.South ? 1 : d == Direction.North ? -1 : 0));
                if (Fail(d == 0 || w.Blocked(c.MapId, x, y), $"cannot walk to {x},{y}")) break;
                (c.X, c.Y, c.Facing) = (x, y, d);
                ToAll(() => new EntityMoved { Serial = c.Serial, To = new() { X = x, Y = y }, Facing = d });
                break;
            case Case.Turn:
                if (Fail(m.Turn.Direction == 0, "no direction", Verb.SetFacing)) break;
                c.Facing = m.Turn.Direction;
                ToAll(() => new EntityTurned { Serial = c.Serial, Facing = c.Facing });
                break;
            case Case.PublicMessage:
                var pm = m.PublicMessage;
                if (!Fail(pm.Text.Length is 0 or > 255, "empty or too long")) Chat(Channel.Public, pm.Text, pm.Shout ? w.Online : Near, pm.Shout);
                break;
            case Case.ChannelMessage:
                var ch = m.ChannelMessage.Channel;
                if (!Fail(ch != Channel.Party || Group is null, $"you are not in a {ch} channel")) Chat(ch, m.ChannelMessage.Text, Group!.Members.Where(p => p.Me!.Settings[2]));
                break;
            case Case.Whisper:
                var to = w.Online.FirstOrDefault(p => p.Me!.Name.Equals(m.Whisper.TargetCharacter, StringComparison.OrdinalIgnoreCase) && p.Me.Settings[1]);
                if (!Fail(to is null, $"{m.Whisper.TargetCharacter} is not listening")) Chat(Channel.Whisper, m.Whisper.Text, [to!], toName: to!.Me!.Name);
                break;
            case Case.Chant:
                if (_chant > 0) _chant--;
                Chat(Channel.Chant, m.Chant.Text, Near);
                break;
            case Case.Emote:
                ToOthers(() => new EntityBodyAnimation { Serial = c.Serial, Animation = (BodyAnimationType)m.Emote.BodyAnimation });
                Send(new EmotePlayed { BodyAnimation = m.Emote.BodyAnimation });
                break;
            case Case.Assail:
                ToOthers(() => new EntityBodyAnimation { Serial = c.Serial, Animation = BodyAnimationType.Assail });
                Send(new AssailResult());
                break;
            case Case.BeginChant:
                if (Fail(m.BeginChant.LineCount is 0 or > 10, "bad line count")) break;
                _chant = m.BeginChant.LineCount;
                Send(new BeginChantResult());
                break;
            case Case.UseSpell:
                var spell = Known(c, AbilityKind.Spell, m.UseSpell.AbilityId);
                var target = m.UseSpell.TargetSerial == 0 ? c : w.BySerial(m.UseSpell.TargetSerial)?.Me;
                if (Fail(spell is null || c.Mp < spell.Value.Cost || target is null, "cannot cast that now")) break;
                c.Mp -= spell!.Value.Cost;
                target!.Hp = Math.Min(target.MaxHp, target.Hp + spell.Value.Heal);
                _chant = 0;
                Send(Attributes());
                Send(new UseSpellResult());
                break;
            case Case.UseSkill:
                var skill = Known(c, AbilityKind.Skill, m.UseSkill.AbilityId);
                var wait = _cooldown.GetValueOrDefault(m.UseSkill.AbilityId) - DateTime.UtcNow;
                if (Fail(skill is null, "unknown skill") || Fail(wait > TimeSpan.Zero, "cooling down", 0, Reason.OnCooldown, (uint)wait.TotalMilliseconds)) break;
                _cooldown[skill!.Value.Id] = DateTime.UtcNow.AddMilliseconds(skill.Value.Cost);
                Send(new SkillCooldown { AbilityId = skill.Value.Id, CooldownMs = skill.Value.Cost });
                Send(new UseSkillResult());
                break;
            case Case.Pickup:
                var at = m.Pickup.Source;
                var g = w.Ground.FirstOrDefault(g => g.MapId == c.MapId && g.X == at?.X && g.Y == at?.Y && InReach(c, g.X, g.Y, 1));
                uint slot = 0;
                if (Fail(g is null || g.Gold == 0 && (slot = Give(g.Item)) == 0, "nothing to pick up")) break;
                c.Gold += g!.Gold;
                Send(Attributes());
                w.Ground.Remove(g);
                ToAll(() => new EntityDisappeared { Serial = g.Serial });
                Send(new PickupResult { Slot = slot, Gold = g.Gold });
                break;
            case Case.DropItem: Drop(m.DropItem.Slot, m.DropItem.Count, 0, m.DropItem.Destination); break;
            case Case.DropGold: Drop(0, 0, m.DropGold.Amount, m.DropGold.Destination); break;
            case Case.UseItem:
                if (Fail(c.Inventory.GetValueOrDefault(m.UseItem.Slot)?.Name != "Apple", "cannot use that")) break;
                Take(m.UseItem.Slot, 1);
                c.Hp = Math.Min(c.MaxHp, c.Hp + 10);
                Send(Attributes());
                Send(new UseItemResult());
                break;
            case Case.Unequip:
                if (Fail(!c.Equipment.Remove(m.Unequip.Slot, out var worn), "nothing worn there")) break;
                Give(worn!);
                Send(Snapshot(ViewKind.Equipment)!, null, ViewKind.Equipment);
                Send(new UnequipResult());
                break;
            case Case.RaiseStat:
                if (Fail(c.Points == 0 || m.RaiseStat.Stat == 0, "no stat points")) break;
                c.Points--;
                _ = m.RaiseStat.Stat switch { CoreStat.Str => c.Str++, CoreStat.Dex => c.Dex++, CoreStat.Int => c.Int++, CoreStat.Wis => c.Wis++, _ => c.Con++ };
                Send(Attributes());
                Send(new RaiseStatResult());
                break;
            case Case.RequestProfile:
                var who = w.BySerial(m.RequestProfile.Serial)?.Me;
                if (!Fail(who is null, "not online")) Send(new ProfileResponse { Serial = who!.Serial, Message = who.Profile });
                break;
            case Case.SetProfileMessage:
                c.Profile = m.SetProfileMessage.Message;
                Send(new ProfileResponse { Serial = c.Serial, Message = c.Profile });
                break;
            case Case.RequestLegend:
                if (!Fail(w.BySerial(m.RequestLegend.Serial) is null, "not online")) Send(new LegendResponse { Serial = m.RequestLegend.Serial });
                break;
            case Case.RequestOnlineList:
                Send(new OnlinePlayersList { Players = { w.Online.Select(p => new OnlinePlayer {
                    Serial = p.Me!.Serial, Name = p.Me.Name, Class = CharacterClass.Peasant, Level = p.Me.Level, IsSelf = p == this,
                    Relationship = c.Friends.Contains(p.Me.Name) ? CommunityRelationship.Friend : c.Ignored.Contains(p.Me.Name) ? CommunityRelationship.Ignored : 0 }) } });
                break;
            case Case.RequestCommunityLists or Case.AddToCommunityList or Case.RemoveFromCommunityList or Case.SetCommunityListMode: Community(m, c); break;
            case Case.RequestLearnableAbilities:
                Send(new LearnableAbilitiesResponse { Abilities = { World.Abilities.Select(a => new LearnableAbility {
                    Kind = a.Kind, Name = a.Name, Icon = a.Id, RequiredLevel = a.Level, Learned = c.Known.Contains((a.Kind, a.Id)) }) } });
                break;
            case Case.RequestMailbox: Send(new MailboxResponse { Folder = m.RequestMailbox.Folder }); break;
            case Case.ReadMail:
                if (!Fail(!c.Mail.Any(x => x.Id == m.ReadMail.PostId && x.Folder == m.ReadMail.Folder), "no such letter"))
                    Send(new ReadMailResponse { PostId = m.ReadMail.PostId });
                break;
            case Case.SendMail:
                var sm = m.SendMail;
                var rcpt = w.Characters.GetValueOrDefault(sm.ToCharacter);
                if (rcpt is not null)
                {
                    rcpt.Mail.Add(new(++w.NextMail, MailFolder.Inbox, c.Name, sm.Subject, sm.Body));
                    c.Mail.Add(new(++w.NextMail, MailFolder.Sent, rcpt.Name, sm.Subject, sm.Body));
                }
                Send(new SendMailResult { Success = rcpt is not null });
                break;
            case Case.DeleteMail:
                if (!Fail(c.Mail.RemoveAll(x => x.Id == m.DeleteMail.PostId) == 0, "no such letter")) Send(new DeleteMailResult());
                break;
            case Case.RequestTrade or Case.UpdateTradeOffer or Case.SetTradeAccepted or Case.CancelTrade: TradeRequest(m, c); break;
            case Case.SetGameSetting:
                if (Fail(m.SetGameSetting.Setting == 0, "unknown setting")) break;
                c.Settings[(int)m.SetGameSetting.Setting - 1] = m.SetGameSetting.Enabled;
                Send(Settings());
                break;
            case Case.TravelWorldMap:
                var area = World.Maps.FirstOrDefault(x => x.Id == m.TravelWorldMap.DestinationAreaId && x.Id != c.MapId);
                if (area is not null)
                {
                    ToOthers(() => new EntityDisappeared { Serial = c.Serial });
                    var tx = area.Size / 2;
                    while (w.Blocked(area.Id, tx, area.Size / 2)) tx++;
                    (c.MapId, c.X, c.Y) = (area.Id, tx, area.Size / 2);
                    Send(new MapChanged { MapId = area.Id, MapName = area.Name, Position = new() { X = c.X, Y = c.Y } });
                    Send(Snapshot(ViewKind.Viewport)!, null, ViewKind.Viewport);
                    ToOthers(() => Appearance(c));
                }
                Send(new WorldMapTravelResult { Success = area is not null });
                break;
            case Case.PlacePanelSlot or Case.MoveSlot or Case.ClearPanelSlot: PanelEdit(m, c.Panels); break;
            case Case.OpenDialogue or Case.DialogueResponse: Dialogue(m, c); break;
            case Case.AddToGroup or Case.RemoveFromGroup or Case.SetGroupOpen or Case.SetLevelSync or Case.DialogueInviteResponse: GroupRequest(m); break;
            default: Fail(true, $"the stand-in does not handle {m.PayloadCase}", m.OpenVirtualDialogue is null ? 0 : Verb.OpenVirtualDialogue); break;
        }
    }

    // ---- lifecycle ----

    private static CharacterSummary Summary(Character c) => new()
    {
        Name = c.Name, ClassName = "Peasant", Level = c.Level, Display = Display(c), CurrentHp = c.Hp, MaxHp = c.MaxHp, CurrentMp = c.Mp, MaxMp = c.MaxMp,
        MapName = World.Map(c.MapId).Name, X = (uint)c.X, Y = (uint)c.Y,
        CreatedAtUnix = c.CreatedAt, LastPlayedAtUnix = c.LastPlayed, HairStyle = c.HairStyle, HairColor = c.HairColor,
    };

    private static AislingDisplay Display(Character c) => new()
    {
        Gender = c.Gender, FaceSpriteId = 1, Head = new() { SpriteId = c.HairStyle, Color = c.HairColor }, WeaponSpriteId = c.Equipment.GetValueOrDefault(1u)?.Sprite ?? 0,
        Armor = c.Equipment.GetValueOrDefault(2u) is { } armor ? new() { SpriteId = armor.Sprite } : null,
    };

    private void Login(CharacterLogin req)
    {
        if (Fail(Me is not null, "already logged in", Verb.ReplyLogin)) return;
        var c = w.Characters.GetValueOrDefault(req.CharacterName);
        var holder = w.Players.FirstOrDefault(p => p.Me == c);
        var ok = c is not null && (req.AccountToken is { } t ? t.Token == c.Account : req.Password?.Password == c.Password) && holder?.Link is null;
        Send(new LoginResult { Success = ok });
        if (!ok) return;
        holder?.Leave();
        Me = c!;
        Me.LastPlayed = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        _token = Guid.NewGuid().ToString("N");
        SendState();
        ToOthers(() => Appearance(c!));
    }

    /// <summary>The character, its attributes, inventory, equipment and abilities, and what is in view: sent on login and on resume.</summary>
    private void SendState()
    {
        Send(WorldState());
        Send(Attributes());
        foreach (var kind in new[] { ViewKind.Inventory, ViewKind.Equipment, ViewKind.Skills, ViewKind.Spells, ViewKind.Viewport }) Send(Snapshot(kind)!, null, kind);
    }

    /// <summary>Takes over a session dropped within the window, replays what it missed and sends its state as a login does.</summary>
    private void Resume(Resume req)
    {
        var old = w.Players.FirstOrDefault(p => p != this && p._token.Length > 0 && p._token == req.ResumeToken && (p.Link is not null || DateTime.UtcNow - p.DetachedAt <= Window));
        if (Me is not null || old is null) { Send(new ResumeRejected()); return; }
        old.Link?.Out.Writer.TryComplete();
        (old.Link, Link!.Player) = (Link, old);
        w.Players.Remove(this);
        old._seq = Math.Max(old._seq, _seq);
        var missed = old._sent.Where(e => e.ServerSeq > req.LastServerSeq).ToList();
        foreach (var e in missed) Link.Out.Writer.TryWrite(e);
        old.SendState();
        old.Send(new ResumeAccepted { ReplayedFromSeq = req.LastServerSeq + 1, ReplayedCount = (uint)missed.Count }, _replyTo);
        old.ToOthers(() => Appearance(old.Me!));
    }

    public void Dropped(Link link)
    {
        if (Link != link) return;
        (Link, DetachedAt) = (null, DateTime.UtcNow);
        if (Me is null) { w.Players.Remove(this); return; }
        CloseTrade(TradeCloseReason.PartnerLeft);
        ToOthers(() => new EntityDisappeared { Serial = Me.Serial });
    }

    /// <summary>Ends the session for good: out of the world, group and trade.</summary>
    public void Leave()
    {
        if (Me is { } c)
        {
            CloseTrade(TradeCloseReason.PartnerLeft);
            if (Group is not null) LeaveGroup();
            if (Link is not null) ToOthers(() => new EntityDisappeared { Serial = c.Serial });
            c.LastPlayed = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
        (Me, _token) = (null, "");
        if (Link is null) w.Players.Remove(this);
    }

    // ---- views ----

    private WorldState WorldState() => new()
    {
        CharacterId = Me!.Serial, CharacterName = Me.Name, AccountId = w.AccountId(Me.Account), AccountName = $"account-{w.AccountId(Me.Account)}", MapId = Me.MapId,
        MapName = World.Map(Me.MapId).Name, Position = new() { X = Me.X, Y = Me.Y }, Facing = Me.Facing, Hp = Me.Hp, MaxHp = Me.MaxHp,
        TimeOfDayMinute = (uint)DateTime.UtcNow.TimeOfDay.TotalMinutes, ResumeToken = _token,
    };

    private Attributes Attributes() => new()
    {
        Level = Me!.Level, CurrentHp = Me.Hp, MaxHp = Me.MaxHp, CurrentMp = Me.Mp, MaxMp = Me.MaxMp, Str = Me.Str, Dex = Me.Dex, Con = Me.Con, Wis = Me.Wis,
        Intelligence = Me.Int, UnspentStatPoints = Me.Points, Gold = Me.Gold, HasUnreadMail = Me.Mail.Any(x => x.Folder == MailFolder.Inbox), GameSettings = Settings(),
    };

    private GameSettingsState Settings() => new() { HideHelmet = Me!.Settings[0], ListenToWhispers = Me.Settings[1], ListenToGroup = Me.Settings[2] };

    private static EntityAppeared Appearance(Character c) => new()
    {
        Serial = c.Serial, Name = c.Name, Position = new() { X = c.X, Y = c.Y }, Facing = c.Facing, Type = EntityType.Aisling, Aisling = Display(c), CurrentHp = c.Hp, MaxHp = c.MaxHp,
    };

    private static EntityAppeared GroundAppearance(Ground g) => new()
    {
        Serial = g.Serial, Name = g.Gold > 0 ? $"{g.Gold} gold" : g.Item.Name, Position = new() { X = g.X, Y = g.Y }, Type = g.Gold > 0 ? EntityType.Money : EntityType.Item, SpriteId = g.Item.Sprite,
    };

    private static InventorySlotAdded Slot(uint slot, Item i) => new() { Slot = slot, Name = i.Name, Count = i.Count, Sprite = i.Sprite, Stackable = true };

    private static (AbilityKind Kind, uint Id, string Name, uint Level, uint Cost, uint Heal)? Known(Character c, AbilityKind kind, uint id) =>
        c.Known.Contains((kind, id)) ? World.Abilities.First(a => a.Kind == kind && a.Id == id) : null;

    private IMessage? Snapshot(ViewKind kind)
    {
        var c = Me!;
        var mine = World.Abilities.Where(a => c.Known.Contains((a.Kind, a.Id))).ToList();
        return kind switch
        {
            ViewKind.Character => new CharacterSnapshot { WorldState = WorldState() },
            ViewKind.Stats => new StatsSnapshot { Attributes = Attributes() },
            ViewKind.Inventory => new InventorySnapshot { Slots = { c.Inventory.Select(kv => Slot(kv.Key, kv.Value)) } },
            ViewKind.Equipment => new EquipmentSnapshot { Slots = { c.Equipment.Select(kv => new EquipmentChanged { Slot = kv.Key, Name = kv.Value.Name, Sprite = kv.Value.Sprite }) } },
            ViewKind.Skills => new SkillsSnapshot { Slots = { mine.Where(a => a.Kind == AbilityKind.Skill).Select(a => new SkillAdded { AbilityId = a.Id, Name = a.Name, CooldownMs = a.Cost }) } },
            ViewKind.Spells => new SpellsSnapshot { Slots = { mine.Where(a => a.Kind == AbilityKind.Spell).Select(a =>
                new SpellAdded { AbilityId = a.Id, Name = a.Name, ManaCost = a.Cost, CastLines = 1, TargetType = SpellTargetType.NoTarget }) } },
            ViewKind.Viewport => new ViewportSnapshot { Entities = {
                c.MapId == 1 ? [new() { Serial = World.NpcSerial, Name = "Herbalist", Position = new() { X = World.NpcX, Y = World.NpcY }, Type = EntityType.Mundane, SpriteId = 7 }] : [],
                Near.Select(p => Appearance(p.Me!)), w.Ground.Where(g => g.MapId == c.MapId).Select(GroundAppearance) } },
            ViewKind.Effects => new EffectsSnapshot(),
            ViewKind.Casting => new CastingSnapshot { IsCasting = _chant > 0, LinesRemaining = _chant },
            ViewKind.Social => GroupState(),
            ViewKind.Status => new StatusIndicators(),
            ViewKind.Panels => Panels(),
            ViewKind.Quests => new QuestLog(),
            _ => null,
        };
    }

    // ---- world ----

    private void Chat(Channel channel, string text, IEnumerable<Player> to, bool shout = false, string toName = "")
    {
        ChatReceived Line() => new() { FromSerial = Me!.Serial, FromCharacter = Me.Name, Channel = channel, Text = text, Shout = shout, ToCharacter = toName };
        Send(Line());
        foreach (var p in to.Where(p => p != this && !p.Me!.Ignored.Contains(Me!.Name)).ToList()) p.Send(Line());
    }

    /// <summary>Stacks an item onto the same name or puts it in the first free slot; 0 when full.</summary>
    private uint Give(Item item)
    {
        var inv = Me!.Inventory;
        var slot = inv.FirstOrDefault(kv => kv.Value.Name == item.Name).Key;
        if (slot != 0) item = item with { Count = item.Count + inv[slot].Count };
        else slot = Enumerable.Range(1, 59).Select(i => (uint)i).FirstOrDefault(i => !inv.ContainsKey(i));
        if (slot != 0) Send(Slot(slot, inv[slot] = item));
        return slot;
    }

    private void Take(uint slot, uint count)
    {
        var inv = Me!.Inventory;
        if (inv[slot].Count > count) Send(Slot(slot, inv[slot] = inv[slot] with { Count = inv[slot].Count - count }));
        else if (inv.Remove(slot)) Send(new InventorySlotRemoved { Slot = slot });
    }

    private void Drop(uint slot, uint count, uint gold, Position? dest)
    {
        var c = Me!;
        var (x, y) = dest is null ? (c.X, c.Y) : (dest.X, dest.Y);
        var held = c.Inventory.GetValueOrDefault(slot);
        if (Fail(!InReach(c, x, y, 2) || (x, y) != (c.X, c.Y) && w.Blocked(c.MapId, x, y) || (held is null ? gold == 0 || gold > c.Gold : count > held.Count), "cannot drop that there")) return;
        var item = held is null ? new Item("Gold", 1, 140) : held with { Count = count == 0 ? held.Count : count };
        if (held is null) { c.Gold -= gold; Send(Attributes()); }
        else Take(slot, item.Count);
        var g = new Ground(w.NextSerial++, c.MapId, x, y, item, gold);
        w.Ground.Add(g);
        ToAll(() => GroundAppearance(g));
        Send(held is null ? new DropGoldResult() : new DropItemResult());
    }

    // ---- social ----

    private void Community(ClientMessage m, Character c)
    {
        List<string>? List(CommunityList l) => l == CommunityList.Friends ? c.Friends : l == CommunityList.Ignore ? c.Ignored : null;
        if (m.AddToCommunityList is { } add)
        {
            var who = w.Characters.GetValueOrDefault(add.TargetCharacter);
            if (Fail(List(add.List) is not { } list || who is null || who == c || list.Contains(who.Name), "cannot add that name")) return;
            List(add.List)!.Add(who!.Name);
        }
        if (m.RemoveFromCommunityList is { } rm
            && Fail(List(rm.List)?.RemoveAll(n => w.Characters.GetValueOrDefault(n)?.Serial == rm.TargetSerial) is null or 0, "not on that list")) return;
        if (m.SetCommunityListMode is { } mode)
        {
            if (Fail(List(mode.List) is null, "unknown list")) return;
            if (mode.List == CommunityList.Friends) c.FriendsAccount = mode.AccountLevel; else c.IgnoreAccount = mode.AccountLevel;
        }
        CommunityListEntry Entry(string n) => new() { Serial = w.Characters[n].Serial, Name = n, Class = CharacterClass.Peasant, Level = w.Characters[n].Level };
        Send(new CommunityListsState { FriendsAccountLevel = c.FriendsAccount, IgnoreAccountLevel = c.IgnoreAccount,
            Friends = { c.Friends.Where(w.Characters.ContainsKey).Select(Entry) }, Ignored = { c.Ignored.Where(w.Characters.ContainsKey).Select(Entry) } });
    }

    private GroupState GroupState() => new()
    {
        Open = Me!.GroupOpen, Synced = Group?.Synced ?? false, SyncLevel = Group?.Synced == true ? Group.Members.Min(p => p.Me!.Level) : 0,
        Members = { (Group?.Members ?? []).Select((p, i) => new GroupMember { Serial = p.Me!.Serial, Name = p.Me.Name, Class = CharacterClass.Peasant, Level = p.Me.Level,
            CurrentHp = p.Me.Hp, MaxHp = p.Me.MaxHp, CurrentMp = p.Me.Mp, MaxMp = p.Me.MaxMp, IsLeader = i == 0, IsSelf = p == this, AreaName = World.Map(p.Me.MapId).Name }) },
    };

    private static void GroupChanged(IEnumerable<Player> who) { foreach (var p in who.Where(p => p.Me is not null).ToList()) p.Send(p.GroupState(), null, ViewKind.Social); }

    private void LeaveGroup()
    {
        var g = Group!;
        g.Members.Remove(this);
        Group = null;
        var told = g.Members.Append(this).ToList();
        if (g.Members.Count == 1) { g.Members[0].Group = null; g.Members.Clear(); }
        GroupChanged(told);
    }

    /// <summary>Adding someone sends them an invitation; answering it joins the inviter's group.</summary>
    private void GroupRequest(ClientMessage m)
    {
        if (m.AddToGroup is { } add)
        {
            var t = w.BySerial(add.TargetSerial);
            if (Fail(t is null || t == this || t.Group is not null || !t.Me!.GroupOpen || Group?.Members.Count >= 6, "cannot invite that player")) return;
            w.Invites[++w.NextInvite] = (this, t!, DateTime.UtcNow);
            t!.Send(new DialogueInvite { InviteId = w.NextInvite, FromPlayer = Me!.Name, Subject = "Join my group?", ExpiresInMs = 30000 });
            Send(new AddToGroupResult());
        }
        else if (m.DialogueInviteResponse is { } r)
        {
            if (Fail(!w.Invites.Remove(r.InviteId, out var inv) || inv.To != this || DateTime.UtcNow - inv.At > TimeSpan.FromSeconds(30), "that invitation is gone")) return;
            Send(new DialogueInviteClosed { InviteId = r.InviteId });
            if (!r.Accept || inv.From.Me is null || Group is not null) { inv.From.Send(new ServerNotice { Text = $"{Me!.Name} declined." }); return; }
            Group = inv.From.Group ??= new Group { Members = { inv.From } };
            Group.Members.Add(this);
            GroupChanged(Group.Members);
        }
        else if (m.RemoveFromGroup is { } rm)
        {
            var gone = Group?.Members.FirstOrDefault(p => p.Me?.Serial == rm.TargetSerial);
            if (Fail(gone is null || gone != this && Group!.Members[0] != this, "cannot remove that member")) return;
            gone!.LeaveGroup();
            Send(new RemoveFromGroupResult());
        }
        else if (m.SetGroupOpen is { } open) Send(new SetGroupOpenResult { Open = Me!.GroupOpen = open.Open });
        else if (!Fail(Group is null, "you are not in a group"))
        {
            Group!.Synced = m.SetLevelSync.Synced;
            GroupChanged(Group.Members);
            Send(new SetLevelSyncResult { Synced = Group.Synced });
        }
    }

    // ---- trade ----

    private void CloseTrade(TradeCloseReason mine, TradeCloseReason theirs = 0)
    {
        if (Trade is not { } t) return;
        foreach (var p in t.Offers.Keys) p.Send(new TradeClosed { TradeId = t.Id, Reason = p == this || theirs == 0 ? mine : theirs });
        t.A.Trade = t.B.Trade = null;
    }

    private void TradeRequest(ClientMessage m, Character c)
    {
        if (m.RequestTrade is { } req)
        {
            var p = w.BySerial(req.TargetSerial);
            if (Fail(p is null || p == this || p.Me!.MapId != c.MapId || Trade is not null || p.Trade is not null, "cannot trade with that player now")) return;
            Trade = p!.Trade = new Trade { Id = ++w.NextTrade, A = this, B = p, Offers = { [this] = ([], 0, false), [p] = ([], 0, false) } };
        }
        var t = Trade;
        var offer = m.UpdateTradeOffer;
        if (Fail(t is null || t.Id != (offer?.TradeId ?? m.SetTradeAccepted?.TradeId ?? m.CancelTrade?.TradeId ?? t.Id), "no such trade")
            || Fail(offer is not null && (offer.Gold > c.Gold || offer.Items.Any(o => o.Quantity == 0 || o.Quantity > c.Inventory.GetValueOrDefault(o.InventorySlot)?.Count)), "not in your inventory")
            || Fail(m.SetTradeAccepted?.Revision is { } rev && rev != t!.Revision, "the offer changed")) return;
        Send(new TradeAck());
        if (m.CancelTrade is not null) { CloseTrade(TradeCloseReason.CancelledByYou, TradeCloseReason.CancelledByPartner); return; }
        if (offer is not null)
        {
            foreach (var p in t!.Offers.Keys.ToList()) t.Offers[p] = t.Offers[p] with { Accepted = false };
            t.Offers[this] = (offer.Items.ToList(), offer.Gold, false);
            t.Revision++;
        }
        if (m.SetTradeAccepted is { } acc) t!.Offers[this] = t.Offers[this] with { Accepted = acc.Accepted };
        var sides = t!.Offers.Keys.ToList();
        if (!t.Offers.Values.All(o => o.Accepted))
        {
            TradeParticipant Side(Player p) => new() { Serial = p.Me!.Serial, Name = p.Me.Name, Gold = t.Offers[p].Gold, Accepted = t.Offers[p].Accepted,
                Items = { t.Offers[p].Items.Select(o => new TradeOfferItem { Name = p.Me.Inventory[o.InventorySlot].Name, Sprite = p.Me.Inventory[o.InventorySlot].Sprite, Quantity = o.Quantity }) } };
            foreach (var p in sides) p.Send(new TradeSnapshot { TradeId = t.Id, Revision = t.Revision, You = Side(p), Them = Side(sides.First(o => o != p)), Stage = TradeStage.Pending });
            return;
        }
        var moves = sides.Select(p => (From: p, To: sides.First(o => o != p), Items: t.Offers[p].Items.Select(o => (o.InventorySlot, p.Me!.Inventory[o.InventorySlot] with { Count = o.Quantity })).ToList(), t.Offers[p].Gold)).ToList();
        foreach (var (from, to, items, gold) in moves)
        {
            foreach (var (slot, item) in items) { from.Take(slot, item.Count); to.Give(item); }
            (from.Me!.Gold, to.Me!.Gold) = (from.Me.Gold - gold, to.Me.Gold + gold);
        }
        foreach (var p in sides) p.Send(p.Attributes());
        CloseTrade(TradeCloseReason.Completed);
    }

    // ---- panels ----

    private static uint Capacity(PanelKind pane) => pane switch { PanelKind.Inventory => 59, PanelKind.SkillBook or PanelKind.SpellBook => 36, 0 => 0, _ => 12 };

    private string? NameOf(PanelRef r) => r.Kind switch
    {
        PanelRefKind.Skill or PanelRefKind.Spell => Known(Me!, r.Kind == PanelRefKind.Skill ? AbilityKind.Skill : AbilityKind.Spell, r.Id)?.Name,
        PanelRefKind.Item => Me!.Inventory.GetValueOrDefault(r.Id)?.Name,
        PanelRefKind.Equipment => Me!.Equipment.GetValueOrDefault(r.Id)?.Name,
        _ => $"Emote {r.Id}",
    };

    private PanelsSnapshot Panels() => new()
    {
        Panels = { Enum.GetValues<PanelKind>().Where(p => p != 0).Select(pane => new Panel { Pane = pane, Capacity = Capacity(pane),
            Cells = { Me!.Panels.Where(kv => kv.Key.Pane == pane && NameOf(kv.Value) is not null).OrderBy(kv => kv.Key.Slot)
                .Select(kv => new PanelCell { Slot = kv.Key.Slot, Reference = kv.Value, Name = NameOf(kv.Value) }) } }) },
    };

    private void PanelEdit(ClientMessage m, Dictionary<(PanelKind, uint), PanelRef> p)
    {
        PanelRef? moving = null;
        if (m.PlacePanelSlot is { } place)
        {
            if (Fail(place.Slot >= Capacity(place.Pane) || place.Reference is null || NameOf(place.Reference) is null, "cannot place that there")) return;
            p[(place.Pane, place.Slot)] = place.Reference!;
        }
        else if (m.MoveSlot is { } mv)
        {
            if (Fail(mv.SlotDest >= Capacity(mv.Pane) || !p.Remove((mv.Pane, mv.SlotSrc), out moving), "nothing to move")) return;
            if (p.Remove((mv.Pane, mv.SlotDest), out var swapped)) p[(mv.Pane, mv.SlotSrc)] = swapped;
            p[(mv.Pane, mv.SlotDest)] = moving!;
        }
        else if (Fail(!p.Remove((m.ClearPanelSlot.Pane, m.ClearPanelSlot.Slot)), "slot already empty")) return;
        Send(Panels(), null, ViewKind.Panels);
        Send(m.PlacePanelSlot is not null ? new PlacePanelSlotResult() : m.MoveSlot is not null ? new MoveSlotResult() : new ClearPanelSlotResult());
    }

    // ---- dialogue with the herbalist ----

    private void Screen(string node, string body, params (string Id, string Label)[] options)
    {
        _node = node;
        Send(new DialogueScreen { ScreenToken = ++_screen, ConversationId = _talk, Body = body, Chrome = { ChromeAction.Close },
            Npc = new() { Id = World.NpcSerial, Name = "Herbalist", Sprite = new() { Kind = SpriteKind.Npc, Id = 7 } },
            TextChoice = new() { Options = { options.Select((o, i) => new Option { Id = o.Id, Label = o.Label, Hotkey = (uint)i + 1 }) } } });
    }

    private void Top() => Screen("top", $"Good day, {Me!.Name}. I tend the herbs of {World.Map(1).Name}.",
        [("herbs", "Tell me about herbs"), .. Me.GotApple ? Array.Empty<(string, string)>() : [("apple", "May I have an apple?")], ("bye", "Farewell")]);

    private void Dialogue(ClientMessage m, Character c)
    {
        if (m.OpenDialogue is { } open)
        {
            if (Fail(open.NpcSerial != World.NpcSerial || c.MapId != 1 || !InReach(c, World.NpcX, World.NpcY, 3), "nobody to talk to there", Verb.OpenDialogue)) return;
            _talk++;
            Top();
            return;
        }
        var r = m.DialogueResponse;
        if (Fail(_node is null || r.ScreenToken != _screen, "that screen is no longer open", Verb.DialogueChoice)) return;
        var choice = r.SelectionCase == DialogueResponse.SelectionOneofCase.ChromeAction ? "bye" : r.OptionId;
        if (choice == "herbs" && _node == "top") Screen("herbs", $"An apple a day keeps you well. You have {c.Hp} of {c.MaxHp} health.", ("top", "Back"), ("bye", "Farewell"));
        else if (choice == "top" && _node == "herbs") Top();
        else if (choice == "bye" || choice == "apple" && _node == "top" && !c.GotApple)
        {
            c.GotApple |= choice == "apple" && Give(new("Apple", 1, 72)) != 0;
            _node = null;
            Send(new DialogueClose { Reason = choice == "bye" ? CloseReason.Cancelled : CloseReason.Completed, ConversationId = _talk });
        }
        else Fail(true, "not a choice on this screen", Verb.DialogueChoice);
    }
}
