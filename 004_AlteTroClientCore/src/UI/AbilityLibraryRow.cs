namespace AlteTro.Client.Core.UI;

/***
The display data for one row of the ability library, derived from the
ability definition.
***/
public readonly record struct AbilityLibraryRow(uint AbilityId, string Name, uint Sprite, bool Placed, bool Locked = false, string StandInFor = "");
