/*
 * Pairs an entity serial with its type, compared by both values.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

public readonly record struct ClickableHit(uint Serial, EntityType Type);
