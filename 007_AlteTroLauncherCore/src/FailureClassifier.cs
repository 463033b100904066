using System.Net.Http;
using System.Net.Sockets;

namespace AlteTro.Launcher.Core;

/// <summary>Grades an exception into the <see cref="FailureKind"/> that decides retry and player copy.</summary>
public static class FailureClassifier
{
    // Windows ERROR_SHARING_VIOLATION / ERROR_LOCK_VIOLATION, and the errno (EWOULDBLOCK = 0xB) .NET
    // puts in HResult when flock finds the file held by another process on Linux and macOS.
    private const int SharingViolation = unchecked((int)0x80070020);
    private const int LockViolation = unchecked((int)0x80070021);
    private const int UnixWouldBlock = 0xB;

    // Windows ERROR_HANDLE_DISK_FULL / ERROR_DISK_FULL, and errno ENOSPC / EDQUOT.
    private const int HandleDiskFull = unchecked((int)0x80070027);
    private const int DiskFull = unchecked((int)0x80070070);
    private const int UnixNoSpace = 28;
    private const int UnixQuota = 122;

    public static FailureKind Classify(Exception ex) => ex switch
    {
        IClassifiedFailure classified => classified.Kind,
        UnauthorizedAccessException => FailureKind.PermissionDenied,
        HttpRequestException { HttpRequestError: HttpRequestError.NameResolutionError } => FailureKind.NoConnection,
        HttpRequestException => FailureKind.ServerUnavailable,
        SocketException { SocketErrorCode: SocketError.NetworkUnreachable or SocketError.HostUnreachable or SocketError.HostNotFound }
            => FailureKind.NoConnection,
        SocketException or TimeoutException or TaskCanceledException => FailureKind.ServerUnavailable,
        IOException { HResult: SharingViolation or LockViolation or UnixWouldBlock } => FailureKind.FilesInUse,
        IOException { HResult: HandleDiskFull or DiskFull or UnixNoSpace or UnixQuota } => FailureKind.DiskFull,
        _ when ex.InnerException is { } inner => Classify(inner),
        _ => FailureKind.Unexpected,
    };
}
