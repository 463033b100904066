/*
 * Holds a fixed set of ten trimmed macro strings and converts them to and from a plain string
 * array for storage. Out-of-range indexes are ignored on write and read back as empty.
 */
namespace AlteTro.Client.Core.Macros;

/// <summary>
/// The macro slot strings as plain data, independent of whichever dialog hosts them.
/// </summary>
public sealed class MacrosModel
{
    public const int SlotCount = 10;

    private readonly string[] _slots;

    public MacrosModel()
    {
        _slots = new string[SlotCount];
        for (int i = 0; i < SlotCount; i++)
        {
            _slots[i] = string.Empty;
        }
    }

    public string this[int index] => InBounds(index) ? _slots[index] : string.Empty;

    public void Set(int index, string value)
    {
        if (InBounds(index))
        {
            // Null or whitespace-only input stores an empty string; for example "  heal  " is
            // stored as "heal".
            _slots[index] = string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
        }
    }

    public string[] ToStrings() => _slots.ToArray();

    public static MacrosModel FromStrings(IReadOnlyList<string> raw)
    {
        MacrosModel model = new();
        // Entries past SlotCount are dropped, and slots with no entry stay empty.
        int count = Math.Min(raw.Count, SlotCount);
        for (int i = 0; i < count; i++)
        {
            model.Set(i, raw[i]);
        }

        return model;
    }

    private static bool InBounds(int index) => index >= 0 && index < SlotCount;
}
