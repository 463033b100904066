/*
 * Exception carrying the asset kind and numeric id of an asset that could not be found; both
 * values are also formatted into the message.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Assets;

public sealed class AssetNotFoundException : Exception
{
    public AssetKind Kind { get; }
    public uint AssetId { get; }

    public AssetNotFoundException(AssetKind kind, uint assetId)
        : base($"Asset not found: kind={kind} id={assetId}")
    {
        Kind = kind;
        AssetId = assetId;
    }
}
