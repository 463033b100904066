/*
 * Declares the cases of the ServerEvent payload oneof, so code can switch on which server message
 * an event carries, and holds the static parser that builds empty ServerEvent instances for
 * Google.Protobuf to fill while decoding.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace AlteTro.Networking.Protocol;

public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
    , pb::IBufferMessage
{
    /// <summary>
    /// Each parse starts from a fresh instance made by this factory, so decoded events share no
    /// instance.
    /// </summary>
    private static readonly pb::MessageParser<ServerEvent> _parser = new pb::MessageParser<ServerEvent>(() => new ServerEvent());

    /// <summary>
    /// In Google.Protobuf each oneof case's value equals that payload's field number in the .proto,
    /// so these numbers must match the wire format and must not be renumbered; values run 10 to 15
    /// and 100 to 197, members are not listed in numeric order, and no member uses 139, 149 through
    /// 151, or 177.
    /// </summary>
    public enum PayloadOneofCase
    {
        /// <summary>
        /// None is what an event reports when no payload field is set, such as an empty message.
        /// </summary>
        None = 0,
        Pong = 10,
        HelloAccepted = 11,
        CommandRejected = 12,
        ServerNotice = 13,
        Disconnected = 14,
        OutdatedClientError = 15,
        LoginResult = 100,
        WorldState = 101,
        EntityMoved = 102,
        ChatReceived = 103,
        Attributes = 104,
        EntityTurned = 105,
        HealthBar = 106,
        EntityAppeared = 107,
        EntityDisappeared = 108,
        Animation = 109,
        EntityBodyAnimation = 110,
        Effect = 111,
        CastingCancelled = 112,
        MapChanged = 113,
        InventorySlotAdded = 114,
        InventorySlotRemoved = 115,
        SkillAdded = 116,
        SkillRemoved = 117,
        SpellAdded = 118,
        SpellRemoved = 119,
        EquipmentChanged = 120,
        SkillCooldown = 121,
        SpellCooldown = 122,
        PickupResult = 123,
        DropItemResult = 124,
        UseItemResult = 125,
        EmotePlayed = 126,
        VisibleEntities = 127,
        SoundEffect = 128,
        BackgroundMusic = 129,
        UseSkillResult = 130,
        BeginChantResult = 131,
        UseSpellResult = 132,
        ProfileResponse = 133,
        ResumeAccepted = 134,
        ResumeRejected = 135,
        AssailResult = 136,
        DialogueScreen = 137,
        DialogueClose = 138,
        /// <summary>
        /// DialogueInvite and DialogueInviteClosed use 195 and 196 though listed beside the
        /// dialogue cases at 137 and 138; the value, not the position, decides the match.
        /// </summary>
        DialogueInvite = 195,
        DialogueInviteClosed = 196,
        CharacterSnapshot = 140,
        StatsSnapshot = 141,
        InventorySnapshot = 142,
        EquipmentSnapshot = 143,
        SkillsSnapshot = 144,
        SpellsSnapshot = 145,
        ViewportSnapshot = 146,
        EffectsSnapshot = 147,
        CastingSnapshot = 148,
        UnequipResult = 152,
        LegendResponse = 153,
        RaiseStatResult = 154,
        GroupState = 155,
        AddToGroupResult = 156,
        RemoveFromGroupResult = 157,
        SetGroupOpenResult = 158,
        /// <summary>
        /// SetLevelSyncResult likewise sits among the group cases but carries 197, the highest
        /// value here.
        /// </summary>
        SetLevelSyncResult = 197,
        WorldMapOpened = 159,
        WorldMapTravelResult = 160,
        ChangePasswordResult = 161,
        CreateCharacterResult = 162,
        ListCharactersResult = 182,
        DeleteCharacterResult = 187,
        OnlinePlayersList = 163,
        StatusIndicators = 164,
        LearnableAbilitiesResponse = 165,
        MailboxResponse = 166,
        ReadMailResponse = 167,
        SendMailResult = 168,
        DeleteMailResult = 169,
        CurseEnabled = 170,
        CurseDisabled = 171,
        ElementIdentified = 172,
        ElementCleared = 173,
        ServerWindow = 174,
        DropGoldResult = 175,
        DamageNumber = 176,
        TradeAck = 178,
        TradeSnapshot = 179,
        TradeClosed = 180,
        GameSettingsState = 181,
        CommunityListsState = 183,
        SyncAck = 184,
        SweepAck = 185,
        HelpNotification = 186,
        PanelsSnapshot = 188,
        PlacePanelSlotResult = 189,
        MoveSlotResult = 190,
        ClearPanelSlotResult = 191,
        QuestLog = 192,
        QuestProgress = 193,
        AchievementUnlocked = 194,
    }
}
