/*
 * Covers how launcher failures are sorted into kinds: a held install lock, IO errors graded by
 * their result code even when wrapped, which player-facing errors end the session, how error
 * references are built, and when a client exit counts as a failed start. Each test calls the core
 * types directly with small inputs and checks the kind, flag or reference they produce.
 */
using AlteTro.Launcher.Core;

namespace AlteTro.Tests.LauncherCore;

public class FailureHandlingTests
{
    /// <summary>
    /// Discards every message, so lock waits produce no output during tests.
    /// </summary>
    private sealed class SilentReporter : IProgressReporter
    {
        public void Info(string message) { }
        public void Warn(string message) { }
        public void Error(string message) { }
    }

    [Fact]
    public async Task A_held_install_lock_is_waited_on_as_files_in_use()
    {
        var dir = Directory.CreateTempSubdirectory("lock-").FullName;
        // The first lock stays held for the whole test through the using declaration.
        using var first = await InstallLock.AcquireAsync(dir, TimeSpan.Zero, new SilentReporter());

        // A second acquire on the same directory waits 300 ms, then fails as files in use rather
        // than hanging.
        var refused = await Assert.ThrowsAsync<ContentPreparationException>(
            () => InstallLock.AcquireAsync(dir, TimeSpan.FromMilliseconds(300), new SilentReporter()));

        Assert.Equal(FailureKind.FilesInUse, refused.Kind);
    }

    [Theory]
    [InlineData(0xB, FailureKind.FilesInUse)]
    [InlineData(unchecked((int)0x80070020), FailureKind.FilesInUse)]
    [InlineData(28, FailureKind.DiskFull)]
    [InlineData(5, FailureKind.Unexpected)]
    public void IO_errors_are_graded_by_their_code(int hresult, FailureKind expected)
    {
        Assert.Equal(expected, FailureClassifier.Classify(new IOException("x", hresult)));
        // The same code wrapped inside another exception must grade the same, so classification
        // reaches the inner IO error.
        Assert.Equal(expected, FailureClassifier.Classify(new InvalidOperationException("wrapped", new IOException("x", hresult))));
    }

    [Fact]
    public void Only_an_ended_session_is_terminal_unless_the_caller_says_so()
    {
        var code = new ErrorCode("T1");

        // An expired session is terminal by itself; an incomplete sign-out is not.
        Assert.True(PlayerFacingError.Of(FailureKind.SessionExpired, code, "d").Terminal);
        Assert.False(PlayerFacingError.Of(FailureKind.SignOutIncomplete, code, "d").Terminal);
        // From takes the terminal flag from the caller and still derives the kind from the
        // exception type.
        var fromException = PlayerFacingError.From(new UnauthorizedAccessException("no"), code, terminal: false);
        Assert.False(fromException.Terminal);
        Assert.Equal(FailureKind.PermissionDenied, fromException.Kind);
        Assert.True(PlayerFacingError.From(new Exception("boom"), code, terminal: true).Terminal);
    }

    [Fact]
    public void Each_error_gets_its_own_reference_led_by_the_site_code()
    {
        var first = PlayerFacingError.Of(FailureKind.Unexpected, new ErrorCode("T1"), "d");
        var second = PlayerFacingError.Of(FailureKind.Unexpected, new ErrorCode("T1"), "d");

        Assert.StartsWith("T1-", first.Reference);
        // Two errors with the same code and text still get different references, so each one can
        // be told apart.
        Assert.NotEqual(first.Reference, second.Reference);
    }

    /// <summary>
    /// Exit code 1 or no exit code within 5 seconds counts as a failed start; a clean exit, or a
    /// run of 600 seconds, does not.
    /// </summary>
    [Theory]
    [InlineData(1, 5, true)]
    [InlineData(null, 5, true)]
    [InlineData(0, 5, false)]
    [InlineData(1, 600, false)]
    public void A_quick_unclean_exit_is_a_startup_failure(int? exitCode, int seconds, bool expected)
        => Assert.Equal(expected, ClientExitReport.LooksLikeStartupFailure(exitCode, TimeSpan.FromSeconds(seconds)));
}
