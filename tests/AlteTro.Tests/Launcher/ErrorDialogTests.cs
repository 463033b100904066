/*
 * Tests the error dialog's copy-details command. It must save a report file named after the
 * error's reference and put exactly the same text on the clipboard. The report carries the
 * reference, the failure headline and the last 60 lines of the log. The dialog's file locations
 * and clipboard are redirected to a temporary directory and a captured string.
 */
using AlteTro.Launcher.Core;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Tests.Launcher;

[Collection("Launcher")]
public class ErrorDialogTests
{
    [Fact]
    public Task Copy_details_saves_and_copies_a_report_with_the_log_tail() => LauncherUi.Run(async () =>
    {
        var dir = Directory.CreateTempSubdirectory("errdlg-").FullName;
        var log = Path.Combine(dir, "application.log");
        File.WriteAllLines(log, Enumerable.Range(1, 70).Select(i => $"line {i:00}"));
        var dialog = ErrorDialogViewModel.Instance;
        // The singleton dialog is reset before its hooks are replaced, and reset again at the end
        // for the tests that follow.
        dialog.ResetForTests();
        dialog.ReportDirectory = () => dir;
        dialog.LogFilePath = () => log;
        string? clipboard = null;
        dialog.ClipboardWriter = text => { clipboard = text; return Task.CompletedTask; };
        var error = PlayerFacingError.Of(FailureKind.ServerUnavailable, new ErrorCode("T9"), "HttpRequestException: refused");

        await dialog.ShowAsync(error);
        await dialog.CopyDetailsCommand.ExecuteAsync(null);

        Assert.Equal("Copied", dialog.CopyLabel);
        // The clipboard text must match the saved report file named error-{Reference}.txt exactly.
        Assert.Equal(File.ReadAllText(Path.Combine(dir, $"error-{error.Reference}.txt")), clipboard);
        Assert.Contains(error.Reference, clipboard);
        Assert.Contains(FailureCopy.HeadlineFor(FailureKind.ServerUnavailable), clipboard);
        Assert.Contains("line 70", clipboard);
        Assert.Contains("line 11", clipboard);
        Assert.DoesNotContain("line 10", clipboard);
        dialog.ResetForTests();
    });
}
