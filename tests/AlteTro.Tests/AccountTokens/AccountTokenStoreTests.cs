using AlteTro.AccountTokens;

namespace AlteTro.Tests.AccountTokens;

public sealed class AccountTokenStoreTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    private AccountTokenStore Store() => new(Path.Combine(_dir, AccountTokenPaths.FileName),
        new MachineKeyTokenProtector(Enumerable.Repeat((byte)7, 32).ToArray(), [1, 2, 3], "player"));

    public void Dispose() => Directory.Delete(_dir, recursive: true);

    [Fact]
    public void WrittenTokenReadsBackEncryptedAndDeleteForgetsIt()
    {
        var store = Store();
        store.Write(" refresh-123 ");
        Assert.DoesNotContain("refresh-123", File.ReadAllText(store.FilePath));
        Assert.Equal("refresh-123", store.Read());
        store.Delete();
        Assert.Throws<AccountTokenUnavailableException>(store.Read);
    }

    [Fact]
    public void LegacyPlainFileIsMigratedThenRemoved()
    {
        var legacy = AccountTokenPaths.LegacyTokenFilePath(_dir);
        File.WriteAllText(legacy, "legacy-token\n");
        var store = Store();
        Assert.True(store.MigrateFrom(legacy));
        Assert.False(File.Exists(legacy));
        Assert.Equal("legacy-token", store.Read());
    }

    [Theory]
    [InlineData("flip")]
    [InlineData("not-base64")]
    public void CorruptFileReadsAsUnreadable(string damage)
    {
        var store = Store();
        store.Write("refresh-123");
        var text = File.ReadAllText(store.FilePath);
        var at = text.IndexOf("LRTK2:", StringComparison.Ordinal) + 10;
        if (damage == "flip")
            File.WriteAllText(store.FilePath, text[..at] + (text[at] == 'A' ? 'B' : 'A') + text[(at + 1)..]);
        if (damage == "not-base64")
            File.WriteAllText(store.FilePath, text[..at] + "%" + text[(at + 1)..]);
        Assert.Throws<AccountTokenUnreadableException>(store.Read);
    }
}
