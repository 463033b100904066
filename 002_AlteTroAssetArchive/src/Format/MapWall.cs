namespace AlteTro.AssetArchive.Format;

/// <summary>
/// One segment of a directional wall between two tile cells, from <c>Ax/Ay</c> to <c>Bx/By</c>.
/// Nothing here validates the relation between the two cells.
/// </summary>
public readonly record struct MapWall(ushort Ax, ushort Ay, ushort Bx, ushort By);
