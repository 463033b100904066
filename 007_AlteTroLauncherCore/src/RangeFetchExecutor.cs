using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using AlteTro.AssetArchive.Sync;

namespace AlteTro.Launcher.Core;

/// <summary>
/// Executes an <see cref="ArchiveDiffPlan"/> by pulling every missing payload blob out of
/// the remote (hosted) archive with HTTP Range requests, and feeding the bytes into the
/// <em>local</em> builder archive.
/// </summary>
/// <remarks>
/// <para>
/// Every blob the plan lists as missing is downloaded once and written into the
/// <see cref="IncrementalArchiveBuilder"/>; blobs the builder already holds are skipped.
/// </para>
/// <para>
/// Coalescing: side-by-side missing blobs are grouped into a single Range GET to amortise
/// request overhead. The gap threshold is the layout's <c>MerkleLeafSize</c> — anything
/// wider than a leaf is fetched as its own GET so the server does not ship dead bytes.
/// </para>
/// </remarks>
public static class RangeFetchExecutor
{
    /// <summary>
    /// The ceiling on simultaneous in-flight Range GETs from one run.
    /// </summary>
    public const int MaxConcurrentRequests = 16;

    /// <summary>
    /// Minimum accumulated byte delta between two consecutive
    /// <see cref="IProgressReporter.Progress"/> calls. Per-read reporting would flood every
    /// subscriber; a 4 MiB floor keeps the event stream to a handful of hops per archive
    /// while still showing steady movement on a slow residential link.
    /// </summary>
    private const long ProgressReportIntervalBytes = 4L << 20;

    /// <summary>
    /// Plan the Range GETs that will satisfy every missing blob in
    /// <paramref name="plan"/>. Exposed so tests can inspect the chunking without
    /// driving HTTP.
    /// </summary>
    public static IReadOnlyList<RangeGroup> PlanRanges(ArchiveDiffPlan plan)
    {
        // Checked conversions throw OverflowException for a header offset that does not fit in a
        // long. That exception is not classified as transient, so the run fails without retrying.
        var payloadOffset = checked((long)plan.Target.Header.PayloadOffset);
        var leafSize = (long)plan.Target.Header.MerkleLeafSize;
        var groups = new List<RangeGroup>();
        List<MissingBlob>? current = null;
        long currentStart = 0;
        long currentEnd = 0;
        foreach (var blob in plan.Missing)
        {
            if (blob.OnDiskLength == 0)
            {
                // These blobs are covered by the zero-byte markers written in ExecuteAsync, so
                // leaving them out of every group is deliberate.
                continue; // Zero-length blobs need no payload fetch.
            }
            var blobAbs = checked((long)blob.TargetPayloadOffset);
            var blobEnd = blobAbs + blob.OnDiskLength;
            // For the first blob the gap is 0, but coalesce stays false because there is no open
            // group yet.
            var gap = current is null ? 0L : blobAbs - currentEnd;
            // A gap narrower than one Merkle leaf is fetched and thrown away rather than paid for
            // with a new request. With a 64 KiB leaf, a blob ending at 1000 and the next starting
            // at 5096 share one GET and waste 4096 bytes. A 64 KiB gap or wider starts a new
            // group.
            var coalesce = current is not null && gap < leafSize;
            if (coalesce)
            {
                current!.Add(blob);
                currentEnd = blobEnd;
                continue;
            }
            if (current is not null)
            {
                // The end is inclusive to match the HTTP Range header. A group starting at payload
                // offset 100 with 50 bytes becomes bytes=(PayloadOffset+100)-(PayloadOffset+149).
                groups.Add(new RangeGroup(payloadOffset + currentStart, payloadOffset + currentEnd - 1, current));
            }
            current = [blob];
            currentStart = blobAbs;
            currentEnd = blobEnd;
        }
        if (current is not null)
        {
            groups.Add(new RangeGroup(payloadOffset + currentStart, payloadOffset + currentEnd - 1, current));
        }
        return groups;
    }

    /// <summary>
    /// Fetch every missing blob of <paramref name="plan"/> from
    /// <paramref name="archiveUrl"/> and write each into <paramref name="builder"/>'s
    /// payload blob store. Zero-length missing blobs get a zero-byte marker written
    /// without any request.
    /// </summary>
    /// <returns>The aggregate of requests issued and bytes fetched.</returns>
    /// <exception cref="InvalidDataException">A response body was truncated or its blobs came back out of order.</exception>
    /// <exception cref="InvalidOperationException">The planned or streamed download exceeds <paramref name="maxFetchBytes"/>.</exception>
    public static async Task<RangeFetchResult> ExecuteAsync(
        ArchiveDiffPlan plan,
        Uri archiveUrl,
        HttpClient http,
        IncrementalArchiveBuilder builder,
        long maxFetchBytes,
        IProgressReporter reporter,
        CancellationToken ct = default,
        RangeFetchOptions? options = null)
    {
        options ??= RangeFetchOptions.Default;
        var payloadOffset = checked((long)plan.Target.Header.PayloadOffset);
        // One writer at a time. Parallel groups and the marker loop all funnel builder writes
        // through this single semaphore.
        var writeLock = new SemaphoreSlim(1, 1);

        // Zero-length blobs need no Range GET: write a zero-byte marker for every one the
        // builder does not hold yet. This runs even when no blob needs a fetch.
        foreach (var blob in plan.Missing)
        {
            if (blob.OnDiskLength != 0)
            {
                continue;
            }
            if (!builder.IsBlobSatisfied(blob.BlobHash))
            {
                await writeLock.WaitAsync(ct).ConfigureAwait(false);
                try
                {
                    // The marker is written under the same lock so the builder sees one write at a
                    // time even here.
                    await builder.WriteMissingAsync(blob.BlobHash, Stream.Null, 0, ct).ConfigureAwait(false);
                }
                finally
                {
                    writeLock.Release();
                }
            }
        }

        var groups = PlanRanges(plan);

        // Quota is a budget, checked BEFORE any bytes move: a plan that cannot fit fails
        // here, not after downloading up to the cap.
        var plannedFetch = 0L;
        foreach (var g in groups)
        {
            // Checked so an absurd plan throws OverflowException instead of wrapping to a small
            // total that would slip under the quota.
            plannedFetch = checked(plannedFetch + g.Length);
        }
        // Marker writes have already happened at this point, but no HTTP request has been sent
        // yet.
        if (plannedFetch > maxFetchBytes)
        {
            throw new FetchQuotaException(
                $"Range-fetch aborted: planned download of {plannedFetch} byte(s) exceeds the "
                + $"{maxFetchBytes}-byte quota. Refusing to fetch — the hosted archive or plan "
                + $"is inconsistent with the signed skeleton.");
        }
        // An empty plan returns before any progress event or Info line is emitted.
        if (groups.Count == 0)
        {
            return new RangeFetchResult(0, 0);
        }

        //   wireBytes       — every byte the host actually sent; enforces the quota.
        //   bytesFetched    — bytes read by successful attempts; the reported total.
        //   lastReportedBytes — coalescing sentinel for progress events (4 MiB floor,
        //                     so the event stream stays a handful of hops per archive).
        var wireBytes = 0L;
        var bytesFetched = 0L;
        var lastReportedBytes = 0L;
        void AccountWireBytes(int n)
        {
            // Interlocked because up to MaxConcurrentRequests workers account concurrently. The
            // total counts retried bytes and skipped prefixes too, so it can pass plannedFetch.
            var total = Interlocked.Add(ref wireBytes, n);
            if (total > maxFetchBytes)
            {
                // FetchQuotaException is not in the transient list, so this ends the whole run
                // instead of retrying the group.
                throw new FetchQuotaException(QuotaMessage(maxFetchBytes));
            }
            ReportProgress(total);
        }
        void ReportProgress(long total)
        {
            // Clamp to the plan's own denominator so the reported position never
            // overshoots the total.
            var last = Interlocked.Read(ref lastReportedBytes);
            if (total - last < ProgressReportIntervalBytes)
            {
                return;
            }
            // Compare-and-swap lets exactly one worker report a given 4 MiB window; losers just
            // return.
            if (Interlocked.CompareExchange(ref lastReportedBytes, total, last) != last)
            {
                return; // Another worker won this reporting window.
            }
            // Wire bytes may exceed the planned total because of retries or a 200 full body, hence
            // the Math.Min.
            reporter.Progress("download", Math.Min(total, plannedFetch), plannedFetch);
        }

        reporter.Info(
            $"range-fetch: {groups.Count} request(s) for {plan.Missing.Count} missing blob(s) "
            + $"({plannedFetch / (1L << 20)} MB, parallelism {MaxConcurrentRequests})…");
        reporter.Progress("download", 0, plannedFetch);
        var parallel = new ParallelOptions
        {
            MaxDegreeOfParallelism = MaxConcurrentRequests,
            CancellationToken = ct,
        };
        await Parallel.ForEachAsync(
            groups,
            parallel,
            async (group, token) =>
            {
                await FetchGroupAsync(
                        group,
                        payloadOffset,
                        archiveUrl,
                        http,
                        builder,
                        writeLock,
                        AccountWireBytes,
                        total => Interlocked.Add(ref bytesFetched, total),
                        options,
                        reporter,
                        token)
                    .ConfigureAwait(false);
            }).ConfigureAwait(false);
        // Emitted unconditionally, because throttling may have swallowed the last partial step.
        reporter.Progress("download", plannedFetch, plannedFetch);
        // RequestCount is the number of groups. BytesFetched includes gap bytes read inside each
        // successful attempt.
        return new RangeFetchResult(groups.Count, Interlocked.Read(ref bytesFetched));
    }

    private static async Task FetchGroupAsync(
        RangeGroup group,
        long payloadOffset,
        Uri archiveUrl,
        HttpClient http,
        IncrementalArchiveBuilder builder,
        SemaphoreSlim writeLock,
        Action<int> accountWireBytes,
        Action<long> commitFetched,
        RangeFetchOptions options,
        IProgressReporter reporter,
        CancellationToken ct)
    {
        // The loop exits only by returning or by an exception the filter below declines, which
        // then propagates unchanged.
        for (var attempt = 1; ; attempt++)
        {
            ct.ThrowIfCancellationRequested();
            try
            {
                await FetchGroupOnceAsync(
                        group,
                        payloadOffset,
                        archiveUrl,
                        http,
                        builder,
                        writeLock,
                        accountWireBytes,
                        commitFetched,
                        options,
                        ct)
                    .ConfigureAwait(false);
                return;
            }
            catch (Exception ex) when (attempt < options.MaxAttempts && IsTransient(ex, ct))
            {
                var delay = Backoff(options, attempt);
                reporter.Warn(
                    $"range-fetch group bytes={group.FileStart}-{group.FileEndInclusive} "
                    + $"attempt {attempt}/{options.MaxAttempts} failed "
                    + $"({ex.GetType().Name}: {ex.Message}); retrying in {delay.TotalMilliseconds:F0} ms.");
                // Cancelling ct during the wait throws out of the loop rather than starting
                // another attempt.
                await options.Delay(delay, ct).ConfigureAwait(false);
            }
        }
    }

    private static async Task FetchGroupOnceAsync(
        RangeGroup group,
        long payloadOffset,
        Uri archiveUrl,
        HttpClient http,
        IncrementalArchiveBuilder builder,
        SemaphoreSlim writeLock,
        Action<int> accountWireBytes,
        Action<long> commitFetched,
        RangeFetchOptions options,
        CancellationToken ct)
    {
        // Watchdog: the linked CTS is cancelled when no chunk has arrived within
        // IdleTimeout. The timer is RE-ARMED on every received chunk below, so only a
        // full window of dead air trips it.
        using var idleCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // The idle token also covers SendAsync, so a host that never sends headers trips the
        // watchdog too.
        idleCts.CancelAfter(options.IdleTimeout);
        var token = idleCts.Token;

        // Bytes read in THIS attempt. They are committed to the run total only when the
        // attempt succeeds, so a failed attempt is not counted again after a retry.
        var attemptFetched = 0L;

        Action<int> account = n =>
        {
            // This is a plain add because one attempt reads its body sequentially. Only the shared
            // run counters need Interlocked.
            attemptFetched += n;
            accountWireBytes(n);
            idleCts.CancelAfter(options.IdleTimeout);
        };

        using var req = new HttpRequestMessage(HttpMethod.Get, archiveUrl);
        req.Headers.Range = new RangeHeaderValue(group.FileStart, group.FileEndInclusive);
        // ResponseHeadersRead streams the body instead of buffering it, so the quota and watchdog
        // act per chunk.
        using var resp = await http
            .SendAsync(req, HttpCompletionOption.ResponseHeadersRead, token)
            .ConfigureAwait(false);
        long bodyStart;
        if (resp.StatusCode == HttpStatusCode.PartialContent)
        {
            // The body is read as starting at the first requested byte.
            bodyStart = group.FileStart;
        }
        else if (resp.StatusCode == HttpStatusCode.OK)
        {
            // Server ignored the Range header and sent the whole file. The prefix is
            // skipped below, and wire-byte accounting still enforces the quota.
            bodyStart = 0;
        }
        else
        {
            // Rate limiting, timeouts, and 5xx are worth another pass; 404/403/401
            // mean the archive or object is genuinely unavailable and retrying only
            // wastes the run — classify them Permanent.
            if (IsTransientStatus(resp.StatusCode))
            {
                throw new TransientFetchException(
                    $"Range GET {archiveUrl} bytes={group.FileStart}-{group.FileEndInclusive} returned "
                    + $"transient {(int)resp.StatusCode} {resp.StatusCode}.");
            }
            throw new PermanentFetchException(
                $"Range GET {archiveUrl} bytes={group.FileStart}-{group.FileEndInclusive} returned {(int)resp.StatusCode} {resp.StatusCode}; expected 206 (or 200 full body).");
        }

        var body = await resp.Content.ReadAsStreamAsync(token).ConfigureAwait(false);
        try
        {
            var scratch = new byte[81920];
            var pos = bodyStart;
            foreach (var blob in group.Blobs)
            {
                var blobAbs = payloadOffset + checked((long)blob.TargetPayloadOffset);
                var skip = blobAbs - pos;
                // A negative skip means group blobs are not in ascending offset order or overlap.
                if (skip < 0)
                {
                    throw new InvalidDataException(
                        $"Range response out of order: at file offset {pos} but blob wants {blobAbs}.");
                }
                await SkipAsync(body, skip, scratch, account, token).ConfigureAwait(false);
                pos = blobAbs;
                // Checked, so a blob of 2 GiB or more throws OverflowException, which is not
                // retried.
                var buf = new byte[checked((int)blob.OnDiskLength)];
                await ReadExactAsync(body, buf, account, token).ConfigureAwait(false);
                pos += buf.Length;

                // The lock wait uses the caller's token, not the idle token.
                await writeLock.WaitAsync(ct).ConfigureAwait(false);
                try
                {
                    // Checked under the lock because a duplicate hash, or an earlier failed
                    // attempt of this group, may already have written the blob. A retry re-reads
                    // such blobs but skips rewriting them.
                    if (builder.IsBlobSatisfied(blob.BlobHash))
                    {
                        continue;
                    }
                    using var ms = new MemoryStream(buf, writable: false);
                    await builder.WriteMissingAsync(blob.BlobHash, ms, buf.Length, ct).ConfigureAwait(false);
                }
                finally
                {
                    writeLock.Release();
                }
            }
            // Committed only after every blob in the group is read and written, so a failed
            // attempt adds nothing to bytesFetched.
            commitFetched(attemptFetched);
        }
        finally
        {
            if (body is not null)
            {
                await body.DisposeAsync();
            }
        }
    }

    private static bool IsTransient(Exception ex, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
        {
            // Checking the caller's token first means an OperationCanceledException from a real
            // abort is never retried.
            return false; // The caller aborted; never swallow a real cancellation.
        }
        return ex switch
        {
            PermanentFetchException => false,
            TransientFetchException => true,
            HttpRequestException => true, // DNS and connect failures may recover on retry.
            IOException => true, // Truncated body / connection reset mid-stream.
            OperationCanceledException => true, // The idle watchdog cancels a stalled exchange.
            _ => false,
        };
    }

    /// <summary>
    /// 408, 429 and every status of 500 or above are retried. Any other non-200, non-206 status is
    /// permanent.
    /// </summary>
    private static bool IsTransientStatus(HttpStatusCode code) =>
        (int)code >= 500
        || code == HttpStatusCode.RequestTimeout
        || code == HttpStatusCode.TooManyRequests;

    private static TimeSpan Backoff(RangeFetchOptions options, int attempt)
    {
        // Exponential base with 1x..1.5x multiplicative jitter: simultaneous clients
        // failing together do not retry in lockstep. MaxBackoff caps the exponential
        // part before jitter is added.
        var exp = Math.Min(
            options.BaseBackoff.TotalMilliseconds * Math.Pow(2, attempt - 1),
            options.MaxBackoff.TotalMilliseconds);
        // With a 250 ms base, attempt 3 gives 1000 ms, and jitter 0.4 adds 200 ms for 1200 ms. At
        // the 10 s cap the delay can reach just under 15 s.
        var jitter = exp * 0.5 * options.NextJitter();
        return TimeSpan.FromMilliseconds(exp + jitter);
    }

    private static async Task SkipAsync(Stream src, long count, byte[] scratch, Action<int> account, CancellationToken ct)
    {
        while (count > 0)
        {
            // This never exceeds the scratch buffer, so the cast to int is exact.
            var take = (int)Math.Min(scratch.Length, count);
            var read = await src.ReadAsync(scratch.AsMemory(0, take), ct).ConfigureAwait(false);
            if (read == 0)
            {
                throw new InvalidDataException(
                    $"Range response truncated while skipping a gap ({count} byte(s) short).");
            }
            // Skipped bytes still count toward the quota and re-arm the watchdog, because they
            // crossed the wire.
            account(read);
            count -= read;
        }
    }

    private static async Task ReadExactAsync(Stream src, byte[] buf, Action<int> account, CancellationToken ct)
    {
        var off = 0;
        while (off < buf.Length)
        {
            var read = await src.ReadAsync(buf.AsMemory(off, buf.Length - off), ct).ConfigureAwait(false);
            if (read == 0)
            {
                throw new InvalidDataException(
                    $"Range response truncated: expected {buf.Length} blob byte(s), got {off}.");
            }
            // Accounting happens per read, so a host streaming past the quota is stopped mid-blob.
            account(read);
            off += read;
        }
    }

    private static string QuotaMessage(long maxFetchBytes) =>
        $"Range-fetch aborted: server sent more than the {maxFetchBytes}-byte quota. Aborting to "
        + $"defend against a hostile or broken host streaming without end.";

    /// <summary>A contiguous Range GET covering one or more missing blobs.</summary>
    public readonly record struct RangeGroup(
        long FileStart,
        long FileEndInclusive,
        IReadOnlyList<MissingBlob> Blobs)
    {
        /// <summary>Total bytes in this group.</summary>
        public long Length => FileEndInclusive - FileStart + 1;
    }

    /// <summary>
    /// Retry and stall-watchdog tuning for Range-GET execution.
    /// </summary>
    /// <param name="MaxAttempts">Total attempts per group before giving up (1 = no retries).</param>
    /// <param name="BaseBackoff">First-retry delay; doubles per attempt up to <see cref="MaxBackoff"/>.</param>
    /// <param name="MaxBackoff">Exponential-backoff ceiling.</param>
    /// <param name="IdleTimeout">
    /// Stall watchdog: an exchange that moves NO bytes for this long is cancelled as
    /// transient. Re-armed by every received chunk, so it is a dead-air bound, not an
    /// exchange budget.
    /// </param>
    /// <param name="Delay">Sleep primitive between attempts; a test double validates
    /// schedules without waiting on the wall clock.</param>
    /// <param name="NextJitter">
    /// Jitter source: values nominally in [0, 1), scaling the exponential delay into
    /// [base, 1.5 × base).
    /// </param>
    public sealed record RangeFetchOptions(
        int MaxAttempts,
        TimeSpan BaseBackoff,
        TimeSpan MaxBackoff,
        TimeSpan IdleTimeout,
        Func<TimeSpan, CancellationToken, Task> Delay,
        Func<double> NextJitter)
    {
        /// <summary>Production tuning: 5 attempts, 250 ms → 10 s backoff, 30 s idle watchdog.</summary>
        public static RangeFetchOptions Default { get; } = new(
            MaxAttempts: 5,
            BaseBackoff: TimeSpan.FromMilliseconds(250),
            MaxBackoff: TimeSpan.FromSeconds(10),
            IdleTimeout: TimeSpan.FromSeconds(30),
            Delay: (d, ct) => Task.Delay(d, ct),
            NextJitter: () => Random.Shared.NextDouble());
    }

    /// <summary>Transient failure — timeout, 429/5xx; the retry loop may rerun it.</summary>
    private sealed class TransientFetchException(string message) : Exception(message), IClassifiedFailure
    {
        public FailureKind Kind => FailureKind.ServerUnavailable;
    }

    /// <summary>Permanent HTTP refusal (404/403/401). Retrying the same request cannot succeed.</summary>
    private sealed class PermanentFetchException(string message) : Exception(message), IClassifiedFailure
    {
        public FailureKind Kind => FailureKind.ServerUnavailable;
    }

    /// <summary>The planned or streamed download exceeds the byte quota — hostile or broken host.</summary>
    private sealed class FetchQuotaException(string message) : InvalidOperationException(message), IClassifiedFailure
    {
        public FailureKind Kind => FailureKind.ServerUnavailable;
    }

    /// <summary>
    /// Outcome of a Range-fetch pass.
    /// </summary>
    /// <param name="RequestCount">Number of Range GET requests issued.</param>
    /// <param name="BytesFetched">Bytes read by the successful attempts across all groups.</param>
    public sealed record RangeFetchResult(int RequestCount, long BytesFetched);
}
