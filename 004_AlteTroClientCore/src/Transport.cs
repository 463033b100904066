/*
 * Decides whether an exception means the endpoint was unreachable. It checks a fixed set of
 * exception types, follows inner-exception chains, and searches every inner exception of an
 * aggregate.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Threading.Channels;

namespace AlteTro.Client.Core;

/// <summary>
/// Connect-failure classification: true when the endpoint could not be reached
/// (socket, I/O, timeout, closed channel, authentication or invalid-data failures,
/// directly or as an inner exception).
/// </summary>
public static class Transport
{
    /// <summary>
    /// One depth budget covers both inner-exception hops and aggregate nesting. For example, a
    /// socket error buried under 16 wrappers is never reached, and the result is false.
    /// </summary>
    private const int MaxDepth = 16;

    public static bool IsReachabilityFailure(Exception ex) => IsReachabilityFailure(ex, 0);

    private static bool IsReachabilityFailure(Exception? ex, int depth)
    {
        while (ex is not null && depth < MaxDepth)
        {
            switch (ex)
            {
                case SocketException:
                case IOException:
                case TimeoutException:
                case ChannelClosedException:
                case AuthenticationException:
                case InvalidDataException:
                    return true;
                // The result is true if any inner exception matches and false otherwise. The
                // aggregate's own inner chain is not walked separately.
                case AggregateException aggregate:
                    foreach (var inner in aggregate.InnerExceptions)
                    {
                        if (IsReachabilityFailure(inner, depth + 1))
                        {
                            return true;
                        }
                    }

                    return false;
                // Any other type moves to its inner exception. For example, an
                // InvalidOperationException wrapping an IOException returns true at depth 1.
                default:
                    ex = ex.InnerException;
                    depth++;
                    break;
            }
        }

        return false;
    }
}
